// Stand-in for the Unity engine's UnityEngine.Animation (the legacy component): no pose is computed.
// It plays its clip once from the start: on Play, or by itself the first frame it is enabled on an
// active GameObject unless Play or Stop came first. The time moves on in the frame loop (after
// Update, before LateUpdate) and the clip's events reach the GameObject's scripts as it passes them;
// at the end it stops.
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Animation : Behaviour
    {
        private static readonly List<Animation> s_Animations = new List<Animation>();

        private float m_Time;
        private bool m_First;
        private bool m_Started;

        internal override void OnAttachedInternal()
        {
            s_Animations.Add(this);
        }

        internal override void OnDestroyedInternal()
        {
            s_Animations.Remove(this);
        }

        public AnimationClip clip { get; set; }

        public bool isPlaying { get; private set; }

        public bool Play()
        {
            m_Started = true;
            if (clip == null)
            {
                return false;
            }
            isPlaying = true;
            m_Time = 0f;
            m_First = true;
            return true;
        }

        public void Stop()
        {
            m_Started = true;
            isPlaying = false;
            m_Time = 0f;
        }

        internal static void UpdateAllInternal(float deltaTime)
        {
            foreach (Animation animation in s_Animations.ToArray())
            {
                if (!animation.isActiveAndEnabled)
                {
                    continue;
                }
                if (!animation.m_Started)
                {
                    animation.Play();
                }
                if (animation.isPlaying)
                {
                    animation.m_Time = animation.clip.Advance(animation.gameObject, animation.m_Time, deltaTime, animation.m_First);
                    animation.m_First = false;
                    animation.isPlaying = animation.m_Time < animation.clip.length;
                }
            }
        }
    }
}
