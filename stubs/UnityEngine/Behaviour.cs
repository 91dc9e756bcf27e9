// Stand-in for the Unity engine's UnityEngine.Behaviour: a component that can be enabled and disabled.
namespace UnityEngine
{
    public class Behaviour : Component
    {
        internal bool m_Enabled = true;

        public bool enabled
        {
            get { return m_Enabled; }
            set
            {
                if (m_Enabled == value)
                {
                    return;
                }
                m_Enabled = value;
                OnEnabledChangedInternal();
            }
        }

        /// <summary>
        /// Enabled and on a GameObject that is active in the hierarchy (for a MonoBehaviour: from
        /// OnEnable until OnDisable).
        /// </summary>
        public bool isActiveAndEnabled
        {
            get { return IsActiveAndEnabledInternal(); }
        }

        internal virtual bool IsActiveAndEnabledInternal()
        {
            return m_Enabled && !m_Destroyed && (object)m_GameObject != null && m_GameObject.activeInHierarchy;
        }

        internal virtual void OnEnabledChangedInternal()
        {
        }
    }
}
