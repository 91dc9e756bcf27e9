/*
 * Eases each camera parameter toward its target with Unity's SmoothDamp, keeping one velocity per
 * parameter between calls. It is meant to be called once per frame with the same pair of args,
 * since those velocities carry over.
 */
using UnityEngine;

namespace Framework
{
    public class CameraFollowTransition
    {
        private float _fovVelocity;

        private float _yawAngleVelocity;
        private float _pitchAngleVelocity;
        private float _distVelocity;
        private Vector3 _focusPosVelocity = new Vector3(0f, 0f, 0f);
        /// <summary>
        /// Smoothing times, roughly the seconds taken to reach the target; PosSmoothLag applies
        /// only to the focus position and SmoothLag to everything else.
        /// </summary>
        private float _smoothLag = 0.6f;
        private float _posSmoothLag = 0.6f;

        public float SmoothLag
        {
            get { return _smoothLag; }
            set { _smoothLag = value; }
        }

        public float PosSmoothLag
        {
            get { return _posSmoothLag; }
            set { _posSmoothLag = value; }
        }

        public void SmoothParameters(CameraFollowArg curValue, CameraFollowArg toValue)
        {
            // SmoothDampAngle takes the short way around 360, so going from 350 to 10 moves 20
            // degrees instead of 340.
            curValue.yawAngle = Mathf.SmoothDampAngle(curValue.yawAngle, toValue.yawAngle, ref _yawAngleVelocity,
                SmoothLag);

            curValue.pitchAngle = Mathf.SmoothDampAngle(curValue.pitchAngle, toValue.pitchAngle,
                ref _pitchAngleVelocity, SmoothLag);

            curValue.dist = Mathf.SmoothDamp(curValue.dist, toValue.dist, ref _distVelocity, SmoothLag);

            curValue.focusPos = Vector3.SmoothDamp(curValue.focusPos, toValue.focusPos, ref _focusPosVelocity,
                PosSmoothLag);
            curValue.fov = Mathf.SmoothDamp(curValue.fov, toValue.fov, ref _fovVelocity, SmoothLag);
        }

        /// <summary>
        /// Zeroes the stored velocities so the next smoothing starts from rest.
        /// </summary>
        public void Clear()
        {
            _fovVelocity = 0;
            _yawAngleVelocity = 0;
            _pitchAngleVelocity = 0;
            _distVelocity = 0;
            _focusPosVelocity.x = 0;
            _focusPosVelocity.y = 0;
            _focusPosVelocity.z = 0;
        }
    }
}
