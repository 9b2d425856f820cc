using System;

namespace ALRIRIO
{
    /// <summary>
    /// An achievement: three tiers of targets, the progress toward the next one and the stars won.
    /// </summary>
    [Serializable]
    public class Achievement
    {
        public string id;
        public AchievementProgressType type;
        public double[] targets;
        public double progress;
        public int stars;

        public void CheckStatus() { throw new NotImplementedException(); }
    }
}
