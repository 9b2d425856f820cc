/*
 * Component exposing the TextMeshProUGUI title of a chest purchase dialog.
 */
using UnityEngine;
using TMPro;

namespace ALRIRIO
{
    public class ChestPurchaseConfirmDialog : MonoBehaviour
    {

        public TextMeshProUGUI title;
    } 
}
