namespace ALRIRIO
{
    /// <summary>
    /// Tells the achievements what the player has done.
    /// </summary>
    public class AchievementsController
    {
        public delegate void AchievementProgressEvent(AchievementProgressType type, double amount);
        public static event AchievementProgressEvent OnAchievementProgressEvent;

        public static void ReportProgress(AchievementProgressType type, double amount)
        {
            OnAchievementProgressEvent?.Invoke(type, amount);
        }
    }
}
