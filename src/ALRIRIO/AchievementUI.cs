/*
 * Shows one achievement card with a title, a description, the next tier's reward, a progress bar
 * and three stars. While enabled with update set, the card re-runs Initialize when the game
 * resumes and takes progress events. Initialize merges the stored achievement with this card's
 * targets and type. AddProgress adds up matching progress, and crossing the current tier's target
 * calls LevelUp. LevelUp adds a star, spawns a copy of the card on the master canvas as a popup
 * that grows in, hides after 4 s and is destroyed after 10 s, resets progress and pays that tier's
 * coins and gems.
 */
using System.Collections.Generic;
using TMPro;
using DoozyUI;
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

namespace ALRIRIO
{
    public class AchievementUI : MonoBehaviour
    {
        /// <summary>
        /// When game state already holds this achievement, Initialize swaps this for the stored
        /// object, so stars and progress change that object directly.
        /// </summary>
        public Achievement data;
        public Slider progress;
        public TextMeshProUGUI title;
        public TextMeshProUGUI description;
        public TextMeshProUGUI rewards;
        public TextMeshProUGUI progressText;
        public bool initialized;
        public Sprite starOff;
        public Sprite starOn;
        public Transform starsContainer;
        public string titleText;
        public string descriptionText;
        public string rewardsText;
        /// <summary>
        /// Indexed by tier: reaching the second star pays rewardsCoins[1], and UpdateUI shows entry
        /// [stars] as the next reward.
        /// </summary>
        public double[] rewardsCoins;
        public int[] rewardsGems;
        public ParticleSystem[] starEffect;
        /// <summary>
        /// Set to false on popup copies so that AddProgress counts nothing on them.
        /// </summary>
        public bool update = true;
        public int levelClaimed;
        
        void OnEnable()
        {
            if (update)
            {
                PlayerController.OnGameResumedAction += Initialize;
                AchievementsController.OnAchievementProgressEvent += AddProgress;
            }
        }

        void OnDisable()
        {
            // Unsubscribes even when update is false, since removing a handler that was never
            // added does nothing.
            PlayerController.OnGameResumedAction -= Initialize;
            AchievementsController.OnAchievementProgressEvent -= AddProgress;
        }
        
        public void Initialize()
        {
            initialized = true;
            // Targets and type from this component overwrite the stored values, while stars and
            // progress keep their stored values.
            Achievement existingAchievement = GameController.instance.gameState.GetAchievement(data.id);
            if(existingAchievement != null)
            {
                existingAchievement.targets = data.targets;
                existingAchievement.type = data.type;
                data = existingAchievement;
            }
            else
            {
                existingAchievement = GameController.instance.gameState.SetAchievement(data); 
            }
            existingAchievement.CheckStatus();
            UpdateUI();
        }

        IEnumerator Show()
        {
            // Moves 20% of the remaining distance each frame: from zero the scale goes 0.2, 0.36,
            // 0.488 and so on toward one.
            while(transform.localScale != Vector3.one)
            {
                transform.localScale = Vector3.Lerp(transform.localScale, Vector3.one, 0.2f);

                yield return null;
            }
        }

        public void AddProgress(AchievementProgressType type, double amount)
        {
            if(update)
            {
                // Progress is ignored until the player's currentStepInt is above 9.
                if(PlayerController.instance.data.currentStepInt > 9)
                {
                    if(type == data.type)
                    {
                        data.progress += amount;
                        // Keeps the index into targets within 0–2. Example: stars 1, targets[1]
                        // 50, progress 40 plus 15 gives 55, which calls LevelUp. Once three stars
                        // are reached, progress still adds up but nothing more is triggered.
                        if (data.stars < 3)
                        {
                            if(data.progress >= (data.targets[data.stars]))
                            {
                                LevelUp();
                            }
                        }
                        UpdateUI();
                    }
                }
            }
        }

        public void LevelUp()
        {
            AddStar();

            GameObject clone = Instantiate(gameObject);
            clone.GetComponent<AchievementUI>().update = false;
            clone.transform.SetParent(UIManager.GetMasterCanvas(true).transform);
            clone.transform.localScale = Vector3.zero;
            clone.GetComponent<RectTransform>().sizeDelta = GetComponent<RectTransform>().sizeDelta;
            clone.GetComponent<RectTransform>().anchoredPosition = new Vector2(0.5f, 1);
            clone.GetComponent<RectTransform>().anchorMax = new Vector2(0.5f, 1);
            clone.GetComponent<RectTransform>().anchorMin = new Vector2(0.5f, 1);


            StartCoroutine(clone.GetComponent<AchievementUI>().Show());
            // The popup shows the text, target and reward of the tier just completed rather than
            // the next one.
            clone.GetComponent<AchievementUI>().UpdateUI(data.stars - 1);
            clone.GetComponent<AchievementUI>().HideAfterDelay();
            clone.GetComponent<AchievementUI>().DestroyAfterDelay();
            clone.GetComponent<AchievementUI>().ShowStarAfterDelay();
            // The index stars−1 picks the effect for the star just earned.
            clone.GetComponent<AchievementUI>().starEffect[data.stars - 1].Play();
            // Reset after the popup's texts are set. Any amount past the target is dropped, not
            // carried over.
            data.progress = 0;

            if (rewardsCoins.Length > 0)
            {
                if (rewardsCoins[data.stars - 1] > 0)
                {
                    PlayerController.instance.AddCoins(rewardsCoins[data.stars - 1], GameController.instance.currentLevel, false);
                    // Dispenses 20 coins from the star just earned on the popup.
                    UIController.instance.DispenseCoins(clone.GetComponent<AchievementUI>().starsContainer.GetChild(data.stars - 1).gameObject, 20, 0f, 0f);
                }                
            }

            if(rewardsGems.Length > 0)
            {
                if (rewardsGems[data.stars - 1] > 0)
                {
                    PlayerController.instance.AddGems(rewardsGems[data.stars - 1]);
                }
            }
        }

        /// <summary>
        /// −1 means use data.stars, which makes the argument an optional override for the popup.
        /// </summary>
        public void UpdateUI(int stars = -1)
        {   
            if(stars < 0)
            {
                stars = data.stars;
            }

            title.text = titleText;
            description.text = descriptionText;
            if(stars < 3)
            {
                string rewardString = string.Empty;
                // Each reward part appears only if its array has an entry for this tier. Gems come
                // before coins.
                if (rewardsGems.Length > stars)
                {
                    rewardString = "<sprite=10>" + Numberify.GetNumberAsString(rewardsGems[stars], 1) + " ";
                }
                if (rewardsCoins.Length > stars)
                {
                    rewardString = rewardString + "<sprite=1> " + Numberify.GetNumberAsString(rewardsCoins[stars], 1);
                }
                rewards.text = rewardString;

                progressText.text = Numberify.GetNumberAsString(data.progress, 1) + "/" + Numberify.GetNumberAsString(data.targets[stars], 1);
                // Fraction of the current tier's target: 30 of 120 sets the slider to 0.25.
                progress.value = (float)(data.progress/data.targets[stars]);
            }
            else
            {
                rewards.text = string.Empty;
                // At three stars the card shows COMPLETE! instead of a reward and target.
                progressText.text = "COMPLETE!";
            }
            // All stars are cleared first, then the first data.stars are lit, so the sprites
            // always match data.stars.
            ResetStars();
            ShowStars();
        }

        public void ResetStars()
        {
            foreach(Transform star in starsContainer)
            {
                star.gameObject.GetComponent<Image>().sprite = Resources.Load<Sprite>("Sprites/StarOff");
            }
        }

        public void AddStar()
        {
            data.stars += 1;
            UpdateUI();
        }

        public void ShowStarAfterDelay()
        {
            // Invoke looks the method up by its name string, so renaming ShowStars, HideAfterSecs
            // or DestroyAfterSecs silently stops these delayed calls.
            Invoke("ShowStars", 1);
        }

        public void ShowStars()
        {
            int i = 0;
            foreach(Transform star in starsContainer)
            {
                if(data.stars > i)
                {
                    star.gameObject.GetComponent<Image>().sprite = Resources.Load<Sprite>("Sprites/Star");
                }
                i ++ ;
            }
        }

        public void HideAfterDelay()
        {
            Invoke("HideAfterSecs", 4f);
        }

        public void HideAfterSecs()
        {
            // Hides through the DoozyUI UIElement on this object. The destroy comes six seconds
            // later.
            GetComponent<UIElement>().Hide(false);
        }

        public void DestroyAfterDelay()
        {
            Invoke("DestroyAfterSecs", 10);
        }

        public void DestroyAfterSecs()
        {
            Destroy(gameObject);
        }

        public void CheckStatus()
        {
        }
    }
}
