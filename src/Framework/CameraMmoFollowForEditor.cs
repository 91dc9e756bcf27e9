/*
 * Runs in the editor and, every frame while focusTransform is set, copies the inspector's pitch,
 * yaw, distance and field of view into the sibling CameraMmoFollow's toArg. The focus it sets is
 * focusTransform's position shifted by the Y and Z offsets.
 */
using UnityEngine;

namespace Framework
{
    [ExecuteInEditMode]
    [AddComponentMenu("AoUnity Editor Component/Camera MMO Follow")]
    [RequireComponent(typeof(CameraMmoFollow))]
    public class CameraMmoFollowForEditor : MonoBehaviour
    {
        public float pitchAngle = 60.0f;
        public float yawAngle;
        public float dist = 10.0f;
        public float fov;

        public Transform focusTransform;
        public float focusYOffset;
        public float focusZOffset;

        private Vector3 _tempPos;

        private CameraMmoFollow _curveFollow;

        private void Awake()
        {
            _curveFollow = GetComponent<CameraMmoFollow>();
            // Zero means unset, and the Camera on this object supplies the value once, at Awake.
            if (fov == 0)
            {
                fov = GetComponent<Camera>().fieldOfView;
            }
        }

        private void Update()
        {
            if (focusTransform != null)
            {
                _tempPos = focusTransform.position;

                _curveFollow.toArg.fov = fov;
                _curveFollow.toArg.yawAngle = yawAngle;
                _curveFollow.toArg.pitchAngle = pitchAngle;
                _curveFollow.toArg.dist = dist;

                // The offsets are in world axes, not along the camera's view, and x is left
                // unchanged.
                _tempPos.y += focusYOffset;
                _tempPos.z += focusZOffset;

                _curveFollow.toArg.focusPos = _tempPos;
            }
        }
    }
}
