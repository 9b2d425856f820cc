/*
 * Wraps a leaderboard read from JSON through JsonUtility; scores keeps the entries in the order
 * the JSON lists them, with no sorting here.
 */
using System.Collections.Generic;
using UnityEngine;

namespace ALRIRIO{
    [System.Serializable]
    public class LiveOpsLeaderboard
    {
        public List<LiveOpsLeaderboardEntry> scores;

        public LiveOpsLeaderboard()
        {

        }

        public static LiveOpsLeaderboard CreateFromJSON(string jsonString){
            return JsonUtility.FromJson<LiveOpsLeaderboard>(jsonString);
        }
    }
}
