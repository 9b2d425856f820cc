using DoozyUI;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using System.Collections.Generic;
using System.Collections;

namespace ALRIRIO
{
    /// <summary>
    /// A script that determines how a SuperPowerUI element looks and operates. 
    /// </summary>
    [System.Serializable]
    public class SuperPowerUI : MonoBehaviour
    {
        #region Class variables

        /// <summary>
        /// A link to the character.
        /// </summary>
        public Character character;

        /// <summary>
        /// A link to the character's superpower.
        /// </summary>
        public SuperPower superPower;

        /// <summary>
        /// A link to the icon showing the character.
        /// </summary>
        public Image icon;

        /// <summary>
        /// A link to the title text.
        /// </summary>
        public TextMeshProUGUI title;

        /// <summary>
        /// A link to the status text.
        /// </summary>
        public TextMeshProUGUI description;

        /// <summary>
        /// A link to the image showing if the character is active.
        /// </summary>
        public Image activeSign;

        /// <summary>
        /// A link to the text showing seconds remaining.
        /// </summary>
        public TextMeshProUGUI timer;

        /// <summary>
        /// A link to the image shown while the power is active.
        /// </summary>
        public Image activeFX;

        #endregion

        /// <summary>
        /// Initialize the SPUI.
        /// </summary>
        public void Initialize()
        {
            // With no character set, superPower is left unassigned and UpdateUI is skipped, so a
            // later Use or UpdateUI would hit a null character.
            if (character != null)
            {
                superPower = character.superPower;
                UpdateUI();
            }
        }

        /// <summary>
        /// Update the parts of the SPUI.
        /// </summary>
        public void UpdateUI()
        {
            // No collected cards means the survivor is not found yet, so a placeholder icon and
            // text replace the power details.
            if (character.cardsCollected > 0)
            {
                icon.sprite = character.GetIcon();
                title.text = superPower.title;

                // Lifetime is checked before cooldown, so an active power shows its remaining time
                // even if a cooldown is also set. With a lifetime of 90 seconds, the timer reads
                // ACTIVE over the formatted 90 seconds.
                if (superPower.lifetime > 0)
                {
                    activeSign.enabled = true;
                    activeFX.enabled = true;
                    timer.text = "ACTIVE<br>" + Numberify.GetSecondsAsHMS(superPower.lifetime);
                }
                else if (superPower.cooldown > 0)
                {
                    activeSign.enabled = false;
                    activeFX.enabled = false;
                    timer.text = Numberify.GetSecondsAsHMS(superPower.cooldown);
                }
                else
                {
                    activeSign.enabled = false;
                    activeFX.enabled = false;
                    timer.text = Localization.GetString("READY!", null);
                }
            }
            else
            {
                activeFX.enabled = false;
                activeSign.enabled = false;
                timer.text = "-";
                title.text = Localization.GetString("Survivor not found yet.", null);
                // Loaded from a Resources folder at this path, so the sprite must stay under that
                // path.
                icon.sprite = Resources.Load<Sprite>("Actors/sear");
            }
        }

        /// <summary>
        /// When the player taps to use the superpower. 
        /// </summary>
        public void Use()
        {
            Debug.Log("Using superpower");

            // Only asks when the cooldown has run out and the survivor is found; the dialog offers
            // the full baseLifetime, not the remaining lifetime.
            if (superPower.cooldown <= 0 && character.cardsCollected > 0)
            {
                //show a dialog for using the superpower
                DialogueUI.instance.Confirm(superPower.description + "<br>Enable superpower for " + Numberify.GetSecondsAsHMS(superPower.baseLifetime) + "?",
                    icon.sprite,
                    () =>
                    {
                        ActivateSuperPower();
                    },
                    null,
                    "Energize!",
                    "Cancel");
            }
            else
            {
                Debug.Log("Superpower cooldown " + superPower.cooldown);
            }
        }

        IEnumerator Cooldown()
        {   
            yield return null;
        } 

        /// <summary>
        /// Activate the superpower
        /// </summary>
        public void ActivateSuperPower()
        {
            Debug.Log("SPUI ActivateSuperPower");
            // Logs the analytics event before activating, so the event is recorded even if
            // activation then fails.
            AnalyticsController.instance.LogSuperPowerUsed(character.id); //log event
            Debug.Log("Event logged");
            SuperPowerController.instance.ActivateSuperPower(superPower);
        }
    }
}
