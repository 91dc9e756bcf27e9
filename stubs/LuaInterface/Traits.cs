// Stand-in for ToLua's generic trait holders, filled in by DelegateFactory.Register: how to make
// a delegate of T from a Lua function, how to check a stack value against T, and how to push T.
using System;

public class DelegateFactoryUtil
{
    public delegate Delegate DelegateCreate(LuaInterface.LuaFunction func, LuaInterface.LuaTable self, bool flag);
}

namespace LuaInterface
{
    public static class DelegateTraits<T>
    {
        private static DelegateFactoryUtil.DelegateCreate _Create = null;

        public static void Init(DelegateFactoryUtil.DelegateCreate func)
        {
            _Create = func;
        }

        /// <summary>
        /// A delegate of T calling func; the same function gives delegates on one wrapper.
        /// </summary>
        public static Delegate Create(LuaFunction func)
        {
            if (_Create == null)
            {
                throw new LuaException(string.Format("Delegate {0} not register", LuaMisc.GetTypeName(typeof(T))));
            }
            LuaState state = func.GetLuaState();
            LuaDelegate ld = state.GetLuaDelegate(func);
            if (ld != null)
            {
                return Delegate.CreateDelegate(typeof(T), ld, ld.method);
            }
            Delegate d = _Create(func, null, false);
            state.AddLuaDelegate(d.Target as LuaDelegate, func);
            return d;
        }
    }

    public static class TypeTraits<T>
    {
        private static Func<IntPtr, int, bool> _Check = (L, pos) => TypeChecker.CheckType(typeof(T), L, pos);

        public static void Init(Func<IntPtr, int, bool> check)
        {
            _Check = check;
        }

        public static bool Check(IntPtr L, int pos)
        {
            return _Check(L, pos);
        }
    }

    public static class StackTraits<T>
    {
        public static Action<IntPtr, T> Push = (L, value) => ToLua.Push(L, (object)value);
    }
}
