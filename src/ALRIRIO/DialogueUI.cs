/*
 * Shows a modal prompt with one question and up to four buttons. Confirm(details) writes the
 * question and shows one button for each filled slot. It wires each shown button so that a press
 * first hides the panel and then runs that slot's action. The two-choice Confirm builds those
 * details from a yes and a no, sets the icon when one is assigned, and passes them on. instance
 * holds the last panel to wake.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using TMPro;

namespace ALRIRIO
{
    /// <summary>
    /// The modal panel that asks the player to confirm: a question, an optional icon and up to four
    /// buttons; a press closes the panel and runs that button's action.
    /// </summary>
    public class DialogueUI : MonoBehaviour
    {
        public static DialogueUI instance;

        public GameObject panel;
        public TextMeshProUGUI question;
        public Image icon;
        public Button[] buttons;
        public TextMeshProUGUI[] buttonTitles;

        void Awake()
        {
            instance = this;
        }

        public void Confirm(ModalPanelDetails details)
        {
            question.text = details.question;
            EventButtonDetails[] all = { details.button1Details, details.button2Details, details.button3Details, details.button4Details };
            for (int i = 0; i < buttons.Length; i++)
            {
                // Buttons past the fourth slot get null here, as do empty slots, so both are
                // hidden.
                EventButtonDetails button = i < all.Length ? all[i] : null;
                buttons[i].gameObject.SetActive(button != null);
                // Every button is cleared, shown or not, so a reused button never runs an action
                // from an earlier prompt.
                buttons[i].onClick.RemoveAllListeners();
                if (button == null)
                {
                    continue;
                }
                buttonTitles[i].text = button.buttonTitle;
                // Cancel is added before the action, so the panel closes even when the action is
                // null.
                buttons[i].onClick.AddListener(Cancel);
                if (button.action != null)
                {
                    buttons[i].onClick.AddListener(button.action);
                }
            }
            panel.SetActive(true);
        }

        public void Confirm(string question, Sprite icon, UnityAction yes, UnityAction no, string yesTitle, string noTitle)
        {
            ModalPanelDetails details = new ModalPanelDetails();
            details.question = question;
            details.button1Details = new EventButtonDetails { buttonTitle = yesTitle, action = yes };
            details.button2Details = new EventButtonDetails { buttonTitle = noTitle, action = no };
            // Only this overload touches the icon, so a prompt made from details alone keeps the
            // last sprite shown.
            if (this.icon != null)
            {
                this.icon.sprite = icon;
            }
            Confirm(details);
        }

        public void Cancel()
        {
            panel.SetActive(false);
        }
    }
}
