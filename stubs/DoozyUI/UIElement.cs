// Stand-in for the DoozyUI package: a UI element that is shown or hidden (its object switched on or
// off, without animation), and the master canvas that popups are parented to.
using UnityEngine;

namespace DoozyUI
{
    public class UIElement : MonoBehaviour
    {
        public void Show(bool instantAction) => gameObject.SetActive(true);

        public void Hide(bool instantAction) => gameObject.SetActive(false);
    }

    public static class UIManager
    {
        /// <summary>The scene's object named "MasterCanvas"; made on first use when the scene has none.</summary>
        public static Canvas GetMasterCanvas(bool createIfMissing)
        {
            var go = GameObject.Find("MasterCanvas");
            if (go == null && createIfMissing) go = new GameObject("MasterCanvas", typeof(RectTransform));
            if (go == null) return null;
            return go.GetComponent<Canvas>() ?? go.AddComponent<Canvas>();
        }
    }
}

namespace UnityEngine
{
    public class Canvas : Behaviour { }
}
