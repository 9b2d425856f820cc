// The example: does the engine's part for a scene built in code (the first argument: demo or game;
// a second one names the events file of the live-ops server stand-in that it then starts on
// 127.0.0.1 for the game). It reads lines from standard input
//   wait SECONDS            runs frames for that long
//   touch NAME / hover NAME the mouse pressed / moved over that object
//   click NAME              presses the Button on that object
//   send NAME METHOD [ARG]  sends a message to that object, as a button bound in the inspector does
//   pause / resume          the game goes to the background / comes back
// and after each line prints what changed on screen: texts, meshes, and what Debug.Log printed.
using System;
using System.Collections.Generic;
using System.Globalization;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

static class Program
{
    const float FrameTime = 0.1f;
    static readonly Dictionary<string, string> shown = new Dictionary<string, string>();
    static readonly HashSet<string> seen = new HashSet<string>();
    static readonly HashSet<string> walked = new HashSet<string>();

    static int Main(string[] args)
    {
        CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        string scene = args.Length > 0 ? args[0] : "demo";
        using var liveOps = args.Length > 1 ? LiveOps.LiveOpsServer.Start(args[1]) : null;
        Scenes.LiveOpsServerUrl = liveOps?.Url ?? "";
        Application.logMessageReceived = (text, stack, type) => Console.WriteLine((type == LogType.Log ? "log: " : type + ": ") + text + (type == LogType.Exception ? "\n" + stack : ""));
        Engine.Reset();
        UnityEngine.Random.InitState(1);
        switch (scene)
        {
            case "demo": Engine.Load(Scenes.Demo); break;
            case "game": Engine.Load(Scenes.Game); break;
            default:
                Console.Error.WriteLine("unknown scene " + scene + " (demo, game)");
                return 2;
        }
        Engine.Frame(FrameTime);
        PrintChanges();

        string line;
        while ((line = Console.ReadLine()) != null)
        {
            line = line.Split('#')[0].Trim();
            var words = line.Split(' ', 4, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) continue;
            Console.WriteLine("> " + line);
            try
            {
                Run(words);
            }
            catch (Exception e)
            {
                Console.WriteLine("error: " + e.Message);
            }
            PrintChanges();
        }
        Engine.Broadcast("OnApplicationQuit");
        return 0;
    }

    static void Run(string[] words)
    {
        switch (words[0])
        {
            case "wait":
                Engine.Run(double.Parse(words[1], CultureInfo.InvariantCulture), FrameTime);
                break;
            case "touch":
            case "hover":
                Engine.Pointer(Find(words[1]).transform.position, words[0] == "touch", FrameTime);
                break;
            case "click":
                var button = Find(words[1]).GetComponent<Button>() ?? throw new Exception(words[1] + " has no Button");
                button.onClick.Invoke();
                Engine.Frame(FrameTime);
                break;
            case "send":
                Find(words[1]).SendMessage(words[2], words.Length > 3 ? words[3] : null);
                Engine.Frame(FrameTime);
                break;
            case "pause":
            case "resume":
                Engine.Broadcast("OnApplicationPause", words[0] == "pause");
                Engine.Frame(FrameTime);
                break;
            default:
                throw new Exception("unknown command " + words[0] + " (wait, touch, hover, click, send, pause, resume)");
        }
    }

    static GameObject Find(string name) => GameObject.Find(name) ?? throw new Exception("no active object named " + name);

    /// <summary>Prints each text and mesh whose state differs from what was printed last.</summary>
    static void PrintChanges()
    {
        seen.Clear();
        walked.Clear();
        foreach (var root in UnityEngine.Object.FindObjectsOfType<Transform>())
        {
            if (root.parent != null) continue;
            Walk(root, root.name);
        }
        foreach (var key in new List<string>(shown.Keys))
        {
            if (seen.Contains(key)) continue;
            shown.Remove(key);
            Console.WriteLine(key + ": (hidden)");
        }
    }

    static void Walk(Transform t, string path)
    {
        if (!t.gameObject.activeInHierarchy) return;
        for (int n = 2; walked.Contains(path); n++) path = path.Split('#')[0] + "#" + n;
        walked.Add(path);
        int before = seen.Count;
        var text = t.GetComponent<TextMeshProUGUI>();
        if (text != null) Show(path + " text", "\"" + text.text + "\"" + Describe(text.color));
        var mesh = t.GetComponent<MeshFilter>();
        if (mesh != null) Show(path + " mesh", mesh.mesh.vertexCount + " vertices, " + mesh.mesh.triangles.Length / 3 + " triangles");
        var image = t.GetComponent<Image>();
        if (image != null) Show(path + " image", image.enabled ? (image.sprite != null ? image.sprite.name : "shown") : "off");
        var slider = t.GetComponent<Slider>();
        if (slider != null) Show(path + " slider", slider.value.ToString("0.00", CultureInfo.InvariantCulture));
        if (t.GetComponent<Camera>() != null || t.GetComponent<UnityEngine.AI.NavMeshAgent>() != null) Show(path + " position", t.position.ToString());
        var animator = t.GetComponent<Animator>();
        if (animator != null && animator.currentState != null) Show(path + " animation", animator.currentState);
        var bar = t.GetComponent<ALRIRIO.ProgressBarUI>();
        if (bar != null && bar.progressBar != null) Show(path + " progress", bar.currentProgress.ToString("0.00", CultureInfo.InvariantCulture));
        var particles = t.GetComponent<ParticleSystem>();
        if (particles != null) Show(path + " particles", particles.particleCount + (particles.isPlaying ? " playing" : ""));
        if (seen.Count == before) Show(path, "shown");
        else if (!shown.ContainsKey(path)) shown[path] = "shown";
        seen.Add(path);
        foreach (Transform child in t) Walk(child, path + "/" + child.name);
    }

    static string Describe(Color c) => c == Color.white ? "" : string.Format(CultureInfo.InvariantCulture, " color ({0:0.00}, {1:0.00}, {2:0.00}, {3:0.00})", c.r, c.g, c.b, c.a);

    static void Show(string key, string value)
    {
        seen.Add(key);
        if (shown.TryGetValue(key, out var old) && old == value) return;
        shown[key] = value;
        Console.WriteLine(key + ": " + value);
    }
}
