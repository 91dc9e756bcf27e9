// Stand-in for the Unity engine's UnityEngine.Collider: the base of the physics shapes. There is no
// physics simulation; whether the collider is enabled and a trigger is stored.
namespace UnityEngine
{
    public class Collider : Component
    {
        private bool m_Enabled = true;

        public bool enabled
        {
            get { return m_Enabled; }
            set { m_Enabled = value; }
        }

        public bool isTrigger { get; set; }
    }
}
