using TMPro;
using UnityEngine;

namespace ALRIRIO
{
    /// <summary>
    /// Holds the dialogue sequences (its children), the text they are shown in, and the companion they talk through.
    /// </summary>
    public class DialogueController : MonoBehaviour
    {
        public static DialogueController instance;
        public CharacterAI iffy;
        public TextMeshProUGUI dialogueText;

        void Awake()
        {
            instance = this;
        }

        public DialogueSequence GetSequence(string id)
        {
            foreach (DialogueSequence sequence in GetComponentsInChildren<DialogueSequence>(true))
            {
                if (sequence.id == id)
                {
                    return sequence;
                }
            }
            return null;
        }
    }
}
