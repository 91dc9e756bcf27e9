/*
 * Bridges the game and Android Java code in both directions. Outbound, each call names a Java
 * class, a static method and one string argument, with variants for no result and for string, int,
 * bool, long and float results. The Default variants return a given fallback instead of throwing.
 * Inbound, HandleNative passes a string message to the single Lua callback registered through
 * SetCallback.
 */
using System;
using LuaInterface;
using UnityEngine;

namespace Framework
{
    public class NativeMgr : SingletonMonoBehaviour<NativeMgr>
    {
        private LuaFunction luaHandler;
        private LuaTable luaHandlerTarget;

        /// <summary>
        /// A new call replaces the previous handler and target. Passing a null handler makes
        /// HandleNative drop messages.
        /// </summary>
        public void SetCallback(LuaFunction handler, LuaTable handlerTarget = null)
        {
            luaHandler = handler;
            luaHandlerTarget = handlerTarget;
        }
        /// <summary>
/// static方法无需获取实例对象，但仍属于Unity对java,跟lua无关
/// </summary>
        public void CallStatic(string clazz, string method, string param)
        {
            // A fresh AndroidJavaClass is made for each call. Exceptions from it or from the Java
            // method reach the caller; the Default variants give a fallback instead.
            var jo = new AndroidJavaClass(clazz);
            jo.CallStatic(method, param);
        }

        public string CallStaticString(string clazz, string method, string param)
        {
            var jo = new AndroidJavaClass(clazz);
            return jo.CallStatic<string>(method, param);
        }

        public string CallStaticStringDefault(string clazz, string method, string param, string defaultValue)
        {
            // Example: CallStaticIntDefault with defaultValue -1 returns -1 when the class or
            // method is missing or the Java call throws.
            return CallOrDefault(() => CallStaticString(clazz, method, param), defaultValue);
        }

        public int CallStaticInt(string clazz, string method, string param)
        {
            var jo = new AndroidJavaClass(clazz);
            return jo.CallStatic<int>(method, param);
        }

        public int CallStaticIntDefault(string clazz, string method, string param, int defaultValue)
        {
            return CallOrDefault(() => CallStaticInt(clazz, method, param), defaultValue);
        }

        public bool CallStaticBool(string clazz, string method, string param)
        {
            var jo = new AndroidJavaClass(clazz);
            return jo.CallStatic<bool>(method, param);
        }

        public bool CallStaticBoolDefault(string clazz, string method, string param, bool defaultValue)
        {
            return CallOrDefault(() => CallStaticBool(clazz, method, param), defaultValue);
        }

        public long CallStaticLong(string clazz, string method, string param)
        {
            var jo = new AndroidJavaClass(clazz);
            return jo.CallStatic<long>(method, param);
        }

        public long CallStaticLongDefault(string clazz, string method, string param, long defaultValue)
        {
            return CallOrDefault(() => CallStaticLong(clazz, method, param), defaultValue);
        }

        public float CallStaticFloat(string clazz, string method, string param)
        {
            var jo = new AndroidJavaClass(clazz);
            return jo.CallStatic<float>(method, param);
        }

        public float CallStaticFloatDefault(string clazz, string method, string param, float defaultValue)
        {
            return CallOrDefault(() => CallStaticFloat(clazz, method, param), defaultValue);
        }
        
        /// <summary>
        /// The call's result, or defaultValue when the call cannot be made (off-device, or the
        /// Java side throws).
        /// </summary>
        private static T CallOrDefault<T>(Func<T> call, T defaultValue)
        {
            try
            {
                return call();
            }
            catch (Exception)
            {
                return defaultValue;
            }
        }

        public void HandleNative(String message)
        {
            // Messages arriving before a handler is set are dropped, not queued.
            if (null == luaHandler) return;

            if (null != luaHandlerTarget)
            {
                // A set target is passed first, as self for a Lua method.
                luaHandler.Call(luaHandlerTarget, message);
            }
            else
            {
                luaHandler.Call(message);
            }
        }
    }
}
