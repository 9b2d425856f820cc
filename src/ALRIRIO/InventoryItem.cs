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

        public void UpdateData()
        {
            throw new NotImplementedException();
        }
    }
}
