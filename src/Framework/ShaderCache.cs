/*
 * Keeps shaders registered by name so that Find returns them first, and falls back to Shader.Find
 * for names never added.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Framework
{
    public static class ShaderCache
    {
        static Dictionary<string, Shader> allShaders = new Dictionary<string, Shader>();

        public static void AddShader(Shader s)
        {
            if (null != s)
            {
                // Assigning by indexer means a later shader with the same name replaces the
                // earlier one instead of throwing.
                allShaders[s.name] = s;
            }
        }

        /// <summary>
        /// 优先从缓存中获取Shader, 需要预先通过AddShader将Shader加入到缓存
        /// 因为Shader.Find的方式无法保证一定会找到shader, 如果由于bundle 或其他原因导致的没有找到shader那么material将会使用默认的material,异常的显示
        /// </summary>
        /// <param name="shaderName"></param>
        /// <returns></returns>
        public static Shader Find(string shaderName)
        {
            if (allShaders.ContainsKey(shaderName))
            {
                return allShaders[shaderName];
            }
            return Shader.Find(shaderName);
        }
    } 
}
