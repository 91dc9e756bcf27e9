using UnityEngine;

namespace Framework
{
    /// <summary>
    /// Shared scratch values, filled in just before use to save making new ones. A field, so that
    /// callers can set its members in place.
    /// </summary>
    public static class GlobalObject
    {
        public static Vector2 gVec2;

        public static Vector3 gVec3;
    }
}
