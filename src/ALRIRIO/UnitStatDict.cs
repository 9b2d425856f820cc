/*
 * Serializable Dict subclass mapping string keys to UnitStatModel values.
 */
using System;
using UnityEngine;

namespace ALRIRIO
{
    [Serializable]
    public class UnitStatDict : Dict<string, UnitStatModel>
    {
    }
}
