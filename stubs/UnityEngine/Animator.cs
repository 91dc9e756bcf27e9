// Stand-in for the Unity engine's UnityEngine.Animator: no pose is computed. It plays layer 0 of its
// runtimeAnimatorController, starting in the default state; the clip's time moves on in the frame loop
// (after Update, before LateUpdate) while the Animator is enabled on an active GameObject, or by
// Update(deltaTime), and the clip's events reach the GameObject's scripts as it passes them. A clip
// plays once and holds at its end. The state is kept while the Animator is disabled or inactive.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Animator : Behaviour
    {
        private static readonly List<Animator> s_Animators = new List<Animator>();

        private RuntimeAnimatorController m_Controller;
        private AnimationClip m_Clip;
        private float m_Time;
        private bool m_First;

        internal override void OnAttachedInternal()
        {
            s_Animators.Add(this);
        }

        internal override void OnDestroyedInternal()
        {
            s_Animators.Remove(this);
        }

        public RuntimeAnimatorController runtimeAnimatorController
        {
            get { return m_Controller; }
            set
            {
                m_Controller = value;
                AnimationClip[] clips = value == null ? new AnimationClip[0] : value.animationClips;
                Begin(clips.Length > 0 ? clips[0] : null, 0f);
            }
        }

        /// <summary>
        /// It has a controller and is enabled on an active GameObject.
        /// </summary>
        public bool isInitialized
        {
            get { return m_Controller != null && isActiveAndEnabled; }
        }

        /// <summary>
        /// Stored only: it places the playback of a recording, and nothing is recorded here.
        /// </summary>
        public float playbackTime { get; set; }

        public AnimatorClipInfo[] GetCurrentAnimatorClipInfo(int layerIndex)
        {
            return layerIndex == 0 && m_Clip != null ? new[] { new AnimatorClipInfo(m_Clip) } : new AnimatorClipInfo[0];
        }

        /// <summary>
        /// Goes to the state (the clip of that name) at normalizedTime of its length.
        /// </summary>
        public void Play(string stateName, int layer, float normalizedTime)
        {
            AnimationClip clip = m_Controller == null ? null : Array.Find(m_Controller.animationClips, c => c.name == stateName);
            if (clip == null)
            {
                Debug.LogWarning("Animator.GotoState: State could not be found");
                return;
            }
            Begin(clip, normalizedTime * clip.length);
        }

        private void Begin(AnimationClip clip, float time)
        {
            m_Clip = clip;
            m_Time = time;
            m_First = true;
        }

        /// <summary>
        /// Moves the current clip on by deltaTime seconds now.
        /// </summary>
        public void Update(float deltaTime)
        {
            if (m_Clip != null)
            {
                m_Time = m_Clip.Advance(gameObject, m_Time, deltaTime, m_First);
                m_First = false;
            }
        }

        internal static void UpdateAllInternal(float deltaTime)
        {
            foreach (Animator animator in s_Animators.ToArray())
            {
                if (animator.isActiveAndEnabled)
                {
                    animator.Update(deltaTime);
                }
            }
        }
    }
}
