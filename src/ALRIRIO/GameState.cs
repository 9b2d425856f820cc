/*
 * Holds the player data and achievements that are saved; units stay only in memory. SetAchievement
 * removes every stored entry with the same id before adding, so GetAchievement finds at most one.
 */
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
        public PlayerData player = new PlayerData();
        public List<Achievement> achievements = new List<Achievement>();

        /// <summary>
        /// The units standing on the islands now.
        /// </summary>
        [NonSerialized]
        public List<Unit> units = new List<Unit>();

        public Achievement GetAchievement(string id)
        {
            return achievements.Find(a => a.id == id);
        }

        public Achievement SetAchievement(Achievement achievement)
        {
            achievements.RemoveAll(a => a.id == achievement.id);
            achievements.Add(achievement);
            return achievement;
        }

        public Unit GetUnitById(string id)
        {
            // Null slots in the list are skipped rather than dereferenced.
            return units.Find(u => u != null && u.id == id);
        }
    }
}
