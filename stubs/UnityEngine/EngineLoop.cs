// Stand-in for the Unity engine's player loop, as UnityEngine.EngineLoop (engine-internal, not a
// Unity API): the frame loop that the player program and the tests drive, and the host's settings
// (data paths). One frame: Time advances; pending Starts; fixed steps (FixedUpdate, the 2D bodies'
// moves, then WaitForFixedUpdate coroutines); Update; Invokes and timed destroys; coroutines (null,
// WaitForSeconds, ...); Animators and Animations (their clips' events); LateUpdate; canvases;
// WaitForEndOfFrame coroutines; the frame's destroys; the end of the frame's input.
using System;

namespace UnityEngine
{
    public static class EngineLoop
    {
        private static bool s_InFrame;

        /// <summary>
        /// Sets Application.dataPath (made absolute) and the paths under it: persistentDataPath =
        /// dataPath/persistent, streamingAssetsPath = dataPath/StreamingAssets, temporaryCachePath = dataPath/cache.
        /// </summary>
        public static void SetPaths(string dataPath)
        {
            Application.SetPathsInternal(dataPath);
        }

        /// <summary>
        /// Runs one frame of deltaTime seconds (scaled by Time.timeScale for the scaled clocks).
        /// </summary>
        public static void RunFrame(float deltaTime)
        {
            if (s_InFrame)
            {
                throw new InvalidOperationException("EngineLoop.RunFrame called from inside a frame.");
            }
            s_InFrame = true;
            try
            {
                Time.BeginFrame(deltaTime < 0f ? 0f : deltaTime);
                Lifecycle.CompactBehaviours();
                Lifecycle.FlushStarts();

                double fixedStep = Time.fixedDeltaTime;
                while (Time.s_FixedTime + fixedStep <= Time.s_Time + 1e-9)
                {
                    Time.s_FixedTime += fixedStep;
                    Time.s_InFixedStep = true;
                    try
                    {
                        Lifecycle.FlushStarts();
                        foreach (MonoBehaviour behaviour in Lifecycle.Behaviours.ToArray())
                        {
                            if (behaviour.m_FixedUpdate != null && behaviour.m_Started && behaviour.m_OnEnableCalled && !behaviour.m_Destroyed)
                            {
                                Lifecycle.Call(behaviour.m_FixedUpdate);
                            }
                        }
                        Rigidbody2D.StepInternal();
                        CoroutineScheduler.RunPhase(CoroutineScheduler.Phase.FixedUpdate);
                    }
                    finally
                    {
                        Time.s_InFixedStep = false;
                    }
                }

                Lifecycle.FlushStarts();
                foreach (MonoBehaviour behaviour in Lifecycle.Behaviours.ToArray())
                {
                    if (behaviour.m_Update != null && behaviour.m_Started && behaviour.m_OnEnableCalled && !behaviour.m_Destroyed)
                    {
                        Lifecycle.Call(behaviour.m_Update);
                    }
                }
                Lifecycle.RunInvokes();
                Lifecycle.RunTimedDestroys();
                CoroutineScheduler.RunPhase(CoroutineScheduler.Phase.AfterUpdate);
                Animator.UpdateAllInternal(Time.deltaTime);
                Animation.UpdateAllInternal(Time.deltaTime);

                foreach (MonoBehaviour behaviour in Lifecycle.Behaviours.ToArray())
                {
                    if (behaviour.m_LateUpdate != null && behaviour.m_Started && behaviour.m_OnEnableCalled && !behaviour.m_Destroyed)
                    {
                        Lifecycle.Call(behaviour.m_LateUpdate);
                    }
                }

                Canvas.UpdateCanvasesInternal();
                CoroutineScheduler.RunPhase(CoroutineScheduler.Phase.EndOfFrame);
                Lifecycle.ProcessPendingDestroys();
                Input.EndFrameInternal();
            }
            finally
            {
                s_InFrame = false;
            }
        }

        /// <summary>
        /// What the engine does on quitting: OnApplicationQuit to every behaviour, then every object
        /// is destroyed (OnDisable, OnDestroy).
        /// </summary>
        public static void Shutdown()
        {
            Lifecycle.SendApplicationQuit();
            Lifecycle.DestroyAll();
        }

        /// <summary>
        /// Destroys every live object at once (OnDisable, OnDestroy), drops pending coroutines,
        /// Invokes and destroys, and puts Time, Application, Screen,
        /// RenderSettings and Input back to their defaults.
        /// </summary>
        public static void Reset()
        {
            Lifecycle.DestroyAll();
            Time.ResetInternal();
            Application.ResetInternal();
            Screen.ResetInternal();
            RenderSettings.ResetInternal();
            Input.ResetInternal();
        }
    }
}
