using System;
using UnityEngine;

namespace ALRIRIO
{
    /// <summary>
    /// The player's resources, items and progress.
    /// </summary>
    public class PlayerController : MonoBehaviour
    {
        public static PlayerController instance;

        public delegate void ResourceCollectedAction(Resource type, int level);
        public static event ResourceCollectedAction OnResourceCollectedAction;

        public delegate void GameResumedAction();
        public static event GameResumedAction OnGameResumedAction;

        public PlayerData data = new PlayerData();

        public double GetCoins(int level) { throw new NotImplementedException(); }
        public void AddCoins(double amount, int level, bool applyMultipliers = true) { throw new NotImplementedException(); }
        public double GetCoinMultipliers(double amount, int level) { throw new NotImplementedException(); }
        public int GetGems() { throw new NotImplementedException(); }
        public void AddGems(int amount) { throw new NotImplementedException(); }
        public void UseGems(int cost, string category, string item) { throw new NotImplementedException(); }
        public double GetResource(Resource type, int level) { throw new NotImplementedException(); }
        public void AddResource(string type, double amount, int level) { throw new NotImplementedException(); }
        public int GetItemCount(string type) { throw new NotImplementedException(); }
        public void AddItem(string type, int count) { throw new NotImplementedException(); }
        public double GetIdleCoinsAmountForTime(double seconds, int level) { throw new NotImplementedException(); }
        public int GetSegmentVariable(string key) { throw new NotImplementedException(); }
    }
}
