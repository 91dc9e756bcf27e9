// Stand-in for the Unity engine's UnityEngine.Physics: rays against the box colliders of active
// objects (enabled, on a layer in the mask), in each box's own space, so moved, rotated and scaled
// boxes are hit where they are. There is no simulation, and other shapes are not hit.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Physics
    {
        /// <summary>
        /// The nearest box the ray meets within maxDistance.
        /// </summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = new RaycastHit();
            float nearest = maxDistance;
            bool found = false;
            foreach (BoxCollider box in OnLayers<BoxCollider>(layerMask))
            {
                float distance;
                if (box.enabled && HitBox(box, ray, out distance) && distance <= nearest)
                {
                    nearest = distance;
                    hitInfo.collider = box;
                    hitInfo.point = ray.GetPoint(distance);
                    hitInfo.distance = distance;
                    found = true;
                }
            }
            return found;
        }

        /// <summary>
        /// The components of type T on the active objects whose layer is in the mask.
        /// </summary>
        internal static IEnumerable<T> OnLayers<T>(int layerMask)
        {
            foreach (Transform t in Lifecycle.AllTransforms())
            {
                GameObject go = t.gameObject;
                if (go.activeInHierarchy && (layerMask & (1 << go.layer)) != 0)
                {
                    foreach (T component in go.GetComponents<T>())
                    {
                        yield return component;
                    }
                }
            }
        }

        /// <summary>
        /// Slab test in the box's local space; the distance is measured along the world ray.
        /// </summary>
        private static bool HitBox(BoxCollider box, Ray ray, out float distance)
        {
            distance = 0f;
            Matrix4x4 toLocal = box.transform.worldToLocalMatrix;
            Vector3 origin = toLocal.MultiplyPoint3x4(ray.origin);
            Vector3 direction = toLocal.MultiplyPoint3x4(ray.origin + ray.direction) - origin;
            Vector3 min = box.center - box.size * 0.5f;
            Vector3 max = box.center + box.size * 0.5f;
            float enter = 0f;
            float exit = float.PositiveInfinity;
            for (int axis = 0; axis < 3; axis++)
            {
                if (Math.Abs(direction[axis]) < 1e-9f)
                {
                    if (origin[axis] < min[axis] || origin[axis] > max[axis])
                    {
                        return false;
                    }
                    continue;
                }
                float a = (min[axis] - origin[axis]) / direction[axis];
                float b = (max[axis] - origin[axis]) / direction[axis];
                enter = Math.Max(enter, Math.Min(a, b));
                exit = Math.Min(exit, Math.Max(a, b));
            }
            if (enter > exit)
            {
                return false;
            }
            // A unit step of the world ray is one unit of direction in local space.
            distance = enter;
            return true;
        }
    }
}
