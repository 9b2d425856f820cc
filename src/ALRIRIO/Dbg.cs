using UnityEngine;

namespace ALRIRIO
{
    /// <summary>
    /// The game's debug log.
    /// </summary>
    public static class Dbg
    {
        public static void Log(string message)
        {
            Debug.Log(message);
        }
    }
}
