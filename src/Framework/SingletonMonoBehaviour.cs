using UnityEngine;

namespace Framework
{
    /// <summary>
    /// A component that is the one live instance of its class: Awake makes it Instance. Instance
    /// only reads a static field, so worker threads may read it.
    /// </summary>
    public class SingletonMonoBehaviour<T> : MonoBehaviour where T : MonoBehaviour
    {
        private static T _instance;

        public static T Instance
        {
            get { return _instance; }
        }

        /// <summary>
        /// Whether an instance is set and not destroyed.
        /// </summary>
        public static bool Exists
        {
            get { return _instance != null; }
        }

        protected virtual void Awake()
        {
            _instance = this as T;
        }
    }
}
