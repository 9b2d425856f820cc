using System;
using System.Collections.Generic;

namespace ALRIRIO
{
    /// <summary>
    /// What the game keeps between runs.
    /// </summary>
    [Serializable]
    public class GameState
    {
        public List<Achievement> achievements = new List<Achievement>();
        [NonSerialized]
        public List<Unit> units = new List<Unit>();

        public Achievement GetAchievement(string id)
        {
            throw new NotImplementedException();
        }

        public Achievement SetAchievement(Achievement achievement)
        {
            throw new NotImplementedException();
        }

        public Unit GetUnitById(string id)
        {
            throw new NotImplementedException();
        }
    }
}
