/*
 * Purchase offer stored as an asset made from the editor's create menu. It holds an id, texts,
 * current and original prices, three icons, and a Dict from content type to a double amount.
 */
using System;
using UnityEngine;

namespace ALRIRIO
{
    [CreateAssetMenu(fileName = "NewIAP", menuName = "ALRIRIO/IAP", order = 0)]
    public class IAPObject : ScriptableObject
    {
        [Serializable]
        public class IAPDict : Dict<IAPBundleContentType, double>
        {

        }
        public string id = "tropicempire.subtype.iap";
        public string title = "IAP Name";
        public string description = "IAP Description";
        public IAPDict content;
        public float originalPrice;
        public float price;
        public Sprite icon;
        public Sprite iconSecondary;
        public Sprite iconTertiary;
    }
}
