// Stand-in for Unity's Instantiate: clones a whole hierarchy and copies each component's serialized
// fields as Unity's serializer does (public or [SerializeField] fields; [Serializable] classes, arrays
// and lists copied deep; other objects left unset), with references to objects inside the hierarchy
// pointed at their clones.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    static class Cloner
    {
        internal static T Clone<T>(T original, Vector3? position) where T : Object
        {
            var source = original is Component c ? c.gameObject : original as GameObject;
            // Only GameObjects and components can be cloned here, whereas Unity's Instantiate also
            // clones other objects such as ScriptableObjects or materials.
            if (source == null) throw new NotSupportedException("Instantiate takes a GameObject or a component");
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject root = null;
            Engine.Build(() =>
            {
                root = CloneObject(source, null, map);
                root.name = source.name + "(Clone)";
                foreach (var pair in map)
                {
                    if (pair.Key is Component from) CopyFields(from, (Component)pair.Value, map);
                }
                if (position.HasValue) root.transform.position = position.Value;
            }, () => new[] { root });
            return (T)map[original];
        }

        static GameObject CloneObject(GameObject source, GameObject parent, Dictionary<Object, Object> map)
        {
            var go = source.transform is RectTransform ? new GameObject(source.name, typeof(RectTransform)) : new GameObject(source.name);
            if (parent != null) go.transform.SetParent(parent.transform, false);
            if (!source.activeSelf) go.SetActive(false);
            map[source] = go;
            map[source.transform] = go.transform;
            foreach (var comp in source.components)
            {
                if (comp is Transform || comp.destroyed) continue;
                var copy = (Component)Activator.CreateInstance(comp.GetType(), true);
                copy.gameObject = go;
                go.components.Add(copy);
                map[comp] = copy;
            }
            foreach (var child in source.transform.children) CloneObject(child.gameObject, go, map);
            return go;
        }

        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            if (from is Behaviour b) ((Behaviour)to).enabled = b.enabled;
            for (var t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
            {
                bool engineType = t.Assembly == typeof(Cloner).Assembly;
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (engineType ? !f.IsNotSerialized : Serialized(f)) f.SetValue(to, CopyValue(f.GetValue(from), map, 0));
                }
            }
        }

        static bool Serialized(FieldInfo f)
            => !f.IsNotSerialized && !f.IsInitOnly && (f.IsPublic || f.IsDefined(typeof(SerializeField), true));

        static object CopyValue(object value, Dictionary<Object, Object> map, int depth)
        {
            if (value == null || depth > 10) return null;
            if (value is Object o) return map.TryGetValue(o, out var clone) ? clone : o;
            var type = value.GetType();
            if (type.IsPrimitive || type.IsEnum || value is string || type.IsValueType) return value;
            if (value is Array array)
            {
                var copy = Array.CreateInstance(type.GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++) copy.SetValue(CopyValue(array.GetValue(i), map, depth + 1), i);
                return copy;
            }
            if (!type.IsDefined(typeof(SerializableAttribute), false) && !(type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)))
            {
                // A serialized field of a type that is not serializable is set to null in the
                // clone, whereas in Unity such a field is not serialized and keeps the value its
                // initializer gave.
                return null;
            }
            var result = Activator.CreateInstance(type, true);
            // Dictionary passes the check above because .NET marks it Serializable, so it is
            // copied here, whereas Unity's serializer skips dictionaries.
            if (value is IDictionary dict)
            {
                foreach (DictionaryEntry e in dict) ((IDictionary)result)[e.Key] = CopyValue(e.Value, map, depth + 1);
            }
            else if (value is IList list)
            {
                foreach (var item in list) ((IList)result).Add(CopyValue(item, map, depth + 1));
            }
            for (var t = type; t != null && t != typeof(object) && !t.Namespace.StartsWith("System"); t = t.BaseType)
            {
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (Serialized(f)) f.SetValue(result, CopyValue(f.GetValue(value), map, depth + 1));
                }
            }
            return result;
        }
    }
}
