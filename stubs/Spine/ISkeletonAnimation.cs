// Stand-in for spine-unity's Spine.Unity.ISkeletonAnimation: a component that animates a Skeleton.
namespace Spine.Unity
{
    public interface ISkeletonAnimation
    {
        Skeleton Skeleton { get; }
    }
}
