/*
 * Swaps a TextMeshPro label's text for its localized string, using the current text as the key,
 * when GameController raises its initialized event.
 */
using UnityEngine;
using TMPro;

namespace ALRIRIO
{
    /// <summary>
    /// Localizes the text of a TextMeshPro component once the game is initialized.
    /// </summary>
    public class LocalizeTMPro : MonoBehaviour
    {
        public bool initialized;

        private TextMeshProUGUI textMeshPro;

        private void Awake()
        {
            textMeshPro = GetComponent<TextMeshProUGUI>();
        }

        private void OnEnable()
        {
            // Only a component that is enabled when the event fires gets localized. Awake runs
            // before this, so textMeshPro is already fetched.
            GameController.OnGameInitializedEvent += Initialize;
        }

        private void OnDisable()
        {
            GameController.OnGameInitializedEvent -= Initialize;
        }

        private void Initialize()
        {
            if (textMeshPro != null)
            {
                textMeshPro.text = Localization.GetString(textMeshPro.text, null);
            }

            initialized = true;
        }
    }
}
