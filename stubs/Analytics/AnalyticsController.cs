// Stand-in for the game's analytics service: it records the events the game logs (and prints them
// to the debug log), for the host to read.
using System.Collections.Generic;
using UnityEngine;

namespace ALRIRIO
{
    public class AnalyticsController
    {
        public static AnalyticsController instance = new AnalyticsController();

        /// <summary>Each event logged: its name and its values.</summary>
        public readonly List<string> events = new List<string>();

        public void LogCompletedMissionEvent(string missionId) => Record("mission_completed " + missionId);

        public void LogCompletedTutorialEvent(string stepName, string stepId, bool completed)
            => Record("tutorial_step " + stepName + " " + stepId + " " + completed);

        public void LogSuperPowerUsed(string characterId) => Record("superpower_used " + characterId);

        void Record(string analyticsEvent)
        {
            events.Add(analyticsEvent);
            Debug.Log("analytics: " + analyticsEvent);
        }
    }
}
