/*
 * Watches for a mouse-button release or a first-touch release anywhere on screen and reports it to
 * listeners, whichever UI element was hit. A global listener hears each release. An ignore-target
 * listener hears only releases outside this GameObject's RectTransform, tested with the static
 * uiCanvas and uiCamera. Each kind can hold a C# Action and a Lua function at the same time.
 * CheckEnable switches the component off when nothing is registered, so Update stops polling.
 */
using UnityEngine;
using LuaInterface;
using System;

namespace Framework
{
    public class UIGlobalTouchTrigger : MonoBehaviour
    {
        /// <summary>
        /// These are shared by every instance and are passed to the rectangle test in TestPoint.
        /// </summary>
        public static Canvas uiCanvas;
        public static Camera uiCamera;

        Action _ignoreTargetCallback;
        Action _globalCallback;

        LuaFunction _globalHandler;
        LuaTable _globalHandlerTarget;

        LuaFunction _ignoreHandler;
        LuaTable _ignoreHandlerTarget;

        public static UIGlobalTouchTrigger Get(GameObject go)
        {
            UIGlobalTouchTrigger trigger = go.GetComponent<UIGlobalTouchTrigger>();
            if (null == trigger)
            {
                trigger = go.AddComponent(typeof(UIGlobalTouchTrigger)) as UIGlobalTouchTrigger;
            }

            return trigger;
        }

        void OnDestroy()
        {
            _ignoreTargetCallback = null;
            _globalCallback = null;
        }

        public void AddGlobalListener(Action callback)
        {
            // Replaces any earlier C# global callback; a Lua global handler set earlier stays
            // registered alongside it.
            _globalCallback = callback;
            CheckEnable();
        }

        public void AddGlobalListener(LuaFunction luaHandler, LuaTable luaTarget = null)
        {
            _globalHandler = luaHandler;
            _globalHandlerTarget = luaTarget;
            CheckEnable();
        }

        public void RemoveGlobalListener()
        {
            _globalCallback = null;
            _globalHandler = null;
            _globalHandlerTarget = null;
            CheckEnable();
        }

        public void AddIgnoreTargetListener(Action callback)
        {
            _ignoreTargetCallback = callback;
            CheckEnable();
        }

        public void AddIgnoreTargetListener(LuaFunction luaHandler, LuaTable luaTarget = null)
        {
            _ignoreHandler = luaHandler;
            _ignoreHandlerTarget = luaTarget;
            CheckEnable();
        }

        public void RemoveIgnoreTargetListener()
        {
            _ignoreTargetCallback = null;
            _ignoreHandler = null;
            _ignoreHandlerTarget = null;
            CheckEnable();
        }

        /// <summary>
        /// Stays enabled while at least one of the four callbacks is set; when disabled, Unity
        /// stops calling Update, so input is not polled while nobody listens.
        /// </summary>
        void CheckEnable()
        {
            if (_ignoreTargetCallback != null ||
                _globalCallback != null ||
                _ignoreHandler != null ||
                _globalHandler != null)
            {
                enabled = true;
            }
            else
            {
                enabled = false;
            }
        }

        void Update()
        {
            // A mouse release takes precedence; touch is checked only in frames without a mouse
            // release, and only the first touch, at index 0, is considered.
            if (Input.GetMouseButtonUp(0))
            {
                TestPoint(Input.mousePosition);
            }
            else if (Input.touchCount > 0)
            {
                Touch touch = Input.GetTouch(0);
                if (touch.phase == TouchPhase.Ended)
                {
                    TestPoint(Input.GetTouch(0).position);
                }
            }
        }

        void TestPoint(Vector2 screenPoint)
        {
            if (_globalCallback != null)
            {
                _globalCallback();
            }

            if(_globalHandler != null)
            {
                // Unlike the drag trigger, the Lua handler always gets the target first, passed as
                // nil when none was given, followed by the release position in screen pixels.
                _globalHandler.Call(_globalHandlerTarget, screenPoint.x, screenPoint.y);
            }

            // Global listeners have already run; the rectangle test is done only when an
            // ignore-target listener exists.
            if(_ignoreTargetCallback != null || _ignoreHandler != null)
            {
                RectTransform rt = GetComponent<RectTransform>();
                // These listeners fire only for points outside this object's rect, for example a
                // tap beside a popup rather than on it.
                if (!GeometryUtil.RectContainsScreenPoint(screenPoint, uiCanvas, rt, uiCamera))
                {
                    if (_ignoreTargetCallback != null)
                    {
                        _ignoreTargetCallback();
                    }

                    if (_ignoreHandler != null)
                    {
                        _ignoreHandler.Call(_ignoreHandlerTarget, screenPoint.x, screenPoint.y);
                    }
                }
            }
        }
    }
}
