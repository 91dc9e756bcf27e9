/*
 * Forwards an InputField's value-changed and end-edit events to Lua functions, and wraps reading
 * and writing its text and character limit. Get attaches the adapter only where an InputField
 * already exists. Each Add method stores one handler and target for its event and subscribes a
 * private relay. The relay calls the Lua function with the target first when one was given. Every
 * method that touches the field fetches it lazily if the cached reference is still empty.
 */
using UnityEngine;
using LuaInterface;
using UnityEngine.UI;
using UnityEngine.Events;

namespace Framework
{
    public class InputFieldAdapter : MonoBehaviour
    {
        private InputField _input;
        public InputField input
        {
            get
            {
                if (_input == null)
                {
                    _input = gameObject.GetComponent<InputField>();
                }
                return _input;
            }
        }

        public static InputFieldAdapter GetFrom(GameObject container, string offspringPath)
        {
            var go = GameObjectUtil.FindOffspring(container, offspringPath);
            if (go == null)
            {
                return null;
            }
            return Get(go);
        }

        public static InputFieldAdapter Get(GameObject go)
        {
            // Without an InputField the adapter is never added, and callers get null.
            if (go.GetComponent<InputField>() == null)
            {
                return null;
            }



            InputFieldAdapter v = GameObjectUtil.AddComponentOnce<InputFieldAdapter>(go);
            return v;
        }

        private LuaFunction _valueChangedHandler;
        private LuaTable _valueChangedHandlerTarget;

        private LuaFunction _endEditHandler;
        private LuaTable _endEditTarget;

        /// <summary>
        /// One handler is kept per event, and a later call replaces it. OnValueChanged is added as
        /// a listener only once.
        /// </summary>
        public void AddOnValueChanged(LuaFunction luaHandler, LuaTable luaTarget = null)
        {
            _valueChangedHandler = luaHandler;
            _valueChangedHandlerTarget = luaTarget;

            if (_input == null)
            {
                _input = gameObject.GetComponent<InputField>();
            }

            // Removing first keeps OnValueChanged registered only once, even when
            // AddOnValueChanged is called repeatedly.
            _input.onValueChanged.RemoveListener(OnValueChanged);
            _input.onValueChanged.AddListener(OnValueChanged);
        }

        public void RemoveOnValueChanged()
        {
            _valueChangedHandler = null;
            _valueChangedHandlerTarget = null;

            if (_input != null)
            {
                // Clears every listener on onValueChanged, including ones that other code added.
                _input.onValueChanged.RemoveAllListeners();
            }
        }

        /// <summary>
        /// A later call replaces the end-edit handler, and OnEndEdit stays a single listener.
        /// </summary>
        public void AddOnEndEdit(LuaFunction luaHandler, LuaTable luaTarget = null)
        {
            _endEditHandler = luaHandler;
            _endEditTarget = luaTarget;

            if (_input == null)
            {
                _input = gameObject.GetComponent<InputField>();
            }

            // Uses the same remove-then-add pairing, so repeated calls never register the end-edit
            // relay twice.
            _input.onEndEdit.RemoveListener(OnEndEdit);
            _input.onEndEdit.AddListener(OnEndEdit);
        }

        public void RemoveOnEndEdit()
        {
            _endEditHandler = null;
            _endEditTarget = null;

            if (_input != null)
            {
                // Also drops any onEndEdit listener registered outside this adapter.
                _input.onEndEdit.RemoveAllListeners();
            }
        }

        public string GetText()
        {
            if (_input == null)
            {
                _input = gameObject.GetComponent<InputField>();
            }

            return _input.text;
        }

        public void SetText(string str)
        {
            if (_input == null)
            {
                _input = gameObject.GetComponent<InputField>();
            }
            _input.text = str;
        }

        public void SetCharacterLimit(int limitNum = 0)
        {
            // Zero or negative limits are ignored, so this method cannot set the limit back to 0,
            // which InputField treats as no limit.
            if (limitNum <= 0)
            {
                return;
            }

            if (_input == null)
            {
                _input = gameObject.GetComponent<InputField>();
            }

            _input.characterLimit = limitNum;
        }


        void OnValueChanged(string str)
        {
            if (_valueChangedHandler != null)
            {
                if (_valueChangedHandlerTarget != null)
                {
                    // The target table is passed first, then the current text.
                    _valueChangedHandler.Call(_valueChangedHandlerTarget, str);
                }
                else
                {
                    _valueChangedHandler.Call(str);
                }
            }
        }

        /// <summary>
        /// Receives the field's final text when editing ends and passes it on in the same
        /// target-first order as OnValueChanged.
        /// </summary>
        void OnEndEdit(string str)
        {
            if (_endEditHandler != null)
            {
                if (_endEditTarget != null)
                {
                    _endEditHandler.Call(_endEditTarget, str);
                }
                else
                {
                    _endEditHandler.Call(str);
                }
            }
        }
    }
}
