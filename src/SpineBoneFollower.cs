using Spine;
using Spine.Unity;
using UnityEngine;

/// <summary>
/// Keeps its object on a bone of a Spine skeleton (GoUtil.StartFollowBone): every frame, after the
/// skeletons have moved, its world position becomes the bone's (mirrored in x when the skeleton is
/// flipped). It stops by itself when the skeleton's object is destroyed.
/// </summary>
public class SpineBoneFollower : MonoBehaviour
{
    /// <summary>The skeleton component followed (an ISkeletonAnimation).</summary>
    public Component skeletonComponent;
    public string boneName;

    public void Follow(Component skeleton, string bone)
    {
        skeletonComponent = skeleton;
        boneName = bone;
        enabled = true;
        LateUpdate();
    }

    public void Stop()
    {
        skeletonComponent = null;
        boneName = null;
        enabled = false;
    }

    void LateUpdate()
    {
        if (skeletonComponent == null)
        {
            if ((object)skeletonComponent != null)
            {
                Stop();
            }
            return;
        }
        ISkeletonAnimation animated = skeletonComponent as ISkeletonAnimation;
        Skeleton skeleton = animated == null ? null : animated.Skeleton;
        Bone bone = skeleton == null ? null : skeleton.FindBone(boneName);
        if (bone == null)
        {
            return;
        }
        transform.position = skeletonComponent.transform.TransformPoint(new Vector3(bone.worldX, bone.worldY, 0f));
    }
}
