/*
 * Each frame, casts a ray from the mouse through the main camera at this object's collider and
 * reports clicks and hover changes, tagged with ID, to PrimitivesDemo.Instance.
 */
using UnityEngine;

class ButtonTrigger : MonoBehaviour
{
    public int ID { get; set; }

    bool hover = false;

    // Update is called once per frame
    void Update()
    {
        // Check for hover
        RaycastHit hit;
        bool wasHover = hover;
        bool hitButton = GetComponent<Collider>().Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit, Mathf.Infinity);
        if ( hitButton )
        {
            hover = true;
        }
        else
        {
            hover = false;
        }

        // A click while hovering takes precedence, so a hover change in that same frame is not
        // reported.
        if (Input.GetMouseButtonDown(0) && hover)
        {
            PrimitivesDemo.Instance.OnButtonHit(ID);
        }
        else if(hover != wasHover)
        {
            PrimitivesDemo.Instance.OnButtonHover(ID, hover);
        }
    }
}
