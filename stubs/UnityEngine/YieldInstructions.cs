// Stand-in for the Unity engine's yield instructions: UnityEngine.YieldInstruction, WaitForSeconds,
// WaitForSecondsRealtime, WaitForEndOfFrame, WaitForFixedUpdate, CustomYieldInstruction and
// AsyncOperation. CoroutineScheduler decides when a coroutine that yields one resumes.
using System.Collections;

namespace UnityEngine
{
    public class YieldInstruction
    {
    }

    /// <summary>
    /// Resumes once this many seconds of scaled time (Time.time) have passed, after Update.
    /// </summary>
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float m_Seconds;

        public WaitForSeconds(float seconds)
        {
            m_Seconds = seconds;
        }
    }

    /// <summary>
    /// Resumes at the end of the frame, after LateUpdate.
    /// </summary>
    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    /// <summary>
    /// Resumes after the next fixed step's FixedUpdate calls.
    /// </summary>
    public sealed class WaitForFixedUpdate : YieldInstruction
    {
    }

    /// <summary>
    /// A wait that the coroutine scheduler polls once a frame, after Update, until keepWaiting is false.
    /// </summary>
    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }

        public object Current { get { return null; } }

        public bool MoveNext()
        {
            return keepWaiting;
        }

        public virtual void Reset()
        {
        }
    }

    /// <summary>
    /// Waits for seconds of unscaled time (Time.realtimeSinceStartup), counted from the first poll.
    /// </summary>
    public class WaitForSecondsRealtime : CustomYieldInstruction
    {
        private double m_WaitUntil = -1.0;

        public WaitForSecondsRealtime(float time)
        {
            waitTime = time;
        }

        public float waitTime { get; set; }

        public override bool keepWaiting
        {
            get
            {
                if (m_WaitUntil < 0.0)
                {
                    m_WaitUntil = Time.s_RealTime + waitTime;
                }
                if (Time.s_RealTime < m_WaitUntil)
                {
                    return true;
                }
                Reset();
                return false;
            }
        }

        public override void Reset()
        {
            m_WaitUntil = -1.0;
        }
    }

    /// <summary>
    /// An operation that finishes later; a coroutine that yields it resumes once isDone. Engine
    /// stand-ins that produce one finish it with SetDone.
    /// </summary>
    public class AsyncOperation : YieldInstruction
    {
        internal bool m_IsDone;
        internal float m_Progress;

        public bool isDone { get { return IsDoneInternal(); } }

        public float progress { get { return m_IsDone ? 1f : m_Progress; } }

        /// <summary>
        /// Whether the operation has finished; stand-ins that finish by polling override it.
        /// </summary>
        internal virtual bool IsDoneInternal()
        {
            return m_IsDone;
        }

        internal void SetDone()
        {
            m_IsDone = true;
            m_Progress = 1f;
        }
    }
}
