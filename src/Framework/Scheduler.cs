using System;
using System.Collections.Generic;
using UnityEngine;

namespace Framework
{
    /// <summary>
    /// Calls listeners repeatedly from Update, each once its interval of game time has passed
    /// since its last call, at most once a frame.
    /// </summary>
    public class Scheduler : SingletonSpawningMonoBehaviour<Scheduler>
    {
        private class Listener
        {
            public Action action;
            public float interval;
            public float elapsed;
        }

        private readonly List<Listener> _listeners = new List<Listener>();

        public void AddListener(Action action, float interval)
        {
            _listeners.Add(new Listener { action = action, interval = interval });
        }

        /// <summary>
        /// Removes every entry of the action; one that was never added is ignored.
        /// </summary>
        public void RemoveListener(Action action)
        {
            _listeners.RemoveAll(l => l.action == action);
        }

        private void Update()
        {
            foreach (Listener listener in _listeners.ToArray())
            {
                listener.elapsed += Time.deltaTime;
                if (listener.elapsed >= listener.interval && _listeners.Contains(listener))
                {
                    listener.elapsed = 0f;
                    listener.action();
                }
            }
        }
    }
}
