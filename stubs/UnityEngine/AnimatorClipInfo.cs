// Stand-in for the Unity engine's UnityEngine.AnimatorClipInfo: the clip an Animator layer is playing.
namespace UnityEngine
{
    public struct AnimatorClipInfo
    {
        internal AnimatorClipInfo(AnimationClip clip)
        {
            this.clip = clip;
        }

        public AnimationClip clip { get; }
    }
}
