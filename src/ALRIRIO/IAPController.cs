/*
 * Starts the store with every bundle found in the scene's IAPBundleDataUI objects, each keyed by
 * its id and sold as a consumable. Once the store is ready, its controller is kept in a static
 * field and handed to every IAPBundleUI. BuyConsumable starts a purchase only for a product the
 * store knows and offers. The store then calls ProcessPurchase, which grants the bundle's content.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Purchasing;

namespace ALRIRIO
{
    /// <summary>
    /// Sells the bundles (those of the scene's bundle data) through the store and gives what a paid bundle holds.
    /// </summary>
    public class IAPController : MonoBehaviour, IStoreListener
    {
        public static IAPController instance;
        public static IStoreController m_StoreController;

        readonly Dictionary<string, IAPObject> bundles = new Dictionary<string, IAPObject>();

        void Awake()
        {
            instance = this;
        }

        void Start()
        {
            ConfigurationBuilder builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
            foreach (IAPBundleDataUI data in FindObjectsOfType<IAPBundleDataUI>())
            {
                // A later data object with the same id overwrites the earlier bundle in this map.
                bundles[data.bundle.id] = data.bundle;
                builder.AddProduct(data.bundle.id, ProductType.Consumable);
            }
            UnityPurchasing.Initialize(this, builder);
        }

        public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
        {
            m_StoreController = controller;
            foreach (IAPBundleUI bundleUI in FindObjectsOfType<IAPBundleUI>())
            {
                bundleUI.OnInitialized(controller, extensions);
            }
        }

        public void OnInitializeFailed(InitializationFailureReason error)
        {
            Debug.Log("Store initialization failed: " + error);
        }

        public void BuyConsumable(string productId)
        {
            // The controller is null until OnInitialized runs, so a purchase asked for earlier is
            // refused and logged.
            Product product = m_StoreController?.products.WithID(productId);
            if (product == null || !product.availableToPurchase)
            {
                Debug.Log("Not purchasing " + productId + ": not found or not available for purchase");
                return;
            }
            m_StoreController.InitiatePurchase(product);
        }

        /// <summary>
        /// A paid bundle gives its coins (to the current island) and gems, and marks the bundle bought so that the shop moves on.
        /// </summary>
        public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
        {
            // The indexer throws for a product id not gathered in Start.
            IAPObject bundle = bundles[e.purchasedProduct.definition.id];
            foreach (KeyValuePair<IAPBundleContentType, double> item in bundle.content)
            {
                if (item.Key == IAPBundleContentType.Coins)
                {
                    PlayerController.instance.AddCoins(item.Value, GameController.instance.currentLevel);
                }
                else
                {
                    // Any content type other than Coins counts as gems, and the cast drops the
                    // fraction: 2.9 gives 2.
                    PlayerController.instance.AddGems((int)item.Value);
                }
            }
            // Set to 1 on every purchase, as a flag rather than a count.
            PlayerController.instance.data.iapBundleBought = 1;
            // Complete tells the store that the grant is done.
            return PurchaseProcessingResult.Complete;
        }

        public void OnPurchaseFailed(Product product, PurchaseFailureReason reason)
        {
            Debug.Log("Purchase of " + product.definition.id + " failed: " + reason);
        }
    }
}
