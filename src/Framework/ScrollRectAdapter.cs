/*
 * Relays a ScrollRect's scroll-position changes to a single Lua function, with an optional Lua
 * table passed first. Get returns null for objects without a ScrollRect. AddOnValueChanged stores
 * the handler and subscribes OnValueChanged exactly once. RemoveOnValueChanged clears the handler
 * and every listener on the event.
 */
using UnityEngine;
using UnityEngine.UI;
using LuaInterface;
using UnityEngine.Events;

namespace Framework
{
    public class ScrollRectAdapter : MonoBehaviour
    {
        private ScrollRect _scrollRect;
        public ScrollRect scrollRect
        {
            get
            {
                if (_scrollRect == null)
                {
                    _scrollRect = gameObject.GetComponent<ScrollRect>();
                }
                return _scrollRect;
            }
        }

        public static ScrollRectAdapter GetFrom(GameObject container, string offspringPath)
        {
            var go = GameObjectUtil.FindOffspring(container, offspringPath);
            if (go == null)
            {
                return null;
            }
            return Get(go);
        }

        /// <summary>
        /// Returns null without adding the adapter when the object has no ScrollRect. Otherwise it
        /// reuses the adapter or adds one.
        /// </summary>
        public static ScrollRectAdapter Get(GameObject go)
        {
            if (go.GetComponent<ScrollRect>() == null)
            {
                return null;
            }

            ScrollRectAdapter v = GameObjectUtil.AddComponentOnce<ScrollRectAdapter>(go);
            return v;
        }

        private LuaFunction _luaHandler;
        private LuaTable _luaHandlerTarget;

        /// <summary>
        /// A later call replaces the stored handler, and OnValueChanged stays a single listener.
        /// </summary>
        public void AddOnValueChanged(LuaFunction luaHandler, LuaTable luaTarget = null)
        {
            _luaHandler = luaHandler;
            _luaHandlerTarget = luaTarget;

            if (_scrollRect == null)
            {
                _scrollRect = gameObject.GetComponent<ScrollRect>();
            }

            // Removing before adding keeps a single subscription across repeated calls, while the
            // handler fields always hold the latest arguments.
            _scrollRect.onValueChanged.RemoveListener(OnValueChanged);
            _scrollRect.onValueChanged.AddListener(OnValueChanged);
        }

        public void RemoveOnValueChanged()
        {
            _luaHandler = null;
            _luaHandlerTarget = null;

            // Skipped when the ScrollRect was never fetched; in that case this adapter never
            // subscribed anything.
            if (_scrollRect != null)
            {
                _scrollRect.onValueChanged.RemoveAllListeners();
            }
        }

        /// <summary>
        /// v is the normalized scroll position that ScrollRect reports, handed to Lua unchanged
        /// after the target table when one is set.
        /// </summary>
        void OnValueChanged(Vector2 v)
        {
            if (_luaHandler != null)
            {
                if (_luaHandlerTarget != null)
                {
                    _luaHandler.Call(_luaHandlerTarget, v);
                }
                else
                {
                    _luaHandler.Call(v);
                }
            }
        }

    }
}
