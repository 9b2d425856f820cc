using System;
using System.Collections.Generic;
using UnityEngine;

namespace ALRIRIO
{
    /// <summary>
    /// The game's texts in the player's language, from the strings file in Resources/Localization.
    /// </summary>
    public static class Localization
    {
        [Serializable]
        class StringTable
        {
            public List<Entry> entries = new List<Entry>();
        }

        [Serializable]
        class Entry
        {
            public string key;
            public string value;
        }

        static Dictionary<string, string> strings;

        /// <summary>
        /// The text for the key, formatted with the args when there are any; the key itself where the file has no text for it.
        /// </summary>
        public static string GetString(string key, params object[] args)
        {
            if (strings == null)
            {
                strings = new Dictionary<string, string>();
                TextAsset file = Resources.Load<TextAsset>("Localization/strings");
                if (file != null)
                {
                    foreach (Entry entry in JsonUtility.FromJson<StringTable>(file.text).entries)
                    {
                        strings[entry.key] = entry.value;
                    }
                }
            }
            string text = key != null && strings.TryGetValue(key, out string found) ? found : key;
            return args == null || args.Length == 0 ? text : string.Format(text, args);
        }
    }
}
