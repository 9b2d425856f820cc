using System;
using System.Collections.Generic;
using UnityEngine;

namespace ALRIRIO
{
    /// <summary>
    /// One mission of the campaign: what to do, how far the player is, and what completing it gives.
    /// </summary>
    [Serializable]
    public class MissionData
    {
        public string id;
        public string title;
        public MissionType type;
        public string targetId;
        public double progress;
        public double target;
        public bool active;
        public bool completed;
        public MissionRewardType rewardType;
        public double rewardAmount;
        public double woodRewardAmount;
        public int tutorialStep;
        public string dialogueSequenceOnSuccess;
        public Vector3 moveCameraToAfterCompletion;
        public List<string> unlockAfterCompletion = new List<string>();
    }
}
