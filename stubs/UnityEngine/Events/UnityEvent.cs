// Stand-in for the Unity engine's UnityEngine.Events.UnityEvent<T0>: listeners added in code, called in
// the order they were added (a listener added twice runs twice).
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public class UnityEvent<T0>
    {
        private readonly List<UnityAction<T0>> m_Listeners = new List<UnityAction<T0>>();

        public void AddListener(UnityAction<T0> call)
        {
            m_Listeners.Add(call);
        }

        /// <summary>
        /// Removes every registration of the listener.
        /// </summary>
        public void RemoveListener(UnityAction<T0> call)
        {
            m_Listeners.RemoveAll(listener => listener == call);
        }

        public void RemoveAllListeners()
        {
            m_Listeners.Clear();
        }

        /// <summary>
        /// Calls the listeners registered when the call starts; changes made by a listener apply
        /// from the next call.
        /// </summary>
        public void Invoke(T0 arg0)
        {
            foreach (UnityAction<T0> listener in m_Listeners.ToArray())
            {
                listener(arg0);
            }
        }
    }
}
