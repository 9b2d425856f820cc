/*
 * Tracks one mission's progress and completion. Progress arrives through MissionController's
 * progress event, and CheckStatus completes the mission when progress reaches the target or when a
 * type-specific check of live game state already meets it: coins, wood, a built unit, an upgrade
 * level, or a survivor's level or assignment. Completion marks the data done, closes several
 * views, shows a reward popup, grants the reward and logs analytics. RunAfterMissionTasks then
 * sets the tutorial step and activates the units listed in data.unlockAfterCompletion, once per
 * instance. CompleteMissionStep runs the success dialogue and camera move once and asks
 * MissionController to update the campaign.
 */
using UnityEngine;
using UnityEngine.Events;

namespace ALRIRIO
{
    public class MissionDataUI : MonoBehaviour
    {
        public MissionData data;
        public MissionUI missionUI;
        /// <summary>
        /// Set once RunAfterMissionTasks has run. CheckStatus uses it to finish those tasks for
        /// missions that are already marked completed.
        /// </summary>
        public bool afterMissionTasksDone;
        /// <summary>
        /// Lets the dialogue and camera move in CompleteMissionStep happen only once, while the
        /// campaign update still runs on each call.
        /// </summary>
        public bool completeMissionStepTaken;

        public void Initialize()
        {
        }

        void OnEnable()
        {
            // Every enabled MissionDataUI receives every progress event, and AddProgress filters
            // by active state and type.
            MissionController.OnMissionProgressEvent += AddProgress;
        }

        void OnDisable()
        {
            MissionController.OnMissionProgressEvent -= AddProgress;
        }

        public void AddProgress(MissionType _type, double amount)
        {
            // Zero or negative amounts add nothing but still reach CheckStatus below.
            if (data.active && data.type == _type && amount > 0d)
            {
                data.progress += amount;
                if (missionUI != null)
                {
                    missionUI.Flash();
                    missionUI.UpdateStatus();
                }


            }
            // Runs for every event, even of other types, so the state-based checks can complete
            // the active mission whenever any progress is reported.
            CheckStatus();
        }

        public void CheckStatus()
        {
            // Reaching the target by progress is checked first; otherwise the switch compares the
            // target against current game state.
            if (data.active && !data.completed && data.progress >= data.target)
            {
                ForceCompleteMission();
            }
            else if (data.active && !data.completed)
            {
                switch (data.type)
                {
                    case MissionType.CollectGold:
                        // Check if that amount is in the inventory
                        if (PlayerController.instance.GetCoins(GameController.instance.currentLevel) >= data.target)
                        {
                            ForceCompleteMission();
                        }

                        break;
                    case MissionType.CollectWood:
                        // Check if that amount is in the inventory
                        if (PlayerController.instance.GetResource(Resource.Wood, GameController.instance.currentLevel) >= data.target)
                        {
                            ForceCompleteMission();
                        }

                        break;
                    case MissionType.BuildHarbors:
                    case MissionType.BuildFishers:
                    case MissionType.BuildWatchtowers:
                    case MissionType.BuildForests:
                    case MissionType.BuildLumbermills:
                    case MissionType.BuildEscapeShip:
                        // Check if the target unit exists
                        if (GameController.instance.gameState.GetUnitById(data.targetId) != null)
                        {
                            ForceCompleteMission();
                        }

                        break;
                    case MissionType.UpgradeHarbor:
                    case MissionType.UpgradeWatchtower:
                    case MissionType.UpgradeFishingSpot:
                        // Check if that amount is reached
                        if (GameController.instance.gameState.GetUnitById(data.targetId) != null && GameController.instance.gameState.GetUnitById(data.targetId).subLevel > data.target)
                        {
                            ForceCompleteMission();
                        }

                        break;
                    case MissionType.UpgradeSurvivor:
                        // Check if that amount is reached
                        if (CharacterController.instance.GetCharacter(data.targetId).level > data.target)
                        {
                            ForceCompleteMission();
                        }
                        break;
                    case MissionType.AssignSurvivor:
                        // Check if that character is assigned
                        if (CharacterController.instance.GetCharacter(data.targetId).assignedTo != null && CharacterController.instance.GetCharacter(data.targetId).assignedTo != string.Empty)
                        {
                            ForceCompleteMission();
                        }

                        break;
                }
            }
            else if (data.completed && !afterMissionTasksDone)
            {
                RunAfterMissionTasks();
            }
        }

        public void ForceCompleteMission()
        {
            CompleteMission();
            RunAfterMissionTasks();
        }

        public void CompleteMission()
        {
            // Progress is set to exactly the target, raising it when a state-based check completed
            // the mission early and lowering any overshoot.
            data.progress = data.target;
            data.completed = true;
            data.active = false;

            UIController.instance.HideUpgradeView();
            UIController.instance.HideRewardTextFX();
            UIController.instance.HideSurvivorsView();
            UIController.instance.HideSurvivorSelectView();
            UIController.instance.HideCharacterDetailsView();

            string successText = "Yay, you just completed the " + data.title + " mission!" + "<br>";
            // The popup text covers only Coins, Gems and CoinsWood; chest rewards show the title
            // line alone.
            switch (data.rewardType)
            {
                case MissionRewardType.Coins:
                    successText += "Reward: <sprite=1> " + Numberify.GetNumberAsString(data.rewardAmount, 1);
                    break;
                case MissionRewardType.Gems:
                    successText += "Reward: <sprite=10> " + Numberify.GetNumberAsString(data.rewardAmount, 1);
                    break;
                case MissionRewardType.CoinsWood:
                    successText += "Reward: <sprite=1> " + Numberify.GetNumberAsString(data.rewardAmount, 1) + "<br>" + " <sprite=0> " + Numberify.GetNumberAsString(data.woodRewardAmount, 1);
                    break;
            }

            UIController.instance.Popup("Mission Complete", successText, "missionComplete");

            switch (data.rewardType)
            {
                case MissionRewardType.Coins:
                    PlayerController.instance.AddCoins(data.rewardAmount, GameController.instance.currentLevel);
                    break;
                case MissionRewardType.Gems:
                    // The cast truncates, so a rewardAmount of 12.7 grants 12 gems.
                    PlayerController.instance.AddGems((int)data.rewardAmount);
                    break;
                case MissionRewardType.ChestIffy:
                    GameController.instance.OpenPremadeChest(0d, 0, 0, 0, (int)data.rewardAmount, "iffy", 0);
                    break;
                case MissionRewardType.ChestJenny:
                    GameController.instance.OpenPremadeChest(0d, 0, 0, 0, (int)data.rewardAmount, "jenny", 0);
                    break;
                case MissionRewardType.ChestIffyGoldGems:
                    GameController.instance.OpenPremadeChest(1000d, 10, 0, 0, (int)data.rewardAmount, "iffy", 0);
                    break;
                case MissionRewardType.CoinsWood:
                    PlayerController.instance.AddCoins(data.rewardAmount, GameController.instance.currentLevel);
                    PlayerController.instance.AddResource("wood", data.woodRewardAmount, GameController.instance.currentLevel);
                    break;
            }

            AnalyticsController.instance.LogCompletedMissionEvent(data.id);

            // Only positive tutorial steps are recorded and logged, as "stepN" for step N.
            if (data.tutorialStep > 0)
            {

                PlayerController.instance.data.currentStepInt = data.tutorialStep;
                AnalyticsController.instance.LogCompletedTutorialEvent("step" + data.tutorialStep, "step" + data.tutorialStep, true);


            }
        }

        public void CompleteMissionStep()
        {
            if (!completeMissionStepTaken)
            {
                DialogueSequence sequence = DialogueController.instance.GetSequence(data.dialogueSequenceOnSuccess);
                if (sequence != null)
                {
                    sequence.RunSequence();
                }

                // Move the camera back if required
                if (data.moveCameraToAfterCompletion != Vector3.zero)
                {
                    GameController.instance.MoveCameraTo(data.moveCameraToAfterCompletion, 2f, 10f, true);
                }
            }

            completeMissionStepTaken = true;
            MissionController.instance.UpdateCampaignStatus();
        }

        public void RunAfterMissionTasks()
        {
            if (!afterMissionTasksDone)
            {
                // Sets the same step as CompleteMission, so missions finished through
                // CheckStatus's last branch record it too.
                if (data.tutorialStep > 0)
                {
                    PlayerController.instance.data.currentStepInt = data.tutorialStep;
                }

                UnlockUnitsAfterCompletion();

                afterMissionTasksDone = true;
            }
        }

        public void Activate()
        {
            // Completed missions are never reactivated.
            if (!data.completed)
            {
                data.active = true;
                MissionController.instance.SetActiveMission(data);
                MissionController.instance.UpdateMissionUI();
                MissionController.instance.SetActiveMissionDataUI(this);
            }
        }

        public void UnlockUnitsAfterCompletion()
        {
            // Unlock all the units that are available after this mission
            foreach (string unitToUnlock in data.unlockAfterCompletion)
            {
                // Each unit is found by name anywhere below the scene object named
                // UnlockableUnits, and that object is looked up again for every name.
                Transform unitDeepChildTransform = GameObject.Find("UnlockableUnits").transform.FindDeepChild(unitToUnlock);
                if (unitDeepChildTransform != null)
                {
                    GameObject unit = unitDeepChildTransform.gameObject;
                    if (unit != null)
                    {
                        // Already active units are skipped, so UnlockableUnit.Initialize runs only
                        // for units this call switches on.
                        if (unit.activeSelf == false)
                        {
                            unit.SetActive(true);
                            unit.GetComponent<UnlockableUnit>().Initialize();
                        }
                    }
                }         
            }
        }
    }
}
