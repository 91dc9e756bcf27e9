// Stand-in for spine-unity's Spine.Unity.SkeletonRenderer: the component that holds a Skeleton made
// from its skeletonDataAsset (on Awake, or on first use). Nothing is rendered.
using UnityEngine;

namespace Spine.Unity
{
    public class SkeletonRenderer : MonoBehaviour, ISkeletonAnimation
    {
        public delegate void SkeletonRendererDelegate(SkeletonRenderer skeletonRenderer);

        public delegate void InstructionDelegate(SkeletonRendererInstruction instruction);

        public SkeletonDataAsset skeletonDataAsset;

        internal Skeleton m_Skeleton;

        /// <summary>
        /// The skeleton, made on first use; null without skeleton data.
        /// </summary>
        public Skeleton Skeleton
        {
            get
            {
                Initialize(false);
                return m_Skeleton;
            }
        }

        /// <summary>
        /// Makes the skeleton from the asset (again, with overwrite).
        /// </summary>
        public virtual void Initialize(bool overwrite)
        {
            if (m_Skeleton != null && !overwrite)
            {
                return;
            }
            SkeletonData data = skeletonDataAsset == null ? null : skeletonDataAsset.GetSkeletonData(false);
            m_Skeleton = data == null ? null : new Skeleton(data);
        }

        public virtual void Awake()
        {
            Initialize(false);
        }

        /// <summary>
        /// Would draw the pose; the stand-in draws nothing.
        /// </summary>
        public virtual void LateUpdate()
        {
        }
    }
}
