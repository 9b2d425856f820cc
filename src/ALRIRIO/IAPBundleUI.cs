/*
 * Fills a bundle card from its IAPObject: title, description, icon sprites, a sale label, and the
 * localized store price once a store controller is available. UpdateUI runs on Start and again
 * from OnInitialized. Each time, it first copies IAPController's shared store controller if set,
 * so the price appears whether the store initialized before or after the card. Buy passes the
 * bundle id to IAPController.
 */
using TMPro;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;

namespace ALRIRIO
{
    public class IAPBundleUI : MonoBehaviour
    {
        public IAPObject bundle;
        public TextMeshProUGUI title;
        public TextMeshProUGUI description;
        public TextMeshProUGUI originalPriceText;
        public TextMeshProUGUI priceText;
        public TextMeshProUGUI valueText;
        IStoreController m_StoreController;
        public Image icon;
        public Image icon2;
        public Image icon3;
        public Image icon4;
        public Image icon5;
        public Image iconSecondary;
        public Image iconTertiary;

        void Start()
        {
            UpdateUI();
        }

        public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
        {
            m_StoreController = controller;
            UpdateUI();
        }

        public void UpdateUI()
        {
            CheckStoreController();

            if (m_StoreController != null)
            {
                // Products are looked up by the bundle id, so it must equal the store product id.
                // With no match, the price text keeps its prefab value.
                Product storeProduct = m_StoreController.products.WithID(bundle.id);
                if (storeProduct != null)
                {
                    priceText.text = storeProduct.metadata.localizedPriceString;
                }
            }

            title.text = bundle.title;
            description.text = bundle.description;

            // Null sprites are skipped so the prefab's default images stay in place.
            if (bundle.icon != null)
            {
                icon.sprite = bundle.icon;
                icon2.sprite = bundle.icon;
                icon3.sprite = bundle.icon;
                icon4.sprite = bundle.icon;
                icon5.sprite = bundle.icon;
            }

            if (bundle.iconSecondary != null)
            {
                iconSecondary.sprite = bundle.iconSecondary;
            }

            if (bundle.iconTertiary != null)
            {
                iconTertiary.sprite = bundle.iconTertiary;
            }

            // The value text is only written when there is a discount; otherwise it keeps its
            // prefab text.
            if (bundle.originalPrice > bundle.price)
            {
                valueText.text = "SALE" + "<br>" + "-" + Numberify.GetNumberAsString((1f - (bundle.price / bundle.originalPrice)) * 100f, 0) + "%";
            }
            
        }

        private void CheckStoreController()
        {
            if (IAPController.m_StoreController != null)
            {
                m_StoreController = IAPController.m_StoreController;
            }

        }

        public void Buy()
        {
            IAPController.instance.BuyConsumable(bundle.id);
        }
    }
}
