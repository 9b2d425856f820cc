// Stand-in for Unity's UI (UnityEngine.UI) and UnityEngine.Events: Button with its onClick event,
// Image, Slider and GridLayoutGroup, holding the state the game sets.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    /// <summary>An event with the calls bound in the inspector (persistent: saved with the scene and
    /// cloned with it) and those added by scripts at run time.</summary>
    [Serializable]
    public class UnityEvent
    {
        [Serializable]
        public class PersistentCall
        {
            public Object target;
            public string methodName;
        }

        public List<PersistentCall> persistentCalls = new List<PersistentCall>();
        [NonSerialized]
        readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) => listeners.Add(call);
        public void RemoveAllListeners() => listeners.Clear();

        /// <summary>Binds a script's method as the inspector does.</summary>
        public void AddPersistentListener(UnityAction call)
            => persistentCalls.Add(new PersistentCall { target = (Object)call.Target, methodName = call.Method.Name });

        public void Invoke()
        {
            foreach (var call in persistentCalls.ToArray())
            {
                if (call.target is MonoBehaviour mb && mb != null) Engine.CallByName(mb, call.methodName, null);
            }
            foreach (var call in listeners.ToArray()) call();
        }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    public class Button : Behaviour
    {
        [Serializable]
        public class ButtonClickedEvent : UnityEvent { }

        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }

    public class Slider : Behaviour
    {
        public float value;
    }

    public class GridLayoutGroup : Behaviour { }
}
