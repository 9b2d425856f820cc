using UnityEngine;

namespace ALRIRIO
{
    /// <summary>
    /// Tells this object when it is tapped: a press whose ray first hits this object's collider sends
    /// it ALRIRIOEventOnTouch.
    /// </summary>
    public class TouchListener : MonoBehaviour
    {
        void Update()
        {
            if (!Input.GetMouseButtonDown(0))
            {
                return;
            }
            RaycastHit hit;
            if (Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit, Mathf.Infinity) && hit.collider.gameObject == gameObject)
            {
                SendMessage("ALRIRIOEventOnTouch");
            }
        }
    }
}
