/*
 * Shows one inventory item's owned count or cost plus its effect, refreshing every half second
 * once Initialize has run from the game-initialized event. UseItem asks for confirmation before
 * GameController consumes an owned item, and falls through to BuyItem when none are owned. BuyItem
 * offers a purchase only when the player has enough gems, and ConfirmBuy spends them and adds
 * countToBuy items. Initialize returns at once after its first run, so the calls in the dialog
 * paths change nothing and the refresh loop brings the text up to date.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.Events;

namespace ALRIRIO
{
    public class InventoryItemUI : MonoBehaviour
    {
        public InventoryItem data;
        public TextMeshProUGUI itemCount;
        public TextMeshProUGUI effect;
        IEnumerator updateUICoroutine;
        /// <summary>
        /// Makes the refresh coroutine start once. It is cleared in OnDisable so the next enable
        /// and event start it again.
        /// </summary>
        bool initialized;
        /// <summary>
        /// Number of items added per confirmed purchase. The gems charged are data.cost whatever
        /// this count is.
        /// </summary>
        public int countToBuy = 1;

        // Start is called before the first frame update
        void Start()
        {

        }

        void OnEnable()
        {
            GameController.OnGameInitializedEvent += Initialize;
        }

        void OnDisable()
        {
            GameController.OnGameInitializedEvent -= Initialize;
            initialized = false;
        }

        public void Initialize()
        {
            if (initialized)
            {
                return;
            }

            Dbg.Log("Inventory UI initializing");
            UpdateUI();
            Dbg.Log("Inventory UI finished initializing");
            initialized = true;

            updateUICoroutine = UpdateUICoroutine();
            StartCoroutine(updateUICoroutine);
        }

        IEnumerator UpdateUICoroutine()
        {
            while (true)
            {
                UpdateUI();
                yield return new WaitForSeconds(0.5f);
            }
        }

        public void UpdateUI()
        {
            // Data is refreshed before it is read, so count and cost are current on every tick.
            data.UpdateData();

            // Owned items show their count; at zero the cost is shown instead, matching UseItem
            // falling through to BuyItem.
            if (data.count > 0)
            {
                itemCount.text = "You have: " + data.count;
            }
            else
            {
                itemCount.text = "<sprite=10>" + data.cost;
            }

            this.effect.text = "+<sprite=1> " + data.effect;
        }

        public void UseItem()
        {
            // Ownership is read from PlayerController rather than data.count, so it is current
            // even between refreshes.
            if (PlayerController.instance.GetItemCount(data.type) > 0)
            {
                ModalPanelDetails confirm = new ModalPanelDetails();
                confirm.question = "Would you like to use the item to get " + Numberify.GetNumberAsString(PlayerController.instance.GetIdleCoinsAmountForTime(data.amount, GameController.instance.currentLevel), 1) + " <sprite=1>" +
                    " on the current island?";

                confirm.button1Details = new EventButtonDetails();
                confirm.button1Details.buttonTitle = "Use";
                confirm.button1Details.action =
                    () =>
                    {
                        GameController.instance.UseItem(data);
                        this.Initialize();
                    };

                confirm.button2Details = new EventButtonDetails();
                confirm.button2Details.buttonTitle = "Cancel";
                confirm.button2Details.action =
                    () =>
                    {
                        DialogueUI.instance.Cancel();
                    };

                // Confirm only opens the dialog. The item is used later in the Use callback, so
                // the code after this runs before the player answers.
                DialogueUI.instance.Confirm(confirm);
            }
            else
            {
                BuyItem();
            }

            this.Initialize();
        }


        public void BuyItem()
        {
            // With too few gems no dialog opens, and nothing else here reacts to the tap.
            if (PlayerController.instance.GetGems() >= data.cost)
            {
                
                ModalPanelDetails confirm = new ModalPanelDetails();
                confirm.question = "Would you like to buy the '" + data.title + "' token for" +
                    "<sprite=10>" + data.cost + "?" + "<br>"
                    + "<size=60%>Note that you can buy the item now and use it at any time and on any island you wish!";

                confirm.button1Details = new EventButtonDetails();
                confirm.button1Details.buttonTitle = "Buy";
                confirm.button1Details.action =
                    () =>
                    {
                        this.ConfirmBuy();
                        this.Initialize();
                };

                confirm.button2Details = new EventButtonDetails();
                confirm.button2Details.buttonTitle = "Cancel";
                confirm.button2Details.action =
                    () =>
                    {
                        DialogueUI.instance.Cancel();
                    };

                DialogueUI.instance.Confirm(confirm);
            }

            this.Initialize();
        }

        public void ConfirmBuy()
        {
            // Gems are spent before the item is added. This method relies on BuyItem having
            // checked the balance.
            PlayerController.instance.UseGems(data.cost, "Item", data.type);
            PlayerController.instance.AddItem(data.type, countToBuy);         
            this.Initialize();
        }

        public void UseItemExecute()
        {
        }
    }
}
