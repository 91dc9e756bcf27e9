using UnityEngine;

namespace Framework
{
    /// <summary>
    /// GameObject helpers.
    /// </summary>
    public static class GameObjectUtil
    {
        /// <summary>
        /// The object at a slash path below go ("a/b/c"), or null.
        /// </summary>
        public static GameObject FindOffspring(GameObject go, string path)
        {
            Transform t = go.transform.Find(path);
            return t == null ? null : t.gameObject;
        }

        /// <summary>
        /// The component of T on go, added first when there is none.
        /// </summary>
        public static T AddComponentOnce<T>(this GameObject go) where T : Component
        {
            T component = go.GetComponent<T>();
            return component != null ? component : go.AddComponent<T>();
        }

        public static void Destroy(Object obj)
        {
            if (obj != null)
            {
                Object.Destroy(obj);
            }
        }
    }
}
