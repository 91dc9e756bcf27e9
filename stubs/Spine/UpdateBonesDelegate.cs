// Stand-in for spine-unity's Spine.Unity.UpdateBonesDelegate: the type of a bone-update hook (no
// component of the stand-in calls one).
namespace Spine.Unity
{
    public delegate void UpdateBonesDelegate(ISkeletonAnimation animated);
}
