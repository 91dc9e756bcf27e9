/*
 * Starts this object's Animation and all child particle systems after a random delay of zero to
 * one second, so copies placed together do not move in step. Start stops and pauses them and
 * schedules OnDelayOver with Invoke. OnDelayOver plays them and then drops the references.
 */
using System;
using UnityEngine;

namespace Framework
{
    [ExecuteInEditMode, AddComponentMenu("PelvoTia Component/AnimationRandomDelay_ForArtist")]
    public class AnimationRandomDelay_ForArtist : MonoBehaviour
    {
        protected Animation _animation;
        protected ParticleSystem[] _allParticle;

        void Start()
        {
            _animation = gameObject.GetComponent<Animation>();
            _allParticle = gameObject.GetComponentsInChildren<ParticleSystem>(true);

            if (_animation != null) _animation.Stop();
            if (_allParticle != null && _allParticle.Length > 0)
            {
                int count = _allParticle.Length;
                for (int i = 0; i < count; i++)
                {
                    _allParticle[i].Pause();
                }
            }

            // The float overload returns a value from 0 to 1, so a result of 0.37 resumes playback
            // about 0.37 s after Start.
            float time = UnityEngine.Random.Range(0, 1f);

            Invoke("OnDelayOver", time);

        }

        void OnDelayOver()
        {
            if (_animation != null) _animation.Play();
            _animation = null;

            if (_allParticle != null && _allParticle.Length > 0)
            {
                int count = _allParticle.Length;
                for (int i = 0; i < count; i++)
                {
                    _allParticle[i].Play();
                }
            }
            _allParticle = null;
        }
    }
}
