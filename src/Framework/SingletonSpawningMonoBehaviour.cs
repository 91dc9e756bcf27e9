using UnityEngine;

namespace Framework
{
    /// <summary>
    /// A component that makes itself: the first use of Instance, or the first after the instance
    /// was destroyed, creates a GameObject named after the class that holds it and survives scene
    /// loads.
    /// </summary>
    public class SingletonSpawningMonoBehaviour<T> : MonoBehaviour where T : MonoBehaviour
    {
        private static T _instance;
        private static readonly object _lock = new object();

        public static T Instance
        {
            get
            {
                T instance = _instance;
                if (instance == null)
                {
                    lock (_lock)
                    {
                        if (_instance == null)
                        {
                            GameObject go = new GameObject(typeof(T).Name);
                            DontDestroyOnLoad(go);
                            _instance = go.AddComponent<T>();
                        }
                        instance = _instance;
                    }
                }
                return instance;
            }
        }
    }
}
