using System;
using System.Collections.Generic;

namespace ALRIRIO
{
    /// <summary>
    /// Dictionary that the game's data classes derive from so that their lookups can be saved.
    /// </summary>
    [Serializable]
    public class Dict<TKey, TValue> : Dictionary<TKey, TValue>
    {
    }
}
