using System.Collections.Generic;
using UnityEngine;

namespace ALRIRIO
{
    /// <summary>
    /// Runs the campaign: the missions in order, which one is active, and the mission events.
    /// </summary>
    public class MissionController : MonoBehaviour
    {
        public static MissionController instance;

        public delegate void MissionEvent(MissionType type, double amount);
        public static event MissionEvent OnMissionProgressEvent;
        public static event MissionEvent OnMissionStartEvent;
        public static event MissionEvent OnMissionCompleteEvent;

        /// <summary>
        /// The campaign's missions in the order they are played.
        /// </summary>
        public List<MissionDataUI> missions = new List<MissionDataUI>();
        public MissionData activeMission;
        public MissionDataUI activeMissionDataUI;
        MissionData completeAnnounced;

        void Awake()
        {
            instance = this;
        }

        void Start()
        {
            UpdateCampaignStatus();
        }

        /// <summary>
        /// Tells the missions that the player did something of that type, amount times.
        /// </summary>
        public static void ReportProgress(MissionType type, double amount)
        {
            OnMissionProgressEvent?.Invoke(type, amount);
        }

        public void SetActiveMission(MissionData mission)
        {
            if (activeMission != null && activeMission != mission)
            {
                activeMission.active = false;
            }
            activeMission = mission;
            OnMissionStartEvent?.Invoke(mission.type, mission.target);
        }

        public void SetActiveMissionDataUI(MissionDataUI missionDataUI)
        {
            activeMissionDataUI = missionDataUI;
        }

        public void UpdateMissionUI()
        {
            foreach (MissionDataUI mission in missions)
            {
                if (mission.missionUI != null)
                {
                    mission.missionUI.data = mission.data;
                    mission.missionUI.Initialize();
                }
            }
        }

        /// <summary>
        /// Announces the active mission once it is completed, then makes the first mission not
        /// completed yet the active one.
        /// </summary>
        public void UpdateCampaignStatus()
        {
            if (activeMission != null && activeMission.completed && completeAnnounced != activeMission)
            {
                completeAnnounced = activeMission;
                OnMissionCompleteEvent?.Invoke(activeMission.type, activeMission.target);
            }
            foreach (MissionDataUI mission in missions)
            {
                if (!mission.data.completed)
                {
                    if (!mission.data.active)
                    {
                        mission.Activate();
                    }
                    return;
                }
            }
            UpdateMissionUI();
        }

        /// <summary>
        /// Completes the step of the active mission once it is completed; the campaign then moves on,
        /// so a second call finds no completed mission to step.
        /// </summary>
        public void CompleteMissionStep()
        {
            if (activeMissionDataUI != null && activeMissionDataUI.data.completed)
            {
                activeMissionDataUI.CompleteMissionStep();
            }
        }
    }
}
