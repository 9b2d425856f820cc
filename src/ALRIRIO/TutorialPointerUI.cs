/*
 * Keeps a tutorial pointer alive only while its mission is the active one. Start polls every half
 * second until a GameObject named targetObjectId exists, then scales the pointer and checks the
 * mission. Mission start and complete events repeat that check while enabled, destroying the
 * pointer once another mission is active.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace ALRIRIO
{
    public class TutorialPointerUI : MonoBehaviour
    {
        public string targetObjectId;
        public string missionId;
        public GameObject targetObject;

        public bool worldPositioned = true;

        public Vector3 posAdjust = new Vector3(7, 0, -8);
        public Vector3 size = new Vector3(3, 3, 3);

        private bool initialized = false;
            
        void Start()
        {
            StartCoroutine(CheckTargetStatus());
        }

        /// <summary>
        /// If Initialize already succeeded, the loop is skipped and only the mission check runs.
        /// </summary>
        IEnumerator CheckTargetStatus()
        {
            while (!initialized)
            {
                Initialize(missionId, targetObjectId);
                yield return new WaitForSeconds(0.5f);
            }

            CheckStatus();
            initialized = true;
        }

        void OnEnable()
        {
            MissionController.OnMissionCompleteEvent += CheckStatus;
            MissionController.OnMissionStartEvent += CheckStatus;
        }

        void OnDisable()
        {
            MissionController.OnMissionCompleteEvent -= CheckStatus;
            MissionController.OnMissionStartEvent -= CheckStatus;
        }

        /// <summary>
        /// Lets the mission events reach the parameterless check; their type and amount are
        /// ignored.
        /// </summary>
        void CheckStatus(MissionType type, double amount)
        {
            CheckStatus();
        }
        
        void CheckStatus() //check if the active mission is where we want to be
        {
            if (MissionController.instance.activeMission.id != missionId)
            {
                //not our mission
                Destroy(gameObject);
            }
        }

        public void Initialize(string _missionId, string _targetObjectId = null)
        {
            missionId = _missionId;
            targetObjectId = _targetObjectId;
            // GameObject.Find returns null until an active object with that name exists, so the
            // coroutine keeps retrying.
            targetObject = GameObject.Find(targetObjectId);
            
            if(targetObject != null)
            {
                initialized = true;

                transform.localScale = size;
            }
        }
    }
}
