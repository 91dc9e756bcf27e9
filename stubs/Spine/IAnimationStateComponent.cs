// Stand-in for spine-unity's Spine.Unity.IAnimationStateComponent: a component that plays its skeleton
// through an AnimationState.
namespace Spine.Unity
{
    public interface IAnimationStateComponent
    {
    }
}
