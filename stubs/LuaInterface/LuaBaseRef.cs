// Stand-in for ToLua's LuaInterface.LuaBaseRef, LuaFunction and LuaTable: C# handles on Lua
// functions and tables kept in the registry. One Lua value has one handle; each time it is handed
// out it is counted, and Dispose releases one count. A released handle compares equal to null.
using System;
using System.Collections.Generic;
using UnityEngine;
using KLua = KeraLua.Lua;
using KStatus = KeraLua.LuaStatus;
using KType = KeraLua.LuaType;

namespace LuaInterface
{
    public class LuaBaseRef : IDisposable
    {
        protected int reference;
        protected LuaState luaState;
        private int _count = 1;

        protected LuaBaseRef(int reference, LuaState state)
        {
            this.reference = reference;
            luaState = state;
        }

        public bool IsAlive
        {
            get { return reference > 0 && luaState.lua != null; }
        }

        public int GetReference()
        {
            return reference;
        }

        public LuaState GetLuaState()
        {
            return luaState;
        }

        internal void AddRef()
        {
            _count++;
        }

        public virtual void Dispose()
        {
            if (reference > 0 && --_count == 0)
            {
                luaState.Unref(reference);
                reference = -1;
            }
        }

        internal void PushTo(IntPtr L)
        {
            KLua.FromIntPtr(L).RawGetInteger(KeraLua.LuaRegistry.Index, reference);
        }

        public static bool operator ==(LuaBaseRef a, LuaBaseRef b)
        {
            bool aNull = ReferenceEquals(a, null) || !a.IsAlive;
            bool bNull = ReferenceEquals(b, null) || !b.IsAlive;
            if (aNull || bNull)
            {
                return aNull && bNull;
            }
            return a.reference == b.reference && a.luaState == b.luaState;
        }

        public static bool operator !=(LuaBaseRef a, LuaBaseRef b)
        {
            return !(a == b);
        }

        public override bool Equals(object o)
        {
            return o is LuaBaseRef && this == (LuaBaseRef)o;
        }

        public override int GetHashCode()
        {
            return reference;
        }
    }

    public class LuaFunction : LuaBaseRef
    {
        private readonly Stack<int> _frames = new Stack<int>();
        private int _beginPos = -1;
        private int _argCount;
        private int _stackPos;

        public LuaFunction(int reference, LuaState state) : base(reference, state)
        {
        }

        private KLua lua
        {
            get { return luaState.lua; }
        }

        private IntPtr L
        {
            get { return luaState.L; }
        }

        public int BeginPCall()
        {
            if (!IsAlive)
            {
                throw new LuaException("LuaFunction has been disposed");
            }
            _frames.Push(_beginPos);
            _beginPos = lua.GetTop();
            luaState.PushTraceback();
            PushTo(L);
            _argCount = 0;
            return _beginPos;
        }

        public void PCall()
        {
            if (lua.PCall(_argCount, -1, _beginPos + 1) != KStatus.OK)
            {
                string error = lua.ToString(-1, false);
                EndPCall();
                throw new LuaException(error);
            }
            _stackPos = _beginPos + 2;
        }

        public void EndPCall()
        {
            if (_beginPos >= 0)
            {
                lua.SetTop(_beginPos);
                _beginPos = _frames.Pop();
            }
        }

        public void Call()
        {
            BeginPCall();
            PCall();
            EndPCall();
        }

        public void Call<T1>(T1 a1)
        {
            BeginPCall();
            PushGeneric(a1);
            PCall();
            EndPCall();
        }

        public void Call<T1, T2>(T1 a1, T2 a2)
        {
            BeginPCall();
            PushGeneric(a1);
            PushGeneric(a2);
            PCall();
            EndPCall();
        }

        public void Call<T1, T2, T3>(T1 a1, T2 a2, T3 a3)
        {
            BeginPCall();
            PushGeneric(a1);
            PushGeneric(a2);
            PushGeneric(a3);
            PCall();
            EndPCall();
        }

        public void Call<T1, T2, T3, T4>(T1 a1, T2 a2, T3 a3, T4 a4)
        {
            CallArgs(a1, a2, a3, a4);
        }

        public void Call<T1, T2, T3, T4, T5>(T1 a1, T2 a2, T3 a3, T4 a4, T5 a5)
        {
            CallArgs(a1, a2, a3, a4, a5);
        }

        public void Call<T1, T2, T3, T4, T5, T6>(T1 a1, T2 a2, T3 a3, T4 a4, T5 a5, T6 a6)
        {
            CallArgs(a1, a2, a3, a4, a5, a6);
        }

        public void Call<T1, T2, T3, T4, T5, T6, T7>(T1 a1, T2 a2, T3 a3, T4 a4, T5 a5, T6 a6, T7 a7)
        {
            CallArgs(a1, a2, a3, a4, a5, a6, a7);
        }

        public void Call<T1, T2, T3, T4, T5, T6, T7, T8>(T1 a1, T2 a2, T3 a3, T4 a4, T5 a5, T6 a6, T7 a7, T8 a8)
        {
            CallArgs(a1, a2, a3, a4, a5, a6, a7, a8);
        }

        public void Call<T1, T2, T3, T4, T5, T6, T7, T8, T9>(T1 a1, T2 a2, T3 a3, T4 a4, T5 a5, T6 a6, T7 a7, T8 a8, T9 a9)
        {
            CallArgs(a1, a2, a3, a4, a5, a6, a7, a8, a9);
        }

        private void CallArgs(params object[] args)
        {
            BeginPCall();
            foreach (object arg in args)
            {
                PushGeneric(arg);
            }
            PCall();
            EndPCall();
        }

        public R Invoke<T1, R>(T1 a1)
        {
            BeginPCall();
            PushGeneric(a1);
            PCall();
            R result = ToLua.CheckValue<R>(L, _stackPos);
            EndPCall();
            return result;
        }

        public R Invoke<T1, T2, R>(T1 a1, T2 a2)
        {
            BeginPCall();
            PushGeneric(a1);
            PushGeneric(a2);
            PCall();
            R result = ToLua.CheckValue<R>(L, _stackPos);
            EndPCall();
            return result;
        }

        private void PushGeneric<T>(T value)
        {
            StackTraits<T>.Push(L, value);
            _argCount++;
        }

        public void Push(double n) { lua.PushNumber(n); _argCount++; }
        public void Push(int n) { lua.PushInteger(n); _argCount++; }
        public void Push(uint n) { lua.PushInteger(n); _argCount++; }
        public void Push(long n) { lua.PushInteger(n); _argCount++; }
        public void Push(ulong n) { lua.PushNumber(n); _argCount++; }
        public void Push(bool b) { lua.PushBoolean(b); _argCount++; }
        public void Push(string str) { lua.PushString(str); _argCount++; }
        public void Push(LuaBaseRef lbr) { ToLua.Push(L, lbr); _argCount++; }
        public void Push(UnityEngine.Object obj) { ToLua.Push(L, obj); _argCount++; }
        public void Push(Vector2 v) { ToLua.Push(L, v); _argCount++; }
        public void Push(Vector3 v) { ToLua.Push(L, v); _argCount++; }
        public void Push(Vector4 v) { ToLua.Push(L, v); _argCount++; }
        public void Push(Quaternion q) { ToLua.Push(L, q); _argCount++; }
        public void Push(Color c) { ToLua.Push(L, c); _argCount++; }
        public void Push(object obj) { ToLua.Push(L, obj); _argCount++; }
        public void PushObject(object obj) { ToLua.PushObject(L, obj); _argCount++; }
        public void PushSealed<T>(T obj) { ToLua.PushSealed(L, obj); _argCount++; }
        public void PushValue<T>(T value) where T : struct { ToLua.PushValue(L, value); _argCount++; }

        public double CheckNumber() { return LuaDLL.luaL_checknumber(L, _stackPos++); }
        public long CheckLong() { return (long)LuaDLL.luaL_checknumber(L, _stackPos++); }
        public ulong CheckULong() { return (ulong)LuaDLL.luaL_checknumber(L, _stackPos++); }
        public bool CheckBoolean() { return LuaDLL.luaL_checkboolean(L, _stackPos++); }
        public string CheckString() { return ToLua.CheckString(L, _stackPos++); }
        public Vector2 CheckVector2() { return ToLua.CheckValue<Vector2>(L, _stackPos++); }
        public Vector3 CheckVector3() { return ToLua.CheckValue<Vector3>(L, _stackPos++); }
        public Vector4 CheckVector4() { return ToLua.CheckValue<Vector4>(L, _stackPos++); }
        public Quaternion CheckQuaternion() { return ToLua.CheckValue<Quaternion>(L, _stackPos++); }
        public Color CheckColor() { return ToLua.CheckValue<Color>(L, _stackPos++); }
        public object CheckObject(Type t) { return ToLua.CheckObject(L, _stackPos++, t); }
    }

    public class LuaTable : LuaBaseRef
    {
        public LuaTable(int reference, LuaState state) : base(reference, state)
        {
        }

        /// <summary>
        /// t[key] as a C# value: numbers come back as boxed double, tables and functions as
        /// handles.
        /// </summary>
        public object this[string key]
        {
            get { return GetValue(key); }
        }

        private object GetValue(object key)
        {
            KLua lua = luaState.lua;
            int top = lua.GetTop();
            luaState.GetField(reference, key);
            object value = ToLua.ToVarObject(luaState.L, -1);
            lua.SetTop(top);
            return value;
        }

        public LuaFunction GetLuaFunction(string name)
        {
            return GetValue(name) as LuaFunction;
        }

        public LuaTable GetTableField(string name)
        {
            return GetValue(name) as LuaTable;
        }

        public string GetStringField(string name)
        {
            return GetValue(name) as string;
        }

        /// <summary>
        /// Every key of the table with its value, as pairs() gives them; numbers as boxed double.
        /// </summary>
        public Dictionary<object, object> ToDictTable()
        {
            // This copies the pairs present at the time of the call into a new Dictionary. ToLua's
            // ToDictTable instead returns a LuaDictTable that reads the table itself.
            KLua lua = luaState.lua;
            int top = lua.GetTop();
            PushTo(luaState.L);
            var pairs = new Dictionary<object, object>();
            lua.PushNil();
            while (lua.Next(top + 1))
            {
                pairs[ToLua.ToVarObject(luaState.L, -2)] = ToLua.ToVarObject(luaState.L, -1);
                lua.Pop(1);
            }
            lua.SetTop(top);
            return pairs;
        }

        /// <summary>
        /// The values at 1..#t, in order.
        /// </summary>
        public object[] ToArray()
        {
            KLua lua = luaState.lua;
            int top = lua.GetTop();
            PushTo(luaState.L);
            int count = (int)lua.RawLen(-1);
            var values = new object[count];
            for (int i = 0; i < count; i++)
            {
                lua.RawGetInteger(top + 1, i + 1);
                values[i] = ToLua.ToVarObject(luaState.L, -1);
                lua.Pop(1);
            }
            lua.SetTop(top);
            return values;
        }
    }
}
