/*
 * Destroys its own GameObject once the set duration has passed since Start, checked each frame
 * against Time.time.
 */
using UnityEngine;
using LuaInterface;

namespace Framework
{
    /// <summary>到达指定时长后销毁自身对象</summary>
    [ExecuteInEditMode, AddComponentMenu("PelvoTia Component/AutoDestroyDuration")]
    public class AutoDestroyDuration : MonoBehaviour
    {
        protected float _startTime;
        protected float _duration = 0.01f;

        public static AutoDestroyDuration Get(GameObject go)
        {
            return GameObjectUtil.AddComponentOnce<AutoDestroyDuration>(go);
        }

        public float Duration
        {
            set { _duration = value; }
        }

        protected void Start()
        {
            _startTime = Time.time;
        }

        protected void Update()
        {
            // The duration is read every frame, so setting Duration after Start still takes
            // effect. With the default of 0.01 s, the object goes on the first Update at least
            // 0.01 s after Start.
            if (_startTime + _duration <= Time.time)
            {
                GameObjectUtil.Destroy(gameObject);
            }
        }
    }
}
