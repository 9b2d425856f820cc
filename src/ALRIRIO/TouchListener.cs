using UnityEngine;

namespace ALRIRIO
{
    /// <summary>
    /// Tells this object when it is tapped.
    /// </summary>
    public class TouchListener : MonoBehaviour
    {
    }
}
