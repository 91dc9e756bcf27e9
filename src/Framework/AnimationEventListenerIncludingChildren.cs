/*
 * Gives each object below this one that carries an Animator or Animation an AnimationEventListener
 * whose C# handler is OnAnyAnimationEvent. Events from the whole hierarchy then reach the single
 * C# delegate and Lua function stored here. The wiring is done once in Start, so objects added
 * later are not hooked up. Handlers set through AddListener replace earlier ones, and
 * RemoveListener, also run on destroy, clears them.
 */
using System;
using LuaInterface;
using UnityEngine;

namespace Framework
{
    /// <summary> 添加本组件  相当于所有子孙对象都加了 AnimationEventListener  的功能</summary>
    /// <remarks>本组件在Start()时给所有子孙的 Animator 和 Animation 加 AnimationEventListener</remarks>
    public class AnimationEventListenerIncludingChildren : MonoBehaviour
    {
        private System.Action<AnimationEvent> _handler;
        private LuaFunction _luaHandler;
        private LuaTable _luaHandlerObj;

        public static AnimationEventListenerIncludingChildren Get(GameObject go)
        {
            return GameObjectUtil.AddComponentOnce<AnimationEventListenerIncludingChildren>(go);
        }

        public void AddListener(System.Action<AnimationEvent> handler)
        {
            _handler = handler;
        }

        public void AddListener(LuaFunction luaHandler, LuaTable luaHandlerObj)
        {
            _luaHandler = luaHandler;
            _luaHandlerObj = luaHandlerObj;
        }

        public void RemoveListener()
        {
            _handler = null;
            _luaHandler = null;
            _luaHandlerObj = null;
        }

        void Start()
        {
            // The true argument includes inactive descendants. GetComponentsInChildren also
            // returns a match on this object itself.
            Animator[] animAll = gameObject.GetComponentsInChildren<Animator>(true);
            Animation[] animAll2 = gameObject.GetComponentsInChildren<Animation>(true);
            int len = 0;
            len = animAll.Length;

            for (int i = 0; i < len; i++)
            {
                AnimationEventListener aelNew = GameObjectUtil.AddComponentOnce<AnimationEventListener>(animAll[i].gameObject);
                // AddListener replaces any C# handler the child listener already had, so that
                // earlier handler stops receiving events. An object with both an Animator and an
                // Animation is simply assigned twice.
                aelNew.AddListener(OnAnyAnimationEvent);
            }
            len = animAll2.Length;

            for (int i = 0; i < len; i++)
            {
                AnimationEventListener aelNew = GameObjectUtil.AddComponentOnce<AnimationEventListener>(animAll2[i].gameObject);
                aelNew.AddListener(OnAnyAnimationEvent);
            }
        }

        void OnAnyAnimationEvent(AnimationEvent animEvent)
        {
            if (null != _handler)
            {
                _handler(animEvent);
            }
            if (null != _luaHandler)
            {
                if (null != _luaHandlerObj)
                {
                    _luaHandler.Call(_luaHandlerObj, animEvent);
                }
                else
                {
                    _luaHandler.Call(animEvent);
                }
            }
        }

        void OnDestroy()
        {
            RemoveListener();
        }
    }
}
