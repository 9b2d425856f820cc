/*
 * One leaderboard row: a numeric score and the player's nickname.
 */
using UnityEngine;

namespace ALRIRIO{
    [System.Serializable]
    public class LiveOpsLeaderboardEntry
    {
        public double value;
        public string nick;
        public LiveOpsLeaderboardEntry()
        {

        }
    }
}
