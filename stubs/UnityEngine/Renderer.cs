// Stand-in for the Unity engine's UnityEngine.Renderer: the base of the components that draw. Nothing
// is drawn; what decides drawing is stored: enabled, the sorting order, the materials and
// shadow casting. Reading material (or materials) gives this renderer its own copy of the shared
// material the first time, as the engine does.
using UnityEngine.Rendering;

namespace UnityEngine
{
    public class Renderer : Component
    {
        private bool m_Enabled = true;
        private Material[] m_SharedMaterials = new Material[0];
        private bool[] m_Instanced = new bool[0];

        public bool enabled
        {
            get { return m_Enabled; }
            set { m_Enabled = value; }
        }

        public int sortingOrder { get; set; }

        public ShadowCastingMode shadowCastingMode { get; set; } = ShadowCastingMode.On;

        public Material sharedMaterial
        {
            get { return m_SharedMaterials.Length > 0 ? m_SharedMaterials[0] : null; }
            set
            {
                if (m_SharedMaterials.Length == 0)
                {
                    sharedMaterials = new[] { value };
                }
                else
                {
                    m_SharedMaterials[0] = value;
                    m_Instanced[0] = false;
                }
            }
        }

        public Material[] sharedMaterials
        {
            get { return (Material[])m_SharedMaterials.Clone(); }
            set
            {
                m_SharedMaterials = value == null ? new Material[0] : (Material[])value.Clone();
                m_Instanced = new bool[m_SharedMaterials.Length];
            }
        }

        /// <summary>
        /// The first material, made this renderer's own copy on first use.
        /// </summary>
        public Material material
        {
            get { return m_SharedMaterials.Length > 0 ? Instance(0) : null; }
            set { sharedMaterial = value; }
        }

        /// <summary>
        /// Every material, each made this renderer's own copy on first use.
        /// </summary>
        public Material[] materials
        {
            get
            {
                Material[] result = new Material[m_SharedMaterials.Length];
                for (int i = 0; i < result.Length; i++)
                {
                    result[i] = Instance(i);
                }
                return result;
            }
            set { sharedMaterials = value; }
        }

        private Material Instance(int index)
        {
            Material shared = m_SharedMaterials[index];
            if (!m_Instanced[index] && shared != null)
            {
                Material copy = new Material(shared);
                copy.name = shared.name + " (Instance)";
                m_SharedMaterials[index] = copy;
                m_Instanced[index] = true;
            }
            return m_SharedMaterials[index];
        }
    }
}
