// Stand-in for the Unity engine's UnityEngine.AnimationClip: no curves are kept, so a clip is a name,
// a length and its events. Animator and Animation move a clip's time on through Advance, which sends
// each event passed to the scripts of the animated GameObject.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public sealed class AnimationClip : Object
    {
        private readonly List<AnimationEvent> m_Events = new List<AnimationEvent>();

        /// <summary>
        /// Seconds; set by whoever makes the clip (the stand-in has no curves to measure).
        /// </summary>
        public float length { get; set; }

        public void AddEvent(AnimationEvent evt)
        {
            int i = m_Events.Count;
            while (i > 0 && m_Events[i - 1].time > evt.time)
            {
                i--;
            }
            m_Events.Insert(i, evt);
        }

        /// <summary>
        /// Moves a play time on by delta, held at the length, and sends the events in between, in
        /// time order: those after time (at time too when first, the step that starts the clip) up to
        /// the new time. Each goes to every script on go with a method of its name that takes an
        /// AnimationEvent or nothing.
        /// </summary>
        internal float Advance(GameObject go, float time, float delta, bool first)
        {
            float to = Math.Min(time + Math.Max(0f, delta), length);
            foreach (AnimationEvent evt in m_Events.ToArray())
            {
                if ((first ? evt.time >= time : evt.time > time) && evt.time <= to && !go.m_Destroyed)
                {
                    Send(go, evt);
                }
            }
            return to;
        }

        private static void Send(GameObject go, AnimationEvent evt)
        {
            foreach (MonoBehaviour behaviour in go.GetComponents<MonoBehaviour>())
            {
                for (Type t = behaviour.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    MethodInfo method = Array.Find(
                        t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                        m => m.Name == evt.functionName && (m.GetParameters().Length == 0
                            || m.GetParameters().Length == 1 && m.GetParameters()[0].ParameterType == typeof(AnimationEvent)));
                    if (method != null)
                    {
                        try
                        {
                            method.Invoke(behaviour, method.GetParameters().Length == 0 ? null : new object[] { evt });
                        }
                        catch (TargetInvocationException e)
                        {
                            Lifecycle.LogException(e.InnerException ?? e);
                        }
                        break;
                    }
                }
            }
        }
    }
}
