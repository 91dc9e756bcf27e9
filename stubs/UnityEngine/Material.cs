// Stand-in for the Unity engine's UnityEngine.Material: a shader, its colour properties and its main
// texture with the texture's offset (nothing is drawn). color is the "_Color" property.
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
            mainTexture = source.mainTexture;
            mainTextureOffset = source.mainTextureOffset;
            foreach (KeyValuePair<string, Color> pair in source.m_Colors)
            {
                m_Colors[pair.Key] = pair.Value;
            }
        }

        public Shader shader { get; set; }

        public Texture mainTexture { get; set; }

        public Vector2 mainTextureOffset { get; set; }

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
