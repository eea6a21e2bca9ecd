// Stand-in for the Unity engine's GameObject. It sends the engine's messages: a component added to an
// active GameObject gets Awake, OnEnable, then Start; on an inactive one they wait for SetActive(true).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        private readonly HashSet<Component> awoken = new HashSet<Component>();
        private readonly HashSet<Component> started = new HashSet<Component>();

        /// <summary>
        /// This stub has no hierarchy, so activeSelf alone decides whether messages are sent; Unity
        /// also needs every parent to be active.
        /// </summary>
        public bool activeSelf { get; private set; } = true;

        public Transform transform => GetComponent<Transform>();

        public GameObject(string _name)
        {
            name = _name;
            AddComponent<Transform>();
        }

        public Component AddComponent(Type _type)
        {
            var component = (Component) Activator.CreateInstance(_type);
            component.gameObject = this;
            // In Unity, a component's name is always its GameObject's name; this stub copies the
            // name once, so a later rename is not seen.
            component.name = name;
            components.Add(component);
            if (activeSelf)
            {
                Enable(component);
                // Unity sends Start later, before the component's first update; this stub sends it
                // here, right after Awake and OnEnable.
                Begin(component);
            }
            return component;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T) AddComponent(typeof(T));
        }

        public T GetComponent<T>()
        {
            return (T) (object) components.Find(c => c is T);
        }

        public T[] GetComponents<T>()
        {
            return components.OfType<T>().ToArray();
        }

        public void SetActive(bool _value)
        {
            var wasActive = activeSelf;
            activeSelf = _value;
            // Unity sends OnDisable when a GameObject is deactivated; this stub sends nothing on
            // SetActive(false).
            if (!_value || wasActive)
            {
                return;
            }
            foreach (var component in components.ToArray())
            {
                Enable(component);
            }
            foreach (var component in components.ToArray())
            {
                Begin(component);
            }
        }

        /// <summary>
        /// Calls the named method on each component that has one.
        /// </summary>
        public void SendMessage(string _method, object _value)
        {
            // Unity sends no message to an inactive GameObject and by default logs an error when
            // no component has the method. This stub calls every matching method regardless and
            // stays silent when none is found.
            foreach (var component in components.ToArray())
            {
                Send(component, _method, _value);
            }
        }

        /// <summary>
        /// Unity sends OnEnable, and later Start, only to a Behaviour whose enabled is true; this
        /// stub has no enabled flag and sends them to every component.
        /// </summary>
        private void Enable(Component _component)
        {
            if (awoken.Add(_component))
            {
                Send(_component, "Awake");
            }
            Send(_component, "OnEnable");
        }

        private void Begin(Component _component)
        {
            if (started.Add(_component))
            {
                Send(_component, "Start");
            }
        }

        private static void Send(Component _component, string _method, params object[] _args)
        {
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (var type = _component.GetType(); type != null; type = type.BaseType)
            {
                var method = type.GetMethod(_method, flags);
                if (method != null)
                {
                    method.Invoke(_component, BindingFlags.DoNotWrapExceptions, null, _args, null);
                    return;
                }
            }
        }
    }
}
