// Stand-in for the Unity engine's UnityEngine.Material: a shader, its colour properties, the main
// texture with its offset and tiling, and the render queue (nothing is drawn). color is the "_Color"
// property, mainTextureOffset the "_MainTex" offset.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Material : Object
    {
        private readonly Dictionary<string, Color> m_Colors = new Dictionary<string, Color>();
        private readonly Dictionary<string, Vector2> m_Offsets = new Dictionary<string, Vector2>();
        private readonly Dictionary<string, Vector2> m_Scales = new Dictionary<string, Vector2>();

        public Material(Shader shader)
        {
            this.shader = shader;
            name = (object)shader == null ? "" : shader.name;
        }

        /// <summary>
        /// A copy of source: its shader, name and properties.
        /// </summary>
        public Material(Material source)
        {
            shader = source.shader;
            name = source.name;
            renderQueue = source.renderQueue;
            mainTexture = source.mainTexture;
            foreach (KeyValuePair<string, Color> pair in source.m_Colors)
            {
                m_Colors[pair.Key] = pair.Value;
            }
            m_Offsets = new Dictionary<string, Vector2>(source.m_Offsets);
            m_Scales = new Dictionary<string, Vector2>(source.m_Scales);
        }

        public Shader shader { get; set; }

        /// <summary>
        /// The order of drawing; the stand-in's shaders have no queue of their own, so it starts at
        /// the geometry queue, 2000.
        /// </summary>
        public int renderQueue { get; set; } = 2000;

        public Texture mainTexture { get; set; }

        public Color color
        {
            get { return GetColor("_Color"); }
            set { SetColor("_Color", value); }
        }

        public void SetColor(string name, Color value)
        {
            m_Colors[name] = value;
        }

        /// <summary>
        /// The colour set under that name; white when none was set.
        /// </summary>
        public Color GetColor(string name)
        {
            Color value;
            return m_Colors.TryGetValue(name, out value) ? value : new Color(1f, 1f, 1f, 1f);
        }

        public Vector2 mainTextureOffset
        {
            get
            {
                Vector2 value;
                return m_Offsets.TryGetValue("_MainTex", out value) ? value : new Vector2(0f, 0f);
            }
            set { SetTextureOffset("_MainTex", value); }
        }

        public Vector2 mainTextureScale
        {
            get
            {
                Vector2 value;
                return m_Scales.TryGetValue("_MainTex", out value) ? value : new Vector2(1f, 1f);
            }
            set { SetTextureScale("_MainTex", value); }
        }

        public void SetTextureOffset(string name, Vector2 value)
        {
            m_Offsets[name] = value;
        }

        public void SetTextureScale(string name, Vector2 value)
        {
            m_Scales[name] = value;
        }
    }
}
