// Stand-in for the Unity engine's object lifecycle, as UnityEngine.Lifecycle (internal, not a Unity
// API): the registry of live objects, the MonoBehaviour messages found by name, activation (Awake,
// OnEnable, OnDisable), destruction (OnDisable then OnDestroy), Invoke timers and Start scheduling.
// EngineLoop drives it frame by frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Lifecycle
    {
        private sealed class InvokeEntry
        {
            public MonoBehaviour Owner;
            public string Method;
            public double Due;
            public bool Cancelled;
        }

        private const BindingFlags MessageFlags =
            BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        private static readonly List<Transform> s_Roots = new List<Transform>();
        private static readonly List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();
        private static readonly List<MonoBehaviour> s_PendingStart = new List<MonoBehaviour>();
        private static readonly List<InvokeEntry> s_Invokes = new List<InvokeEntry>();
        private static readonly List<Object> s_PendingDestroy = new List<Object>();
        private static readonly List<KeyValuePair<Object, double>> s_TimedDestroy = new List<KeyValuePair<Object, double>>();
        private static readonly Dictionary<Type, Dictionary<string, MethodInfo>> s_Methods =
            new Dictionary<Type, Dictionary<string, MethodInfo>>();

        // ---- hierarchy registry ----

        internal static List<Transform> Roots { get { return s_Roots; } }

        internal static void AddRoot(Transform t)
        {
            s_Roots.Add(t);
        }

        internal static void RemoveRoot(Transform t)
        {
            s_Roots.Remove(t);
        }

        /// <summary>
        /// Every live Transform, depth first, roots in order.
        /// </summary>
        internal static List<Transform> AllTransforms()
        {
            List<Transform> all = new List<Transform>();
            foreach (Transform root in s_Roots)
            {
                CollectSubtree(root, all);
            }
            return all;
        }

        internal static void CollectSubtree(Transform t, List<Transform> into)
        {
            into.Add(t);
            foreach (Transform child in t.m_Children)
            {
                CollectSubtree(child, into);
            }
        }

        internal static List<MonoBehaviour> Behaviours { get { return s_Behaviours; } }

        // ---- messages ----

        /// <summary>
        /// The parameterless instance method of that name declared on the class or a base class
        /// below MonoBehaviour, public or not; null when there is none.
        /// </summary>
        internal static MethodInfo FindMethod(Type type, string name)
        {
            Dictionary<string, MethodInfo> table;
            lock (s_Methods)
            {
                if (!s_Methods.TryGetValue(type, out table))
                {
                    table = new Dictionary<string, MethodInfo>();
                    s_Methods[type] = table;
                }
                MethodInfo method;
                if (table.TryGetValue(name, out method))
                {
                    return method;
                }
                for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
                {
                    method = t.GetMethod(name, MessageFlags, null, Type.EmptyTypes, null);
                    if (method != null)
                    {
                        break;
                    }
                }
                table[name] = method;
                return method;
            }
        }

        /// <summary>
        /// Sends a message; an exception it throws is logged and swallowed, as the engine does. A
        /// Start that returns IEnumerator runs as a coroutine.
        /// </summary>
        internal static void Send(MonoBehaviour behaviour, string message)
        {
            MethodInfo method = FindMethod(behaviour.GetType(), message);
            if (method == null)
            {
                return;
            }
            object result;
            try
            {
                result = method.Invoke(behaviour, null);
            }
            catch (TargetInvocationException e)
            {
                LogException(e.InnerException ?? e);
                return;
            }
            IEnumerator routine = result as IEnumerator;
            if (routine != null && !behaviour.m_Destroyed && behaviour.gameObject.activeInHierarchy)
            {
                CoroutineScheduler.Start(behaviour, routine, false);
            }
        }

        /// <summary>
        /// Exceptions thrown by messages, Invoke targets and Call actions are logged here through
        /// Debug.LogError, so they appear as errors with the type, message and stack trace joined
        /// into one string; Unity reports an uncaught script exception as an exception log entry
        /// instead.
        /// </summary>
        internal static void LogException(Exception e)
        {
            Debug.LogError(e.GetType().FullName + ": " + e.Message + "\n" + e.StackTrace);
        }

        internal static void Call(Action action)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                LogException(e);
            }
        }

        private static Action FrameMessage(MonoBehaviour behaviour, string name)
        {
            MethodInfo method = FindMethod(behaviour.GetType(), name);
            if (method == null)
            {
                return null;
            }
            if (method.ReturnType == typeof(void))
            {
                return (Action)Delegate.CreateDelegate(typeof(Action), behaviour, method);
            }
            return () => method.Invoke(behaviour, null);
        }

        // ---- components and activation ----

        internal static void ComponentAdded(Component component)
        {
            MonoBehaviour behaviour = component as MonoBehaviour;
            if (behaviour == null)
            {
                component.OnAttachedInternal();
                return;
            }
            behaviour.m_Update = FrameMessage(behaviour, "Update");
            behaviour.m_LateUpdate = FrameMessage(behaviour, "LateUpdate");
            behaviour.m_FixedUpdate = FrameMessage(behaviour, "FixedUpdate");
            s_Behaviours.Add(behaviour);
            s_PendingStart.Add(behaviour);
            SyncBehaviour(behaviour);
        }

        /// <summary>
        /// Brings a behaviour's messages in line with its state: Awake once its GameObject is active
        /// in the hierarchy, OnEnable when also enabled, OnDisable when it stops being either; an
        /// inactive GameObject's coroutines stop.
        /// </summary>
        internal static void SyncBehaviour(MonoBehaviour behaviour)
        {
            if (behaviour.m_Destroyed || (object)behaviour.m_GameObject == null || behaviour.m_GameObject.m_Destroying)
            {
                return;
            }
            if (behaviour.m_GameObject.activeInHierarchy)
            {
                if (!behaviour.m_Awoken)
                {
                    behaviour.m_Awoken = true;
                    Send(behaviour, "Awake");
                    if (behaviour.m_Destroyed || !behaviour.m_GameObject.activeInHierarchy)
                    {
                        return;
                    }
                }
                if (behaviour.m_Enabled && !behaviour.m_OnEnableCalled)
                {
                    behaviour.m_OnEnableCalled = true;
                    Send(behaviour, "OnEnable");
                }
                else if (!behaviour.m_Enabled && behaviour.m_OnEnableCalled)
                {
                    behaviour.m_OnEnableCalled = false;
                    Send(behaviour, "OnDisable");
                }
            }
            else
            {
                if (behaviour.m_OnEnableCalled)
                {
                    behaviour.m_OnEnableCalled = false;
                    Send(behaviour, "OnDisable");
                }
                CoroutineScheduler.StopAll(behaviour);
            }
        }

        /// <summary>
        /// SyncBehaviour for every behaviour under (and on) the Transform, parents first.
        /// </summary>
        internal static void SyncHierarchy(Transform root)
        {
            List<Transform> subtree = new List<Transform>();
            CollectSubtree(root, subtree);
            foreach (Transform t in subtree)
            {
                GameObject go = t.m_GameObject;
                if (go.m_Destroyed)
                {
                    continue;
                }
                foreach (Component component in go.m_Components.ToArray())
                {
                    MonoBehaviour behaviour = component as MonoBehaviour;
                    if (behaviour != null && behaviour.m_GameObject == go)
                    {
                        SyncBehaviour(behaviour);
                    }
                }
            }
        }

        /// <summary>
        /// Sends Start to behaviours that are due (active and enabled, not started yet).
        /// </summary>
        internal static void FlushStarts()
        {
            for (int round = 0; round < 100 && s_PendingStart.Count > 0; round++)
            {
                MonoBehaviour[] pending = s_PendingStart.ToArray();
                bool startedAny = false;
                foreach (MonoBehaviour behaviour in pending)
                {
                    if (behaviour.m_Destroyed || behaviour.m_Started)
                    {
                        s_PendingStart.Remove(behaviour);
                        continue;
                    }
                    if (!behaviour.m_OnEnableCalled)
                    {
                        continue;
                    }
                    behaviour.m_Started = true;
                    s_PendingStart.Remove(behaviour);
                    startedAny = true;
                    Send(behaviour, "Start");
                }
                if (!startedAny)
                {
                    break;
                }
            }
        }

        internal static void CompactBehaviours()
        {
            s_Behaviours.RemoveAll(b => b.m_Destroyed);
        }

        // ---- destruction ----

        internal static void ScheduleDestroy(Object obj, float t)
        {
            if (obj.m_Destroyed)
            {
                return;
            }
            if (t > 0f)
            {
                s_TimedDestroy.Add(new KeyValuePair<Object, double>(obj, Time.s_Time + t));
            }
            else if (!s_PendingDestroy.Contains(obj))
            {
                s_PendingDestroy.Add(obj);
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj.m_Destroyed)
            {
                return;
            }
            GameObject go = obj as GameObject;
            if ((object)go != null)
            {
                DestroyGameObject(go);
                return;
            }
            if (obj is Transform)
            {
                Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
                return;
            }
            Component component = obj as Component;
            if ((object)component != null)
            {
                DestroyComponent(component);
                return;
            }
            obj.m_Destroyed = true;
        }

        private static void DestroyComponent(Component component)
        {
            MonoBehaviour behaviour = component as MonoBehaviour;
            if (behaviour != null)
            {
                if (behaviour.m_OnEnableCalled)
                {
                    behaviour.m_OnEnableCalled = false;
                    Send(behaviour, "OnDisable");
                }
                CoroutineScheduler.StopAll(behaviour);
                if (behaviour.m_Awoken && !behaviour.m_Destroyed)
                {
                    Send(behaviour, "OnDestroy");
                }
                CancelInvokes(behaviour, null);
            }
            if ((object)component.m_GameObject != null)
            {
                component.m_GameObject.m_Components.Remove(component);
            }
            component.m_Destroyed = true;
            component.OnDestroyedInternal();
        }

        /// <summary>
        /// OnDisable for the whole hierarchy, then OnDestroy, then the objects are detached and
        /// marked destroyed.
        /// </summary>
        private static void DestroyGameObject(GameObject go)
        {
            if (go.m_Destroying)
            {
                return;
            }
            List<Transform> subtree = new List<Transform>();
            CollectSubtree(go.m_Transform, subtree);
            foreach (Transform t in subtree)
            {
                t.m_GameObject.m_Destroying = true;
            }
            foreach (Transform t in subtree)
            {
                foreach (Component component in t.m_GameObject.m_Components.ToArray())
                {
                    MonoBehaviour behaviour = component as MonoBehaviour;
                    if (behaviour == null)
                    {
                        continue;
                    }
                    if (behaviour.m_OnEnableCalled)
                    {
                        behaviour.m_OnEnableCalled = false;
                        Send(behaviour, "OnDisable");
                    }
                    CoroutineScheduler.StopAll(behaviour);
                }
            }
            foreach (Transform t in subtree)
            {
                foreach (Component component in t.m_GameObject.m_Components.ToArray())
                {
                    MonoBehaviour behaviour = component as MonoBehaviour;
                    if (behaviour != null && behaviour.m_Awoken && !behaviour.m_Destroyed)
                    {
                        Send(behaviour, "OnDestroy");
                    }
                }
            }
            Transform root = go.m_Transform;
            if ((object)root.m_Parent != null)
            {
                root.m_Parent.m_Children.Remove(root);
                root.m_Parent = null;
            }
            else
            {
                RemoveRoot(root);
            }
            subtree.Clear();
            CollectSubtree(root, subtree);
            foreach (Transform t in subtree)
            {
                GameObject dying = t.m_GameObject;
                foreach (Component component in dying.m_Components)
                {
                    MonoBehaviour behaviour = component as MonoBehaviour;
                    if (behaviour != null)
                    {
                        CoroutineScheduler.StopAll(behaviour);
                        CancelInvokes(behaviour, null);
                    }
                    component.m_Destroyed = true;
                    component.OnDestroyedInternal();
                }
                dying.m_Destroyed = true;
            }
        }

        /// <summary>
        /// Moves timed destroys that are due to the end-of-frame list.
        /// </summary>
        internal static void RunTimedDestroys()
        {
            for (int i = 0; i < s_TimedDestroy.Count; i++)
            {
                KeyValuePair<Object, double> entry = s_TimedDestroy[i];
                if (entry.Value <= Time.s_Time)
                {
                    s_TimedDestroy.RemoveAt(i--);
                    ScheduleDestroy(entry.Key, 0f);
                }
            }
        }

        internal static void ProcessPendingDestroys()
        {
            for (int round = 0; round < 100 && s_PendingDestroy.Count > 0; round++)
            {
                Object[] pending = s_PendingDestroy.ToArray();
                s_PendingDestroy.Clear();
                foreach (Object obj in pending)
                {
                    DestroyNow(obj);
                }
            }
        }

        // ---- Invoke ----

        internal static void AddInvoke(MonoBehaviour owner, string methodName, float time)
        {
            s_Invokes.Add(new InvokeEntry { Owner = owner, Method = methodName, Due = Time.s_Time + Math.Max(0f, time) });
        }

        internal static void CancelInvokes(MonoBehaviour owner, string methodName)
        {
            for (int i = 0; i < s_Invokes.Count; i++)
            {
                InvokeEntry entry = s_Invokes[i];
                if (entry.Owner == (object)owner && (methodName == null || entry.Method == methodName))
                {
                    entry.Cancelled = true;
                    s_Invokes.RemoveAt(i--);
                }
            }
        }

        internal static bool IsInvoking(MonoBehaviour owner, string methodName)
        {
            foreach (InvokeEntry entry in s_Invokes)
            {
                if (entry.Owner == (object)owner && !entry.Cancelled && (methodName == null || entry.Method == methodName))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Calls each Invoke that is due (at most once per frame each), earliest first.
        /// </summary>
        internal static void RunInvokes()
        {
            if (s_Invokes.Count == 0)
            {
                return;
            }
            List<InvokeEntry> due = new List<InvokeEntry>();
            foreach (InvokeEntry entry in s_Invokes)
            {
                if (entry.Due <= Time.s_Time)
                {
                    due.Add(entry);
                }
            }
            due.Sort((a, b) => a.Due.CompareTo(b.Due));
            foreach (InvokeEntry entry in due)
            {
                if (entry.Cancelled)
                {
                    continue;
                }
                if (entry.Owner.m_Destroyed)
                {
                    entry.Cancelled = true;
                    s_Invokes.Remove(entry);
                    continue;
                }
                entry.Cancelled = true;
                s_Invokes.Remove(entry);
                MethodInfo method = FindMethod(entry.Owner.GetType(), entry.Method);
                if (method == null)
                {
                    Debug.LogError("Trying to Invoke method: " + entry.Owner.GetType().Name + "." + entry.Method + " couldn't be called.");
                    continue;
                }
                try
                {
                    method.Invoke(entry.Owner, null);
                }
                catch (TargetInvocationException e)
                {
                    LogException(e.InnerException ?? e);
                }
            }
        }

        // ---- whole-world operations ----

        /// <summary>
        /// Sends OnApplicationQuit to every behaviour that has woken.
        /// </summary>
        internal static void SendApplicationQuit()
        {
            foreach (MonoBehaviour behaviour in s_Behaviours.ToArray())
            {
                if (!behaviour.m_Destroyed && behaviour.m_Awoken)
                {
                    Send(behaviour, "OnApplicationQuit");
                }
            }
        }

        /// <summary>
        /// Destroys every live GameObject now (with OnDisable/OnDestroy) and forgets all pending work.
        /// </summary>
        internal static void DestroyAll()
        {
            s_Invokes.Clear();
            s_TimedDestroy.Clear();
            for (int round = 0; round < 10 && (s_Roots.Count > 0 || s_PendingDestroy.Count > 0); round++)
            {
                foreach (Transform root in s_Roots.ToArray())
                {
                    DestroyNow(root.m_GameObject);
                }
                ProcessPendingDestroys();
            }
            foreach (Transform root in s_Roots)
            {
                root.m_GameObject.m_Destroyed = true;
            }
            s_Roots.Clear();
            s_Behaviours.Clear();
            s_PendingStart.Clear();
            s_PendingDestroy.Clear();
            s_Invokes.Clear();
            s_TimedDestroy.Clear();
            CoroutineScheduler.Clear();
        }
    }
}
