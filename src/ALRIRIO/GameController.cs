using System;
using System.Collections;
using System.IO;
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

        /// <summary>
        /// Coins a second of the first island in a new game.
        /// </summary>
        public double startingCoinOutput = 1;
        public string saveFileName = "gamestate.json";

        string SavePath => Path.Combine(Application.persistentDataPath, saveFileName);
        readonly NotificationManager notifications = new NotificationManager();

        void Awake()
        {
            instance = this;
            notifications.Initialize();
        }

        /// <summary>
        /// Reads the saved state (a new game when there is none) before the other scripts start;
        /// once the loading screen has shown for a frame the state counts as loaded, the scene is
        /// told once that the game is ready, and the views that follow the state take it as on a resume.
        /// </summary>
        IEnumerator Start()
        {
            if (File.Exists(SavePath))
            {
                gameState = JsonUtility.FromJson<GameState>(File.ReadAllText(SavePath));
            }
            else
            {
                gameState = new GameState();
                gameState.player.GetIsland(0).coinsPerSecond = startingCoinOutput;
            }
            PlayerController.instance.data = gameState.player;
            yield return null;
            gameStateLoaded = true;
            OnGameInitializedEvent?.Invoke();
            PlayerController.instance.GameResumed();
        }

        /// <summary>
        /// On pause the state is saved and each found survivor whose power cools down gets a
        /// reminder for when it is ready (id 100 + its place among the survivors); on resume the
        /// reminders are cancelled.
        /// </summary>
        void OnApplicationPause(bool paused)
        {
            if (!paused)
            {
                notifications.CancelNotifications();
                return;
            }
            SaveGameState();
            int charIndex = 0;
            foreach (Character character in CharacterController.instance.GetCharacters().Values)
            {
                SuperPower power = character.superPower;
                if (character.cardsCollected > 0 && power.cooldown > 0)
                {
                    notifications.SendNotificationInSeconds(100 + charIndex, character.title, power.title + " is ready again!", power.lifetime + power.cooldown);
                }
                charIndex++;
            }
        }

        void OnApplicationQuit()
        {
            SaveGameState();
        }

        void SaveGameState()
        {
            if (!gameStateLoaded)
            {
                return;
            }
            gameState.player = PlayerController.instance.data;
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllText(SavePath, JsonUtility.ToJson(gameState));
        }

        public double GetCurrentCoinOutput()
        {
            return GetCurrentCoinOutput(currentLevel);
        }

        /// <summary>
        /// Coins a second of the island of that level, as the game state holds it.
        /// </summary>
        public double GetCurrentCoinOutput(int level)
        {
            return PlayerController.instance.data.GetIsland(level).coinsPerSecond;
        }

        /// <summary>
        /// Takes one token of the item and gives the current island the coins it makes in the item's amount of seconds.
        /// </summary>
        public void UseItem(InventoryItem item)
        {
            if (PlayerController.instance.GetItemCount(item.type) <= 0)
            {
                return;
            }
            PlayerController.instance.AddItem(item.type, -1);
            PlayerController.instance.AddCoins(PlayerController.instance.GetIdleCoinsAmountForTime(item.amount, currentLevel), currentLevel);
        }

        /// <summary>
        /// Gives a chest's coins (to the current island), gems and cards of the named survivor; the
        /// other three counts are contents that no chest of the game holds.
        /// </summary>
        public void OpenPremadeChest(double coins, int gems, int other1, int other2, int cards, string characterId, int other3)
        {
            if (coins > 0)
            {
                PlayerController.instance.AddCoins(coins, currentLevel);
            }
            if (gems > 0)
            {
                PlayerController.instance.AddGems(gems);
            }
            CharacterController.instance.GetCharacter(characterId).cardsCollected += cards;
        }

        /// <summary>
        /// Moves the main camera to the position over the given seconds.
        /// </summary>
        public void MoveCameraTo(Vector3 position, float duration, float zoom, bool smooth)
        {
            StartCoroutine(MoveCamera(Camera.main.transform, position, duration));
        }

        IEnumerator MoveCamera(Transform camera, Vector3 position, float duration)
        {
            Vector3 from = camera.position;
            for (float t = 0; t < duration; t += Time.deltaTime)
            {
                camera.position = Vector3.Lerp(from, position, t / duration);
                yield return null;
            }
            camera.position = position;
        }
    }
}
