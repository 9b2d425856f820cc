/*
 * Shows one mission from its MissionData: the title, one of three status icons, and, while the
 * mission is active, a progress slider with "progress/target" text and the reward amount.
 * Initialize hides the reward, sets the title, then runs UpdateTick and UpdateStatus, so data must
 * be assigned before it is called. Flash plays a scale pulse through the Bump coroutine, and the
 * bumping flag keeps a second pulse from starting while one is running.
 */
using System.Collections;
using TMPro;
using UnityEngine.UI;
using UnityEngine;

namespace ALRIRIO
{
    public class MissionUI : MonoBehaviour
    {
        public MissionData data;
        
        public TextMeshProUGUI title;
        public Image statusOn;
        public Image statusOff;
        public Image statusActive;

        public Slider progress;
        public TextMeshProUGUI progressText;
        public Image reward;
        public TextMeshProUGUI rewardText;

        /// <summary>
        /// True while Bump runs; Flash reads it to ignore repeat calls.
        /// </summary>
        public bool bumping;
        
        public void Initialize()
        {
            reward.gameObject.SetActive(false);
            
            title.text = data.title;
            UpdateTick();
            UpdateStatus();
        }

        public void UpdateStatus()
        {
            if (data.active)
            {
                progress.gameObject.SetActive(true);
                // Fills the slider by the share of the target reached so far.
                progress.value = (float)(data.progress / data.target);

                progressText.text = Numberify.GetNumberAsString(data.progress) + "/" + Numberify.GetNumberAsString(data.target);
                
                reward.gameObject.SetActive(true);
                rewardText.text = Numberify.GetNumberAsString(data.rewardAmount);
            }
            else
            {
                progress.gameObject.SetActive(false);
                reward.gameObject.SetActive(false);
            }
        }

        public void UpdateTick()
        {
            // Completed is checked before active, so a completed mission shows the On icon even if
            // active is still set; each branch leaves exactly one of the three icons visible.
            if (data.completed)
            {
                statusOff.gameObject.SetActive(false);
                statusOn.gameObject.SetActive(true);
                statusActive.gameObject.SetActive(false);
            }
            else if (data.active)
            {
                statusOff.gameObject.SetActive(false);
                statusOn.gameObject.SetActive(false);
                statusActive.gameObject.SetActive(true);
            }
            else
            {
                statusOff.gameObject.SetActive(true);
                statusOn.gameObject.SetActive(false);
                statusActive.gameObject.SetActive(false);
            }
        }
        
        public void Flash()
        {
            if (!bumping) StartCoroutine(Bump());
        }
        
        IEnumerator Bump()
        {
            bumping = true;
            
            // Each frame moves 35% of the remaining distance toward 1.2, which Lerp never reaches
            // exactly, so the loop stops past 1.19: from 1.0 the x scale goes 1.07, 1.1155, and so
            // on, passing 1.19 on the seventh frame.
            while(transform.localScale.x < 1.19f)
            {
                transform.localScale = Vector3.Lerp(transform.localScale, new Vector3(1.2f,1.2f,1.2f), 0.35f);
                // Waits one frame between steps.
                yield return true;
            }

            // Shrinks only until x drops below 1.1; the next line then snaps the scale to exactly
            // one.
            while (transform.localScale.x > 1.1f)
            {
                transform.localScale = Vector3.Lerp(transform.localScale, Vector3.one, 0.35f);
                yield return true;
            }
            
            transform.localScale = Vector3.one;

            bumping = false;
        }
    }
}
