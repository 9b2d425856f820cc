// Stand-in for the Unity player loop, for the host (the example and the tests) to drive: it loads a
// scene built in code, runs frames and calls the scripts' messages in Unity's order: Awake and
// OnEnable when an object becomes active, Start before a script's first Update, then Update,
// coroutines and Invoke, and Destroy at the end of the frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> roots = new List<GameObject>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<(MonoBehaviour target, string method, double at)> invokes = new List<(MonoBehaviour, string, double)>();
        static readonly List<Object> pendingDestroy = new List<Object>();
        static int loading;
        static int frame;
        static double now;

        /// <summary>Unloads the scene (its scripts get OnDisable, its objects are destroyed) and empties
        /// the clock, as a new play session.</summary>
        public static void Reset()
        {
            foreach (var go in roots.ToArray())
            {
                if (go.activeInHierarchy) DeactivateHierarchy(go);
                MarkDestroyed(go);
            }
            roots.Clear();
            coroutines.Clear();
            invokes.Clear();
            pendingDestroy.Clear();
            loading = 0;
            frame = 0;
            now = 0;
            Time.deltaTime = 0;
            Input.mousePosition = Vector3.zero;
            Input.mouseButtonDown = false;
        }

        /// <summary>
        /// Builds a scene: the objects made inside build get Awake and OnEnable only once all of
        /// them are made and wired, as a scene loaded from a file.
        /// </summary>
        public static void Load(Action build) => Build(build, () => roots.ToArray());

        /// <summary>Runs build with Awake and OnEnable held back, then gives them to the objects
        /// that wake returns (unless an outer build is still running).</summary>
        internal static void Build(Action build, Func<IEnumerable<GameObject>> wake)
        {
            loading++;
            try { build(); }
            finally { loading--; }
            if (loading == 0)
            {
                foreach (var go in wake()) ActivateHierarchy(go);
            }
        }

        /// <summary>Takes an object out of the scene so that it serves as a prefab to clone.</summary>
        public static T MakePrefab<T>(T obj) where T : Object
        {
            var go = obj is Component c ? c.gameObject : (GameObject)(Object)obj;
            roots.Remove(go);
            go.isPrefab = true;
            return obj;
        }

        /// <summary>Runs one frame of dt seconds.</summary>
        public static void Frame(float dt)
        {
            frame++;
            now += dt;
            Time.deltaTime = dt;

            foreach (var mb in ActiveScripts())
            {
                if (!mb.started && mb.enabled && mb.gameObject.activeInHierarchy && !mb.destroyed)
                {
                    mb.started = true;
                    Call(mb, "Start");
                }
            }
            foreach (var mb in ActiveScripts())
            {
                if (mb.started && mb.enabled && mb.gameObject.activeInHierarchy && !mb.destroyed) Call(mb, "Update");
            }
            foreach (var co in coroutines.ToArray())
            {
                if (!co.done && co.frameYielded < frame && co.resumeAt <= now + 1e-6 && (co.waitingFor == null || co.waitingFor.done)) Step(co);
            }
            foreach (var inv in invokes.ToArray())
            {
                if (inv.at <= now + 1e-6 && invokes.Remove(inv) && !inv.target.destroyed) CallByName(inv.target, inv.method, null);
            }
            coroutines.RemoveAll(c => c.done);
            DestroyPending();
        }

        /// <summary>Runs frames of dt seconds until the given seconds have passed.</summary>
        public static void Run(double seconds, float dt = 0.1f)
        {
            double end = now + seconds - 1e-6;
            while (now < end) Frame(dt);
        }

        /// <summary>Moves the mouse to a screen position, pressed or not, and runs one frame.</summary>
        public static void Pointer(Vector3 screenPosition, bool press, float dt = 0.1f)
        {
            Input.mousePosition = screenPosition;
            Input.mouseButtonDown = press;
            Frame(dt);
            Input.mouseButtonDown = false;
        }

        /// <summary>Sends a message to every script in the scene, as the player does for pause and quit.</summary>
        public static void Broadcast(string method, object value = null)
        {
            foreach (var mb in ActiveScripts()) CallByName(mb, method, value);
        }

        internal static IEnumerable<GameObject> SceneObjects()
        {
            var list = new List<GameObject>();
            foreach (var root in roots.ToArray()) Collect(root, list);
            return list;
        }

        static void Collect(GameObject go, List<GameObject> list)
        {
            if (go.destroyed) return;
            list.Add(go);
            foreach (var child in go.transform.children.ToArray()) Collect(child.gameObject, list);
        }

        static List<MonoBehaviour> ActiveScripts()
        {
            var list = new List<MonoBehaviour>();
            foreach (var go in SceneObjects())
            {
                if (!go.activeInHierarchy) continue;
                foreach (var c in go.components.ToArray())
                {
                    if (c is MonoBehaviour mb && !mb.destroyed) list.Add(mb);
                }
            }
            return list;
        }

        internal static void Activate(Component c)
        {
            if (loading > 0 || !(c is MonoBehaviour mb)) return;
            if (!mb.awoken)
            {
                mb.awoken = true;
                Call(mb, "Awake");
            }
            if (mb.enabled && !mb.destroyed && mb.gameObject.activeInHierarchy) Enable(mb);
        }

        internal static void ActivateHierarchy(GameObject go)
        {
            if (loading > 0 || !go.activeInHierarchy) return;
            foreach (var c in go.components.ToArray()) Activate(c);
            foreach (Transform child in go.transform) ActivateHierarchy(child.gameObject);
        }

        internal static void DeactivateHierarchy(GameObject go)
        {
            foreach (var c in go.components.ToArray())
            {
                if (c is MonoBehaviour mb)
                {
                    Disable(mb);
                    StopCoroutine(mb, null);
                }
            }
            foreach (Transform child in go.transform) DeactivateHierarchy(child.gameObject);
        }

        internal static void Enable(MonoBehaviour mb)
        {
            if (mb.onEnableCalled || !mb.awoken) return;
            mb.onEnableCalled = true;
            Call(mb, "OnEnable");
        }

        internal static void Disable(MonoBehaviour mb)
        {
            if (!mb.onEnableCalled) return;
            mb.onEnableCalled = false;
            Call(mb, "OnDisable");
        }

        internal static void ScheduleDestroy(Object obj)
        {
            if (!pendingDestroy.Contains(obj)) pendingDestroy.Add(obj);
        }

        /// <summary>
        /// No OnDestroy is sent for anything destroyed here or in Reset, whereas Unity calls
        /// OnDestroy on each script of a destroyed object that had been active.
        /// </summary>
        static void DestroyPending()
        {
            while (pendingDestroy.Count > 0)
            {
                var obj = pendingDestroy[0];
                pendingDestroy.RemoveAt(0);
                if (obj.destroyed) continue;
                if (obj is GameObject go)
                {
                    if (go.activeInHierarchy) DeactivateHierarchy(go);
                    if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
                    else roots.Remove(go);
                    MarkDestroyed(go);
                }
                else if (obj is Component c)
                {
                    if (c is MonoBehaviour mb)
                    {
                        if (c.gameObject.activeInHierarchy) Disable(mb);
                        StopCoroutine(mb, null);
                        CancelInvoke(mb);
                    }
                    c.gameObject.components.Remove(c);
                    c.destroyed = true;
                }
                else
                {
                    obj.destroyed = true;
                }
            }
        }

        static void MarkDestroyed(GameObject go)
        {
            foreach (Transform child in go.transform) MarkDestroyed(child.gameObject);
            foreach (var c in go.components)
            {
                if (c is MonoBehaviour mb) CancelInvoke(mb);
                c.destroyed = true;
            }
            go.destroyed = true;
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var co = new Coroutine(owner, routine);
            coroutines.Add(co);
            Step(co);
            return co;
        }

        internal static void StopCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            foreach (var co in coroutines)
            {
                if (co.owner == (object)owner && (routine == null || co.routine == routine)) co.done = true;
            }
        }

        /// <summary>Runs a coroutine to its next yield: null or any other value waits a frame,
        /// WaitForSeconds waits its time, an IEnumerator or Coroutine runs to its end first.</summary>
        static void Step(Coroutine co)
        {
            co.waitingFor = null;
            while (!co.done && co.stack.Count > 0)
            {
                var top = co.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    break;
                }
                if (!more)
                {
                    co.stack.Pop();
                    continue;
                }
                var y = top.Current;
                co.frameYielded = frame;
                co.resumeAt = 0;
                if (y is WaitForSeconds w) co.resumeAt = now + w.seconds;
                else if (y is IEnumerator nested) { co.stack.Push(nested); continue; }
                else if (y is Coroutine other) co.waitingFor = other;
                return;
            }
            co.done = true;
        }

        internal static void Invoke(MonoBehaviour target, string method, float delay)
        {
            invokes.Add((target, method, now + delay));
        }

        internal static void CancelInvoke(MonoBehaviour target)
        {
            invokes.RemoveAll(i => i.target == (object)target);
        }

        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        static MethodInfo FindMethod(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out var m)) return m;
            for (var t = type; t != null && m == null; t = t.BaseType)
            {
                foreach (var candidate in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (candidate.Name == name && candidate.GetParameters().Length <= 1) { m = candidate; break; }
                }
            }
            methods[(type, name)] = m;
            return m;
        }

        static void Call(MonoBehaviour mb, string name) => CallByName(mb, name, null);

        internal static void CallByName(MonoBehaviour mb, string name, object value)
        {
            var m = FindMethod(mb.GetType(), name);
            if (m == null) return;
            var ps = m.GetParameters();
            object[] args = ps.Length == 0 ? null : new[] { value == null ? null : Convert(value, ps[0].ParameterType) };
            try
            {
                var result = m.Invoke(mb, args);
                // Only Start is run as a coroutine when it returns an IEnumerator, whereas Unity
                // also runs collision and trigger messages that way.
                if (result is IEnumerator routine && name == "Start") StartCoroutine(mb, routine);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
        }

        static object Convert(object value, Type type)
        {
            if (type.IsInstanceOfType(value)) return value;
            if (value is string s)
            {
                if (type == typeof(int)) return int.Parse(s);
                if (type == typeof(float)) return float.Parse(s, System.Globalization.CultureInfo.InvariantCulture);
                if (type == typeof(double)) return double.Parse(s, System.Globalization.CultureInfo.InvariantCulture);
                if (type == typeof(bool)) return bool.Parse(s);
                if (type.IsEnum) return Enum.Parse(type, s);
            }
            return System.Convert.ChangeType(value, type);
        }
    }

    public static class Time
    {
        /// <summary>
        /// This is a writable field so that Frame and Reset can set it, whereas in Unity deltaTime
        /// is a read-only property.
        /// </summary>
        public static float deltaTime;
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
}
