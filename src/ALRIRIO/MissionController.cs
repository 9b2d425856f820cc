using System;
using UnityEngine;

namespace ALRIRIO
{
    /// <summary>
    /// Runs the campaign: which mission is active, and the mission events.
    /// </summary>
    public class MissionController : MonoBehaviour
    {
        public static MissionController instance;

        public delegate void MissionEvent(MissionType type, double amount);
        public static event MissionEvent OnMissionProgressEvent;
        public static event MissionEvent OnMissionStartEvent;
        public static event MissionEvent OnMissionCompleteEvent;

        public MissionData activeMission;

        public void SetActiveMission(MissionData mission) { throw new NotImplementedException(); }
        public void SetActiveMissionDataUI(MissionDataUI missionDataUI) { throw new NotImplementedException(); }
        public void UpdateMissionUI() { throw new NotImplementedException(); }
        public void UpdateCampaignStatus() { throw new NotImplementedException(); }
        public void CompleteMissionStep() { throw new NotImplementedException(); }
    }
}
