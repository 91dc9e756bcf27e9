// Stand-in for the Unity engine's UnityEngine.Events.UnityEventBase: the listener list the UnityEvents
// share. Only listeners added in code are held (no listeners set in an editor exist here), so
// RemoveAllListeners empties it.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public abstract class UnityEventBase
    {
        private readonly List<Delegate> m_Calls = new List<Delegate>();

        internal void AddCall(Delegate call)
        {
            m_Calls.Add(call);
        }

        /// <summary>
        /// Removes every listener equal to call (the same method on the same target).
        /// </summary>
        internal void RemoveCall(Delegate call)
        {
            m_Calls.RemoveAll(c => c.Equals(call));
        }

        public void RemoveAllListeners()
        {
            m_Calls.Clear();
        }

        /// <summary>
        /// The listeners in the order they were added, as they are when Invoke starts: one added or
        /// removed by a listener counts from the next Invoke.
        /// </summary>
        internal Delegate[] CallsToInvoke()
        {
            return m_Calls.ToArray();
        }
    }
}
