// Stand-in for the Unity engine's UnityEngine.Material: a shader and its colour properties, the main
// texture's tiling and the render queue (nothing is drawn). color is the "_Color" property.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Material : Object
    {
        private readonly Dictionary<string, Color> m_Colors = new Dictionary<string, Color>();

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
            mainTextureScale = source.mainTextureScale;
            mainTextureOffset = source.mainTextureOffset;
            renderQueue = source.renderQueue;
            foreach (KeyValuePair<string, Color> pair in source.m_Colors)
            {
                m_Colors[pair.Key] = pair.Value;
            }
        }

        public Shader shader { get; set; }

        public Vector2 mainTextureScale { get; set; } = new Vector2(1f, 1f);

        public Vector2 mainTextureOffset { get; set; }

        /// <summary>
        /// The order of drawing; the stand-in's shaders have no queue of their own, so it starts at
        /// the geometry queue, 2000.
        /// </summary>
        public int renderQueue { get; set; } = 2000;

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
    }
}
