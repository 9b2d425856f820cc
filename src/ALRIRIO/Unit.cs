using UnityEngine;

namespace ALRIRIO
{
    /// <summary>
    /// A building or spot of an island, with its upgrade level.
    /// </summary>
    public class Unit : MonoBehaviour
    {
        public string id;
        public int subLevel;
    }
}
