// Stand-in for the game engine's events and UI (UnityEngine.Events, UnityEngine.UI): the widgets hold
// their text or value and fire their events; the text player shows them.
using System;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

namespace UnityEngine.Events
{
    /// <summary>
    /// Events run their persistent calls, found by method name and argument count, before the
    /// listeners added in code. The widgets keep only their text, state or value, and Toggle,
    /// Slider and Dropdown fire onValueChanged through Change only when the new value differs.
    /// </summary>
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    // a call set up in the scene: kept by Instantiate, its target and argument remapped like any reference
    [Serializable]
    public class PersistentCall
    {
        public Object target;
        public string methodName;
        public object argument;
        public bool hasArgument;
    }

    [Serializable]
    public abstract class UnityEventBase
    {
        [SerializeField]
        List<PersistentCall> m_PersistentCalls = new List<PersistentCall>();

        public void AddPersistentCall(Object target, string methodName)
        {
            m_PersistentCalls.Add(new PersistentCall { target = target, methodName = methodName });
        }

        public void AddPersistentCall(Object target, string methodName, object argument)
        {
            m_PersistentCalls.Add(new PersistentCall { target = target, methodName = methodName, argument = argument, hasArgument = true });
        }

        protected void InvokePersistent()
        {
            foreach (PersistentCall call in m_PersistentCalls.ToArray())
            {
                if (call.target)
                {
                    object[] args = call.hasArgument ? new[] { call.argument } : new object[0];
                    SceneManager.Invoke(SceneManager.Find(call.target.GetType(), call.methodName, args.Length), call.target, args);
                }
            }
        }
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        [NonSerialized]
        readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call)
        {
            listeners.Add(call);
        }

        public void Invoke()
        {
            InvokePersistent();
            foreach (UnityAction call in listeners.ToArray())
            {
                call();
            }
        }
    }

    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        [NonSerialized]
        readonly List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();

        public void AddListener(UnityAction<T0> call)
        {
            listeners.Add(call);
        }

        public void Invoke(T0 arg0)
        {
            InvokePersistent();
            foreach (UnityAction<T0> call in listeners.ToArray())
            {
                call(arg0);
            }
        }
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;

    public class Selectable : MonoBehaviour
    {
        internal static Selectable selected;

        public void Select()
        {
            selected = this;
        }

        // sets a value and, when it changed, fires the widget's event as the engine does
        protected static void Change<T>(ref T field, T value, UnityEvent<T> changed)
        {
            if (!Equals(field, value))
            {
                field = value;
                changed.Invoke(value);
            }
        }
    }

    public class Button : Selectable
    {
        public UnityEvent onClick = new UnityEvent();
    }

    public class Text : MonoBehaviour
    {
        public string text = "";
    }

    public class InputField : Selectable
    {
        /// <summary>
        /// Setting text fires no event here; Unity's InputField raises onValueChanged when its text
        /// is set.
        /// </summary>
        public string text = "";
    }

    public class Toggle : Selectable
    {
        public UnityEvent<bool> onValueChanged = new UnityEvent<bool>();
        [SerializeField]
        bool m_IsOn;

        public bool isOn
        {
            get { return m_IsOn; }
            set { Change(ref m_IsOn, value, onValueChanged); }
        }
    }

    public class Slider : Selectable
    {
        public UnityEvent<float> onValueChanged = new UnityEvent<float>();
        [SerializeField]
        float m_Value;

        public float value
        {
            get { return m_Value; }
            // No range is kept, so any value is stored as given; Unity clamps a slider's value to
            // its minimum and maximum.
            set { Change(ref m_Value, value, onValueChanged); }
        }
    }

    public class Dropdown : Selectable
    {
        [Serializable]
        public class OptionData
        {
            public string text;
        }

        public List<OptionData> options = new List<OptionData>();
        public UnityEvent<int> onValueChanged = new UnityEvent<int>();
        [SerializeField]
        int m_Value;

        public int value
        {
            get { return m_Value; }
            set { Change(ref m_Value, value, onValueChanged); }
        }

        public void ClearOptions()
        {
            options.Clear();
            m_Value = 0;
        }
    }
}
