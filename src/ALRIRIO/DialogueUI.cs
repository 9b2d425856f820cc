using System;
using UnityEngine;
using UnityEngine.Events;

namespace ALRIRIO
{
    /// <summary>
    /// The modal panel that asks the player to confirm.
    /// </summary>
    public class DialogueUI : MonoBehaviour
    {
        public static DialogueUI instance;

        public void Confirm(ModalPanelDetails details) { throw new NotImplementedException(); }

        public void Confirm(string question, Sprite icon, UnityAction yes, UnityAction no, string yesTitle, string noTitle)
        {
            throw new NotImplementedException();
        }

        public void Cancel() { throw new NotImplementedException(); }
    }
}
