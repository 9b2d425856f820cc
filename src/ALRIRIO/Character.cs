using UnityEngine;

namespace ALRIRIO
{
    /// <summary>
    /// A survivor: its base data and how far the player has got with it.
    /// </summary>
    public class Character : CharacterBaseData
    {
        public int cardsCollected;
        public int level;
        public string assignedTo;

        public Sprite GetIcon()
        {
            return icon;
        }
    }
}
