using System;
using System.Collections.Generic;

namespace ALRIRIO
{
    /// <summary>
    /// The player's progress, saved with the game state: gems and tokens are the player's, coins and
    /// resources each island's.
    /// </summary>
    [Serializable]
    public class PlayerData
    {
        public int currentStepInt;
        public double liveOpsScore1;
        public double liveOpsScore2;
        public double liveOpsScore3;
        /// <summary>
        /// Seconds left for the bundle on offer; a new player's first bundle has none, so the shop starts one.
        /// </summary>
        public double iapBundleLifetime = -1;
        public int iapBundleBought;
        public string currentIAPBundleId = string.Empty;
        public int gems;
        public Dict<string, int> items = new Dict<string, int>();
        public List<IslandData> islands = new List<IslandData>();

        /// <summary>
        /// The island of that level; one not played yet starts empty.
        /// </summary>
        public IslandData GetIsland(int level)
        {
            while (islands.Count <= level)
            {
                islands.Add(new IslandData());
            }
            return islands[level];
        }
    }

    /// <summary>
    /// An island's coins and resources, and the coins it makes a second.
    /// </summary>
    [Serializable]
    public class IslandData
    {
        public double coins;
        public double coinsPerSecond;
        public double wood;
        public double stone;
        public double metal;
    }
}
