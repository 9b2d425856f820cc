/*
 * Runs one tappable fishing buoy from spawn to removal. Start rolls a rarity, colors the buoy,
 * shows its fish children, attaches a progress bar and starts a timer that destroys the object
 * after baseLifetime seconds. Each tap advances the bar. The tap that makes the count equal the
 * rarity-scaled maximum pays coins through GetReward and replaces the timer with a 5-second one.
 * hideCoroutine holds the pending timer so it can be stopped and swapped.
 */
using System;
using System.Collections;
using UnityEngine;

namespace ALRIRIO
{
    [RequireComponent(typeof(ProgressBarUI))]
    public class FishCatchable : MonoBehaviour
    {
        public int fishCaught;
        private double amountCaught;
        public Animator buoy;
        public int fishCount = 1;
        public Renderer rend;
        public FishType type;
        public ParticleSystem tapFX;
        public float baseLifetime = 10;
        public float maxProgressCount = 5;
        public float currentProgressCount = 0;
        public ProgressBarUI progress;
        public IEnumerator hideCoroutine;

        private void Start()
        {
            this.hideCoroutine = Hide();
            this.rend = buoy.gameObject.GetComponent<Renderer>();
            // Loads the ProgressBar prefab from Resources and parents it here, so destroying the
            // buoy also removes the bar.
            this.progress = Instantiate((ProgressBarUI) Resources.Load("ProgressBar", typeof(ProgressBarUI)));
            this.progress.transform.SetParent(transform);
            this.progress.transform.localPosition = new Vector3(-2, 2.5f, -2);

            // Rarity has to be chosen before painting and before scaling maxProgressCount, because
            // both read type.
            ChooseRarity();
            Paint();
            SpawnFish();
            StartCoroutine(hideCoroutine);
            // Tap target becomes the type's integer value plus one times the default: a value of 2
            // turns 5 into 15. Start runs once, so the scaling happens once.
            this.maxProgressCount *= (int) this.type + 1;
            this.progress.maxValue = this.maxProgressCount;
            this.progress.minValue = 0;
        }

        private void Paint()
        {
            switch (this.type)
            {
                case FishType.Common:
                    this.rend.material.color = new Color(128 / 255f, 128 / 255f, 128 / 255f, 1.0f);
                    break;
                case FishType.Uncommon:
                    this.rend.material.color = new Color(1, 0, 1, 1);
                    break;
                case FishType.Rare:
                    this.rend.material.color = new Color(128 / 255f, 1, 128 / 255f, 1);
                    break;
                case FishType.Epic:
                    this.rend.material.color = new Color(1, 1, 128 / 255f, 1);
                    break;
                case FishType.Legendary:
                    this.rend.material.color = new Color(1, 1, 0, 1);
                    break;
            }
        }

        private void ChooseRarity()
        {
            // The int overload excludes 100, so number is 1 to 99: 94–99 (6 values) Legendary,
            // 86–93 (8) Epic, 71–85 (15) Rare, 51–70 (20) Uncommon, 1–50 (50) Common.
            float number = UnityEngine.Random.Range(1, 100);
            if (number > 93)
            {
                this.type = FishType.Legendary;
            }
            else if (number > 85)
            {
                this.type = FishType.Epic;
            }
            else if (number > 70)
            {
                this.type = FishType.Rare;
            }
            else if (number > 50)
            {
                this.type = FishType.Uncommon;
            }
            else if (number > 0)
            {
                this.type = FishType.Common;
            }
        }

        private void SpawnFish()
        {
            // Looks children up by the names Fish1 to FishN and skips any name with no match.
            for (var i = 1; i <= this.fishCount; i++)
            {
                var fish = transform.Find("Fish" + i);
                if (fish != null)
                {
                    fish.gameObject.SetActive(true);
                }
            }
        }

        public void ALRIRIOEventOnTouch()
        {
            this.buoy.Play("BuoyJump");
            this.tapFX.Clear();
            this.tapFX.Play();
            // Both counters rise together: currentProgressCount drives the bar and the completion
            // check, while fishCaught multiplies the reward and picks which Fish child GetReward
            // removes.
            this.currentProgressCount++;
            this.fishCaught++;
            this.progress.SetValue(this.currentProgressCount);
            // On the tap that fills the bar the reward is paid once and the remaining life is cut
            // to 5 seconds by restarting Hide. The old coroutine is stopped first so only one
            // destroy is pending.
            if (this.currentProgressCount == this.maxProgressCount)
            {
                GetReward();
                StopCoroutine(this.hideCoroutine);
                // This is set before the new Hide is created and started, because Hide reads it
                // when it begins.
                this.baseLifetime = 5;
                this.hideCoroutine = Hide();
                StartCoroutine(hideCoroutine);
            }
        }

        public void GetReward()
        {
            // Reward is the level's coin output, times 50 under TapBoost, times fishCaught, times
            // the type value plus one. Output 10, fishCaught 15 and value 2 give 10×15×3 = 450, or
            // 22,500 with TapBoost.
            this.amountCaught = GameController.instance.GetCurrentCoinOutput(GameController.instance.currentLevel);
            if (SuperPowerController.instance.IsSuperPowerActive(SuperPowerType.TapBoost))
            {
                this.amountCaught *= 50;
            }

            this.amountCaught = this.amountCaught * fishCaught * (1 + (int) type);
            PlayerController.instance.AddCoins(this.amountCaught, GameController.instance.currentLevel, false);
            var fish = transform.Find("Fish" + this.fishCaught);
            if (fish != null)
            {
                Destroy(fish.gameObject);
            }

            // Coin-effect arguments also scale with type: a value of 2 passes 9 and 0.3.
            UIController.instance.DispenseCoins(gameObject, 3 * (1 + (int) type), 0.1f * (1 + (int) type), 0f);
            UIController.instance.TriggerStringFX("<sprite=1>" +
                                                  Numberify.GetNumberAsString(
                                                      PlayerController.instance.GetCoinMultipliers(this.amountCaught,
                                                          GameController.instance.currentLevel), 1), this.transform);
        }

        private IEnumerator Hide()
        {
            yield return new WaitForSeconds(this.baseLifetime);
            Destroy(gameObject);
        }
    }
}
