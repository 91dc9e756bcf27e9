// Stand-in for ToLua's small runtime types: the C# function signature, the exception, the
// attributes, the byte buffer, the type-name helper and the delegate wrapper base.
using System;
using System.Reflection;

namespace LuaInterface
{
    public delegate int LuaCSFunction(IntPtr luaState);

    public class LuaException : Exception
    {
        public LuaException(string msg, Exception e = null, int skip = 1) : base(msg, e)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Method)]
    public sealed class MonoPInvokeCallbackAttribute : Attribute
    {
        public MonoPInvokeCallbackAttribute(Type t)
        {
        }
    }

    /// <summary>
    /// Marks members that the wrap generator leaves out.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Method | AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Event | AttributeTargets.Constructor)]
    public sealed class NoToLuaAttribute : Attribute
    {
    }

    /// <summary>
    /// Marks members whose wrap code the class defines itself.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Property | AttributeTargets.Field)]
    public sealed class UseDefinedAttribute : Attribute
    {
    }

    /// <summary>
    /// Bytes that go to Lua as a string.
    /// </summary>
    public struct LuaByteBuffer
    {
        public byte[] buffer;

        public LuaByteBuffer(byte[] buf)
        {
            buffer = buf;
        }
    }

    public static class LuaMisc
    {
        public static string GetTypeName(Type t)
        {
            if (t.IsArray)
            {
                return GetTypeName(t.GetElementType()) + "[]";
            }
            if (t.IsGenericType)
            {
                string name = (t.FullName ?? t.Name);
                name = name.Substring(0, name.IndexOf('`'));
                string[] args = Array.ConvertAll(t.GetGenericArguments(), GetTypeName);
                return name + "<" + string.Join(",", args) + ">";
            }
            return (t.FullName ?? t.Name).Replace('+', '.');
        }
    }

    /// <summary>
    /// Base of the generated classes that let a Lua function, with an optional self, stand behind
    /// a C# delegate.
    /// </summary>
    public class LuaDelegate
    {
        public LuaFunction func = null;
        public LuaTable self = null;
        public MethodInfo method = null;

        public LuaDelegate(LuaFunction func)
        {
            this.func = func;
        }

        public LuaDelegate(LuaFunction func, LuaTable self)
        {
            this.func = func;
            this.self = self;
        }
    }
}
