/*
 * Shows one purchasable bundle at a time and rotates through the bundle definitions held as
 * children of IAPBundleDataContainer. A half-second coroutine, started in Awake, counts down the
 * player's stored bundle lifetime once Initialize has run from the game-initialized event. When
 * the lifetime goes negative, no bundle is loaded, or a purchase was recorded, it calls
 * CheckBundleRotationStatus. That method clears the shown bundle, reloads the stored id or picks
 * the one after it (wrapping to the first), and resets the lifetime and purchase count. LoadBundle
 * instantiates the display prefab and writes the chosen id back to player data.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;

namespace ALRIRIO
{
    public class IAPBundleRotationUI : MonoBehaviour
    {
        /// <summary>
        /// Singleton reference. Awake keeps the first instance and destroys the GameObject of any
        /// later one.
        /// </summary>
        public static IAPBundleRotationUI instance;
        public Transform IAPBundleDataContainer;
        public Transform IAPBundleUIContainer;
        public int bundleIndex;
        /// <summary>
        /// Lifetime in seconds given to a bundle, written into iapBundleLifetime whenever the old
        /// one expires or a purchase is recorded.
        /// </summary>
        public float rotationTimePerBundle = 86400; // 24h
        public float cooldownAfterRotation = 21600; // 6h
        public TextMeshProUGUI timer;
        /// <summary>
        /// Set by Initialize and cleared in OnDisable. The coroutine does nothing until it is true.
        /// </summary>
        bool initialized;
        /// <summary>
        /// True only after LoadBundle found and instantiated a matching bundle. While it is false,
        /// each tick retries the load.
        /// </summary>
        public bool bundleLoaded;
        public IAPBundleUI pfIAPBundleUI;
        public IAPObject currentBundle;
        public IEnumerator updateBundleStatusCoroutine;

        // Use this for initialization
        void Awake()
        {
            if (instance == null)
            {
                instance = this;
            }
            else if (instance != this)
            {
                Destroy(gameObject);
            }
            // The coroutine starts here rather than in Initialize, so it runs from Awake but stays
            // idle until the initialized flag is set.
            updateBundleStatusCoroutine = UpdateBundleStatus();
            StartCoroutine(updateBundleStatusCoroutine);
        }

        void OnEnable()
        {
            // Subscribing here, and unsubscribing with a flag reset in OnDisable, lets Initialize
            // run again after each re-enable when the event fires.
            GameController.OnGameInitializedEvent += Initialize;
        }

        void OnDisable()
        {
            GameController.OnGameInitializedEvent -= Initialize;
            initialized = false;
        }

        public void Initialize()
        {
            if (initialized)
            {
                return;
            }

            Dbg.Log("Initializing IAP Bundle Rotation UI");

            CheckBundleRotationStatus();

            initialized = true;
        }

        IEnumerator UpdateBundleStatus()
        {
            while (true)
            {
                if (initialized)
                {
                    // Each tick subtracts 0.5, matching the 0.5 s wait below, so the lifetime is
                    // counted in seconds. The default 86400 runs out after 172800 ticks.
                    PlayerController.instance.data.iapBundleLifetime -= 0.5;
                    // Also rotates after a purchase, and retries while no bundle is loaded, so an
                    // empty or failed load is attempted again every half second.
                    if (PlayerController.instance.data.iapBundleLifetime < 0d || !bundleLoaded || PlayerController.instance.data.iapBundleBought > 0)
                    {
                        CheckBundleRotationStatus();
                    }

                    // Update UI
                    timer.text = Numberify.GetSecondsAsHMS(PlayerController.instance.data.iapBundleLifetime);
                }

                yield return new WaitForSeconds(0.5f);
            }
        }

        void CheckBundleRotationStatus()
        {
            Dbg.Log("Bundle lifetime: " + PlayerController.instance.data.iapBundleLifetime);
            // These are the coroutine's three conditions. At startup with a stored, unexpired
            // lifetime and nothing loaded, only !bundleLoaded holds, so the stored bundle is
            // reloaded without its time being reset.
            if (PlayerController.instance.data.iapBundleBought > 0 || PlayerController.instance.data.iapBundleLifetime < 0d || !bundleLoaded)
            {
                // Remove current bundle (if it is loaded)
                foreach (Transform child in IAPBundleUIContainer)
                {
                    // Old display objects are destroyed before a new one is instantiated into the
                    // same container.
                    Destroy(child.gameObject);
                }

                bundleLoaded = false;

                // Find next bundle to use
                ChooseBundleToRotate();

                // Reset bundle lifetime
                if (PlayerController.instance.data.iapBundleLifetime < 0d || PlayerController.instance.data.iapBundleBought > 0)
                {
                    // The reset comes after ChooseBundleToRotate so the choice still sees the
                    // negative lifetime or the purchase. For example, a lifetime of -0.5 leads to
                    // FindNextBundle, after which the lifetime becomes 86400 and the bought count
                    // 0.
                    PlayerController.instance.data.iapBundleLifetime = rotationTimePerBundle;
                    PlayerController.instance.data.iapBundleBought = 0;
                }
            }
        }

        /// <summary>
        /// Reloads the stored bundle only when an id is stored, time is left and nothing was
        /// bought. Every other case moves on to the next bundle.
        /// </summary>
        void ChooseBundleToRotate()
        {
            // If lifetime time is greater than 0, then we can just load the bundle we have
            if (PlayerController.instance.data.currentIAPBundleId != null && PlayerController.instance.data.currentIAPBundleId != string.Empty && PlayerController.instance.data.iapBundleLifetime > 0d && PlayerController.instance.data.iapBundleBought == 0)
            {
                LoadBundle(PlayerController.instance.data.currentIAPBundleId);
            }
            // It's the first bundle that we show ever
            else if (PlayerController.instance.data.currentIAPBundleId == string.Empty)
            {
                FindNextBundle();
            }
            // Our timer is done, we should show the next bundle
            else if (PlayerController.instance.data.iapBundleLifetime < 0d)
            {
                FindNextBundle();
            }
            else
            {
                FindNextBundle();
            }
        }

        /// <summary>
        /// Walks the data container in child order and loads the child that follows the one
        /// matching the stored id. If the stored id is the last child or matches no child, the loop
        /// ends without loading and the first child is used, so bundles cycle A, B, C, A.
        /// </summary>
        void FindNextBundle()
        {
            Dbg.Log("Finding next bundle");
            bool found = false;

            foreach (Transform child in IAPBundleDataContainer)
            {
                IAPBundleDataUI data = child.gameObject.GetComponent<IAPBundleDataUI>();
                Dbg.Log("Current bundle " + PlayerController.instance.data.currentIAPBundleId);
                if (PlayerController.instance.data.currentIAPBundleId == data.bundle.id)
                {
                    found = true;
                }
                else if (found)
                {
                    LoadBundle(data.bundle.id);
                    return;
                }
            }

            // We didnt find the next bundle, so we load the first bundle again if there are any bundles we can show
            if (IAPBundleDataContainer.childCount > 0)
            {
                Dbg.Log("Showing first bundle");
                LoadBundle(IAPBundleDataContainer.GetChild(0).gameObject.GetComponent<IAPBundleDataUI>().bundle.id);
            }
        }

        /// <summary>
        /// Stops at the first data child whose id matches. It instantiates the display prefab under
        /// the UI container, hands it the bundle, and records the bundle as current both here and
        /// in player data.
        /// </summary>
        public void LoadBundle(string iapBundleId)
        {
            Dbg.Log("Loading bundle " + iapBundleId);
            foreach (Transform child in IAPBundleDataContainer)
            {
                IAPBundleDataUI data = child.gameObject.GetComponent<IAPBundleDataUI>();
                Dbg.Log("Checking " + data.bundle.id);
                if (iapBundleId == data.bundle.id)
                {
                    Dbg.Log("Found bundle " + iapBundleId + ", creating it");
                    IAPBundleUI iapBundleUI = Instantiate(pfIAPBundleUI, Vector3.zero, Quaternion.identity);
                    // SetParent keeps the world position by default, so scale and local position
                    // are reset afterwards to sit inside the container.
                    iapBundleUI.transform.SetParent(IAPBundleUIContainer);
                    iapBundleUI.transform.localScale = Vector3.one;
                    iapBundleUI.transform.localPosition = Vector3.zero;
                    currentBundle = data.bundle;
                    iapBundleUI.bundle = currentBundle;
                    PlayerController.instance.data.currentIAPBundleId = currentBundle.id;
                    bundleLoaded = true;
                    break;
                }
            }

            // If still not bundles, then we disable the rotation ui, because no bundles are available
            if (!bundleLoaded)
            {
                // An id with no matching child clears the stored id, so the next
                // ChooseBundleToRotate takes the empty-id branch and starts again from the first
                // bundle.
                PlayerController.instance.data.currentIAPBundleId = string.Empty;
            }
        }
    }
}
