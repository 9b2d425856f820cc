using System;
using UnityEngine;

namespace ALRIRIO
{
    /// <summary>
    /// Loads and saves the game state and tells the scene when the game is ready.
    /// </summary>
    public class GameController : MonoBehaviour
    {
        public static GameController instance;

        public delegate void GameInitializedEvent();
        public static event GameInitializedEvent OnGameInitializedEvent;

        public bool gameStateLoaded;
        public int currentLevel;
        public GameState gameState;

        public double GetCurrentCoinOutput()
        {
            throw new NotImplementedException();
        }

        public double GetCurrentCoinOutput(int level)
        {
            throw new NotImplementedException();
        }

        public void UseItem(InventoryItem item)
        {
            throw new NotImplementedException();
        }

        public void OpenPremadeChest(double coins, int gems, int minRarity, int maxRarity, int cards, string characterId, int chestLevel)
        {
            throw new NotImplementedException();
        }

        public void MoveCameraTo(Vector3 position, float duration, float zoom, bool smooth)
        {
            throw new NotImplementedException();
        }
    }
}
