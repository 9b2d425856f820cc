using System;
using UnityEngine;

namespace ALRIRIO
{
    /// <summary>
    /// A unit that stays hidden until a mission unlocks it.
    /// </summary>
    public class UnlockableUnit : MonoBehaviour
    {
        public void Initialize() { throw new NotImplementedException(); }
    }
}
