/*
 * Keeps an initialized flag in step with the game-initialized event: it subscribes while enabled,
 * sets the flag once per enable, and clears it on disable. Initialize does no other work.
 */
using UnityEngine;

namespace ALRIRIO
{
    public class IslandUnlocker : MonoBehaviour
    {
        private bool initialized;

        private void OnEnable()
        {
            GameController.OnGameInitializedEvent += Initialize;
        }

        private void OnDisable()
        {
            GameController.OnGameInitializedEvent -= Initialize;
            initialized = false;
        }

        void Initialize()
        {
            if (initialized)
            {
                return;
            }
            initialized = true;
        }
    }
}
