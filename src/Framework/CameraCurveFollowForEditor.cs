/*
 * Runs in the editor and, every frame, copies the inspector's pitch, yaw, distance and field of
 * view into the sibling CameraCurveFollow's toArg. It also sets that component's pivot from
 * pivotTransform and derives its focus point from focusTransform. Nothing is written in a frame
 * where either transform is unset.
 */
using UnityEngine;

namespace Framework
{
    [ExecuteInEditMode]
    [AddComponentMenu("AoUnity Editor Component/Camera Curve Follow")]
    [RequireComponent(typeof(CameraCurveFollow))]
    public class CameraCurveFollowForEditor : MonoBehaviour
    {
        public float pitchAngle = 60.0f;
        public float yawAngle;
        public float dist = 10.0f;
        public float fov;

        public Transform focusTransform;
        public float focusYOffset;

        public Transform pivotTransform;

        private CameraCurveFollow _curveFollow;
        private Vector3 _pivotPos;
        private Vector3 _tempPos;
        private Vector3 _tempVec;

        private void Awake()
        {
            _curveFollow = GetComponent<CameraCurveFollow>();
            // A field of view of zero counts as unset and is read once, at Awake, from the Camera
            // on this object.
            if (fov == 0)
            {
                fov = GetComponent<Camera>().fieldOfView;
            }
        }

        private void Update()
        {
            if (focusTransform != null && pivotTransform != null)
            {
                _pivotPos = pivotTransform.position;
                _tempPos = focusTransform.position;

                _curveFollow.SetPivot(_pivotPos.y, _pivotPos.z);
                _curveFollow.toArg.fov = fov;
                _curveFollow.toArg.yawAngle = yawAngle;
                _curveFollow.toArg.pitchAngle = pitchAngle;
                _curveFollow.toArg.dist = dist;

                // The focus is moved onto the pivot's Y-Z plane and pushed out along its own
                // direction by focusYOffset. For pivot (0,0,0) and focus (5,3,4) the vector is
                // (0,3,4), of length 5, so an offset of 1 gives y 3.6 and z 4.8, while x stays 5.
                _tempVec = _tempPos - _pivotPos;
                _tempVec.x = 0.0f;
                float magnitue = _tempVec.magnitude;
                _tempVec.Normalize();
                _tempVec = _tempVec * (magnitue + focusYOffset);
                _tempPos.y = _pivotPos.y + _tempVec.y;
                _tempPos.z = _pivotPos.z + _tempVec.z;

                _curveFollow.toArg.focusPos = _tempPos;
            }
        }
    }
}
