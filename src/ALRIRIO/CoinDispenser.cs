/*
 * Spawns coin effects one at a time through UIController. Dispense starts a coroutine that emits
 * amount coins spread evenly over timeToDispense seconds, at jittered positions near
 * coinDispensionPoint. DispenseAfterDelay first stores the count and duration in fields, because
 * the delayed Dispense takes no arguments and reads them back from those fields.
 */
using System;
using System.Collections;
using UnityEngine;

namespace ALRIRIO
{
    public class CoinDispenser : MonoBehaviour
    {
        public Transform coinDispensionPoint;
        public int amount;
        public float timeToDispense = 1;

        public void Dispense()
        {
            StartCoroutine(DispenseOverTime(this.amount));
        }

        public void DispenseAfterDelay(int _amount, float _timeToDispense = 1, float delay = 0)
        {
            this.amount = _amount;
            this.timeToDispense = _timeToDispense;
            // Invoke finds the method by its name string, so renaming Dispense breaks this call.
            this.Invoke("Dispense", delay);
        }

        private IEnumerator DispenseOverTime(int amount, string text = "")
        {
            var rand = new System.Random();
            for (var i = 0; i < amount; i++)
            {
                var dispensionPos = this.coinDispensionPoint.position;
                // Next(-3, 3) returns -3 to 2, so with the +2 each axis moves by -1 to 4 units.
                dispensionPos.x = dispensionPos.x + rand.Next(-3, 3) + 2;
                dispensionPos.y = dispensionPos.y + rand.Next(-3, 3) + 2;

                UIController.instance.TriggerFX("coin", this.coinDispensionPoint, dispensionPos, text);
                // Coins are spaced by total time over count: 10 coins in 1 second come 0.1 s
                // apart. With zero coins the loop never runs, so this division is never reached.
                yield return new WaitForSeconds(timeToDispense / amount);
            }
        }

        public void DestroyAfterDelay(float delay)
        {
            Invoke("DestroySelf", delay);
        }

        public void DestroySelf()
        {
            Destroy(this);
        }
    }
}
