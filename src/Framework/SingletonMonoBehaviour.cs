using UnityEngine;

namespace Framework
{
    /// <summary>
    /// The one component of T in the scene, set when it wakes. Nothing creates it: a scene object
    /// holds it, or a caller adds it when Exists is false. Instance only reads a field, so any
    /// thread may read it.
    /// </summary>
    public class SingletonMonoBehaviour<T> : MonoBehaviour where T : SingletonMonoBehaviour<T>
    {
        private static volatile T _instance;

        public static T Instance
        {
            get { return _instance; }
        }

        /// <summary>
        /// False before the component has woken and after it is destroyed.
        /// </summary>
        public static bool Exists
        {
            get { return _instance != null; }
        }

        protected virtual void Awake()
        {
            _instance = (T)this;
        }
    }
}
