using System;
using UnityEngine;

namespace ALRIRIO
{
    /// <summary>
    /// The game's views, popups and screen effects.
    /// </summary>
    public class UIController : MonoBehaviour
    {
        public static UIController instance;

        public void Popup(string title, string text, string id) { throw new NotImplementedException(); }
        public void TriggerFX(string id, Transform parent, Vector3 position, string text) { throw new NotImplementedException(); }
        public void TriggerStringFX(string text, Transform parent) { throw new NotImplementedException(); }
        public void TriggerSpeechBubble(string text, Transform speaker) { throw new NotImplementedException(); }
        public void DispenseCoins(GameObject source, int amount, float time, float delay) { throw new NotImplementedException(); }
        public void ShowCharacterDetails(string id) { throw new NotImplementedException(); }
        public void HideUpgradeView() { throw new NotImplementedException(); }
        public void HideRewardTextFX() { throw new NotImplementedException(); }
        public void HideSurvivorsView() { throw new NotImplementedException(); }
        public void HideSurvivorSelectView() { throw new NotImplementedException(); }
        public void HideCharacterDetailsView() { throw new NotImplementedException(); }
    }
}
