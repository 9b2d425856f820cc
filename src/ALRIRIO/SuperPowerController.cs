/*
 * Keeps the super powers that have been activated in a list and counts each down every frame,
 * first through its lifetime and then through its cooldown. A power leaves the list once both have
 * reached zero. Activating a power restarts both timers, and after that and after every frame each
 * SuperPowerUI card that has a power is refreshed. Cards are initialized when GameController
 * raises its game-initialized event, which this component listens to only while it is enabled.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace ALRIRIO
{
    /// <summary>
    /// Runs the survivors' super powers: once activated a power lasts its lifetime, then cools down;
    /// the power cards in the scene are initialized when the game is ready and follow as time passes.
    /// </summary>
    public class SuperPowerController : MonoBehaviour
    {
        public static SuperPowerController instance;

        readonly List<SuperPower> running = new List<SuperPower>();

        void Awake()
        {
            instance = this;
        }

        void OnEnable()
        {
            GameController.OnGameInitializedEvent += InitializeCards;
        }

        void OnDisable()
        {
            GameController.OnGameInitializedEvent -= InitializeCards;
        }

        void InitializeCards()
        {
            foreach (SuperPowerUI card in FindObjectsOfType<SuperPowerUI>())
            {
                card.Initialize();
            }
        }

        public void ActivateSuperPower(SuperPower superPower)
        {
            // Activating a power that is already running restarts both of its timers, and the
            // Contains check keeps it in the list only once.
            superPower.lifetime = superPower.baseLifetime;
            superPower.cooldown = superPower.baseCooldown;
            if (!running.Contains(superPower))
            {
                running.Add(superPower);
            }
            UpdateCards();
        }

        public bool IsSuperPowerActive(SuperPowerType type)
        {
            // A power that is cooling down stays in the list but counts as inactive here.
            return running.Exists(power => power.type == type && power.lifetime > 0);
        }

        void Update()
        {
            foreach (SuperPower power in running)
            {
                if (power.lifetime > 0)
                {
                    // Cooldown starts to fall only after lifetime has reached zero, so a power
                    // with lifetime 5 and cooldown 10 leaves the list about 15 seconds after it is
                    // activated.
                    power.lifetime = Math.Max(0, power.lifetime - Time.deltaTime);
                }
                else
                {
                    power.cooldown = Math.Max(0, power.cooldown - Time.deltaTime);
                }
            }
            // Spent powers are removed after the loop, because removing them from the list inside
            // the foreach would make the enumerator throw.
            running.RemoveAll(power => power.lifetime <= 0 && power.cooldown <= 0);
            UpdateCards();
        }

        void UpdateCards()
        {
            foreach (SuperPowerUI card in FindObjectsOfType<SuperPowerUI>())
            {
                // Cards with no power assigned are skipped.
                if (card.superPower != null)
                {
                    card.UpdateUI();
                }
            }
        }
    }
}
