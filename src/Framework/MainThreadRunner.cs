using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Framework
{
    /// <summary>
    /// Runs work on the main thread: actions posted from any thread run in the next Update, in
    /// order; WaitAndExecute and WaitOneFrame delay an action by a coroutine.
    /// </summary>
    public class MainThreadRunner : SingletonSpawningMonoBehaviour<MainThreadRunner>
    {
        private readonly Queue<Action> _actions = new Queue<Action>();

        private void Awake()
        {
            GameDevice.isRunning = true;
        }

        /// <summary>
        /// Callable from any thread.
        /// </summary>
        public void RunOnMainThread(Action action)
        {
            lock (_actions)
            {
                _actions.Enqueue(action);
            }
        }

        /// <summary>
        /// Runs the action after the given seconds of real time.
        /// </summary>
        public void WaitAndExecute(float seconds, Action action)
        {
            StartCoroutine(WaitAndExecuteRoutine(seconds, action));
        }

        /// <summary>
        /// Runs the action in the next frame.
        /// </summary>
        public void WaitOneFrame(Action action)
        {
            StartCoroutine(WaitOneFrameRoutine(action));
        }

        private IEnumerator WaitAndExecuteRoutine(float seconds, Action action)
        {
            yield return new WaitForSecondsRealtime(seconds);
            action();
        }

        private IEnumerator WaitOneFrameRoutine(Action action)
        {
            yield return null;
            action();
        }

        /// <summary>
        /// Actions posted while these run wait for the next frame. One that throws is logged and
        /// the rest still run.
        /// </summary>
        private void Update()
        {
            int count;
            lock (_actions)
            {
                count = _actions.Count;
            }
            for (int i = 0; i < count; i++)
            {
                Action action;
                lock (_actions)
                {
                    action = _actions.Dequeue();
                }
                try
                {
                    action();
                }
                catch (Exception e)
                {
                    CLogger.LogError("MainThreadRunner: " + e);
                }
            }
        }

        private void OnApplicationQuit()
        {
            GameDevice.isRunning = false;
        }
    }
}
