/*
 * Routes pointer click, down and up events on a UI object to listeners. Each of the three slots
 * holds one ClickEntry with a C# delegate or a Lua function, an optional Lua table passed as self,
 * and a param handed back on each call. Adding a listener replaces the slot's previous one.
 * SetClickInterval throttles events: a click dispatches only when more than the interval has
 * passed since the last dispatched click, and down and up events are dropped within that same
 * window.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using System;
using LuaInterface;

namespace Framework
{
    public class UIClickTrigger :  MonoBehaviour, IPointerClickHandler, IPointerDownHandler, IPointerUpHandler
    {
        /// <summary>
        /// Returns the existing trigger, or adds one when the object has none.
        /// </summary>
        public static UIClickTrigger Get(GameObject go)
        {
            UIClickTrigger trigger = go.GetComponent<UIClickTrigger>();
            if (null == trigger)
            {
                trigger = go.AddComponent(typeof(UIClickTrigger)) as UIClickTrigger;
            }
            return trigger;
        }

        public void AddClickListener(Action<PointerEventData,object> onClick, object param = null)
        {
            AddListener(ref clickHandler, onClick, param);
        }
        public void AddClickDownListener(Action<PointerEventData, object> onClick, object param = null)
        {
            AddListener(ref clickDownHandler, onClick, param);
        }
        public void AddClickUpListener(Action<PointerEventData, object> onClick, object param = null)
        {
            AddListener(ref clickUpHandler, onClick, param);
        }
        public void AddClickListener(LuaFunction luaHandler, LuaTable luaTarget = null, object param = null)
        {
            AddListener(ref clickHandler, luaHandler, luaTarget, param);
        }
        public void AddClickDownListener(LuaFunction luaHandler, LuaTable luaTarget = null, object param = null)
        {
            AddListener(ref clickDownHandler, luaHandler, luaTarget, param);
        }
        public void AddClickUpListener(LuaFunction luaHandler, LuaTable luaTarget = null, object param = null)
        {
            AddListener(ref clickUpHandler, luaHandler, luaTarget, param);
        }

        public void SetClickInterval(float interval)
        {
            // Interval in seconds, compared against Time.time. It is 0 by default, so any click
            // later than the last dispatched one goes through.
            _clickInterval = interval;
        }

        public void RemoveClickListener()
        {
            clickHandler = null;
        }
        public void RemoveClickDownListener()
        {
            clickDownHandler = null;
        }
        public void RemoveClickUpListener()
        {
            clickUpHandler = null;
        }

        /// <summary>
        /// An existing entry is reused after Reset, which clears the delegate, the Lua function and
        /// table, and the param. The slot then holds only the new listener.
        /// </summary>
        private void AddListener(ref ClickEntry entry, Action<PointerEventData, object> onClick, object param)
        {
            if (entry == null)
            {
                entry = new ClickEntry();
            }
            else
            {
                // Reset disposes the previous Lua function and table.
                entry.Reset();
            }

            entry.handler = onClick;
            entry.param = param;
        }

        private void AddListener(ref ClickEntry entry, LuaFunction luaHandler = null, LuaTable luaTarget = null, object param = null)
        {
            if (entry == null)
            {
                entry = new ClickEntry();
            }
            else
            {
                entry.Reset();
            }

            entry.luaHandler = luaHandler;
            entry.luaHandlerTarget = luaTarget;
            entry.param = param;
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            // With an interval of 0.5, a click at 10.0 fires, one at 10.3 is ignored and one at
            // 10.6 fires. The timestamp moves only when a click fires.
            if (Time.time > _lastClickTime + _clickInterval)
            {
                _lastClickTime = Time.time;
                if (clickHandler != null)
                {
                    clickHandler.InvokeCallback(eventData);
                }
            }
        }
        public void OnPointerDown(PointerEventData eventData)
        {
            // Down and up read the click timestamp but never move it, so after a click they are
            // dropped until the interval passes.
            if (Time.time > _lastClickTime + _clickInterval)
            {
                if (clickDownHandler != null)
                {
                    clickDownHandler.InvokeCallback(eventData);
                }
            }
        }
        public void OnPointerUp(PointerEventData eventData)
        {
            if (Time.time > _lastClickTime + _clickInterval)
            {
                if (clickUpHandler != null)
                {
                    clickUpHandler.InvokeCallback(eventData);
                }
            }
        }

        private float _lastClickTime;
        private float _clickInterval;
        private ClickEntry clickHandler;
        private ClickEntry clickDownHandler;
        private ClickEntry clickUpHandler;

        /// <summary>
        /// One listener slot. A C# delegate and a Lua function may both be set, and then both run.
        /// </summary>
        public class ClickEntry
        {
            public void Reset()
            {
                handler = null;
                param = null;
                if (luaHandler != null)
                {
                    // Lua references are disposed here, so an entry must own the function and
                    // table it holds.
                    luaHandler.Dispose();
                }
                if (luaHandlerTarget != null)
                {
                    luaHandlerTarget.Dispose();
                }
                luaHandler = null;
                luaHandlerTarget = null;
            }
            public void InvokeCallback(PointerEventData eventData)
            {
                if (handler != null)
                {
                    // The C# delegate runs before the Lua function.
                    handler(eventData, param);
                }
                if (luaHandler != null)
                {
                    // With a target, the table is passed first, as a method's self, followed by
                    // the event and the param.
                    if (luaHandlerTarget != null)
                    {
                        luaHandler.Call<LuaTable, PointerEventData, object>(luaHandlerTarget, eventData, param);
                    }
                    else
                    {
                        luaHandler.Call<PointerEventData, object>(eventData, param);
                    }
                }
            }

            public Action<PointerEventData,object> handler;
            public object param;
            public LuaFunction luaHandler;
            public LuaTable luaHandlerTarget;
        }
    }
}
