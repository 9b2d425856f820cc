/*
 * Fills one prize-tier card of a live-ops event from the LiveOpsPrize in prize; a caller sets
 * prize and currentTier and then calls Initialize. Initialize writes the rank label and the
 * description. For each of the four card slots, the gem slot and the three idle-token slots, it
 * shows the slot only when that slot's count is above zero. ShowCharacterDetails maps a tapped
 * card slot back to that slot's card id and passes the id to UIController.
 */
using UnityEngine;
using TMPro;

namespace ALRIRIO
{
    public class LiveOpsPrizeUI : MonoBehaviour
    {
        /// <summary>
        /// When true, Initialize labels the rank as the player's own and turns on highLight.
        /// </summary>
        public bool currentTier;
        public LiveOpsPrize prize;
        public TextMeshProUGUI tier;
        public TextMeshProUGUI description;
        public UnityEngine.UI.Image card1Icon;
        public UnityEngine.UI.Image card2Icon;
        public UnityEngine.UI.Image card3Icon;
        public UnityEngine.UI.Image card4Icon;
        public TextMeshProUGUI card1Count;
        public TextMeshProUGUI card2Count;
        public TextMeshProUGUI card3Count;
        public TextMeshProUGUI card4Count;
        public UnityEngine.UI.Image gemIcon;
        public TextMeshProUGUI gemCount;
        public UnityEngine.UI.Image idleToken1Icon;
        public UnityEngine.UI.Image idleToken2Icon;
        public UnityEngine.UI.Image idleToken3Icon;
        public TextMeshProUGUI idleToken1Count;
        public TextMeshProUGUI idleToken2Count;
        public TextMeshProUGUI idleToken3Count;
        public UnityEngine.UI.GridLayoutGroup grid;
        public UnityEngine.UI.Image highLight;

        /// <summary>
        /// Must run after prize and currentTier are set, because reading prize while it is null
        /// would throw. A slot is hidden by deactivating its icon's GameObject, and a hidden slot's
        /// count text is left unchanged.
        /// </summary>
        public void Initialize()
        {
            if (currentTier)
            {
                // <br> and <size=70%> are TextMeshPro rich-text tags, so rank 5 renders as "5"
                // above a smaller "YOUR RANK".
                tier.text = prize.rankRequired.ToString() + "<br><size=70%>YOUR RANK";
                highLight.enabled = true; 
            }
            else
            {
                tier.text = prize.rankRequired.ToString() + "<br><size=70%>RANK";
            }

            // A count of zero or below hides the slot, so an unused card slot needs no valid id.
            // With card1Count 2, the slot shows the sprite for card1Id and the text "2".
            if (prize.card1Count > 0)
            {
                card1Icon.sprite = GetIcon(prize.card1Id);
                card1Count.text = prize.card1Count.ToString();
                card1Icon.gameObject.SetActive(true);
            }
            else
            {
                card1Icon.gameObject.SetActive(false);
            }

            if (prize.card2Count > 0)
            {
                card2Icon.sprite = GetIcon(prize.card2Id);
                card2Count.text = prize.card2Count.ToString();
                card2Icon.gameObject.SetActive(true);
            }
            else
            {
                card2Icon.gameObject.SetActive(false);
            }

            if (prize.card3Count > 0)
            {
                card3Icon.sprite = GetIcon(prize.card3Id);
                card3Count.text = prize.card3Count.ToString();
                card3Icon.gameObject.SetActive(true);
            }
            else
            {
                card3Icon.gameObject.SetActive(false);
            }

            if (prize.card4Count > 0)
            {
                card4Icon.sprite = GetIcon(prize.card4Id);
                card4Count.text = prize.card4Count.ToString();
                card4Icon.gameObject.SetActive(true);
            }
            else
            {
                card4Icon.gameObject.SetActive(false);
            }

            // The gem and idle-token slots set only their count text, so their sprites stay as
            // they already are.
            if (prize.gems > 0)
            {
                gemCount.text = prize.gems.ToString();
                gemIcon.gameObject.SetActive(true);
            }
            else
            {
                gemIcon.gameObject.SetActive(false);
            }

            if (prize.idleCoinToken1 > 0)
            {
                idleToken1Count.text = prize.idleCoinToken1.ToString();
                idleToken1Icon.gameObject.SetActive(true);
            }
            else
            {
                idleToken1Icon.gameObject.SetActive(false);
            }

            if (prize.idleCoinToken2 > 0)
            {
                idleToken2Count.text = prize.idleCoinToken2.ToString();
                idleToken2Icon.gameObject.SetActive(true);
            }
            else
            {
                idleToken2Icon.gameObject.SetActive(false);
            }

            if (prize.idleCoinToken3 > 0)
            {
                idleToken3Count.text = prize.idleCoinToken3.ToString();
                idleToken3Icon.gameObject.SetActive(true);
            }
            else
            {
                idleToken3Icon.gameObject.SetActive(false);
            }

            description.text = prize.description;
        }

        /// <summary>
        /// Loads a sprite from a Resources folder under Actors/, so id "x" loads "Actors/x".
        /// Resources.Load returns null when no sprite is at that path, which leaves the Image with
        /// no sprite.
        /// </summary>
        public Sprite GetIcon(string id)
        {
            return Resources.Load<Sprite>("Actors/" + id);
        }

        public Sprite GetCardIcon(string id)
        {
            return Resources.Load<Sprite>("Characters/" + id);
        }

        /// <summary>
        /// cardIndex is 1-based and picks which of the four card ids to show; any other value does
        /// nothing. The id is passed even for a slot that Initialize hid.
        /// </summary>
        public void ShowCharacterDetails(int cardIndex)
        {
            switch (cardIndex)
            {
                case 1:
                    UIController.instance.ShowCharacterDetails(prize.card1Id);
                    break;
                case 2:
                    UIController.instance.ShowCharacterDetails(prize.card2Id);
                    break;
                case 3:
                    UIController.instance.ShowCharacterDetails(prize.card3Id);
                    break;
                case 4:
                    UIController.instance.ShowCharacterDetails(prize.card4Id);
                    break;
                default: break;
            }
        }
    }
}
