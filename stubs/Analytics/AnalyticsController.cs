// Stand-in for the game's analytics service: it records the events the game logs, for the host to read.
using System.Collections.Generic;

namespace ALRIRIO
{
    public class AnalyticsController
    {
        public static AnalyticsController instance = new AnalyticsController();

        /// <summary>Each event logged: its name and its values.</summary>
        public readonly List<string> events = new List<string>();

        public void LogCompletedMissionEvent(string missionId) => events.Add("mission_completed " + missionId);

        public void LogCompletedTutorialEvent(string stepName, string stepId, bool completed)
            => events.Add("tutorial_step " + stepName + " " + stepId + " " + completed);

        public void LogSuperPowerUsed(string characterId) => events.Add("superpower_used " + characterId);
    }
}
