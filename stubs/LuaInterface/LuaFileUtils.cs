// Stand-in for ToLua's LuaInterface.LuaFileUtils: finds Lua scripts by module name in the Lua folder
// under Application.dataPath. While beZip is set, a script is first looked for in the bundles added
// with AddSearchBundle, as a text asset named after its path ("a.b" is the asset "a/b.lua").
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace LuaInterface
{
    public class LuaFileUtils
    {
        private static LuaFileUtils _instance;
        private readonly Dictionary<string, AssetBundle> _searchBundles = new Dictionary<string, AssetBundle>();

        public static LuaFileUtils Instance
        {
            get { return _instance ?? (_instance = new LuaFileUtils()); }
        }

        /// <summary>
        /// Whether scripts come from asset bundles instead of files.
        /// </summary>
        public bool beZip { get; set; }

        /// <summary>
        /// A bundle of scripts, searched while beZip is set; a second bundle of the same name replaces
        /// the first.
        /// </summary>
        public void AddSearchBundle(string name, AssetBundle bundle)
        {
            _searchBundles[name] = bundle;
        }

        /// <summary>
        /// The file for a script name ("a.b", "a/b" or "a/b.lua"), or null.
        /// </summary>
        public string FindFile(string fileName)
        {
            if (fileName.EndsWith(".lua"))
            {
                fileName = fileName.Substring(0, fileName.Length - 4);
            }
            fileName = fileName.Replace('.', '/');
            string path = UnityEngine.Application.dataPath + "/Lua/" + fileName + ".lua";
            return File.Exists(path) ? path : null;
        }

        public byte[] ReadFile(string fileName)
        {
            if (beZip)
            {
                string assetName = (fileName.EndsWith(".lua") ? fileName.Substring(0, fileName.Length - 4) : fileName).Replace('.', '/') + ".lua";
                foreach (AssetBundle bundle in _searchBundles.Values)
                {
                    TextAsset script = bundle.LoadAsset(assetName, typeof(TextAsset)) as TextAsset;
                    if (script != null)
                    {
                        return script.bytes;
                    }
                }
            }
            string path = FindFile(fileName);
            return path == null ? null : File.ReadAllBytes(path);
        }
    }
}
