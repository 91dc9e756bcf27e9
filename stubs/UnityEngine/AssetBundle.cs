// Stand-in for the Unity engine's UnityEngine.AssetBundle. A bundle file of the stand-in is not
// Unity's binary format but a UTF-8 JSON text of its own, which one writes by hand (or a test does):
//
//   {"assets": [
//     {"name": "ui/hello.txt", "type": "text", "text": "Hello"},
//     {"name": "map/m1.bytes", "type": "text", "base64": "AACAPw=="},
//     {"name": "ui/icon.png", "type": "texture", "width": 256, "height": 128},
//     {"name": "sound/hit.wav", "type": "audio"},
//     {"name": "prefabs/hero.prefab", "type": "prefab"},
//     {"name": "assetbundlemanifest", "type": "manifest", "bundles": [
//       {"name": "ui/hello.txt.ab", "hash": "0123456789abcdef0123456789abcdef",
//        "dependencies": ["common.ab"]}]}
//   ]}
//
// Types: "text" is a TextAsset (its text, or its bytes in base64), "texture" a Texture2D of that
// size, "audio" an AudioClip, "prefab" a blank GameObject that is not in the scene, "manifest" an
// AssetBundleManifest (every bundle name with its hash and direct dependencies; hash and
// dependencies may be left out). An asset object is named like the engine names assets: the last
// part of its name without the extension. Asset names are kept lower-case; LoadAsset takes the whole
// name or the file name, with or without the extension, in any case. Data that is not such a text
// is not a bundle: loading it gives null and logs an error.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public class AssetBundle : Object
    {
        private readonly List<KeyValuePair<string, JsonElement>> m_Assets = new List<KeyValuePair<string, JsonElement>>();
        private readonly Dictionary<string, Object> m_Loaded = new Dictionary<string, Object>();

        private AssetBundle()
        {
        }

        /// <summary>
        /// The bundle held in data, or null when data is not a bundle.
        /// </summary>
        internal static AssetBundle FromBytes(byte[] data, string name)
        {
            AssetBundle bundle = new AssetBundle { name = name };
            try
            {
                using (JsonDocument doc = JsonDocument.Parse(data))
                {
                    foreach (JsonElement asset in doc.RootElement.GetProperty("assets").EnumerateArray())
                    {
                        string assetName = asset.GetProperty("name").GetString().ToLowerInvariant();
                        bundle.m_Assets.Add(new KeyValuePair<string, JsonElement>(assetName, asset.Clone()));
                    }
                }
            }
            catch (Exception e)
            {
                Debug.LogError("The AssetBundle '" + name + "' can't be loaded: " + e.Message);
                return null;
            }
            return bundle;
        }

        public string[] GetAllAssetNames()
        {
            return m_Assets.ConvertAll(asset => asset.Key).ToArray();
        }

        public Object LoadAsset(string name)
        {
            return LoadAsset(name, typeof(Object));
        }

        /// <summary>
        /// Null when no asset of that name and type is in the bundle, or the bundle is unloaded. The
        /// same asset gives the same object each time.
        /// </summary>
        public Object LoadAsset(string name, Type type)
        {
            if (m_Destroyed || name == null)
            {
                return null;
            }
            string key = name.ToLowerInvariant();
            foreach (KeyValuePair<string, JsonElement> asset in m_Assets)
            {
                string fileName = Path.GetFileName(asset.Key);
                if (asset.Key == key || fileName == key || Path.GetFileNameWithoutExtension(fileName) == key)
                {
                    Object obj = Load(asset);
                    if (type.IsInstanceOfType(obj))
                    {
                        return obj;
                    }
                }
            }
            return null;
        }

        public AssetBundleRequest LoadAssetAsync(string name)
        {
            return new AssetBundleRequest(LoadAsset(name));
        }

        public AssetBundleRequest LoadAssetAsync(string name, Type type)
        {
            return new AssetBundleRequest(LoadAsset(name, type));
        }

        public Object[] LoadAllAssets()
        {
            if (m_Destroyed)
            {
                return new Object[0];
            }
            return m_Assets.ConvertAll(Load).ToArray();
        }

        /// <summary>
        /// The bundle is destroyed (it then compares equal to null) and nothing more can be loaded
        /// from it; with true, the objects loaded from it are destroyed too.
        /// </summary>
        public void Unload(bool unloadAllLoadedObjects)
        {
            m_Destroyed = true;
            if (unloadAllLoadedObjects)
            {
                foreach (Object obj in m_Loaded.Values)
                {
                    DestroyImmediate(obj);
                }
            }
        }

        private Object Load(KeyValuePair<string, JsonElement> asset)
        {
            Object obj;
            if (!m_Loaded.TryGetValue(asset.Key, out obj))
            {
                obj = Create(asset.Value);
                obj.name = Path.GetFileNameWithoutExtension(asset.Key);
                m_Loaded[asset.Key] = obj;
            }
            return obj;
        }

        private static Object Create(JsonElement asset)
        {
            JsonElement value;
            switch (asset.GetProperty("type").GetString())
            {
                case "text":
                    if (asset.TryGetProperty("base64", out value))
                    {
                        return new TextAsset(Convert.FromBase64String(value.GetString()));
                    }
                    return new TextAsset(asset.GetProperty("text").GetString());
                case "texture":
                    return new Texture2D(asset.GetProperty("width").GetInt32(), asset.GetProperty("height").GetInt32());
                case "audio":
                    return new AudioClip();
                case "prefab":
                    return NewPrefab();
                case "manifest":
                    AssetBundleManifest manifest = new AssetBundleManifest();
                    foreach (JsonElement bundle in asset.GetProperty("bundles").EnumerateArray())
                    {
                        List<string> dependencies = new List<string>();
                        if (bundle.TryGetProperty("dependencies", out value))
                        {
                            foreach (JsonElement dependency in value.EnumerateArray())
                            {
                                dependencies.Add(dependency.GetString());
                            }
                        }
                        manifest.Add(bundle.GetProperty("name").GetString(),
                            new Hash128(bundle.TryGetProperty("hash", out value) ? value.GetString() : null), dependencies.ToArray());
                    }
                    return manifest;
            }
            throw new InvalidDataException("unknown asset type in " + asset);
        }

        /// <summary>
        /// A prefab asset: a blank GameObject kept out of the scene; Instantiate puts copies in it.
        /// </summary>
        internal static GameObject NewPrefab()
        {
            GameObject go = new GameObject();
            Lifecycle.RemoveRoot(go.transform);
            return go;
        }

        /// <summary>
        /// A texture of the size a PNG file gives in its header; other data gives the engine's 8x8
        /// texture for an image it cannot read.
        /// </summary>
        internal static Texture2D TextureFromBytes(byte[] bytes)
        {
            byte[] png = { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A };
            if (bytes != null && bytes.Length >= 24 && bytes.AsSpan(0, 8).SequenceEqual(png))
            {
                return new Texture2D(BigEndianInt(bytes, 16), BigEndianInt(bytes, 20));
            }
            return new Texture2D(8, 8);
        }

        private static int BigEndianInt(byte[] bytes, int offset)
        {
            return (bytes[offset] << 24) | (bytes[offset + 1] << 16) | (bytes[offset + 2] << 8) | bytes[offset + 3];
        }
    }
}
