/*
 * Serializable stat record: id, level, base value and current value.
 */
using System;

namespace ALRIRIO
{
    [Serializable]
    public class UnitStatModel
    {
        public string id;
        public int level;
        public float baseValue;
        public float currentValue;
    }
}
