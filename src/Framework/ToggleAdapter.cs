/*
 * Relays a Toggle's on/off changes to a Lua function and exposes the toggle's state. The adapter
 * is added only to objects that already have a Toggle. Awake caches the Toggle, and isOn and
 * AddOnValueChanged fetch it again if the cached reference is empty. The Lua handler receives the
 * toggle's GameObject and its new state, preceded by the target table when one was given.
 */
using UnityEngine;
using LuaInterface;
using UnityEngine.UI;
using UnityEngine.Events;

namespace Framework
{
    public class ToggleAdapter : MonoBehaviour
    {

        private Toggle _toggle;
        /// <summary>
        /// Returns only the cached reference. Unlike isOn, it does not fetch the Toggle itself.
        /// </summary>
        public Toggle toggle
        {
            get
            {
                return _toggle;
            }
        }

        public static ToggleAdapter GetFrom(GameObject container, string offspringPath)
        {
            var go = GameObjectUtil.FindOffspring(container, offspringPath);
            if (go == null)
            {
                return null;
            }
            return Get(go);
        }

        public static ToggleAdapter Get(GameObject go)
        {
            if (go.GetComponent<Toggle>() == null)
            {
                return null;
            }

            ToggleAdapter v = GameObjectUtil.AddComponentOnce<ToggleAdapter>(go);
            return v;
        }

        private LuaFunction _luaHandler;
        private LuaTable _luaHandlerTarget;


        void Awake()
        {
            _toggle = gameObject.GetComponent<Toggle>();
        }

        public bool isOn
        {
            get
            {
                if (_toggle == null)
                {
                    _toggle = gameObject.GetComponent<Toggle>();
                }
                return _toggle.isOn;
            }

            set
            {
                if (_toggle == null)
                {
                    _toggle = gameObject.GetComponent<Toggle>();
                }
                // Setting a different state makes Toggle raise onValueChanged, so a registered
                // handler runs.
                _toggle.isOn = value;
            }
        }
        

        /// <summary>
        /// A later call replaces the stored handler, and OnVlaueChanged stays a single listener.
        /// </summary>
        public void AddOnValueChanged(LuaFunction luaHandler, LuaTable luaTarget = null)
        {
            _luaHandler = luaHandler;
            _luaHandlerTarget = luaTarget;

            if (_toggle == null)
            {
                _toggle = gameObject.GetComponent<Toggle>();
            }

            // Removing before adding keeps OnVlaueChanged subscribed once, however many times this
            // method is called.
            _toggle.onValueChanged.RemoveListener(OnVlaueChanged);
            _toggle.onValueChanged.AddListener(OnVlaueChanged);
        }

        public void RemoveOnValueChanged()
        {
            _luaHandler = null;
            _luaHandlerTarget = null;

            if (_toggle != null)
            {
                // Clears every listener on onValueChanged, including ones that other code added.
                _toggle.onValueChanged.RemoveAllListeners();
            }
        }

        void OnVlaueChanged(bool isOn)
        {
            if (_luaHandler != null) {
                if (_luaHandlerTarget != null) {
                    // Passing the GameObject lets one Lua function serve several toggles and tell
                    // them apart.
                    _luaHandler.Call (_luaHandlerTarget, _toggle.gameObject, isOn);
                }
                else {
                    _luaHandler.Call (_toggle.gameObject, isOn);
                }
            }
        }
    }

}
