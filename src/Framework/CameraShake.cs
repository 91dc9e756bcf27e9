/*
 * Produces a camera offset for a timed shake. Shake starts or restarts one, StepOffset is called
 * once per frame to advance it by Time.deltaTime and pick a new offset, and callers read offset.
 * The Horizonal, Vertical and Screen modes move along the camera's right and up axes, so
 * SetCameraTransform must be called before stepping them; Sphere needs no transform. After the
 * time runs out, isShaking stays true for exactly one more step, which puts the offset back to
 * zero.
 */
using UnityEngine;

namespace Framework
{
    public class CameraShake
    {
        private float _shakeMagnitude;
        private float _shakeLifeTime;
        private float _shakeRestTime;
        private ShakeMode _shakeMode;

        private bool _shakeJustDone;
        /// <summary>
        /// Signs of plus or minus one, flipped on every step so the non-sphere modes swing back and
        /// forth.
        /// </summary>
        private int _factorTransformX;
        private int _factorTransformY;

        private Vector3 _offset;
        private Transform _cameraTrs;

        /// <summary>
        /// Fraction of the magnitude removed on each step.
        /// </summary>
        private float _shakeMagnitudeDecreaseRate = 0.1f;

        public Vector3 offset
        {
            get { return _offset; }
        }

        public void SetCameraTransform(Transform trs)
        {
            _cameraTrs = trs;
        }
        /// <summary>
        /// Ends a shake at once; the next StepOffset takes the idle branch, which also clears
        /// _shakeJustDone.
        /// </summary>
        public void Clear()
        {
            _shakeRestTime = 0.0f;
            _offset.x = 0.0f;
            _offset.y = 0.0f;
            _offset.z = 0.0f;
        }

        /// <summary>
        /// Stays true for one step after a shake runs out, so that the step that zeroes the offset
        /// still runs; that step clears _shakeJustDone.
        /// </summary>
        public bool isShaking()
        {
            if (_shakeRestTime > 0.0f)
            {
                return true;
            }
            if (_shakeJustDone == true)
            {
                return true;
            }
            return false;
        }

        public void Shake(float lifeTime, float magnitude, ShakeMode shakeMode = ShakeMode.Sphere, float shakeMagnitudeDecreaseRate = 0.1f)
        {
            // Calling this while a shake is running replaces it. The starting direction is random
            // only for the modes that alternate.
            _shakeJustDone = false;

            _shakeLifeTime = lifeTime;
            _shakeMagnitude = magnitude;
            _shakeRestTime = _shakeLifeTime;
            _shakeMode = shakeMode;
            _shakeMagnitudeDecreaseRate = shakeMagnitudeDecreaseRate;

            if (_shakeMode != ShakeMode.Sphere)
            {
                _factorTransformX = (UnityEngine.Random.Range(0.0f, 1.0f) >= 0.5f) ? 1 : -1;
                _factorTransformY = (UnityEngine.Random.Range(0.0f, 1.0f) >= 0.5f) ? 1 : -1;
            }
        }
        public void StepOffset()
        {
            if (_shakeRestTime > 0.0f)
            {
                _shakeRestTime -= Time.deltaTime;
                // The step that uses up the time still applies an offset; the zeroing happens on
                // the following step.
                if (_shakeRestTime <= 0.0f)
                {
                    _shakeJustDone = true;
                }
                if (_shakeMode == ShakeMode.Sphere)
                {
                    _offset = UnityEngine.Random.insideUnitSphere * _shakeMagnitude;
                }
                else if (_shakeMode == ShakeMode.Horizonal)
                {
                    _offset = _cameraTrs.right * _factorTransformX * _shakeMagnitude;
                    _factorTransformX *= -1;
                }
                else if (_shakeMode == ShakeMode.Vertical)
                {
                    _offset = _cameraTrs.up * _factorTransformY * _shakeMagnitude;
                    _factorTransformY *= -1;
                }
                else if (_shakeMode == ShakeMode.Screen)
                {
                    _offset = _cameraTrs.right * _factorTransformX * _shakeMagnitude;
                    _offset += _cameraTrs.up * _factorTransformY * _shakeMagnitude;
                    _factorTransformX *= -1;
                    _factorTransformY *= -1;
                }

                // Decay happens per step, not per second. A magnitude of 1 with rate 0.1 becomes
                // 0.9, then 0.81, and stops shrinking once it is at or below 0.05.
                if (_shakeMagnitude > 0.05f)
                {
                    _shakeMagnitude *= (1.0f - _shakeMagnitudeDecreaseRate);
                }
            }
            else
            {
                // Idle step: drops the one-step flag and zeroes the offset.
                _shakeJustDone = false;
                _offset.x = 0.0f;
                _offset.y = 0.0f;
                _offset.z = 0.0f;
            }
        }
    }
}
