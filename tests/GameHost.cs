/*
 * Sets up a fresh game scene for each test: Start resets the engine, points the data path and the
 * remote settings file into one save folder, loads the game scene and runs two frames. Click runs
 * one frame after invoking a named button's handler.
 */
using System.IO;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>Starts the example's game scene for a test, with its own save folder and remote settings.</summary>
static class GameHost
{
    public static string SaveDir;

    public static void Start(string saveDir = null, string remoteSettings = "{}")
    {
        Engine.Reset();
        // Passing an earlier SaveDir restarts the game on the same saved files.
        SaveDir = saveDir ?? Directory.CreateTempSubdirectory().FullName;
        Application.persistentDataPath = SaveDir;
        RemoteSettings.settingsPath = Path.Combine(SaveDir, "remote-settings.json");
        File.WriteAllText(RemoteSettings.settingsPath, remoteSettings);
        Engine.Load(Scenes.Game);
        Engine.Frame(0.1f);
        Engine.Frame(0.1f);
    }

    public static GameObject Find(string name) => GameObject.Find(name);

    public static string Text(string name) => Find(name).GetComponent<TextMeshProUGUI>().text;

    public static void Click(string name)
    {
        Find(name).GetComponent<Button>().onClick.Invoke();
        Engine.Frame(0.1f);
    }
}
