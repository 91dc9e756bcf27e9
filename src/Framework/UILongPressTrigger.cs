/*
 * Turns a held pointer into repeated callbacks, like auto-repeat on a held key. OnPointerDown
 * schedules OnSchedule after triggerTime[0] seconds. Each OnSchedule call fires the listener with
 * the current index, advances the index and reschedules itself with the next delay, reusing the
 * last delay once the array runs out. OnPointerUp fires the listener once more with the current
 * index and cancels the pending schedule.
 */
using LuaInterface;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Framework
{
    public class UILongPressTrigger : MonoBehaviour
        , IPointerDownHandler
        , IPointerUpHandler
    {
        public class LongPressEntry
        {
            /// <summary>
            /// triggerIndex counts the scheduled repeats already fired during the current press.
            /// </summary>
            public delegate void LongPressHandler(int triggerIndex, object param = null);

            public LongPressHandler handler;
            public object param;

            public LuaFunction luaHandler;
            public LuaTable luaHandlerTarget;

            /// <summary>
            /// Lets the pointer handlers skip scheduling while nothing listens.
            /// </summary>
            public bool HasListener()
            {
                return handler != null || luaHandler != null;
            }

            public void Reset()
            {
                handler = null;
                param = null;

                luaHandler = null;
                luaHandlerTarget = null;
            }

            public void InvokeCallback(int triggerIndex)
            {
                if (handler != null)
                {
                    handler(triggerIndex, param);
                }

                if (luaHandler != null)
                {
                    if (luaHandlerTarget != null)
                    {
                        luaHandler.Call(luaHandlerTarget, triggerIndex, param);
                    }
                    else
                    {
                        luaHandler.Call(triggerIndex, param);
                    }
                }
            }
        }

        /// <summary>
        /// Delays in seconds: element 0 is the wait before the first repeat, element i the wait
        /// before the repeat with index i, and the last element is reused indefinitely.
        /// </summary>
        float[] triggerTime;
        int triggerIndex = 0;

        /// <summary>
        /// Created up front, so HasListener and Reset can be called without a null check.
        /// </summary>
        LongPressEntry longPressHandler = new LongPressEntry();

        public UILongPressTrigger()
        {
        }

        public static UILongPressTrigger Get(GameObject go)
        {
            UILongPressTrigger longPressMono = go.GetComponent<UILongPressTrigger>();
            if (null == longPressMono)
            {
                longPressMono = GameObjectUtil.AddComponentOnce<UILongPressTrigger>(go);
            }

            return longPressMono;
        }

        public void SetTriggerTime(float[] triggerTime)
        {
            this.triggerTime = triggerTime;
        }

        public void AddLongPressListener(LongPressEntry.LongPressHandler onLongPress, object param)
        {
            longPressHandler.Reset();
            longPressHandler.handler = onLongPress;
            longPressHandler.param = param;
        }

        public void AddLongPressListener(LuaFunction luaHandler, LuaTable luaHandlerTarget, object param)
        {
            longPressHandler.Reset();
            longPressHandler.luaHandler = luaHandler;
            longPressHandler.luaHandlerTarget = luaHandlerTarget;
            longPressHandler.param = param;
        }

        /// <summary>
        /// Clears the listener, the delays and any pending repeat, so a press in progress stops
        /// firing.
        /// </summary>
        public void RemoveLongPressListener()
        {
            longPressHandler.Reset();
            triggerTime = null;
            triggerIndex = 0;
            CancelInvoke("OnSchedule");
        }
        
        public void OnPointerDown(PointerEventData eventData)
        {
            if (longPressHandler.HasListener())
            {
                triggerIndex = 0;
                // SetTriggerTime must have supplied a non-empty array before a press while a
                // listener is registered, since element 0 is read here.
                float time = triggerTime[triggerIndex];
                Invoke("OnSchedule", time);
            }
        }

        public void OnPointerUp(PointerEventData eventData)
        {
            if (longPressHandler.HasListener())
            {
                // The release always reports once more with the current index: a short tap gives
                // one callback with index 0, and a hold through two repeats ends with a callback
                // carrying index 2.
                OnTriggerInvoke();
                CancelInvoke("OnSchedule");
                triggerIndex = 0;
            }
        }

        void OnSchedule()
        {
            // Stops repeating once the listener is removed or the object becomes inactive in the
            // hierarchy.
            if (longPressHandler.HasListener() && gameObject.activeInHierarchy)
            {
                OnTriggerInvoke();
                triggerIndex++;
                // With triggerTime {0.5, 0.2}, index 1 waits 0.2 s, and index 2 is past the end
                // and reuses the last value, so repeats continue every 0.2 s.
                float time = triggerIndex < triggerTime.Length ? triggerTime[triggerIndex] : triggerTime[triggerTime.Length - 1];
                Invoke("OnSchedule", time);
            }
            else
            {
                CancelInvoke("OnSchedule");
            }
        }

        void OnTriggerInvoke()
        {
            longPressHandler.InvokeCallback(triggerIndex);
        }
    }
}
