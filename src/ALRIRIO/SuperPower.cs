/*
 * Serializable super power: text, type, and base and current cooldown and lifetime, defaulting to
 * 3600 and 60.
 */
using System;
using UnityEngine;

namespace ALRIRIO
{
    [Serializable]
    public class SuperPower
    {
        public string title;
        public string description;
        public double baseCooldown = 3600;
        public double baseLifetime = 60;
        public double cooldown;
        public double lifetime;
        public SuperPowerType type;
    } 
}
