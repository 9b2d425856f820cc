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

        void Awake()
        {
            instance = this;
        }

        void OnApplicationPause(bool paused)
        {
            if (!paused)
            {
                GameResumed();
            }
        }

        /// <summary>
        /// Tells the views that follow the game state to take it again.
        /// </summary>
        public void GameResumed()
        {
            OnGameResumedAction?.Invoke();
        }

        public double GetCoins(int level)
        {
            return data.GetIsland(level).coins;
        }

        public void AddCoins(double amount, int level, bool applyMultipliers = true)
        {
            if (applyMultipliers)
            {
                amount = GetCoinMultipliers(amount, level);
            }
            data.GetIsland(level).coins += amount;
            OnResourceCollectedAction?.Invoke(Resource.Coin, level);
            MissionController.ReportProgress(MissionType.CollectGold, amount);
            AchievementsController.ReportProgress(AchievementProgressType.CollectCoins, amount);
        }

        /// <summary>
        /// The amount with the player's coin multipliers applied; the game turns none on, so it stays as it is.
        /// </summary>
        public double GetCoinMultipliers(double amount, int level)
        {
            return amount;
        }

        public int GetGems()
        {
            return data.gems;
        }

        public void AddGems(int amount)
        {
            data.gems += amount;
            OnResourceCollectedAction?.Invoke(Resource.Gem, GameController.instance.currentLevel);
        }

        public void UseGems(int cost, string category, string item)
        {
            AddGems(-cost);
        }

        public double GetResource(Resource type, int level)
        {
            IslandData island = data.GetIsland(level);
            switch (type)
            {
                case Resource.Coin: return island.coins;
                case Resource.Gem: return data.gems;
                case Resource.Wood: return island.wood;
                case Resource.Stone: return island.stone;
                default: return island.metal;
            }
        }

        /// <summary>
        /// Adds wood, stone or metal (named as the Resource, in any case) to the island of that level.
        /// </summary>
        public void AddResource(string type, double amount, int level)
        {
            Resource resource = (Resource)Enum.Parse(typeof(Resource), type, true);
            IslandData island = data.GetIsland(level);
            switch (resource)
            {
                case Resource.Wood: island.wood += amount; break;
                case Resource.Stone: island.stone += amount; break;
                case Resource.Metal: island.metal += amount; break;
                default: throw new ArgumentException("Not an island resource: " + type);
            }
            OnResourceCollectedAction?.Invoke(resource, level);
            if (resource == Resource.Wood)
            {
                MissionController.ReportProgress(MissionType.CollectWood, amount);
            }
        }

        public int GetItemCount(string type)
        {
            return data.items.TryGetValue(type, out int count) ? count : 0;
        }

        public void AddItem(string type, int count)
        {
            data.items[type] = GetItemCount(type) + count;
        }

        /// <summary>
        /// The coins the island of that level makes in that many seconds.
        /// </summary>
        public double GetIdleCoinsAmountForTime(double seconds, int level)
        {
            return GameController.instance.GetCurrentCoinOutput(level) * seconds;
        }

        /// <summary>
        /// A value set for the player's segment in the remote settings (0 where none is set).
        /// </summary>
        public int GetSegmentVariable(string key)
        {
            return RemoteSettings.GetInt(key, 0);
        }
    }
}
