using System;
using UnityEngine;

namespace ALRIRIO
{
    /// <summary>
    /// Runs the survivors' super powers: their lifetime, then their cooldown.
    /// </summary>
    public class SuperPowerController : MonoBehaviour
    {
        public static SuperPowerController instance;

        public void ActivateSuperPower(SuperPower superPower) { throw new NotImplementedException(); }
        public bool IsSuperPowerActive(SuperPowerType type) { throw new NotImplementedException(); }
    }
}
