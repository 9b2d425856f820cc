using System;

namespace ALRIRIO
{
    /// <summary>
    /// A token bought with gems (cost) that gives the idle coins of amount seconds when used.
    /// </summary>
    [Serializable]
    public class InventoryItem
    {
        public string title;
        public string type;
        public int count;
        public int cost;
        public double amount;
        public string effect;

        /// <summary>
        /// Takes the player's count of this token and the coins it gives on the current island now.
        /// </summary>
        public void UpdateData()
        {
            count = PlayerController.instance.GetItemCount(type);
            effect = Numberify.GetNumberAsString(PlayerController.instance.GetIdleCoinsAmountForTime(amount, GameController.instance.currentLevel), 1);
        }
    }
}
