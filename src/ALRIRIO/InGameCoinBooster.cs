/*
 * Fills the booster offer texts from the player's segment variables, using booster_reward as the
 * coin multiplier and booster_timer, formatted as hours, minutes and seconds, as the duration.
 */
using TMPro;
using UnityEngine;

namespace ALRIRIO
{
    public class InGameCoinBooster : MonoBehaviour
    {
        public TextMeshProUGUI boosterTitle;
        public TextMeshProUGUI boosterEffect;
    
        public void Initialize()
        {
            this.boosterTitle.text = "Get " + PlayerController.instance.GetSegmentVariable("booster_reward") + "X COINS";
            this.boosterEffect.text = "For " + Numberify.GetSecondsAsHMS(PlayerController.instance.GetSegmentVariable("booster_timer"));  
        }
    }
}
