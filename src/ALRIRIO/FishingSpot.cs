/*
 * Spawns catchable fish at random points around this spot on a slowly lengthening timer, but only
 * once the player's current step is past 5. It also plays a touch animation when touched.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace ALRIRIO {
    public class FishingSpot : MonoBehaviour {

        public FishCatchable pfFishCatchable;

        public float radius = 10.0f;
        public float spawnCooldown = 15;
        public int spawnCount = 1;
        Vector3 spawnPos;
        public Animator touchAnimator;

        // Use this for initialization
        void Start() {
            StartCoroutine(SpawnFish());
        }

        IEnumerator SpawnFish() {

            // The wait grows each round: with a cooldown of 15 it waits 15 s, then 30 s, then 45
            // s, and so on.
            yield return new WaitForSeconds(spawnCooldown * spawnCount);

            if (PlayerController.instance.data.currentStepInt > 5) {
                spawnPos = Random.insideUnitSphere * radius;
                spawnPos.y = 0;
                spawnPos *= 5; //to avoid spawning fish in between ground and ground plane
                FishCatchable fish = Instantiate(pfFishCatchable, spawnPos, Quaternion.identity);
                fish.transform.SetParent(transform);
                fish.transform.localPosition = spawnPos;
            }
            spawnCount++;
            // The coroutine restarts itself instead of looping, and the counter rises even on
            // rounds where no fish was spawned.
            StartCoroutine(SpawnFish());
        }

        public void ALRIRIOEventOnTouch() {
            if (touchAnimator != null) {
                touchAnimator.Play("FSTouched", 0, 0);
            }
        }

    }
}
