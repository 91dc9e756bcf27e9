/*
 * Places the camera at _curArg.dist from _curArg.focusPos, turned by the pitch and yaw angles, and
 * aims it back at the focus; ApplyParameters writes the result into _cameraPos and _cameraRotation
 * for CameraFollowBase.
 */
using UnityEngine;

namespace Framework
{
    public class CameraMmoFollow : CameraFollowBase
    {
        /// <summary>
        /// Returns the existing component, adding one only when the object has none.
        /// </summary>
        public static CameraMmoFollow Get(GameObject go)
        {
            CameraMmoFollow h = go.GetComponent<CameraMmoFollow>();
            if (null == h)
            {
                h = GameObjectUtil.AddComponentOnce<CameraMmoFollow>(go);
            }
            return h;
        }
        protected override void ApplyParameters()
        {
            pitchRotation = Quaternion.Euler(-_curArg.pitchAngle, 0.0f, 0.0f);
            yawRotation = Quaternion.Euler(0.0f, _curArg.yawAngle, 0.0f);
            // Up is tilted backwards by the pitch, then turned by the yaw. Pitch 60, yaw 0 and
            // dist 10 put the camera 5 above and about 8.66 behind the focus on Z, and pitch 0
            // puts it straight above.
            focusToCameraVector = yawRotation * (pitchRotation * Vector3.up) * _curArg.dist;
            _cameraPos = _curArg.focusPos + focusToCameraVector;

            // Looking along the reverse of the offset vector keeps the focus at the centre of
            // view.
            lookRotation = Quaternion.LookRotation(-focusToCameraVector);
            _cameraRotation = lookRotation;
        }

        private Quaternion pitchRotation;
        private Quaternion yawRotation;
        private Quaternion lookRotation;
        private Vector3 focusToCameraVector;
    }
}
