/*
 * Component holding a string-to-string Dict, declared as a concrete serializable subclass.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

namespace ALRIRIO
{
    public class DialogueSequenceDataUI : MonoBehaviour
    {
        [System.Serializable]
        public class DialogueDict : Dict<string, string>
        {

        }
        public DialogueDict dialogue;
    } 
}
