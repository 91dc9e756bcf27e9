// Stand-in for DOTween's DG.Tweening.Tween: the base of every tween. A tween runs for its duration
// from the frame after it is made, stepped by the engine's frame loop (Time.deltaTime, in Update),
// with DOTween's default ease (OutQuad). On reaching the end it sets the end value, calls OnComplete
// and is killed. A tween whose target is a destroyed engine object is killed without completing.
namespace DG.Tweening
{
    public abstract class Tween
    {
        internal float m_Duration;
        internal float m_Elapsed;
        internal bool m_Started;
        internal bool m_Active = true;
        internal TweenCallback m_OnComplete;

        /// <summary>
        /// What the tween works on (SetTarget); DOTween.Kill finds tweens by it.
        /// </summary>
        public object target { get; internal set; }

        /// <summary>
        /// Reads the start value, on the tween's first step.
        /// </summary>
        internal abstract void Startup();

        /// <summary>
        /// Sets the value for the eased position (0 at the start, 1 at the end).
        /// </summary>
        internal abstract void Apply(float easedPosition);

        /// <summary>
        /// DOTween's default ease, OutQuad.
        /// </summary>
        internal static float Ease(float t)
        {
            return -t * (t - 2f);
        }

        internal bool TargetDestroyed
        {
            get
            {
                UnityEngine.Object engineObject = target as UnityEngine.Object;
                return (object)engineObject != null && engineObject == null;
            }
        }

        /// <summary>
        /// Moves the tween on by deltaTime seconds.
        /// </summary>
        internal void Step(float deltaTime)
        {
            if (!m_Active)
            {
                return;
            }
            if (TargetDestroyed)
            {
                DOTween.Remove(this);
                return;
            }
            if (!m_Started)
            {
                m_Started = true;
                Startup();
            }
            m_Elapsed += deltaTime;
            if (m_Elapsed >= m_Duration)
            {
                Finish();
                return;
            }
            Apply(Ease(m_Elapsed / m_Duration));
        }

        /// <summary>
        /// Sets the end value, calls OnComplete and kills the tween.
        /// </summary>
        internal void Finish()
        {
            if (!m_Active)
            {
                return;
            }
            if (!m_Started)
            {
                m_Started = true;
                Startup();
            }
            m_Elapsed = m_Duration;
            Apply(1f);
            DOTween.Remove(this);
            TweenCallback onComplete = m_OnComplete;
            if (onComplete != null)
            {
                onComplete();
            }
        }
    }
}
