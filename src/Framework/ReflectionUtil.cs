/*
 * Builds an object from a type name with its public parameterless constructor, returning null when
 * Type.GetType cannot resolve the name.
 */
using System;

namespace Framework
{
    /// <summary>
    /// 反射的辅助方法
    /// </summary>
    public class ReflectionUtil
    {
        public static object CreateInstance(string fullQulifiedName)
        {
            Type type = Type.GetType(fullQulifiedName);
            if (type != null)
            {
                object ret = type.Assembly.CreateInstance(type.FullName);
                return ret;
            }
            return null;
        }
    }
}
