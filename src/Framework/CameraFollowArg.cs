/*
 * Value bundle for one camera pose: yaw, pitch, distance, focus point and field of view.
 * CameraFollowBase keeps a current copy and a target copy and compares them each frame.
 */
using UnityEngine;

namespace Framework
{
    //-- 相机跟随参数
    public class CameraFollowArg
    {
        // 摄像机和目标水平的夹角
        public float yawAngle;
        // 摄像机和目标上下的夹角
        public float pitchAngle;
        // 摄像机和目标的距离
        public float dist;
        // 摄像机对准的位置(人所在的位置)
        public Vector3 focusPos;
        /// <summary>
        /// Field of view that CameraFollowBase writes to Camera.fieldOfView on the main and child
        /// cameras.
        /// </summary>
        public float fov;

        public CameraFollowArg()
        {
            
        }

        public void SetFocusPos(float x, float y, float z)
        {
            focusPos.x = x;
            focusPos.y = y;
            focusPos.z = z;
        }

        /// <summary>
        /// Copies field by field; focusPos is a struct, so the two args never share it.
        /// </summary>
        public void Copy(CameraFollowArg other)
        {
            focusPos = other.focusPos;
            yawAngle = other.yawAngle;
            pitchAngle = other.pitchAngle;
            dist = other.dist;
            fov = other.fov;
        }

        /// <summary>
        /// Relies on GeometryUtil's tolerance checks, so tiny differences left by smoothing can
        /// count as equal and end further camera updates.
        /// </summary>
        public bool IsEqual(CameraFollowArg other)
        {
            if (GeometryUtil.IsPosEqual(focusPos, other.focusPos) &&
                GeometryUtil.IsFloatEqual(yawAngle, other.yawAngle) &&
                GeometryUtil.IsFloatEqual(pitchAngle, other.pitchAngle) &&
                GeometryUtil.IsFloatEqual(dist, other.dist) &&
                GeometryUtil.IsFloatEqual(fov, other.fov)
            )
            {
                return true;
            }

            return false;
        }
    }
}
