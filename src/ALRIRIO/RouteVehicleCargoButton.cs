/*
 * Shows the unlock button only while the current vehicle's cargo size level is below this button's
 * level. UpdateUI refreshes that state and can be called again.
 */
using UnityEngine;
using ALRIRIO;
using UnityEngine.UI;

namespace ALRIRIO 
{
    public class RouteVehicleCargoButton : MonoBehaviour
    {
        public int level;
        public RouteDetailsUI detailsView;
        public Button unlockButton;

        public void Initialize(RouteDetailsUI routeDetails)
        {
            detailsView = routeDetails;
            UpdateUI();
        }

        public void UpdateUI()
        {
            // Equal or higher levels hide it; for example, level 3 with cargo level 2 shows it.
            if (detailsView.parent.currentVehicle.cargoSizeLevel < level)
            {
                unlockButton.gameObject.SetActive(true);
            }
            else
            {
                unlockButton.gameObject.SetActive(false);
            }
        }
    }
}
