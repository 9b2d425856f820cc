// Stand-in for Unity's engine services that the project calls: Debug, Application, Input, Camera,
// Collider and BoxCollider, Physics (Raycast), Material, Renderer and MeshRenderer, Animator,
// ParticleSystem, Sprite, TextAsset, Resources, JsonUtility and RemoteSettings. Input is set by
// the host; the camera maps a screen point (x, y) to a ray along +z through the world point (x, y).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using System.Reflection;
using System.Text.Json.Serialization;
using System.Text.Json.Serialization.Metadata;

namespace UnityEngine
{
    public enum LogType { Error, Log, Exception }

    public static class Debug
    {
        public static void Log(object message) => Send(message?.ToString(), LogType.Log);
        public static void LogError(object message) => Send(message?.ToString(), LogType.Error);
        public static void LogException(Exception e) => Send(e.GetType().Name + ": " + e.Message, LogType.Exception, e.StackTrace);

        static void Send(string text, LogType type, string stack = "")
        {
            var handler = Application.logMessageReceived;
            if (handler != null) handler(text, stack, type);
            else if (type != LogType.Log) Console.Error.WriteLine(text);
        }
    }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        /// <summary>Raised for every Debug message.</summary>
        public static LogCallback logMessageReceived;

        /// <summary>The player's version (Unity's player settings); the host sets it.</summary>
        public static string version = "1.0";

        /// <summary>Where the game keeps its files between runs; the host may point it elsewhere.</summary>
        public static string persistentDataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "unity-standin");
    }

    public static class Input
    {
        /// <summary>Set by the host: the pointer's screen position.</summary>
        public static Vector3 mousePosition;

        /// <summary>Set by the host for the frame in which the button went down.</summary>
        public static bool mouseButtonDown;

        public static bool GetMouseButtonDown(int button) => button == 0 && mouseButtonDown;
    }

    public class Camera : Behaviour
    {
        /// <summary>The first enabled camera in the scene.</summary>
        public static Camera main
        {
            get
            {
                foreach (var go in Engine.SceneObjects())
                {
                    var cam = go.GetComponent<Camera>();
                    if (cam != null && cam.enabled && go.activeInHierarchy) return cam;
                }
                return null;
            }
        }

        public Ray ScreenPointToRay(Vector3 position)
            => new Ray(new Vector3(position.x, position.y, transform.position.z), Vector3.forward);
    }

    public class Collider : Component
    {
        /// <summary>The box around the object's position that a ray can hit.</summary>
        public Vector3 size = Vector3.one;

        public bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = default;
            var min = transform.position - size * 0.5f;
            var max = transform.position + size * 0.5f;
            float enter = 0, exit = maxDistance;
            float[] o = { ray.origin.x, ray.origin.y, ray.origin.z }, d = { ray.direction.x, ray.direction.y, ray.direction.z };
            float[] lo = { min.x, min.y, min.z }, hi = { max.x, max.y, max.z };
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(d[i]) < 1e-8f)
                {
                    if (o[i] < lo[i] || o[i] > hi[i]) return false;
                    continue;
                }
                float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
                enter = Math.Max(enter, Math.Min(t1, t2));
                exit = Math.Min(exit, Math.Max(t1, t2));
                if (enter > exit) return false;
            }
            hitInfo = new RaycastHit { distance = enter, collider = this };
            return true;
        }
    }

    public class BoxCollider : Collider { }

    public static class Physics
    {
        /// <summary>The nearest collider of the scene's active objects that the ray hits.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity)
        {
            hitInfo = default;
            bool found = false;
            foreach (var collider in Object.FindObjectsOfType<Collider>())
            {
                if (collider.Raycast(ray, out var hit, maxDistance) && (!found || hit.distance < hitInfo.distance))
                {
                    hitInfo = hit;
                    found = true;
                }
            }
            return found;
        }
    }

    [Serializable]
    public class Material
    {
        public Color color = Color.white;
    }

    public class Renderer : Component
    {
        public Material material = new Material();
    }

    public class MeshRenderer : Renderer { }

    public class Animator : Behaviour
    {
        /// <summary>The state last played.</summary>
        public string currentState;

        public void Play(string stateName, int layer = -1, float normalizedTime = 0)
        {
            currentState = stateName;
        }
    }

    public class ParticleSystem : Component
    {
        /// <summary>Particles alive now, and whether the system is emitting.</summary>
        public int particleCount;
        public bool isPlaying;

        public void Clear() => particleCount = 0;
        public void Emit(int count) => particleCount += count;

        public void Play()
        {
            isPlaying = true;
        }
    }

    public class Sprite : Object { }

    /// <summary>A text file of the game's Resources folder.</summary>
    public class TextAsset : Object
    {
        public string text;
    }

    public static class Resources
    {
        static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

        /// <summary>The host registers the assets that the game loads by path (prefabs among them).</summary>
        public static void Register(string path, Object asset) => assets[path] = asset;

        public static T Load<T>(string path) where T : Object => (T)Load(path, typeof(T));

        /// <summary>A registered asset (or the component of that type on a registered prefab); a
        /// text asset is read from the Resources folder beside the program; a sprite that no one
        /// registered is a blank placeholder.</summary>
        public static Object Load(string path, Type type)
        {
            if (assets.TryGetValue(path, out var asset))
            {
                if (type.IsInstanceOfType(asset)) return asset;
                if (asset is GameObject go && typeof(Component).IsAssignableFrom(type)) return go.GetComponent(type);
            }
            if (type == typeof(TextAsset))
            {
                foreach (var ext in new[] { ".json", ".txt" })
                {
                    var file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ext);
                    if (File.Exists(file)) return new TextAsset { name = path, text = File.ReadAllText(file) };
                }
            }
            if (type == typeof(Sprite))
            {
                var blank = new Sprite { name = path };
                assets[path] = blank;
                return blank;
            }
            return null;
        }
    }

    /// <summary>Unity's JSON: the public fields of plain classes, without [NonSerialized] fields,
    /// properties or references to engine objects.</summary>
    public static class JsonUtility
    {
        static readonly JsonSerializerOptions options = new JsonSerializerOptions
        {
            IncludeFields = true,
            NumberHandling = JsonNumberHandling.AllowNamedFloatingPointLiterals,
            TypeInfoResolver = new DefaultJsonTypeInfoResolver { Modifiers = { UnityRules } },
        };

        static void UnityRules(JsonTypeInfo info)
        {
            if (info.Kind != JsonTypeInfoKind.Object) return;
            for (int i = info.Properties.Count - 1; i >= 0; i--)
            {
                var member = info.Properties[i].AttributeProvider;
                if (!(member is FieldInfo field) || field.IsNotSerialized || typeof(Object).IsAssignableFrom(field.FieldType)) info.Properties.RemoveAt(i);
            }
        }

        public static T FromJson<T>(string json) => JsonSerializer.Deserialize<T>(json, options);
        public static string ToJson(object obj) => JsonSerializer.Serialize(obj, obj.GetType(), options);
    }
}

namespace UnityEngine
{
    /// <summary>Stand-in for Unity's remote settings service: it reads its values from a JSON
    /// settings file (an object of names to values) at settingsPath.</summary>
    public static class RemoteSettings
    {
        public static string settingsPath = Path.Combine(AppContext.BaseDirectory, "remote-settings.json");

        public static int GetInt(string key, int defaultValue = 0)
        {
            if (!File.Exists(settingsPath)) return defaultValue;
            using var doc = JsonDocument.Parse(File.ReadAllText(settingsPath));
            return doc.RootElement.TryGetProperty(key, out var value) && value.TryGetInt32(out int result) ? result : defaultValue;
        }
    }
}
