// Stand-in for Unity's object model: Object, GameObject, Component, Behaviour, MonoBehaviour and
// ScriptableObject. Plain: the members the project calls, run by the frame loop in Engine.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name { get; set; }
        internal bool destroyed;

        // As in Unity, a destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = ReferenceEquals(a, null) || a.destroyed;
            bool bNull = ReferenceEquals(b, null) || b.destroyed;
            if (aNull || bNull) return aNull && bNull;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => o != null;
        public override bool Equals(object other) => other is Object o ? this == o : other == null && destroyed;
        public override int GetHashCode() => base.GetHashCode();
        /// <summary>
        /// Returns the bare name, unlike Unity, which adds the type in parentheses after it.
        /// </summary>
        public override string ToString() => name;

        public static T Instantiate<T>(T original) where T : Object => Cloner.Clone(original, null);

        /// <summary>
        /// The rotation argument is ignored, unlike Unity, which gives the clone that rotation;
        /// only the position is passed on.
        /// </summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
            => Cloner.Clone(original, position);

        /// <summary>The components of that type on the scene's active objects.</summary>
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            var list = new List<T>();
            foreach (var go in Engine.SceneObjects())
            {
                if (!go.activeInHierarchy) continue;
                if (go is T self) list.Add(self);
                foreach (var c in go.components)
                {
                    if (c is T t && !c.destroyed) list.Add(t);
                }
            }
            return list.ToArray();
        }

        /// <summary>Destroys a GameObject or one component at the end of the frame.</summary>
        public static void Destroy(Object obj)
        {
            if (!ReferenceEquals(obj, null)) Engine.ScheduleDestroy(obj);
        }
    }

    public class ScriptableObject : Object
    {
        /// <summary>
        /// Names the instance after its type, unlike Unity, where an instance made by
        /// CreateInstance starts with an empty name.
        /// </summary>
        public static T CreateInstance<T>() where T : ScriptableObject, new() => new T { name = typeof(T).Name };
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool isPrefab;
        bool active = true;

        public Transform transform { get; }
        public GameObject gameObject => this;

        public GameObject(string name, params Type[] componentTypes)
        {
            this.name = name;
            transform = Array.IndexOf(componentTypes, typeof(RectTransform)) >= 0 ? new RectTransform() : new Transform();
            transform.gameObject = this;
            components.Add(transform);
            Engine.roots.Add(this);
            foreach (var t in componentTypes)
            {
                if (t != typeof(RectTransform) && t != typeof(Transform)) AddComponent(t);
            }
        }

        public bool activeSelf => active;

        public bool activeInHierarchy
        {
            get
            {
                if (!active || destroyed) return false;
                var parent = transform.parent;
                return parent == null ? !isPrefab && Engine.roots.Contains(this) : parent.gameObject.activeInHierarchy;
            }
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = this;
            components.Add(c);
            foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                if (GetComponent(req.type) == null) AddComponent(req.type);
            }
            if (activeInHierarchy) Engine.Activate(c);
            return c;
        }

        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));

        public Component GetComponent(Type type)
        {
            foreach (var c in components)
            {
                if (!c.destroyed && type.IsInstanceOfType(c)) return c;
            }
            return null;
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var list = new List<T>();
            CollectInChildren(this, list, includeInactive);
            return list.ToArray();
        }

        static void CollectInChildren<T>(GameObject go, List<T> list, bool includeInactive)
        {
            if (!includeInactive && !go.activeSelf) return;
            foreach (var c in go.components)
            {
                if (c is T t && !c.destroyed) list.Add(t);
            }
            foreach (Transform child in go.transform) CollectInChildren(child.gameObject, list, includeInactive);
        }

        public void SetActive(bool value)
        {
            if (value == active) return;
            bool was = activeInHierarchy;
            active = value;
            bool now = activeInHierarchy;
            if (!was && now) Engine.ActivateHierarchy(this);
            if (was && !now) Engine.DeactivateHierarchy(this);
        }

        /// <summary>Calls the method of that name on every component of this object that has one.</summary>
        public void SendMessage(string methodName, object value = null)
        {
            foreach (var c in components.ToArray())
            {
                if (c is MonoBehaviour mb) Engine.CallByName(mb, methodName, value);
            }
        }

        /// <summary>The first active object of that name in the scene.</summary>
        public static GameObject Find(string name)
        {
            // A name containing '/' is compared whole here, unlike Unity, which reads it as a path
            // down the hierarchy.
            foreach (var go in Engine.SceneObjects())
            {
                if (go.name == name && go.activeInHierarchy) return go;
            }
            return null;
        }
    }

    public class Component : Object
    {
        GameObject owner;

        public GameObject gameObject
        {
            get => owner;
            internal set => owner = value;
        }

        public Transform transform => owner.transform;
        public new string name { get => owner.name; set => owner.name = value; }
        public T GetComponent<T>() => owner.GetComponent<T>();
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => owner.GetComponentsInChildren<T>(includeInactive);
        public void SendMessage(string methodName, object value = null) => owner.SendMessage(methodName, value);
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;

        public bool enabled
        {
            get => isEnabled;
            set
            {
                if (value == isEnabled) return;
                isEnabled = value;
                if (this is MonoBehaviour mb && gameObject.activeInHierarchy)
                {
                    if (value) Engine.Enable(mb);
                    else Engine.Disable(mb);
                }
            }
        }
    }

    public class Coroutine
    {
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal readonly IEnumerator routine;
        internal readonly MonoBehaviour owner;
        internal double resumeAt;
        internal int frameYielded;
        internal Coroutine waitingFor;
        internal bool done;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            this.routine = routine;
            stack.Push(routine);
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool started;
        internal bool onEnableCalled;

        public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);
        public void StopCoroutine(IEnumerator routine) => Engine.StopCoroutine(this, routine);

        /// <summary>Calls the method of that name on this script after delay seconds.</summary>
        public void Invoke(string methodName, float time) => Engine.Invoke(this, methodName, time);
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        public readonly Type type;
        public RequireComponent(Type type) { this.type = type; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class CreateAssetMenu : Attribute
    {
        public string fileName { get; set; }
        public string menuName { get; set; }
        public int order { get; set; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class TextArea : Attribute
    {
        public TextArea(int minLines, int maxLines) { }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }
}
