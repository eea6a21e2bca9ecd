// Stand-in for the Unity engine's UnityEvent.
using System;

namespace UnityEngine.Events
{
    public class UnityEvent
    {
        /// <summary>
        /// Unity's UnityEvent also calls listeners set in the inspector; this stub holds only those
        /// added by AddListener.
        /// </summary>
        private Action listeners;

        public void AddListener(Action _call)
        {
            listeners += _call;
        }

        public void Invoke()
        {
            listeners?.Invoke();
        }
    }
}
