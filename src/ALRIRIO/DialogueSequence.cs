using System;
using UnityEngine;

namespace ALRIRIO
{
    /// <summary>
    /// A dialogue of the game, its texts held by the DialogueSequenceDataUI beside it.
    /// </summary>
    public class DialogueSequence : MonoBehaviour
    {
        public void RunSequence() { throw new NotImplementedException(); }
    }
}
