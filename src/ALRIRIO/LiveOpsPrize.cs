/*
 * Plain serializable data for one event prize: a description, the rank required, a gem amount,
 * four card ids each with a count, and three idle coin token amounts.
 */
using UnityEngine;

namespace ALRIRIO{
    [System.Serializable]
    public class LiveOpsPrize
    {
        public string description;
        public int rankRequired;
        public int gems;
        public string card1Id;
        public string card2Id;
        public string card3Id;
        public string card4Id;
        public int card1Count;
        public int card2Count;
        public int card3Count;
        public int card4Count;
        public int idleCoinToken1;
        public int idleCoinToken2;
        public int idleCoinToken3;
    }
}
