using UnityEngine;

namespace ALRIRIO
{
    /// <summary>
    /// Tells the achievements what the player has done.
    /// </summary>
    public class AchievementsController : MonoBehaviour
    {
        public delegate void AchievementProgressEvent(AchievementProgressType type, double amount);
        public static event AchievementProgressEvent OnAchievementProgressEvent;
    }
}
