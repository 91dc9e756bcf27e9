// Stand-in for the Unity editor's UnityEditor.AssetDatabase: loads an asset file by path, by its
// extension: .prefab a blank GameObject (kept out of the scene), image files a Texture2D (a PNG
// gives its size), sound files an AudioClip, any other file a TextAsset of its bytes. The asset is
// named after the file without its extension. A missing file gives null.
using System;
using System.IO;
using UnityEngine;
using Object = UnityEngine.Object;

namespace UnityEditor
{
    public static class AssetDatabase
    {
        public static T LoadAssetAtPath<T>(string assetPath) where T : Object
        {
            if (!File.Exists(assetPath))
            {
                return null;
            }
            Object asset;
            switch (Path.GetExtension(assetPath).ToLowerInvariant())
            {
                case ".prefab":
                    asset = AssetBundle.NewPrefab();
                    break;
                case ".png":
                case ".jpg":
                case ".jpeg":
                case ".tga":
                    asset = AssetBundle.TextureFromBytes(File.ReadAllBytes(assetPath));
                    break;
                case ".wav":
                case ".mp3":
                case ".ogg":
                    asset = new AudioClip();
                    break;
                default:
                    asset = new TextAsset(File.ReadAllBytes(assetPath));
                    break;
            }
            asset.name = Path.GetFileNameWithoutExtension(assetPath);
            return asset as T;
        }
    }
}
