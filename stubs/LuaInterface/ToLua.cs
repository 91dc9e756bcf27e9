// Stand-in for ToLua's LuaInterface.ToLua and TypeChecker: reading C# values from the Lua stack,
// checking them for the wraps' overload choice, and pushing C# values. Vectors, quaternions and
// colours travel as plain tables with fields x, y, z, w and r, g, b, a; enums as their numbers;
// Lua numbers are read back as double; other objects as userdata.
using System;
using System.Collections;
using UnityEngine;
using KLua = KeraLua.Lua;
using KType = KeraLua.LuaType;

namespace LuaInterface
{
    public static class ToLua
    {
        internal static LuaException ArgError(IntPtr L, int pos, string expected)
        {
            KLua lua = KLua.FromIntPtr(L);
            return new LuaException(string.Format("bad argument #{0} ({1} expected, got {2})", pos, expected, lua.TypeName(lua.Type(pos))));
        }

        public static void CheckArgsCount(IntPtr L, int count)
        {
            int top = LuaDLL.lua_gettop(L);
            if (top != count)
            {
                throw new LuaException(string.Format("no overload for method takes '{0}' arguments", top));
            }
        }

        // ---- reading ----

        public static object ToObject(IntPtr L, int pos)
        {
            return LuaState.Get(L).ToObject(L, pos);
        }

        /// <summary>
        /// Any Lua value as C#: numbers as double, strings, booleans, tables and functions as
        /// handles, userdata as the object it holds.
        /// </summary>
        public static object ToVarObject(IntPtr L, int pos)
        {
            KLua lua = KLua.FromIntPtr(L);
            switch (lua.Type(pos))
            {
                case KType.Boolean: return lua.ToBoolean(pos);
                case KType.Number: return lua.ToNumber(pos);
                case KType.String: return lua.ToString(pos, false);
                case KType.Table:
                case KType.Function: return LuaState.Get(L).ToRef(L, pos);
                case KType.UserData: return ToObject(L, pos);
                default: return null;
            }
        }

        public static string ToString(IntPtr L, int pos)
        {
            KLua lua = KLua.FromIntPtr(L);
            return lua.IsStringOrNumber(pos) ? lua.ToString(pos, false) : null;
        }

        public static LuaFunction ToLuaFunction(IntPtr L, int pos)
        {
            return KLua.FromIntPtr(L).Type(pos) == KType.Function ? (LuaFunction)LuaState.Get(L).ToRef(L, pos) : null;
        }

        public static LuaTable ToLuaTable(IntPtr L, int pos)
        {
            return KLua.FromIntPtr(L).Type(pos) == KType.Table ? (LuaTable)LuaState.Get(L).ToRef(L, pos) : null;
        }

        public static Vector2 ToVector2(IntPtr L, int pos)
        {
            float[] f = ToFloats(L, pos, "x", "y");
            return new Vector2(f[0], f[1]);
        }

        public static Vector3 ToVector3(IntPtr L, int pos)
        {
            float[] f = ToFloats(L, pos, "x", "y", "z");
            return new Vector3(f[0], f[1], f[2]);
        }

        public static Color ToColor(IntPtr L, int pos)
        {
            float[] f = ToFloats(L, pos, "r", "g", "b", "a");
            return new Color(f[0], f[1], f[2], f[3]);
        }

        private static float[] ToFloats(IntPtr L, int pos, params string[] fields)
        {
            KLua lua = KLua.FromIntPtr(L);
            float[] values = new float[fields.Length];
            if (lua.Type(pos) == KType.Table)
            {
                for (int i = 0; i < fields.Length; i++)
                {
                    lua.PushString(fields[i]);
                    lua.RawGet(pos < 0 ? pos - 1 : pos);
                    values[i] = (float)lua.ToNumber(-1);
                    lua.Pop(1);
                }
            }
            return values;
        }

        // ---- checking ----

        public static object CheckObject(IntPtr L, int pos, Type type)
        {
            KLua lua = KLua.FromIntPtr(L);
            KType luaType = lua.Type(pos);
            if (luaType == KType.Nil || luaType == KType.None)
            {
                return null;
            }
            if (type == typeof(object))
            {
                return ToVarObject(L, pos);
            }
            if (luaType == KType.UserData)
            {
                object obj = ToObject(L, pos);
                if (obj != null && type.IsInstanceOfType(obj))
                {
                    return obj;
                }
            }
            else if (type.IsEnum && luaType == KType.Number)
            {
                return Enum.ToObject(type, (long)lua.ToNumber(pos));
            }
            else if (luaType == KType.Table && IsTableValue(type))
            {
                return ToTableValue(L, pos, type);
            }
            throw ArgError(L, pos, LuaMisc.GetTypeName(type));
        }

        public static object CheckObject<T>(IntPtr L, int pos)
        {
            return CheckObject(L, pos, typeof(T));
        }

        /// <summary>
        /// The value at pos converted to T, or a Lua argument error.
        /// </summary>
        public static T CheckValue<T>(IntPtr L, int pos)
        {
            Type type = typeof(T);
            if (type == typeof(string))
            {
                return (T)(object)CheckString(L, pos);
            }
            if (type == typeof(bool))
            {
                return (T)(object)LuaDLL.luaL_checkboolean(L, pos);
            }
            if (type.IsPrimitive)
            {
                return (T)Convert.ChangeType(LuaDLL.luaL_checknumber(L, pos), type);
            }
            if (type == typeof(LuaFunction))
            {
                return (T)(object)CheckLuaFunction(L, pos);
            }
            if (type == typeof(LuaTable))
            {
                return (T)(object)CheckLuaTable(L, pos);
            }
            if (typeof(Delegate).IsAssignableFrom(type))
            {
                return (T)(object)CheckDelegate<T>(L, pos);
            }
            object value = CheckObject(L, pos, type);
            return value == null ? default(T) : (T)value;
        }

        public static string CheckString(IntPtr L, int pos)
        {
            KLua lua = KLua.FromIntPtr(L);
            if (lua.IsNoneOrNil(pos))
            {
                return null;
            }
            if (!lua.IsStringOrNumber(pos))
            {
                throw ArgError(L, pos, "string");
            }
            return lua.ToString(pos, false);
        }

        public static Type CheckMonoType(IntPtr L, int pos)
        {
            return (Type)CheckObject(L, pos, typeof(Type));
        }

        public static LuaFunction CheckLuaFunction(IntPtr L, int pos)
        {
            KType luaType = KLua.FromIntPtr(L).Type(pos);
            if (luaType == KType.Nil || luaType == KType.None)
            {
                return null;
            }
            if (luaType != KType.Function)
            {
                throw ArgError(L, pos, "function");
            }
            return ToLuaFunction(L, pos);
        }

        public static LuaTable CheckLuaTable(IntPtr L, int pos)
        {
            KType luaType = KLua.FromIntPtr(L).Type(pos);
            if (luaType == KType.Nil || luaType == KType.None)
            {
                return null;
            }
            if (luaType != KType.Table)
            {
                throw ArgError(L, pos, "table");
            }
            return ToLuaTable(L, pos);
        }

        /// <summary>
        /// nil, a C# delegate of type T, or a Lua function made into one through DelegateTraits.
        /// </summary>
        public static Delegate CheckDelegate<T>(IntPtr L, int pos)
        {
            KType luaType = KLua.FromIntPtr(L).Type(pos);
            if (luaType == KType.Nil || luaType == KType.None)
            {
                return null;
            }
            if (luaType == KType.Function)
            {
                return DelegateTraits<T>.Create(ToLuaFunction(L, pos));
            }
            return (Delegate)CheckObject(L, pos, typeof(T));
        }

        public static byte[] CheckByteBuffer(IntPtr L, int pos)
        {
            KLua lua = KLua.FromIntPtr(L);
            if (lua.IsNoneOrNil(pos))
            {
                return null;
            }
            if (lua.Type(pos) != KType.String)
            {
                throw ArgError(L, pos, "string");
            }
            return lua.ToBuffer(pos, false);
        }

        /// <summary>
        /// A Lua array of values, or a C# array of T.
        /// </summary>
        public static T[] CheckStructArray<T>(IntPtr L, int pos) where T : struct
        {
            KLua lua = KLua.FromIntPtr(L);
            if (lua.Type(pos) != KType.Table)
            {
                return (T[])CheckObject(L, pos, typeof(T[]));
            }
            pos = lua.AbsIndex(pos);
            T[] values = new T[lua.RawLen(pos)];
            for (int i = 0; i < values.Length; i++)
            {
                lua.RawGetInteger(pos, i + 1);
                values[i] = CheckValue<T>(L, -1);
                lua.Pop(1);
            }
            return values;
        }

        private static bool IsTableValue(Type type)
        {
            return type == typeof(Vector2) || type == typeof(Vector3) || type == typeof(Vector4) || type == typeof(Quaternion) || type == typeof(Color);
        }

        private static object ToTableValue(IntPtr L, int pos, Type type)
        {
            if (type == typeof(Vector2)) return ToVector2(L, pos);
            if (type == typeof(Vector3)) return ToVector3(L, pos);
            if (type == typeof(Color)) return ToColor(L, pos);
            float[] f = ToFloats(L, pos, "x", "y", "z", "w");
            return type == typeof(Vector4) ? (object)new Vector4(f[0], f[1], f[2], f[3]) : new Quaternion(f[0], f[1], f[2], f[3]);
        }

        // ---- pushing ----

        public static void PushObject(IntPtr L, object obj)
        {
            Push(L, obj);
        }

        public static void PushSealed<T>(IntPtr L, T obj)
        {
            Push(L, (object)obj);
        }

        public static void PushValue<T>(IntPtr L, T value) where T : struct
        {
            Push(L, (object)value);
        }

        public static void Push(IntPtr L, LuaBaseRef lbr) { Push(L, (object)lbr); }
        public static void Push(IntPtr L, UnityEngine.Object obj) { Push(L, (object)obj); }
        public static void Push(IntPtr L, Vector2 v) { PushFields(L, "x", v.x, "y", v.y); }
        public static void Push(IntPtr L, Vector3 v) { PushFields(L, "x", v.x, "y", v.y, "z", v.z); }
        public static void Push(IntPtr L, Vector4 v) { PushFields(L, "x", v.x, "y", v.y, "z", v.z, "w", v.w); }
        public static void Push(IntPtr L, Quaternion q) { PushFields(L, "x", q.x, "y", q.y, "z", q.z, "w", q.w); }
        public static void Push(IntPtr L, Color c) { PushFields(L, "r", c.r, "g", c.g, "b", c.b, "a", c.a); }
        public static void Push(IntPtr L, Enum e) { Push(L, (object)e); }
        public static void Push(IntPtr L, Array array) { Push(L, (object)array); }
        public static void Push(IntPtr L, Delegate d) { Push(L, (object)d); }
        public static void Push(IntPtr L, IEnumerator iter) { Push(L, (object)iter); }

        private static void PushFields(IntPtr L, params object[] pairs)
        {
            KLua lua = KLua.FromIntPtr(L);
            lua.CreateTable(0, pairs.Length / 2);
            for (int i = 0; i < pairs.Length; i += 2)
            {
                lua.PushNumber((float)pairs[i + 1]);
                lua.SetField(-2, (string)pairs[i]);
            }
        }

        /// <summary>
        /// Pushes any C# value by its runtime type; a destroyed engine object goes as nil.
        /// </summary>
        public static void Push(IntPtr L, object obj)
        {
            KLua lua = KLua.FromIntPtr(L);
            switch (obj)
            {
                case null: lua.PushNil(); return;
                case string s: lua.PushString(s); return;
                case bool b: lua.PushBoolean(b); return;
                case LuaByteBuffer bb: lua.PushBuffer(bb.buffer ?? new byte[0]); return;
                case LuaBaseRef lbr:
                    if (lbr.IsAlive) lbr.PushTo(L); else lua.PushNil();
                    return;
                // An enum goes to Lua as a plain integer in this stub, unlike ToLua, which pushes
                // an enum as a userdata object.
                case Enum e: lua.PushInteger(Convert.ToInt64(e)); return;
                case float f: lua.PushNumber(f); return;
                case double d: lua.PushNumber(d); return;
                case decimal m: lua.PushNumber((double)m); return;
                case ulong u: lua.PushNumber(u); return;
                case char c: lua.PushInteger(c); return;
                case Vector2 v2: Push(L, v2); return;
                case Vector3 v3: Push(L, v3); return;
                case Vector4 v4: Push(L, v4); return;
                case Quaternion q: Push(L, q); return;
                case Color color: Push(L, color); return;
                case UnityEngine.Object uo when uo == null: lua.PushNil(); return;
            }
            if (obj.GetType().IsPrimitive)
            {
                lua.PushInteger(Convert.ToInt64(obj));
                return;
            }
            LuaState.Get(L).PushObject(L, obj);
        }

        /// <summary>
        /// __tostring of C# objects: the object's own ToString.
        /// </summary>
        public static int op_ToString(IntPtr L)
        {
            object obj = ToObject(L, 1);
            LuaDLL.lua_pushstring(L, obj == null ? "null" : obj.ToString());
            return 1;
        }
    }

    public static class TypeChecker
    {
        /// <summary>
        /// nil, or a C# delegate of exactly type t; a Lua function does not count.
        /// </summary>
        public static bool CheckDelegateType(Type type, IntPtr L, int pos)
        {
            // Only nil or a matching C# delegate passes here, unlike ToLua's TypeChecker, which
            // also accepts a Lua function for a delegate parameter.
            KType luaType = KLua.FromIntPtr(L).Type(pos);
            if (luaType == KType.Nil || luaType == KType.None)
            {
                return true;
            }
            object obj = luaType == KType.UserData ? ToLua.ToObject(L, pos) : null;
            return obj != null && obj.GetType() == type;
        }

        public static bool CheckTypes<T1>(IntPtr L, int pos)
        {
            return TypeTraits<T1>.Check(L, pos);
        }

        public static bool CheckTypes<T1, T2>(IntPtr L, int pos)
        {
            return TypeTraits<T1>.Check(L, pos) && TypeTraits<T2>.Check(L, pos + 1);
        }

        public static bool CheckTypes<T1, T2, T3>(IntPtr L, int pos)
        {
            return TypeTraits<T1>.Check(L, pos) && TypeTraits<T2>.Check(L, pos + 1) && TypeTraits<T3>.Check(L, pos + 2);
        }

        /// <summary>
        /// Whether the value at pos can be passed where type is taken.
        /// </summary>
        public static bool CheckType(Type type, IntPtr L, int pos)
        {
            KLua lua = KLua.FromIntPtr(L);
            KType luaType = lua.Type(pos);
            bool isNil = luaType == KType.Nil || luaType == KType.None;
            if (type == typeof(object))
            {
                return luaType != KType.None;
            }
            if (type == typeof(bool))
            {
                return luaType == KType.Boolean;
            }
            if (type.IsPrimitive || type.IsEnum)
            {
                return luaType == KType.Number;
            }
            if (type == typeof(string))
            {
                return isNil || luaType == KType.String;
            }
            if (type == typeof(LuaFunction))
            {
                return isNil || luaType == KType.Function;
            }
            if (type == typeof(LuaTable))
            {
                return isNil || luaType == KType.Table;
            }
            if (typeof(Delegate).IsAssignableFrom(type))
            {
                return CheckDelegateType(type, L, pos);
            }
            if (type.IsValueType)
            {
                object value = luaType == KType.UserData ? ToLua.ToObject(L, pos) : null;
                return luaType == KType.Table || type.IsInstanceOfType(value);
            }
            return isNil || (luaType == KType.UserData && type.IsInstanceOfType(ToLua.ToObject(L, pos)));
        }
    }
}
