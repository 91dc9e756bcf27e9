// Stand-in for spine-unity's Spine.Unity.SkeletonAnimation: a SkeletonRenderer whose AnimationState
// is moved on every frame by Time.deltaTime times timeScale. It starts with its animationName (looping
// with loop) once made.
using UnityEngine;

namespace Spine.Unity
{
    public class SkeletonAnimation : SkeletonRenderer, IAnimationStateComponent
    {
        public bool loop;
        public float timeScale = 1f;

        [SerializeField]
        private string _animationName;

        private AnimationState m_State;

        public AnimationState AnimationState
        {
            get
            {
                Initialize(false);
                return m_State;
            }
        }

        /// <summary>
        /// The animation of track 0, or null. Setting it plays that animation (with loop) on track 0;
        /// null or "" clears the track.
        /// </summary>
        public string AnimationName
        {
            get
            {
                AnimationState state = AnimationState;
                TrackEntry entry = state == null ? null : state.GetCurrent(0);
                return entry == null ? null : entry.Animation.Name;
            }
            set
            {
                _animationName = value;
                AnimationState state = AnimationState;
                if (state == null)
                {
                    return;
                }
                if (string.IsNullOrEmpty(value))
                {
                    state.ClearTrack(0);
                }
                else
                {
                    state.SetAnimation(0, value, loop);
                }
            }
        }

        public override void Initialize(bool overwrite)
        {
            if (m_State != null && !overwrite)
            {
                return;
            }
            base.Initialize(overwrite);
            Skeleton skeleton = m_Skeleton;
            m_State = skeleton == null ? null : new AnimationState(skeleton.Data);
            if (m_State != null && !string.IsNullOrEmpty(_animationName))
            {
                m_State.SetAnimation(0, _animationName, loop);
            }
        }

        void Update()
        {
            Update(Time.deltaTime);
        }

        public void Update(float deltaTime)
        {
            AnimationState state = AnimationState;
            if (state != null)
            {
                state.Update(deltaTime * timeScale);
            }
        }
    }
}
