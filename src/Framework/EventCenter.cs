using System;
using System.Collections.Generic;

namespace Framework
{
    /// <summary>
    /// Events by int id. The listeners of one id share one signature; a broadcast calls those
    /// added for the id in the order they were added. A broadcast whose arguments do not match
    /// the listeners' signature is logged as an error and reaches none of them.
    /// </summary>
    public static class EventCenter
    {
        private static readonly Dictionary<int, Delegate> _listeners = new Dictionary<int, Delegate>();

        public static void AddListener(int eventId, Action handler)
        {
            Add(eventId, handler);
        }

        public static void AddListener<T>(int eventId, Action<T> handler)
        {
            Add(eventId, handler);
        }

        public static void AddListener<T1, T2>(int eventId, Action<T1, T2> handler)
        {
            Add(eventId, handler);
        }

        public static void AddListener<T1, T2, T3, T4>(int eventId, Action<T1, T2, T3, T4> handler)
        {
            Add(eventId, handler);
        }

        public static void Broadcast(int eventId)
        {
            Get<Action>(eventId)?.Invoke();
        }

        public static void Broadcast<T>(int eventId, T arg)
        {
            Get<Action<T>>(eventId)?.Invoke(arg);
        }

        public static void Broadcast<T1, T2>(int eventId, T1 arg1, T2 arg2)
        {
            Get<Action<T1, T2>>(eventId)?.Invoke(arg1, arg2);
        }

        public static void Broadcast<T1, T2, T3, T4>(int eventId, T1 arg1, T2 arg2, T3 arg3, T4 arg4)
        {
            Get<Action<T1, T2, T3, T4>>(eventId)?.Invoke(arg1, arg2, arg3, arg4);
        }

        /// <summary>
        /// Throws when the id has listeners of another signature.
        /// </summary>
        private static void Add(int eventId, Delegate handler)
        {
            Delegate listeners;
            _listeners.TryGetValue(eventId, out listeners);
            _listeners[eventId] = Delegate.Combine(listeners, handler);
        }

        private static T Get<T>(int eventId) where T : Delegate
        {
            Delegate listeners;
            if (!_listeners.TryGetValue(eventId, out listeners))
            {
                return null;
            }
            T typed = listeners as T;
            if (typed == null)
            {
                CLogger.LogError("EventCenter: event " + eventId + " has listeners of type " + listeners.GetType() + ", not " + typeof(T));
            }
            return typed;
        }
    }
}
