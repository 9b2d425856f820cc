/*
 * Component holding a reference to one IAPObject bundle asset.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

namespace ALRIRIO
{
    public class IAPBundleDataUI : MonoBehaviour
    {
        public IAPObject bundle;
    } 
}
