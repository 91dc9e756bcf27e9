/*
 * Wraps a Slider for Lua: it reads and writes the slider's value and relays value changes to one
 * Lua function, with an optional table passed first. Get attaches the adapter only where a Slider
 * already exists. Each method fetches the Slider lazily before use. AddOnValueChanged subscribes
 * OnVlaueChanged once and replaces the stored handler. RemoveOnValueChanged clears both the
 * handler and all listeners on the event.
 */
using UnityEngine;
using UnityEngine.UI;
using LuaInterface;
using UnityEngine.Events;


namespace Framework
{
    public class SliderAdapter : MonoBehaviour
    {
        private Slider _slider;
        public Slider slider
        {
            get
            {
                if (_slider == null)
                {
                    _slider = gameObject.GetComponent<Slider>();
                }
                return _slider;
            }
        }

        public static SliderAdapter GetFrom(GameObject container, string offspringPath)
        {
            var go = GameObjectUtil.FindOffspring(container, offspringPath);
            if (go == null)
            {
                return null;
            }
            return Get(go);
        }

        public static SliderAdapter Get(GameObject go)
        {
            if (go.GetComponent<Slider>() == null)
            {
                return null;
            }

            SliderAdapter v = GameObjectUtil.AddComponentOnce<SliderAdapter>(go);
            return v;
        }

        public float GetValue()
        {
            if (_slider == null)
            {
                _slider = gameObject.GetComponent<Slider>();
            }

            return _slider.value;
        }

        public float SetValue(float value)
        {
            if (_slider == null)
            {
                _slider = gameObject.GetComponent<Slider>();
            }

            // Returns the argument itself, not the slider's value after clamping. With a range of
            // 0 to 1, SetValue(5) sets the slider to 1 and returns 5. A change made here raises
            // onValueChanged, so a registered Lua handler also runs.
            return _slider.value = value;
        }

        private LuaFunction _luaHandler;
        private LuaTable _luaHandlerTarget;

        /// <summary>
        /// A later call replaces the stored handler, and OnVlaueChanged stays a single listener.
        /// </summary>
        public void AddOnValueChanged(LuaFunction luaHandler, LuaTable luaTarget = null)
        {
            _luaHandler = luaHandler;
            _luaHandlerTarget = luaTarget;

            if (_slider == null)
            {
                _slider = gameObject.GetComponent<Slider>();
            }

            // Removing before adding means repeated registration leaves a single subscription.
            _slider.onValueChanged.RemoveListener(OnVlaueChanged);
            _slider.onValueChanged.AddListener(OnVlaueChanged);
        }

        public void RemoveOnValueChanged()
        {
            _luaHandler = null;
            _luaHandlerTarget = null;

            if (_slider != null)
            {
                // Removes every listener on onValueChanged, including ones added by other code.
                _slider.onValueChanged.RemoveAllListeners();
            }
        }

        /// <summary>
        /// Slider passes the new value, which reaches Lua after the target table when one is set.
        /// </summary>
        void OnVlaueChanged(float value)
        {
            if (_luaHandler != null)
            {
                if (_luaHandlerTarget != null)
                {
                    _luaHandler.Call(_luaHandlerTarget, value);
                }
                else
                {
                    _luaHandler.Call(value);
                }
            }
        }
    }
}
