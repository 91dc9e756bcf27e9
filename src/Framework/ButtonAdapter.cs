/*
 * Connects a UI Button's click event to one Lua function. The function can be called with a Lua
 * table as its first argument. GetFrom and Get attach the adapter only to objects that already
 * have a Button. AddClickListener stores the handler and subscribes OnClickBtn. OnClickBtn drops
 * any click that comes within the configured interval of the last accepted one.
 * RemoveClickListener clears the handler and every listener on the button's onClick.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using LuaInterface;
using UnityEngine.Events;

namespace Framework
{
    public class ButtonAdapter : MonoBehaviour
    {
        private Button _btn;
		/// <summary>
		/// Fetches the Button on first use and caches it in the same field that AddClickListener
		/// fills.
		/// </summary>
		public Button btn
		{
			get
			{
				if(_btn == null)
				{
					_btn = gameObject.GetComponent<Button>();
				}
				return _btn;
			}
		}

        public static ButtonAdapter GetFrom(GameObject container, string offspringPath)
        {
            var go = GameObjectUtil.FindOffspring(container, offspringPath);
            if (go == null)
            {
                return null;
            }
            return Get(go);
        }

        /// <summary>
        /// Returns null and adds nothing when the object has no Button. Otherwise it reuses the
        /// adapter or adds one through AddComponentOnce.
        /// </summary>
        public static ButtonAdapter Get(GameObject go)
        {
            if (go.GetComponent<Button>() == null)
            {
                return null;
            }

            ButtonAdapter v = GameObjectUtil.AddComponentOnce<ButtonAdapter>(go);
            return v;
        }

		
		/// <summary>
		/// C# source text that checks for exactly one argument and reads a ButtonAdapter from the
		/// Lua stack. It pushes the result of GetLuaHandle and returns 1, and turns any exception
		/// into a Lua error through toluaL_exception.
		/// </summary>
		public static string GetLuaHandleDefined = @"
        try
		{
			ToLua.CheckArgsCount(L, 1);
			Framework.ButtonAdapter obj = (Framework.ButtonAdapter)ToLua.CheckObject<Framework.ButtonAdapter>(L, 1);
			LuaInterface.LuaFunction o = obj.GetLuaHandle();
			ToLua.Push(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}";

        private LuaFunction _luaHandler;
        private LuaTable _luaHandlerTarget;


        private float _lastClickTime = 0.0f;
        /// <summary>
        /// Minimum number of seconds between accepted clicks. The default of 0 still rejects a
        /// second click in the same frame, because OnClickBtn requires Time.time to be strictly
        /// greater.
        /// </summary>
        private float _clickInterval = 0.0f;
        public void SetClickInterval(float interval)
        {
            _clickInterval = interval;
        }

		[UseDefined]
        public LuaFunction GetLuaHandle()
        {
            return _luaHandler;
        }

        public LuaTable GetLuaTarget()
        {
            return _luaHandlerTarget;
        }

        public void AddClickListener(LuaFunction luaHandler, LuaTable luaTarget = null)
        {
            _luaHandler = luaHandler;
            _luaHandlerTarget = luaTarget;
		if(_btn == null)
		{
			_btn = gameObject.GetComponent<Button>();
		}
            _btn.onClick.AddListener(OnClickBtn);
        }

        public void RemoveClickListener()
        {
            _luaHandler = null;
            _luaHandlerTarget = null;
            if (_btn != null)
            {
                // Removes every listener on onClick, including ones added by other code, not only
                // OnClickBtn.
                _btn.onClick.RemoveAllListeners();
            }
        }

        void OnClickBtn()
        {
            // Example with an interval of 0.5: a click at 10.0 runs and records 10.0. A click at
            // 10.3 fails 10.3 > 10.5 and is dropped. A click at 10.6 runs.
            if (Time.time > _lastClickTime + _clickInterval)
            {
                _lastClickTime = Time.time;

                if (_luaHandler != null)
                {
                    // When a target is set, the table is passed as the first argument, the way a
                    // Lua method receives self.
                    if (_luaHandlerTarget != null)
                    {
                        _luaHandler.Call(_luaHandlerTarget);
                    }
                    else
                    {
                        _luaHandler.Call();
                    }
                }
            }
        }
    }
}
