// Stand-in for the Unity engine's UnityEngine.Coroutine, with the engine-internal scheduler (not a
// Unity API) that steps coroutines: the first step at once, then after Update (null, WaitForSeconds,
// AsyncOperation, custom instructions), after each fixed step (WaitForFixedUpdate) or at the end of the
// frame (WaitForEndOfFrame); a yielded Coroutine or IEnumerator is waited for, then the caller resumes.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Coroutine : YieldInstruction
    {
        internal enum WaitKind
        {
            None,
            NextFrame,
            Seconds,
            FixedUpdate,
            EndOfFrame,
            Coroutine,
            Async
        }

        internal readonly MonoBehaviour m_Owner;
        internal readonly IEnumerator m_Routine;
        /// <summary>Started by yielding an IEnumerator: part of its parent, stopped with it.</summary>
        internal readonly bool m_Nested;
        internal Coroutine m_NestedChild;
        internal List<Coroutine> m_Waiters;
        internal WaitKind m_Wait;
        internal double m_WaitUntil;
        internal AsyncOperation m_WaitOperation;
        internal int m_YieldFrame;
        internal int m_YieldTick;
        internal bool m_Done;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine, bool nested)
        {
            m_Owner = owner;
            m_Routine = routine;
            m_Nested = nested;
        }
    }

    internal static class CoroutineScheduler
    {
        internal enum Phase
        {
            AfterUpdate,
            FixedUpdate,
            EndOfFrame
        }

        private static readonly List<Coroutine> s_Active = new List<Coroutine>();
        private static int s_Tick;

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, bool nested)
        {
            Coroutine coroutine = new Coroutine(owner, routine, nested);
            s_Active.Add(coroutine);
            Step(coroutine);
            return coroutine;
        }

        /// <summary>
        /// Runs the coroutine to its next yield and records what it waits for.
        /// </summary>
        private static void Step(Coroutine c)
        {
            while (true)
            {
                if (c.m_Done)
                {
                    return;
                }
                MonoBehaviour owner = c.m_Owner;
                // A coroutine whose owner's object is inactive is stopped here without running,
                // even on its first step from Start; Unity instead refuses to start a coroutine on
                // an inactive GameObject and logs an error.
                if (owner.m_Destroyed || (object)owner.m_GameObject == null || !owner.m_GameObject.activeInHierarchy)
                {
                    Stop(c);
                    return;
                }
                bool moved;
                try
                {
                    moved = c.m_Routine.MoveNext();
                }
                catch (Exception e)
                {
                    Lifecycle.LogException(e);
                    Finish(c);
                    return;
                }
                if (c.m_Done)
                {
                    return;
                }
                if (!moved)
                {
                    Finish(c);
                    return;
                }
                object yielded = c.m_Routine.Current;
                c.m_YieldFrame = Time.s_FrameCount;
                c.m_YieldTick = s_Tick;
                if (yielded == null)
                {
                    c.m_Wait = Coroutine.WaitKind.NextFrame;
                    return;
                }
                WaitForSeconds seconds = yielded as WaitForSeconds;
                if (seconds != null)
                {
                    c.m_Wait = Coroutine.WaitKind.Seconds;
                    c.m_WaitUntil = Time.s_Time + seconds.m_Seconds;
                    return;
                }
                if (yielded is WaitForFixedUpdate)
                {
                    c.m_Wait = Coroutine.WaitKind.FixedUpdate;
                    return;
                }
                if (yielded is WaitForEndOfFrame)
                {
                    c.m_Wait = Coroutine.WaitKind.EndOfFrame;
                    return;
                }
                AsyncOperation operation = yielded as AsyncOperation;
                if (operation != null)
                {
                    c.m_Wait = Coroutine.WaitKind.Async;
                    c.m_WaitOperation = operation;
                    return;
                }
                Coroutine other = yielded as Coroutine;
                if (other == null && yielded is IEnumerator nested)
                {
                    other = Start(owner, nested, true);
                    if (!other.m_Done)
                    {
                        c.m_NestedChild = other;
                    }
                }
                if (other != null)
                {
                    if (other.m_Done)
                    {
                        // Already finished: carry on at once.
                        c.m_NestedChild = null;
                        continue;
                    }
                    c.m_Wait = Coroutine.WaitKind.Coroutine;
                    if (other.m_Waiters == null)
                    {
                        other.m_Waiters = new List<Coroutine>();
                    }
                    // Any number of coroutines may wait on the same one here, and Finish resumes
                    // each of them; Unity lets only one coroutine wait on a given Coroutine and
                    // logs an error for a second.
                    other.m_Waiters.Add(c);
                    return;
                }
                // Anything else waits one frame, like null.
                c.m_Wait = Coroutine.WaitKind.NextFrame;
                return;
            }
        }

        /// <summary>
        /// The coroutine ran to its end: the coroutines waiting for it resume now.
        /// </summary>
        private static void Finish(Coroutine c)
        {
            c.m_Done = true;
            s_Active.Remove(c);
            List<Coroutine> waiters = c.m_Waiters;
            c.m_Waiters = null;
            if (waiters == null)
            {
                return;
            }
            foreach (Coroutine waiter in waiters)
            {
                if (!waiter.m_Done && waiter.m_Wait == Coroutine.WaitKind.Coroutine)
                {
                    waiter.m_Wait = Coroutine.WaitKind.None;
                    waiter.m_NestedChild = null;
                    Step(waiter);
                }
            }
        }

        /// <summary>
        /// Stops the coroutine (and the IEnumerator it is running nested); coroutines waiting for it
        /// do not resume.
        /// </summary>
        internal static void Stop(Coroutine c)
        {
            if (c.m_Done)
            {
                return;
            }
            c.m_Done = true;
            c.m_Waiters = null;
            s_Active.Remove(c);
            if (c.m_NestedChild != null)
            {
                Stop(c.m_NestedChild);
                c.m_NestedChild = null;
            }
        }

        internal static void StopAll(MonoBehaviour owner)
        {
            for (int i = s_Active.Count - 1; i >= 0; i--)
            {
                if (i < s_Active.Count && s_Active[i].m_Owner == (object)owner)
                {
                    Stop(s_Active[i]);
                }
            }
        }

        /// <summary>
        /// Resumes the coroutines whose wait ends in this phase. A coroutine that yielded during the
        /// phase waits for the next one; per-frame waits resume no earlier than the next frame.
        /// </summary>
        internal static void RunPhase(Phase phase)
        {
            int tick = ++s_Tick;
            if (s_Active.Count == 0)
            {
                return;
            }
            foreach (Coroutine c in s_Active.ToArray())
            {
                if (c.m_Done || c.m_YieldTick >= tick)
                {
                    continue;
                }
                bool ready = false;
                switch (phase)
                {
                    case Phase.AfterUpdate:
                        if (c.m_YieldFrame >= Time.s_FrameCount)
                        {
                            break;
                        }
                        switch (c.m_Wait)
                        {
                            case Coroutine.WaitKind.NextFrame:
                                ready = true;
                                break;
                            case Coroutine.WaitKind.Seconds:
                                ready = Time.s_Time >= c.m_WaitUntil;
                                break;
                            case Coroutine.WaitKind.Async:
                                ready = c.m_WaitOperation.isDone;
                                break;
                        }
                        break;
                    case Phase.FixedUpdate:
                        ready = c.m_Wait == Coroutine.WaitKind.FixedUpdate;
                        break;
                    case Phase.EndOfFrame:
                        ready = c.m_Wait == Coroutine.WaitKind.EndOfFrame;
                        break;
                }
                if (ready)
                {
                    c.m_Wait = Coroutine.WaitKind.None;
                    c.m_WaitOperation = null;
                    Step(c);
                }
            }
        }

        internal static void Clear()
        {
            foreach (Coroutine c in s_Active)
            {
                c.m_Done = true;
            }
            s_Active.Clear();
        }
    }
}
