// Stand-in for DOTween's DG.Tweening.DOTween: makes tweens (To) and kills them by target. The tweens
// run in the engine's frame loop through the hidden DOTweenComponent, made on first use.
using System.Collections.Generic;
using DG.Tweening.Core;
using UnityEngine;

namespace DG.Tweening
{
    public static class DOTween
    {
        private static readonly List<Tween> s_Tweens = new List<Tween>();
        private static DOTweenComponent s_Runner;

        /// <summary>
        /// A tween of a value that lives nowhere but in the setter: from startValue to endValue.
        /// </summary>
        public static Tweener To(DOSetter<float> setter, float startValue, float endValue, float duration)
        {
            return Add(new TweenerCore<float>(null, setter, startValue, endValue, duration, LerpFloat));
        }

        /// <summary>
        /// Kills every tween whose target is targetOrId; with complete each first jumps to its end and
        /// calls OnComplete. Returns how many were killed.
        /// </summary>
        public static int Kill(object targetOrId, bool complete = false)
        {
            if (targetOrId == null)
            {
                return 0;
            }
            int killed = 0;
            foreach (Tween tween in s_Tweens.ToArray())
            {
                if (tween.m_Active && ReferenceEquals(tween.target, targetOrId))
                {
                    tween.Kill(complete);
                    killed++;
                }
            }
            return killed;
        }

        private static float LerpFloat(float a, float b, float t)
        {
            return a + (b - a) * t;
        }

        private static T Add<T>(T tween) where T : Tween
        {
            if (s_Runner == null)
            {
                GameObject go = new GameObject("[DOTween]");
                Object.DontDestroyOnLoad(go);
                s_Runner = go.AddComponent<DOTweenComponent>();
            }
            s_Tweens.Add(tween);
            return tween;
        }

        internal static void Remove(Tween tween)
        {
            tween.m_Active = false;
            s_Tweens.Remove(tween);
        }

        /// <summary>
        /// One frame for every tween running at its start.
        /// </summary>
        internal static void StepAll(float deltaTime)
        {
            foreach (Tween tween in s_Tweens.ToArray())
            {
                tween.Step(deltaTime);
            }
        }

        /// <summary>
        /// The runner is gone: its tweens stop without completing.
        /// </summary>
        internal static void Clear(DOTweenComponent runner)
        {
            if ((object)runner != s_Runner)
            {
                return;
            }
            foreach (Tween tween in s_Tweens)
            {
                tween.m_Active = false;
            }
            s_Tweens.Clear();
            s_Runner = null;
        }
    }
}
