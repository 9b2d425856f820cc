using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace ALRIRIO {
    public class FogOfWar : MonoBehaviour {

        public float rotationSpeed = 1;
        public float fadeOutSpeed = 0.03f; //With Lerp you can use fractions to control a smooth transition. 0.5 would go halfway, 0.2 would go 1/5th. 

        // Use this for initialization
        void Start() {

	    }

        public void ClearFog() {
            Destroy(gameObject);
        }

        IEnumerator FadeOut(Transform cloud) {
            
            Vector3 targetScale = new Vector3(0, 0, 0);
            
            // Lerp shrinks by fadeOutSpeed of the remaining size each frame, so stopping at 0.1
            // avoids waiting for an exact zero.
            while (cloud.transform.localScale.x > 0.1f) {
                cloud.transform.localScale = Vector3.Lerp(cloud.transform.localScale, targetScale, fadeOutSpeed);
                // Cloud drifts up 0.1 units per frame while shrinking.
                cloud.transform.position = new Vector3(cloud.transform.position.x, cloud.transform.position.y + 0.1f, cloud.transform.position.z);
                yield return true;
            }
            Destroy(cloud.gameObject);
            yield return null;
        }
    }
}
