using System.Collections;
using UnityEngine;
using TMPro;
using UnityEngine.UI;

namespace ALRIRIO
{
    /// <summary>
    /// The game's views, popups and screen effects.
    /// </summary>
    public class UIController : MonoBehaviour
    {
        public static UIController instance;

        public Transform popupContainer;
        public float fxLifetime = 1f;
        public SpeechBubble speechBubble;
        public Vector3 speechBubbleOffset = new Vector3(0, 2, 0);
        public float speechBubbleTime = 3f;
        IEnumerator hideSpeechBubble;
        public GameObject upgradeView;
        public GameObject rewardTextFX;
        public GameObject survivorsView;
        public GameObject survivorSelectView;
        public GameObject characterDetailsView;
        public TextMeshProUGUI characterTitle;
        public TextMeshProUGUI characterDescription;
        public Image characterImage;

        void Awake()
        {
            instance = this;
        }

        /// <summary>
        /// Opens a copy of the popup prefab Resources/Popups/id with its Title and Text set; its button closes it.
        /// </summary>
        public void Popup(string title, string text, string id)
        {
            GameObject popup = Instantiate(Resources.Load<GameObject>("Popups/" + id));
            popup.name = id;
            popup.transform.SetParent(popupContainer, false);
            popup.transform.Find("Title").GetComponent<TextMeshProUGUI>().text = title;
            popup.transform.Find("Text").GetComponent<TextMeshProUGUI>().text = text;
            popup.GetComponent<Button>().onClick.AddListener(() => Destroy(popup));
        }

        /// <summary>
        /// Shows a copy of the effect prefab Resources/FX/id at the position under parent, with the
        /// text on it where it has one, for fxLifetime seconds.
        /// </summary>
        public void TriggerFX(string id, Transform parent, Vector3 position, string text)
        {
            GameObject fx = Instantiate(Resources.Load<GameObject>("FX/" + id), position, Quaternion.identity);
            fx.transform.SetParent(parent);
            TextMeshProUGUI label = fx.GetComponent<TextMeshProUGUI>();
            if (label != null)
            {
                label.text = text;
            }
            StartCoroutine(DestroyAfter(fx, fxLifetime));
        }

        IEnumerator DestroyAfter(GameObject target, float seconds)
        {
            yield return new WaitForSeconds(seconds);
            Destroy(target);
        }
        /// <summary>
        /// A floating text over the object (the effect Resources/FX/string).
        /// </summary>
        public void TriggerStringFX(string text, Transform parent)
        {
            TriggerFX("string", parent, parent.position, text);
        }

        /// <summary>
        /// The speech bubble says the text over the speaker for speechBubbleTime seconds.
        /// </summary>
        public void TriggerSpeechBubble(string text, Transform speaker)
        {
            speechBubble.gameObject.SetActive(true);
            speechBubble.message.text = text;
            speechBubble.transform.position = speaker.position + speechBubbleOffset;
            speechBubble.Show();
            if (hideSpeechBubble != null)
            {
                StopCoroutine(hideSpeechBubble);
            }
            hideSpeechBubble = HideSpeechBubble();
            StartCoroutine(hideSpeechBubble);
        }

        IEnumerator HideSpeechBubble()
        {
            yield return new WaitForSeconds(speechBubbleTime);
            speechBubble.Hide();
        }
        /// <summary>
        /// Bursts amount coins from the object over time seconds after delay, through a CoinDispenser
        /// put on it and removed once done.
        /// </summary>
        public void DispenseCoins(GameObject source, int amount, float time, float delay)
        {
            CoinDispenser dispenser = source.AddComponent<CoinDispenser>();
            dispenser.coinDispensionPoint = source.transform;
            dispenser.DispenseAfterDelay(amount, time, delay);
            StartCoroutine(RemoveWhenDispensed(dispenser, amount, delay + time));
        }

        /// <summary>
        /// Each coin waits at least a frame, so the dispenser goes once delay and time have passed
        /// and one frame more a coin.
        /// </summary>
        IEnumerator RemoveWhenDispensed(CoinDispenser dispenser, int amount, float seconds)
        {
            yield return new WaitForSeconds(seconds);
            for (int i = 0; i <= amount; i++)
            {
                yield return null;
            }
            dispenser.DestroySelf();
        }
        /// <summary>
        /// Opens the details view of the survivor: its title, description and image.
        /// </summary>
        public void ShowCharacterDetails(string id)
        {
            Character character = CharacterController.instance.GetCharacter(id);
            characterTitle.text = character.title;
            characterDescription.text = character.description;
            characterImage.sprite = character.image;
            characterDetailsView.SetActive(true);
        }

        public void HideUpgradeView() { Hide(upgradeView); }
        public void HideRewardTextFX() { Hide(rewardTextFX); }
        public void HideSurvivorsView() { Hide(survivorsView); }
        public void HideSurvivorSelectView() { Hide(survivorSelectView); }
        public void HideCharacterDetailsView() { Hide(characterDetailsView); }

        static void Hide(GameObject view)
        {
            if (view != null)
            {
                view.SetActive(false);
            }
        }
    }
}
