/*
 * Relays animation events that call OnAnimationEvent on this object to one C# delegate and one Lua
 * function. Each AddListener overload replaces its previous handler rather than adding to it.
 * RemoveListener, which OnDestroy also runs, clears both.
 */
using UnityEngine;
using LuaInterface;

namespace Framework
{
    [ExecuteInEditMode, AddComponentMenu("PelvoTia Component/AnimationEventListener")]
    public class AnimationEventListener : MonoBehaviour
    {
        private System.Action<AnimationEvent> _handler;
        private LuaFunction _luaHandler;
        private LuaTable _luaHandlerObj;

        public static AnimationEventListener Get(GameObject go)
        {
            return GameObjectUtil.AddComponentOnce<AnimationEventListener>(go);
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

        /// <summary>
        /// Unity calls this for animation events whose function name is OnAnimationEvent. The C#
        /// handler runs before the Lua one. When a Lua table is set, it is passed as the first
        /// argument of the Lua call.
        /// </summary>
        void OnAnimationEvent(AnimationEvent animEvent)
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
