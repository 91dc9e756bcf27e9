/*
 * Forwards a Spine skeleton's animation state events to one listener, either a C# callback or a
 * Lua function. Start takes the animation state from a SkeletonAnimation on the same object, or
 * else from a SkeletonGraphic, and subscribes to its start, interrupt, end, complete and custom
 * events. Each event handler writes the animation name, event name and parameter into the shared
 * EventEntry and then invokes it. Registering a new listener replaces the old one, and OnDestroy
 * unsubscribes and clears the entry.
 */
using System.Collections.Generic;
using LuaInterface;
using UnityEngine;

namespace Spine
{
    public class SpineActionEventHandler : MonoBehaviour 
    {
        public static string ACTIONSTART = "actionStart";
        public static string ACTIONCOMPLETE = "actionComplete";
        public static string ACTIONEND = "actionEnd";
        public static string ACTIONINTERRUPT = "actionInterrupt";

        /// <summary>
        /// The order here sets the integer keys sent to Lua: actionStart is 0, actionComplete 1,
        /// actionEnd 2, actionInterrupt 3.
        /// </summary>
        private static List<string> eventList = new List<string>() { ACTIONSTART, ACTIONCOMPLETE, ACTIONEND, ACTIONINTERRUPT };
       
        /// <summary>
        /// Returns the boxed list index for the four built-in names, so "actionEnd" gives 2. Any
        /// other name, such as a custom Spine event, is returned unchanged as a string, so Lua
        /// receives either a number or a string.
        /// </summary>
        public static object getEventKey(string eventName)
        {
            var index = eventList.IndexOf(eventName);
            if (index >= 0)
            {
                return index;
            }
            return eventName;
        }

        public void AddActionEventListener(System.Action<string, string, string> callback)
        {
            AddListener(ref _eventHandler, callback);
        }

        public void AddActionEventListener(LuaFunction luaHandler, LuaTable luaTarget = null)
        {
            AddListener(ref _eventHandler, luaHandler, luaTarget);
        }

        /// <summary>
        /// An existing entry is reset before assignment, so a C# callback drops any earlier Lua
        /// handler. The Lua overload below does the same to an earlier C# callback, which leaves
        /// only one listener active.
        /// </summary>
        private void AddListener(ref EventEntry entry, System.Action<string, string, string>  callback)
        {
            if (entry == null)
            {
                entry = new EventEntry();
            }
            else
            {
                entry.Reset();
            }
            entry.handler = callback;
        }

        private void AddListener(ref EventEntry entry, LuaFunction luaHandler = null, LuaTable luaTarget = null)
        {
            if (entry == null)
            {
                entry = new EventEntry();
            }
            else
            {
                entry.Reset();
            }
            entry.luaHandler = luaHandler;
            entry.luaHandlerTarget = luaTarget;
        }

        /// <summary>
        /// Subscriptions are made here rather than in the listener methods. A listener added at any
        /// time is picked up, because the handlers read _eventHandler when each event fires.
        /// </summary>
        void Start()
        {
            var skeletonAnimation = GetComponent<Unity.SkeletonAnimation>();
            if (skeletonAnimation != null)
            {
                _myAnimationState = skeletonAnimation.AnimationState;
            }
            else
            {
                var skeletonGraphic = GetComponent<Unity.SkeletonGraphic>();
                _myAnimationState = skeletonGraphic.AnimationState;
            }

            if (_myAnimationState != null)
            {
                _myAnimationState.Start += EventStartHandle;
                _myAnimationState.Interrupt += EventInterruptHandle;
                _myAnimationState.End += EventEndHandle;
                _myAnimationState.Complete += EventCompleteHandle;
                _myAnimationState.Event += EventCustomHandle;
            }
        }
      
        private void EventStartHandle(TrackEntry trackEntry)
        {
            InvokeHandle(trackEntry.Animation.Name, ACTIONSTART, null);
        }

        private void EventInterruptHandle(TrackEntry trackEntry)
        {
            InvokeHandle(trackEntry.Animation.Name, ACTIONINTERRUPT, null);
        }

        private void EventEndHandle(TrackEntry trackEntry)
        {
            InvokeHandle(trackEntry.Animation.Name, ACTIONEND, null);
        }

        /// <summary>
        /// Completion is not reported while the current entry on track 0 loops, so a looping
        /// animation sends no actionComplete at the end of each cycle. The check reads track 0, not
        /// the trackEntry that completed.
        /// </summary>
        private void EventCompleteHandle(TrackEntry trackEntry)
        {
            if (_eventHandler != null && !isCurrentLoop())
            {
                _eventHandler.actionName = trackEntry.Animation.Name;
                _eventHandler.eventName = ACTIONCOMPLETE;
                _eventHandler.eventPara = null;
                _eventHandler.Callback();
            }
        }

        /// <summary>
        /// For custom Spine events, the event data's name becomes eventName and the event's string
        /// value becomes the parameter.
        /// </summary>
        private void EventCustomHandle(TrackEntry trackEntry, Event e)
        {
            InvokeHandle(trackEntry.Animation.Name, e.Data.Name, e.String);
        }

        private bool isCurrentLoop()
        {
            var trackEntry = _myAnimationState.GetCurrent(0);
            return trackEntry.Loop;
        }

        /// <summary>
        /// One EventEntry is reused for every event. Its fields are overwritten on each call and
        /// read synchronously by Callback.
        /// </summary>
        private void InvokeHandle(string actionName, string eventName, string param)
        {
            if (_eventHandler == null)
            {
                return;
            }

            _eventHandler.actionName = actionName;
            _eventHandler.eventName = eventName;
            _eventHandler.eventPara = param;
            _eventHandler.Callback();
        }

        void OnDestroy()
        {
            if (_myAnimationState != null)
            {
                _myAnimationState.Start -= EventStartHandle;
                _myAnimationState.Interrupt -= EventInterruptHandle;
                _myAnimationState.End -= EventEndHandle;
                _myAnimationState.Complete -= EventCompleteHandle;
                _myAnimationState.Event -= EventCustomHandle;
            }

            // Reset clears the references to the Lua function and table before the entry itself is
            // released.
            if (_eventHandler != null)
            {
                _eventHandler.Reset();
                _eventHandler = null;
            }
        }

        private AnimationState _myAnimationState;
        private EventEntry _eventHandler;

        /// <summary>
        /// Holds the registered listener together with the arguments of the event currently being
        /// dispatched.
        /// </summary>
        class EventEntry
        {
            public System.Action<string, string, string> handler;

            public string actionName;
            public string eventName;
            public string eventPara;

            public LuaFunction luaHandler;
            public LuaTable luaHandlerTarget;

            public void Reset()
            {
                this.handler = null;

                this.actionName = null;
                this.eventName = null;
                this.eventPara = null;

                this.luaHandler = null;
                this.luaHandlerTarget = null;
            }

            /// <summary>
            /// Each handler that is set gets called. The C# handler receives the raw event name,
            /// while the Lua handler receives the key from getEventKey. When a target table is set,
            /// it is passed as the first argument, in the style of a Lua method call.
            /// </summary>
            public void Callback()
            {
                if (this.handler != null)
                {
                    this.handler(this.actionName, this.eventName, this.eventPara);
                }

                if (null != this.luaHandler)
                {
                    var key = SpineActionEventHandler.getEventKey(this.eventName);
                    if (null != this.luaHandlerTarget)
                    {   
                        this.luaHandler.Call(this.luaHandlerTarget, this.actionName, key, this.eventPara);
                    }
                    else
                    {
                        this.luaHandler.Call(this.actionName, key, this.eventPara);
                    }

                }
            }
        }
    }
}
