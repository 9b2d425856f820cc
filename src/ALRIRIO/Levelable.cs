using UnityEngine;

namespace ALRIRIO
{
    /// <summary>
    /// Marks a unit that can be upgraded.
    /// </summary>
    public class Levelable : MonoBehaviour
    {
    }
}
