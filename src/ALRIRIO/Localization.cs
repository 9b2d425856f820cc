using System;

namespace ALRIRIO
{
    /// <summary>
    /// The game's texts in the player's language.
    /// </summary>
    public static class Localization
    {
        public static string GetString(string key, params object[] args)
        {
            throw new NotImplementedException();
        }
    }
}
