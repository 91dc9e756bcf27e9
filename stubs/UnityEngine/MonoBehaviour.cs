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

        /// <summary>
        /// Calls the method (any visibility, no parameters) after time seconds of scaled time.
        /// </summary>
        public void Invoke(string methodName, float time)
        {
            Lifecycle.AddInvoke(this, methodName, time);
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
