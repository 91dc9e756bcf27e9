// Stand-in for the Unity engine's UnityEngine.LayerMask. The project's layer table is not available, so
// besides Unity's built-in layers (Default 0, TransparentFX 1, Ignore Raycast 2, Water 4, UI 5) a
// name asked for the first time gets the next free user layer (8 to 31), the same for the whole run.
using System.Collections.Generic;

namespace UnityEngine
{
    public struct LayerMask
    {
        private static readonly Dictionary<string, int> s_Layers = new Dictionary<string, int>
        {
            { "Default", 0 },
            { "TransparentFX", 1 },
            { "Ignore Raycast", 2 },
            { "Water", 4 },
            { "UI", 5 }
        };

        private static int s_NextUserLayer = 8;

        /// <summary>
        /// The layer index of the name; -1 for an empty name or once all 32 layers are named.
        /// </summary>
        public static int NameToLayer(string layerName)
        {
            if (string.IsNullOrEmpty(layerName))
            {
                return -1;
            }
            lock (s_Layers)
            {
                int layer;
                if (s_Layers.TryGetValue(layerName, out layer))
                {
                    return layer;
                }
                if (s_NextUserLayer > 31)
                {
                    return -1;
                }
                layer = s_NextUserLayer++;
                s_Layers[layerName] = layer;
                return layer;
            }
        }
    }
}
