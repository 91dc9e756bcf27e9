// Stand-in for the Unity engine's UnityEngine.Camera: rendering is not done, but
// the projection is real: perspective or orthographic, from the camera's position and rotation (it looks
// along its +Z), on the viewport rect of the screen or of its target texture.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum CameraClearFlags
    {
        Skybox = 1,
        Color = 2,
        SolidColor = 2,
        Depth = 3,
        Nothing = 4
    }

    public sealed class Camera : Behaviour
    {
        public delegate void CameraCallback(Camera cam);

        private static readonly List<Camera> s_Cameras = new List<Camera>();

        private float m_FieldOfView = 60f;
        private float m_Aspect = 1f;
        private bool m_AspectSet;
        private Rect m_Rect = new Rect(0f, 0f, 1f, 1f);
        private Matrix4x4 m_Projection;
        private bool m_ProjectionSet;

        public bool orthographic { get; set; }
        public float orthographicSize { get; set; } = 5f;
        public float nearClipPlane { get; set; } = 0.3f;
        public float farClipPlane { get; set; } = 1000f;
        public int cullingMask { get; set; } = -1;
        public CameraClearFlags clearFlags { get; set; } = CameraClearFlags.Skybox;
        public Color backgroundColor { get; set; } = new Color(0.192156866f, 0.3019608f, 0.4745098f, 0.0196078438f);
        public RenderTexture targetTexture { get; set; }
        public bool allowHDR { get; set; } = true;
        public bool allowMSAA { get; set; } = true;
        public bool useOcclusionCulling { get; set; } = true;

        public Camera()
        {
        }

        internal override void OnAttachedInternal()
        {
            s_Cameras.Add(this);
        }

        internal override void OnDestroyedInternal()
        {
            s_Cameras.Remove(this);
        }

        /// <summary>
        /// The first enabled camera, on an active GameObject, tagged "MainCamera".
        /// </summary>
        public static Camera main
        {
            get
            {
                foreach (Camera camera in s_Cameras)
                {
                    if (camera.isActiveAndEnabled && camera.CompareTag("MainCamera"))
                    {
                        return camera;
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// Vertical field of view in degrees.
        /// </summary>
        public float fieldOfView
        {
            get { return m_FieldOfView; }
            set { m_FieldOfView = value; }
        }

        /// <summary>
        /// Width / height: of the pixel rect unless set.
        /// </summary>
        public float aspect
        {
            get
            {
                if (m_AspectSet)
                {
                    return m_Aspect;
                }
                Rect r = pixelRect;
                return r.height > 0f ? r.width / r.height : 1f;
            }
            set
            {
                m_Aspect = value;
                m_AspectSet = true;
            }
        }

        private Vector2 TargetSize
        {
            get
            {
                RenderTexture target = targetTexture;
                return target != null ? new Vector2(target.width, target.height) : new Vector2(Screen.width, Screen.height);
            }
        }

        internal Rect pixelRect
        {
            get
            {
                Vector2 size = TargetSize;
                return new Rect(m_Rect.x * size.x, m_Rect.y * size.y, m_Rect.width * size.x, m_Rect.height * size.y);
            }
            set
            {
                Vector2 size = TargetSize;
                m_Rect = new Rect(value.x / size.x, value.y / size.y, value.width / size.x, value.height / size.y);
            }
        }

        /// <summary>
        /// The projection, in OpenGL's convention: from the field of view (or orthographic size),
        /// aspect and clip planes, unless one was set. Rendering is not done, and the conversions
        /// above do not use it.
        /// </summary>
        public Matrix4x4 projectionMatrix
        {
            get { return m_ProjectionSet ? m_Projection : ComputeProjection(); }
            set
            {
                m_Projection = value;
                m_ProjectionSet = true;
            }
        }

        private Matrix4x4 ComputeProjection()
        {
            float near = nearClipPlane;
            float far = farClipPlane;
            Matrix4x4 m = new Matrix4x4();
            if (orthographic)
            {
                float top = orthographicSize;
                float right = top * aspect;
                m.m00 = 1f / right;
                m.m11 = 1f / top;
                m.m22 = -2f / (far - near);
                m.m23 = -(far + near) / (far - near);
                m.m33 = 1f;
            }
            else
            {
                float cot = 1f / (float)Math.Tan(m_FieldOfView * 0.5f * Mathf.Deg2Rad);
                m.m00 = cot / aspect;
                m.m11 = cot;
                m.m22 = -(far + near) / (far - near);
                m.m23 = -2f * far * near / (far - near);
                m.m32 = -1f;
            }
            return m;
        }

        /// <summary>
        /// World to camera space, in OpenGL's convention: the camera looks down -Z (scale is ignored).
        /// </summary>
        public Matrix4x4 worldToCameraMatrix
        {
            get
            {
                Transform t = transform;
                return Matrix4x4.Scale(new Vector3(1f, 1f, -1f))
                    * Matrix4x4.Rotate(Quaternion.Inverse(t.rotation))
                    * Matrix4x4.Translate(-t.position);
            }
        }

        /// <summary>
        /// Viewport position (0..1 across the view) and, in z, the depth in world units in front of the camera.
        /// </summary>
        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Transform t = transform;
            Vector3 local = Quaternion.Inverse(t.rotation) * (position - t.position);
            float halfHeight;
            if (orthographic)
            {
                halfHeight = orthographicSize;
            }
            else
            {
                halfHeight = local.z * (float)Math.Tan(m_FieldOfView * 0.5f * Mathf.Deg2Rad);
            }
            float halfWidth = halfHeight * aspect;
            return new Vector3(0.5f + 0.5f * local.x / halfWidth, 0.5f + 0.5f * local.y / halfHeight, local.z);
        }

        /// <summary>
        /// The world point at viewport position (x, y) and depth z in front of the camera.
        /// </summary>
        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            float halfHeight = orthographic
                ? orthographicSize
                : position.z * (float)Math.Tan(m_FieldOfView * 0.5f * Mathf.Deg2Rad);
            float halfWidth = halfHeight * aspect;
            Vector3 local = new Vector3((position.x * 2f - 1f) * halfWidth, (position.y * 2f - 1f) * halfHeight, position.z);
            Transform t = transform;
            return t.position + t.rotation * local;
        }

        /// <summary>
        /// Pixel position (from the bottom left of the screen) and, in z, the depth in front of the camera.
        /// </summary>
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 viewport = WorldToViewportPoint(position);
            Rect r = pixelRect;
            return new Vector3(r.x + viewport.x * r.width, r.y + viewport.y * r.height, viewport.z);
        }

        /// <summary>
        /// The world point at pixel (x, y) and depth z in front of the camera.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            return ViewportToWorldPoint(ScreenToViewportPoint(position));
        }

        private Vector3 ScreenToViewportPoint(Vector3 position)
        {
            Rect r = pixelRect;
            return new Vector3((position.x - r.x) / r.width, (position.y - r.y) / r.height, position.z);
        }

        /// <summary>
        /// The ray from the near plane through the pixel: from the camera's position (perspective) or
        /// straight ahead (orthographic).
        /// </summary>
        public Ray ScreenPointToRay(Vector3 pos)
        {
            Vector3 onNear = ScreenToWorldPoint(new Vector3(pos.x, pos.y, nearClipPlane));
            Vector3 direction = orthographic ? transform.forward : onNear - transform.position;
            return new Ray(onNear, direction);
        }
    }
}
