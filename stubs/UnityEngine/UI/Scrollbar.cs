// Stand-in for the Unity engine's UnityEngine.UI.Scrollbar: a value from 0 to 1 and the handle's size as a
// fraction of the bar; setting a new value raises onValueChanged at once. Nothing is drawn.
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Scrollbar : Selectable
    {
        private float m_Value;
        private float m_Size = 0.2f;
        private UnityEvent<float> m_OnValueChanged = new UnityEvent<float>();

        /// <summary>
        /// Clamped to [0, 1]; onValueChanged runs only when the value changes.
        /// </summary>
        public float value
        {
            get { return m_Value; }
            set
            {
                float v = Mathf.Clamp01(value);
                if (v == m_Value)
                {
                    return;
                }
                m_Value = v;
                m_OnValueChanged.Invoke(v);
            }
        }

        public float size
        {
            get { return m_Size; }
            set { m_Size = Mathf.Clamp01(value); }
        }

        public UnityEvent<float> onValueChanged
        {
            get { return m_OnValueChanged; }
            set { m_OnValueChanged = value; }
        }
    }
}
