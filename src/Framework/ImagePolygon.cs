/*
 * Image subclass that counts a pointer as hitting it only when the point lies inside the outline
 * of a PolygonCollider2D on the same object.
 */
using UnityEngine;
using UnityEngine.UI;
using LuaInterface;

namespace Framework
{
    public class ImagePolygon : Image
    {
        PolygonCollider2D _collider;

        public static ImagePolygon Get(GameObject go)
        {
            return go.GetComponent<ImagePolygon>() ?? GameObjectUtil.AddComponentOnce<ImagePolygon>(go);
        }

        protected override void Awake()
        {
            // The collider is fetched once, but its points are read on every raycast, so changes
            // to the outline take effect immediately.
            _collider = GetComponent<PolygonCollider2D>();
        }

        public override bool IsRaycastLocationValid(Vector2 sp, Camera eventCamera)
        {
            Vector2 p;
            // Converts the screen point into the RectTransform's local space, where it is compared
            // with the collider's points.
            RectTransformUtility.ScreenPointToLocalPointInRectangle(rectTransform, sp, eventCamera, out p);
            return ContainsPoint(_collider.points, p);
        }

        /// <summary>
        /// Even-odd crossing test. The half-open y range excludes horizontal edges, so the division
        /// never has pj.y equal to pi.y. Example with the square (0,0),(1,0),(1,1),(0,1) and p =
        /// (0.5,0.5): only the edges at x = 0 and x = 1 span y = 0.5. Only 0.5 &lt; 1 holds, so
        /// inside flips once and the result is true. An empty array returns false.
        /// </summary>
        bool ContainsPoint(Vector2[] polyPoints, Vector2 p)
        {
            var j = polyPoints.Length - 1;
            bool inside = false;

            for (int i = 0; i < polyPoints.Length; j = i++)
            {
                Vector2 pi = polyPoints[i];
                Vector2 pj = polyPoints[j];

                if (((pi.y <= p.y && p.y < pj.y) || (pj.y <= p.y && p.y < pi.y)) && (p.x < (pj.x - pi.x) * (p.y - pi.y) / (pj.y - pi.y) + pi.x))
                {
                    inside = !inside;
                }

            }
            return inside;
        }
    }
}
