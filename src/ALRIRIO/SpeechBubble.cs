using DoozyUI;
using TMPro;
using UnityEngine;

namespace ALRIRIO
{
    /// <summary>
    /// A class containing data and links to UI elements for an NPC's speech bubble.
    /// </summary>
    public class SpeechBubble : MonoBehaviour
    {
        /// <summary>
        /// The message to display.
        /// </summary>
        public TextMeshProUGUI message;

        /// <summary>
        /// The UIElement component containing the visual part to display/hide.
        /// </summary>
        public UIElement dUIElement;

        /// <summary>
        /// Overwrites any UIElement assigned in the inspector with the one on this GameObject, so
        /// that component must sit on the same object.
        /// </summary>
        public void Awake()
        {
            dUIElement = GetComponent<UIElement>();
        }

        /// <summary>
        /// Show the speech bubble.
        /// </summary>
        public void Show()
        {
            // Passes false to the DoozyUI Show call, and Hide does the same, so both calls use the
            // same setting.
            dUIElement.Show(false);
        }

        /// <summary>
        /// Hide the speech bubble.
        /// </summary>
        public void Hide()
        {
            dUIElement.Hide(false);
        }
    }
}
