using System;
using UnityEngine;

namespace ALRIRIO
{
    /// <summary>
    /// Holds the dialogue sequences and the companion they talk through.
    /// </summary>
    public class DialogueController : MonoBehaviour
    {
        public static DialogueController instance;
        public CharacterAI iffy;

        public DialogueSequence GetSequence(string id) { throw new NotImplementedException(); }
    }
}
