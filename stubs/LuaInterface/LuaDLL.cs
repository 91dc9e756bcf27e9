// Stand-in for ToLua's LuaInterface.LuaDLL: the Lua C API as the wraps call it, handed on to
// KeraLua. luaL_throw, toluaL_exception and the failed checks do not longjmp: the throw functions
// record the error for the state's function wrapper, and the checks throw a LuaException that the
// wrap's catch hands to toluaL_exception.
using System;
using KLua = KeraLua.Lua;
using KType = KeraLua.LuaType;

namespace LuaInterface
{
    public static class LuaDLL
    {
        public static int lua_gettop(IntPtr L)
        {
            return KLua.FromIntPtr(L).GetTop();
        }

        public static void lua_pushinteger(IntPtr L, long n)
        {
            KLua.FromIntPtr(L).PushInteger(n);
        }

        public static void lua_pushnumber(IntPtr L, double n)
        {
            KLua.FromIntPtr(L).PushNumber(n);
        }

        public static void lua_pushboolean(IntPtr L, bool value)
        {
            KLua.FromIntPtr(L).PushBoolean(value);
        }

        public static void lua_pushstring(IntPtr L, string str)
        {
            KLua.FromIntPtr(L).PushString(str);
        }

        public static double lua_tonumber(IntPtr L, int idx)
        {
            return KLua.FromIntPtr(L).ToNumber(idx);
        }

        public static bool lua_toboolean(IntPtr L, int idx)
        {
            return KLua.FromIntPtr(L).ToBoolean(idx);
        }

        public static double luaL_checknumber(IntPtr L, int stackPos)
        {
            KLua lua = KLua.FromIntPtr(L);
            if (!lua.IsNumber(stackPos))
            {
                throw ToLua.ArgError(L, stackPos, "number");
            }
            return lua.ToNumber(stackPos);
        }

        public static bool luaL_checkboolean(IntPtr L, int stackPos)
        {
            KLua lua = KLua.FromIntPtr(L);
            if (lua.Type(stackPos) != KType.Boolean)
            {
                throw ToLua.ArgError(L, stackPos, "boolean");
            }
            return lua.ToBoolean(stackPos);
        }

        /// <summary>
        /// Raises message as a Lua error once the C# function returns.
        /// </summary>
        public static int luaL_throw(IntPtr L, string message)
        {
            LuaState.Get(L).pendingError = message;
            return 0;
        }

        public static int toluaL_exception(IntPtr L, Exception e)
        {
            return luaL_throw(L, e.Message);
        }

        /// <summary>
        /// As toluaL_exception, but with msg when the object the error came from is null.
        /// </summary>
        public static int toluaL_exception(IntPtr L, Exception e, object o, string msg)
        {
            return luaL_throw(L, o == null ? msg : e.Message);
        }
    }
}
