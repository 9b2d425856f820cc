using System;
using UnityEngine;
using UnityEngine.Purchasing;

namespace ALRIRIO
{
    /// <summary>
    /// Sells the bundles through the store.
    /// </summary>
    public class IAPController : MonoBehaviour
    {
        public static IAPController instance;
        public static IStoreController m_StoreController;

        public void BuyConsumable(string productId) { throw new NotImplementedException(); }
    }
}
