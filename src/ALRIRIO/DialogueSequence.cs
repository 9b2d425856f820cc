using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace ALRIRIO
{
    /// <summary>
    /// A dialogue of the game: its lines, held by the DialogueSequenceDataUI beside it, are shown one
    /// after another; each line moves the companion on to its next state.
    /// </summary>
    [RequireComponent(typeof(DialogueSequenceDataUI))]
    public class DialogueSequence : MonoBehaviour
    {
        public string id;
        public float secondsPerLine = 3f;

        public void RunSequence()
        {
            StartCoroutine(Run());
        }

        IEnumerator Run()
        {
            DialogueController controller = DialogueController.instance;
            foreach (KeyValuePair<string, string> line in GetComponent<DialogueSequenceDataUI>().dialogue)
            {
                controller.dialogueText.text = line.Value;
                if (controller.iffy != null)
                {
                    controller.iffy.NextCharacterState();
                }
                yield return new WaitForSeconds(secondsPerLine);
            }
            controller.dialogueText.text = string.Empty;
        }
    }
}
