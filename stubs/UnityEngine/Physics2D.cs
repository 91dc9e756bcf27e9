// Stand-in for the Unity engine's UnityEngine.Physics2D: rays in the XY plane against the box and
// circle colliders of active objects (enabled, on a layer in the mask). Boxes are taken unrotated.
// There is no simulation: nothing is hit where no collider is.
using System;

namespace UnityEngine
{
    public static class Physics2D
    {
        /// <summary>
        /// The nearest collider the ray meets within distance; one the ray starts in is hit at once.
        /// </summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            RaycastHit2D hit = new RaycastHit2D();
            direction = direction.normalized;
            float nearest = distance;
            foreach (Collider2D collider in Physics.OnLayers<Collider2D>(layerMask))
            {
                float at;
                if (collider.enabled && Hit(collider, origin, direction, out at) && at <= nearest)
                {
                    nearest = at;
                    hit.collider = collider;
                }
            }
            return hit;
        }

        private static bool Hit(Collider2D collider, Vector2 origin, Vector2 direction, out float at)
        {
            Vector2 center = collider.transform.position;
            Vector3 scale = collider.transform.lossyScale;
            CircleCollider2D circle = collider as CircleCollider2D;
            if (circle != null)
            {
                float radius = circle.radius * Math.Max(Math.Abs(scale.x), Math.Abs(scale.y));
                Vector2 toCenter = center - origin;
                float along = toCenter.x * direction.x + toCenter.y * direction.y;
                float inside = radius * radius - (toCenter.sqrMagnitude - along * along);
                float halfChord = (float)Math.Sqrt(Math.Max(0f, inside));
                at = Math.Max(along - halfChord, 0f);
                return inside >= 0f && along + halfChord >= 0f;
            }
            Vector2 half = ((BoxCollider2D)collider).size * 0.5f;
            half = new Vector2(half.x * Math.Abs(scale.x), half.y * Math.Abs(scale.y));
            float enter = 0f;
            float exit = float.PositiveInfinity;
            for (int axis = 0; axis < 2; axis++)
            {
                float lo = center[axis] - half[axis] - origin[axis];
                float hi = center[axis] + half[axis] - origin[axis];
                if (Math.Abs(direction[axis]) < 1e-9f)
                {
                    if (lo > 0f || hi < 0f)
                    {
                        at = 0f;
                        return false;
                    }
                    continue;
                }
                float a = lo / direction[axis];
                float b = hi / direction[axis];
                enter = Math.Max(enter, Math.Min(a, b));
                exit = Math.Min(exit, Math.Max(a, b));
            }
            at = enter;
            return enter <= exit;
        }
    }
}
