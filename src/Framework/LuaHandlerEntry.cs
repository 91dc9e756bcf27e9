/*
 * Binds a Lua function to an optional Lua table and calls it with zero to five arguments. When a
 * table is bound, it is passed first, so a function defined with colon syntax receives it as self;
 * otherwise the arguments are passed on their own. Example: with table T bound, Call(x) runs
 * handler(T, x); without one, it runs handler(x).
 */
using UnityEngine;
using LuaInterface;

namespace Framework
{
    public class LuaHandlerEntry
    {
        private LuaFunction handler;
        /// <summary>
        /// Null means a plain function call. Non-null means the function is called as a method of
        /// this table.
        /// </summary>
        private LuaTable handlerTarget;

        public LuaHandlerEntry(LuaFunction handler, LuaTable handlerTarget)
        {
            this.handler = handler;
            this.handlerTarget = handlerTarget;
        }

        public void Call()
        {
            // The target is checked on every call, but handler is called without a null check, so
            // an entry must be built with a function.
            if (handlerTarget != null)
            {
                handler.Call(handlerTarget);
            }
            else
            {
                handler.Call();
            }
        }

        public void Call(object param)
        {
            if (handlerTarget != null)
            {
                handler.Call(handlerTarget, param);
            }
            else
            {
                handler.Call<object>(param);
            }
        }

        public void Call(object param0, object param1)
        {
            if (handlerTarget != null)
            {
                handler.Call(handlerTarget, param0, param1);
            }
            else
            {
                handler.Call<object, object>(param0, param1);
            }
        }

        public void Call(object param0, object param1, object param2)
        {
            if (handlerTarget != null)
            {
                handler.Call(handlerTarget, param0, param1, param2);
            }
            else
            {
                handler.Call<object, object, object>(param0, param1, param2);
            }
        }

        public void Call(object param0, object param1, object param2, object param3)
        {
            if (handlerTarget != null)
            {
                handler.Call(handlerTarget, param0, param1, param2, param3);
            }
            else
            {
                handler.Call<object, object, object, object>(param0, param1, param2, param3);
            }
        }

        public void Call(object param0, object param1, object param2, object param3, object param4)
        {
            if (handlerTarget != null)
            {
                handler.Call(handlerTarget, param0, param1, param2, param3, param4);
            }
            else
            {
                handler.Call<object, object, object, object, object>(param0, param1, param2, param3, param4);
            }
        }
    }
}
