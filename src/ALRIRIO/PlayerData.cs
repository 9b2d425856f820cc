using System;

namespace ALRIRIO
{
    /// <summary>
    /// The player's progress, saved with the game state.
    /// </summary>
    [Serializable]
    public class PlayerData
    {
        public int currentStepInt;
        public double liveOpsScore1;
        public double liveOpsScore2;
        public double liveOpsScore3;
        public double iapBundleLifetime;
        public int iapBundleBought;
        public string currentIAPBundleId = string.Empty;
    }
}
