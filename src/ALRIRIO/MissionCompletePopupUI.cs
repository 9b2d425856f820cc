/*
 * Completes the current mission step either when CompleteMissionStep is called or automatically 20
 * seconds after Start. The manual path stops the timer coroutine so the timeout does not complete
 * the step a second time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace ALRIRIO
{
    public class MissionCompletePopupUI : MonoBehaviour
    {
        IEnumerator completeMissionStepAutomatically;

        public void Start()
        {
            completeMissionStepAutomatically = CompleteMissionStepAutomatically();
            StartCoroutine(completeMissionStepAutomatically);
        }

        public void CompleteMissionStep()
        {
            MissionController.instance.CompleteMissionStep();
            StopCoroutine(completeMissionStepAutomatically);
        }

        IEnumerator CompleteMissionStepAutomatically()
        {
            yield return new WaitForSeconds(20f);
            CompleteMissionStep();
        }
    }
}
