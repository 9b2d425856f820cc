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

        /// <summary>
        /// Keeps the stars within the tiers the achievement has.
        /// </summary>
        public void CheckStatus()
        {
            if (targets != null && stars > targets.Length)
            {
                stars = targets.Length;
            }
        }
    }
}
