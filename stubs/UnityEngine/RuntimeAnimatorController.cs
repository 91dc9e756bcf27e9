// Stand-in for the Unity engine's UnityEngine.RuntimeAnimatorController: the clips it is given (no
// controller asset is read). Each is a state of layer 0 named after its clip; the first is the
// default state.
namespace UnityEngine
{
    public class RuntimeAnimatorController : Object
    {
        private readonly AnimationClip[] m_Clips;

        public RuntimeAnimatorController(params AnimationClip[] clips)
        {
            m_Clips = clips;
        }

        public AnimationClip[] animationClips { get { return (AnimationClip[])m_Clips.Clone(); } }
    }
}
