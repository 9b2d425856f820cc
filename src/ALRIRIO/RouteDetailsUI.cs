using System;
using UnityEngine;

namespace ALRIRIO
{
    /// <summary>
    /// The details view of a trade route.
    /// </summary>
    public class RouteDetailsUI : MonoBehaviour
    {
        public Route parent;

        void Start()
        {
            foreach (RouteVehicleCargoButton button in GetComponentsInChildren<RouteVehicleCargoButton>(true))
            {
                button.Initialize(this);
            }
        }
    }

    /// <summary>
    /// A trade route and the vehicle that runs it now.
    /// </summary>
    [Serializable]
    public class Route
    {
        public RouteVehicle currentVehicle;
    }

    [Serializable]
    public class RouteVehicle
    {
        public int cargoSizeLevel;
    }
}
