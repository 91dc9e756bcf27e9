// Stand-in for the Unity engine's UnityEngine.ParticleSystem: no particles are simulated. The main
// module's timing settings (duration, loop, start delay, start lifetime) are stored, and
// so is the playback state: playing, paused or stopped, and the playback time that Simulate and time
// set. A system plays from the start, as with playOnAwake set. Adding one adds its ParticleSystemRenderer.
using System.Collections.Generic;

namespace UnityEngine
{
    [RequireComponent(typeof(ParticleSystemRenderer))]
    public sealed class ParticleSystem : Component
    {
        /// <summary>
        /// A value that is either a constant or picked between two constants.
        /// </summary>
        public struct MinMaxCurve
        {
            public MinMaxCurve(float constant)
            {
                constantMin = constant;
                constantMax = constant;
            }

            public MinMaxCurve(float min, float max)
            {
                constantMin = min;
                constantMax = max;
            }

            public float constantMin { get; set; }

            public float constantMax { get; set; }

            public static implicit operator MinMaxCurve(float constant)
            {
                return new MinMaxCurve(constant);
            }
        }

        /// <summary>
        /// The main module: a view of its system's settings, so setting a member on a copy changes the
        /// system.
        /// </summary>
        public struct MainModule
        {
            private readonly ParticleSystem m_System;

            internal MainModule(ParticleSystem system)
            {
                m_System = system;
            }

            public float duration
            {
                get { return m_System.m_Duration; }
                set { m_System.m_Duration = value; }
            }

            public bool loop
            {
                get { return m_System.m_Loop; }
                set { m_System.m_Loop = value; }
            }

            public MinMaxCurve startDelay
            {
                get { return m_System.m_StartDelay; }
                set { m_System.m_StartDelay = value; }
            }

            public MinMaxCurve startLifetime
            {
                get { return m_System.m_StartLifetime; }
                set { m_System.m_StartLifetime = value; }
            }
        }

        internal float m_Duration = 5f;
        internal bool m_Loop = true;
        internal MinMaxCurve m_StartDelay = new MinMaxCurve(0f);
        internal MinMaxCurve m_StartLifetime = new MinMaxCurve(5f);
        internal bool m_PlayOnAwake = true;
        private bool m_Playing;
        private bool m_Paused;
        private float m_Time;

        public MainModule main { get { return new MainModule(this); } }

        public bool isPlaying { get { return m_Playing; } }

        public bool isPaused { get { return m_Paused; } }

        /// <summary>
        /// The playback position in seconds.
        /// </summary>
        public float time
        {
            get { return m_Time; }
            set { m_Time = value < 0f ? 0f : value; }
        }

        internal override void OnAttachedInternal()
        {
            m_Playing = m_PlayOnAwake;
        }

        public void Play()
        {
            Play(true);
        }

        public void Play(bool withChildren)
        {
            foreach (ParticleSystem system in Systems(withChildren))
            {
                system.m_Playing = true;
                system.m_Paused = false;
            }
        }

        public void Pause()
        {
            Pause(true);
        }

        public void Pause(bool withChildren)
        {
            foreach (ParticleSystem system in Systems(withChildren))
            {
                if (system.m_Playing)
                {
                    system.m_Playing = false;
                    system.m_Paused = true;
                }
            }
        }

        public void Stop()
        {
            Stop(true);
        }

        /// <summary>
        /// Stops playback and rewinds to the start.
        /// </summary>
        public void Stop(bool withChildren)
        {
            foreach (ParticleSystem system in Systems(withChildren))
            {
                system.m_Playing = false;
                system.m_Paused = false;
                system.m_Time = 0f;
            }
        }

        /// <summary>
        /// Moves playback on by t seconds (from the start with restart) and leaves the system paused.
        /// </summary>
        public void Simulate(float t, bool withChildren, bool restart)
        {
            foreach (ParticleSystem system in Systems(withChildren))
            {
                system.time = (restart ? 0f : system.m_Time) + t;
                system.m_Playing = false;
                system.m_Paused = true;
            }
        }

        private List<ParticleSystem> Systems(bool withChildren)
        {
            List<ParticleSystem> systems = new List<ParticleSystem>();
            if (withChildren)
            {
                systems.AddRange(GetComponentsInChildren<ParticleSystem>(true));
            }
            else
            {
                systems.Add(this);
            }
            return systems;
        }
    }
}
