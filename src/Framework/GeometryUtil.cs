using UnityEngine;

namespace Framework
{
    /// <summary>
    /// Geometry helpers: float and position tolerances, angles in degrees kept within [0, 360),
    /// plane normals, camera view sizes, RectTransform sizes and screen/world/UI conversions.
    /// </summary>
    public static class GeometryUtil
    {
        public const float EPSILON = 0.001f;

        public static bool IsFloatEqual(float a, float b)
        {
            return Mathf.Abs(a - b) < EPSILON;
        }

        public static bool IsPosEqual(Vector3 a, Vector3 b)
        {
            return IsFloatEqual(a.x, b.x) && IsFloatEqual(a.y, b.y) && IsFloatEqual(a.z, b.z);
        }

        private static float NormalizeAngle(float angle)
        {
            angle %= 360f;
            return angle < 0 ? angle + 360f : angle;
        }

        /// <summary>
        /// a - b in [0, 360): SubstractAngle(10, 20) is 350.
        /// </summary>
        public static float SubstractAngle(float a, float b)
        {
            return NormalizeAngle(a - b);
        }

        /// <summary>
        /// a + b in [0, 360): AddAngle(350, 20) is 10.
        /// </summary>
        public static float AddAngle(float a, float b)
        {
            return NormalizeAngle(a + b);
        }

        /// <summary>
        /// Unit normal of the plane through the first three points: the cross product of the edges
        /// from the first point.
        /// </summary>
        public static Vector3 GetSurfaceNormalVec(Vector3[] points)
        {
            return GetSurfaceNormalVec(points[0], points[1], points[2]);
        }

        public static Vector3 GetSurfaceNormalVec(Vector3 a, Vector3 b, Vector3 c)
        {
            return Vector3.Cross(b - a, c - a).normalized;
        }

        /// <summary>
        /// Direction from a to b as an angle from the X axis in the XY plane, in [0, 360).
        /// </summary>
        public static float CalculateAngleOfXAxis(Vector3 a, Vector3 b)
        {
            return NormalizeAngle(Mathf.Atan2(b.y - a.y, b.x - a.x) * Mathf.Rad2Deg);
        }

        /// <summary>
        /// Height of the camera's view at dist in front of it.
        /// </summary>
        public static float GetViewHeight(float dist, Camera cam)
        {
            if (cam.orthographic)
            {
                return cam.orthographicSize * 2f;
            }
            return 2f * dist * Mathf.Tan(cam.fieldOfView * 0.5f * Mathf.Deg2Rad);
        }

        public static float GetViewWith(float dist, Camera cam)
        {
            return GetViewHeight(dist, cam) * cam.aspect;
        }

        public static Vector2 ChangeVector2(this Vector2 v, int index, float value)
        {
            v[index] = value;
            return v;
        }

        public static Vector3 ChangeVector3(this Vector3 v, int index, float value)
        {
            v[index] = value;
            return v;
        }

        /// <summary>
        /// The world point under a screen point, at the depth of refPos from the camera.
        /// </summary>
        public static Vector3 ScreenTo3DWorldPoint(Vector2 screenPos, Camera cam, Vector3 refPos)
        {
            float depth = cam.WorldToScreenPoint(refPos).z;
            return cam.ScreenToWorldPoint(new Vector3(screenPos.x, screenPos.y, depth));
        }

        /// <summary>
        /// Local position in view of the world point pos + offset as cam sees it, with view on a
        /// canvas seen by canvasCamera (null for an overlay canvas). False when the point is behind
        /// cam or off view's plane.
        /// </summary>
        public static bool WorldTo2DCameraPoint(Vector3 pos, Camera cam, RectTransform view, Camera canvasCamera, Vector3 offset, out Vector3 localPos)
        {
            Vector3 screenPos = cam.WorldToScreenPoint(pos + offset);
            Vector2 local;
            bool isOk = RectTransformUtility.ScreenPointToLocalPointInRectangle(view, screenPos, canvasCamera, out local);
            localPos = local;
            return isOk && screenPos.z > 0;
        }

        public static float GetWidth(this RectTransform rt)
        {
            return rt.rect.width;
        }

        public static float GetHeight(this RectTransform rt)
        {
            return rt.rect.height;
        }

        public static Vector2 GetSize(this RectTransform rt)
        {
            return rt.rect.size;
        }

        /// <summary>
        /// Size along one axis: 0 is the width, 1 the height.
        /// </summary>
        public static float GetSize(this RectTransform rt, int dimension)
        {
            return rt.rect.size[dimension];
        }

        public static void SetWidth(this RectTransform rt, float width)
        {
            SetSize(rt, 0, width);
        }

        public static void SetHeight(this RectTransform rt, float height)
        {
            SetSize(rt, 1, height);
        }

        public static void SetSize(this RectTransform rt, int dimension, float size)
        {
            rt.SetSizeWithCurrentAnchors((RectTransform.Axis)dimension, size);
        }

        public static void SetAnchorPosX(RectTransform rt, float x)
        {
            rt.anchoredPosition = rt.anchoredPosition.ChangeVector2(0, x);
        }

        public static void SetAnchorPosY(RectTransform rt, float y)
        {
            rt.anchoredPosition = rt.anchoredPosition.ChangeVector2(1, y);
        }

        private static Camera CanvasCamera(Canvas canvas, Camera cam)
        {
            return canvas != null && canvas.renderMode == RenderMode.ScreenSpaceOverlay ? null : cam;
        }

        /// <summary>
        /// Whether a screen point falls in rect; on an overlay canvas the camera is not used.
        /// </summary>
        public static bool RectContainsScreenPoint(Vector3 screenPos, Canvas canvas, RectTransform rect, Camera cam)
        {
            return RectTransformUtility.RectangleContainsScreenPoint(rect, screenPos, CanvasCamera(canvas, cam));
        }

        /// <summary>
        /// Position of a UI element in its canvas's local space.
        /// </summary>
        public static Vector2 LocalToCanvasPos(RectTransform uGUI, Canvas canvas)
        {
            return canvas.transform.InverseTransformPoint(uGUI.position);
        }

        public static Vector2 LocalToScreenPos(RectTransform uGUI, Canvas canvas)
        {
            return RectTransformUtility.WorldToScreenPoint(CanvasCamera(canvas, canvas.worldCamera), uGUI.position);
        }

        public static Vector2 ScreenToLocalPos(Vector2 screenPos, RectTransform uGUI, Camera cam)
        {
            Vector2 local;
            RectTransformUtility.ScreenPointToLocalPointInRectangle(uGUI, screenPos, cam, out local);
            return local;
        }
    }
}
