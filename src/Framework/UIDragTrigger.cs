/*
 * Forwards Unity's begin-drag, drag and end-drag pointer events from a GameObject to one
 * registered listener per phase, which may be a C# delegate or a Lua function with an optional Lua
 * table as receiver. Get attaches or reuses the component. Each Add method fills that phase's
 * DragEntry, creating it or resetting it first, and each Remove method drops the entry so the
 * matching event handler does nothing. When the event system calls OnBeginDrag, OnDrag or
 * OnEndDrag, the matching entry's InvokeCallback passes the event data and the stored parameter to
 * the listener.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using LuaInterface;
using System;

namespace Framework
{
    public class UIDragTrigger : MonoBehaviour
        , IBeginDragHandler
        , IDragHandler
        , IEndDragHandler
    {
        /// <summary>
        /// Holds one phase's listener and its extra parameter; the AddListener overloads reset it
        /// before filling it, so an Add leaves only the newly given listener in place.
        /// </summary>
        public class DragEntry{
            public Action<PointerEventData, object> handler;
            public object param;

            public LuaFunction luaHandler;
            public LuaTable luaHandlerTarget;

            public DragEntry()
            {
            }

            public void Reset()
            {
                handler = null;
                param = null;

                luaHandler = null;
                luaHandlerTarget = null;
            }

            /// <summary>
            /// Calls the C# delegate first and then the Lua function, skipping whichever is not
            /// set.
            /// </summary>
            public void InvokeCallback(PointerEventData eventData)
            {
                if (handler != null)
                {
                    handler(eventData, param);
                }

                if(luaHandler != null)
                {
                    // With a target table, the Lua function gets that table as its first argument,
                    // as in a method call with self; otherwise it receives only the event data and
                    // the parameter.
                    if (luaHandlerTarget != null)
                    {
                        luaHandler.Call(luaHandlerTarget, eventData, param);
                    }
                    else
                    {
                        luaHandler.Call(eventData, param);
                    }
                }
            }
        }

        /// <summary>
        /// Each entry stays null until a listener is added for its phase, and the matching Remove
        /// method sets it back to null.
        /// </summary>
        private DragEntry dragHandler;
        private DragEntry beginDragHandler;
        private DragEntry endDragHandler;

        public UIDragTrigger()
        {            
       }

        public static UIDragTrigger Get(GameObject go)
        {
            // Reuses an existing component, so repeated Get calls on one GameObject share the same
            // listeners.
            UIDragTrigger dragMono = go.GetComponent<UIDragTrigger>();
            if (null == dragMono)
            {
                dragMono = GameObjectUtil.AddComponentOnce<UIDragTrigger>(go);
            }

            return dragMono;
        }

        public void AddDragListener(Action<PointerEventData, object> onDrag, object param = null)
        {
            AddListener(ref dragHandler, onDrag, param);
        }

        public void AddBeginDragListener(Action<PointerEventData, object> onBegin, object param = null)
        {
            AddListener(ref beginDragHandler, onBegin, param);
        }

        public void AddEndDragListener(Action<PointerEventData, object> onEnd, object param = null)
        {
            AddListener(ref endDragHandler, onEnd, param);
        }

        public void AddDragListener(LuaFunction luaHandler, LuaTable luaTarget = null, object param = null)
        {
            AddListener(ref dragHandler, luaHandler, luaTarget, param);
        }

        public void AddBeginDragListener(LuaFunction luaHandler, LuaTable luaTarget = null, object param = null)
        {
            AddListener(ref beginDragHandler, luaHandler, luaTarget, param);
        }

        public void AddEndDragListener(LuaFunction luaHandler, LuaTable luaTarget = null, object param = null)
        {
            AddListener(ref endDragHandler, luaHandler, luaTarget, param);
        }

        public void RemoveDragListener()
        {
            dragHandler = null;
        }

        public void RemoveBeginDragListener()
        {
            beginDragHandler = null;
        }

        public void RemoveEndDragListener()
        {
            endDragHandler = null;
        }

        /// <summary>
        /// Creates the entry on first use and otherwise clears it, so a later Add replaces any
        /// earlier C# or Lua listener instead of adding to it; the ref parameter lets a newly
        /// created entry be stored in the caller's field.
        /// </summary>
        void AddListener(ref DragEntry entry, Action<PointerEventData, object> onDrag, object param)
        {
            if (entry == null)
            {
                entry = new DragEntry();
            }
            else
            {
                entry.Reset();
            }

            entry.handler = onDrag;
            entry.param = param;
        }

        /// <summary>
        /// Lua counterpart of the overload above; the previous delegate, function, target and
        /// parameter are all cleared before the new ones are stored.
        /// </summary>
        void AddListener(ref DragEntry entry, LuaFunction luaHandler = null, LuaTable luaTarget = null, object param = null)
        {
            if (entry == null)
            {
                entry = new DragEntry();
            }
            else
            {
                entry.Reset();
            }

            entry.luaHandler = luaHandler;
            entry.luaHandlerTarget = luaTarget;
            entry.param = param;
        }


        /// <summary>
        /// Called by the event system while the pointer drags this object; does nothing while no
        /// drag listener is registered.
        /// </summary>
        public void OnDrag(PointerEventData eventData)
        {
            if (dragHandler != null)
            {
                dragHandler.InvokeCallback(eventData);
            }
        }

        public void OnBeginDrag(PointerEventData eventData)
        {
            if (beginDragHandler != null)
            {
                beginDragHandler.InvokeCallback(eventData);
            }
        }

        public void OnEndDrag(PointerEventData eventData)
        {
            if (endDragHandler != null)
            {
                endDragHandler.InvokeCallback(eventData);
            }
        }
    }
}
