/*
 * Shows the player's amount of one resource type, refreshing on PlayerController's
 * resource-collected and game-resumed events. Handlers subscribe in OnEnable and unsubscribe in
 * OnDisable. UpdateUI ignores events for other resource types or other levels, and does nothing
 * until Initialize has run. Coins show the current level's count plus per-second output, gems show
 * a plain integer, and wood, stone and metal show the level's amount. After each refresh, the
 * "CoinCounter" animation plays if an Animator was found.
 */
using System.Collections;
using TMPro;
using UnityEngine;

namespace ALRIRIO
{
    public class ResourceCounterUI : MonoBehaviour
    {
        public TextMeshProUGUI counterText;
        public Resource type;

        /// <summary>
        /// Set only inside BumpCoroutine.
        /// </summary>
        bool bumping;

        /// <summary>
        /// Unity calls OnEnable before Start, so events can arrive before Initialize; this flag
        /// keeps UpdateUI from writing text until then.
        /// </summary>
        bool initialized;

        Animator animator;

        private void Start()
        {
            Initialize();
        }

        private void OnEnable()
        {
            PlayerController.OnResourceCollectedAction += UpdateUI;
            PlayerController.OnGameResumedAction += Initialize;
        }

        private void OnDisable()
        {
            PlayerController.OnResourceCollectedAction -= UpdateUI;
            PlayerController.OnGameResumedAction -= Initialize;
        }

        public void Initialize()
        {
            initialized = true;
            
            // This runs before the Animator is looked up, so the very first refresh plays no
            // animation; later calls, such as on game resume, already have it.
            UpdateUI(type, GameController.instance.currentLevel);

            if (GetComponent<Animator>())
            {
                animator = GetComponent<Animator>();
            }
        }

        public void UpdateUI(Resource resourceType, int level)
        {
            if (initialized && resourceType == type && level == GameController.instance.currentLevel)
            {
                switch (type)
                {
                    case Resource.Coin:
                        // The br and size tags are TextMeshPro rich text that put the per-second
                        // rate on a second line at half size.
                        counterText.text = Numberify.GetNumberAsString(PlayerController.instance.GetCoins(GameController.instance.currentLevel)) + "<br><size=50%>[" + Numberify.GetNumberAsString(GameController.instance.GetCurrentCoinOutput()) + "/sec]";
                        break;
                    
                    case Resource.Gem:
                        Dbg.Log("Setting gems to " + PlayerController.instance.GetGems());
                        // Gems are written with ToString rather than passed through Numberify.
                        counterText.text = PlayerController.instance.GetGems().ToString();
                        break;

                    case Resource.Wood:
                    case Resource.Stone:
                    case Resource.Metal:
                        counterText.text = Numberify.GetNumberAsString(PlayerController.instance.GetResource(type, GameController.instance.currentLevel));
                        break;
                }
                Bump();
            }
        }

        public void Bump()
        {
            if (animator != null)
            {
                // The same "CoinCounter" state is played for every resource type.
                animator.Play("CoinCounter");
            }
        }

        IEnumerator BumpCoroutine()
        {
            bumping = true;
            
            // Grows 50% of the way to 1.1 each frame: 1.05, 1.075, 1.0875, 1.09375, passing 1.09
            // on the fourth frame, then shrinks until below 1.05 and snaps to one.
            while(transform.localScale.x < 1.09f)
            {
                transform.localScale = Vector3.Lerp(transform.localScale, new Vector3(1.1f,1.1f,1.1f), 0.5f);
                yield return true;
            }

            while (transform.localScale.x > 1.05f)
            {
                transform.localScale = Vector3.Lerp(transform.localScale, Vector3.one, 0.5f);
                yield return true;
            }
            
            transform.localScale = Vector3.one;

            bumping = false;
        }
    }
}
