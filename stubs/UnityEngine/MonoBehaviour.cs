// Stand-in for the Unity engine's UnityEngine.MonoBehaviour: the base of script components. The
// engine finds its messages (Awake, OnEnable, Start, Update, ...) by name; see Lifecycle and EngineLoop.
using System;
using System.Collections;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        /// <summary>Awake has been sent.</summary>
        internal bool m_Awoken;
        /// <summary>Start has been sent (or is no longer due).</summary>
        internal bool m_Started;
        /// <summary>OnEnable has been sent and OnDisable not since.</summary>
        internal bool m_OnEnableCalled;
        /// <summary>The per-frame messages the class declares, or null.</summary>
        internal Action m_Update;
        internal Action m_LateUpdate;
        internal Action m_FixedUpdate;

        internal override bool IsActiveAndEnabledInternal()
        {
            return m_OnEnableCalled && !m_Destroyed;
        }

        internal override void OnEnabledChangedInternal()
        {
            Lifecycle.SyncBehaviour(this);
        }

        /// <summary>
        /// Starts a coroutine; its first step runs now. Refused (null) while the GameObject is inactive.
        /// </summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (routine == null)
            {
                throw new NullReferenceException("routine is null");
            }
            if (m_Destroyed || (object)m_GameObject == null || !m_GameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            return CoroutineScheduler.Start(this, routine, false);
        }

        public void StopCoroutine(IEnumerator routine)
        {
            CoroutineScheduler.StopRoutine(this, routine);
        }

        public void StopCoroutine(Coroutine routine)
        {
            if (routine != null && routine.m_Owner == this)
            {
                CoroutineScheduler.Stop(routine);
            }
        }

        public void StopAllCoroutines()
        {
            CoroutineScheduler.StopAll(this);
        }

        /// <summary>
        /// Calls the method (any visibility, no parameters) after time seconds of scaled time.
        /// </summary>
        public void Invoke(string methodName, float time)
        {
            Lifecycle.AddInvoke(this, methodName, time, 0f);
        }

        /// <summary>
        /// Calls the method after time seconds, then every repeatRate seconds (0: only once).
        /// </summary>
        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            if (repeatRate <= 1E-05f && repeatRate != 0f)
            {
                throw new UnityException("Invoke repeat rate has to be larger than 0.00001F)");
            }
            Lifecycle.AddInvoke(this, methodName, time, repeatRate);
        }

        public void CancelInvoke()
        {
            Lifecycle.CancelInvokes(this, null);
        }

        public void CancelInvoke(string methodName)
        {
            Lifecycle.CancelInvokes(this, methodName);
        }

        public bool IsInvoking()
        {
            return Lifecycle.IsInvoking(this, null);
        }

        public bool IsInvoking(string methodName)
        {
            return Lifecycle.IsInvoking(this, methodName);
        }
    }

    /// <summary>
    /// Stand-in for the Unity engine's UnityEngine.UnityException.
    /// </summary>
    public class UnityException : Exception
    {
        public UnityException() { }
        public UnityException(string message) : base(message) { }
        public UnityException(string message, Exception innerException) : base(message, innerException) { }
    }
}
