/*
 * Mission settings stored as an editor-created asset. They cover display text, tutorial targets
 * and dialogue keys, reward type and amounts, progress values, and follow-up lists of ids, other
 * Mission assets and a camera position. Progress fields such as completed and amountCollected live
 * on the asset object itself, so every holder of the same Mission reference sees the same values.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

namespace ALRIRIO
{
    /// <summary>
    /// Object representing the data of a mission.
    /// </summary>
    [CreateAssetMenu(fileName = "NewMission", menuName = "ALRIRIO/Mission", order = 0)]
    public class Mission : ScriptableObject
    {
        public string id;
        public string title = "Mission Title";
        public string description = "Longer subtext segment containing some explaining information about the event that just happened.";
        public GameObject[] tutorialTargets;
        public string preTutorialDialogue;
        public string postTutorialDialogue;
        public string tutorialStep;
        public MissionRewardType rewardType;
        public double rewardAmount;
        public bool completed;
        public bool active;
        public int type;
        public float completionPercentage;
        public bool featured;
        public double amountCollected;
        public float targetAmount;
        public List<string> enablesAfterCompletion;
        public float reward;
        public bool activeInGUI;
        public string successText;
        public bool isChecked;
        public List<Mission> unlocksUnitsAfterCompletion;
        public Vector3 moveCameraToAfterCompletion;
    }
}
