/*
 * Camera rig that places the camera around a focus point using yaw, pitch and distance, with the
 * base direction set by a pivot point. ApplyParameters runs whenever CameraFollowBase needs a new
 * pose and writes _cameraPos and _cameraRotation for the base to apply.
 */
using UnityEngine;

namespace Framework
{
    public class CameraCurveFollow : CameraFollowBase
    {
        private Vector3 _pivot;
        private Vector3 pivotToFocusVector;
        private Quaternion pitchRotation;
        private Vector3 focusToCameraVector;
        private Quaternion yawRotation;
        private Quaternion lookRotation;

        public CameraCurveFollow()
        {
            
        }

        /// <summary>
        /// Returns the component already on go, adding one only when none is found.
        /// </summary>
        public static CameraCurveFollow Get(GameObject go)
        {
            CameraCurveFollow follow = go.GetComponent<CameraCurveFollow>();
            if (null == follow)
            {
                follow = GameObjectUtil.AddComponentOnce<CameraCurveFollow>(go);
            }

            return follow;
        }

        public void SetPivot(float y,float z)
        {
            _pivot.y = y;
            _pivot.z = z;
        }

        protected override void ApplyParameters()
        {
            // The pivot x follows the focus, so the base direction leans only in y and z, as set
            // by SetPivot.
            _pivot.x = _curArg.focusPos.x;

            pivotToFocusVector = _curArg.focusPos - _pivot;
            pivotToFocusVector.Normalize();
            pitchRotation = Quaternion.Euler(-_curArg.pitchAngle, 0.0f, 0.0f);
            yawRotation = Quaternion.Euler(0.0f, _curArg.yawAngle, 0.0f);

            // The pivot-to-focus direction is pitched about x, then yawed about y, and scaled by
            // dist. The camera sits that far past the focus and looks back along the same line.
            focusToCameraVector = (yawRotation * (pitchRotation * pivotToFocusVector)) * _curArg.dist;
            _cameraPos = _curArg.focusPos + focusToCameraVector;

            lookRotation = Quaternion.LookRotation(-focusToCameraVector);
            _cameraRotation = lookRotation;
        }
    }
}
