// Stand-in for Spine's Spine.Skeleton: the bones made from a SkeletonData, and whether it is mirrored.
using System.Collections.Generic;

namespace Spine
{
    public class Skeleton
    {
        public Skeleton(SkeletonData data)
        {
            Data = data;
            Dictionary<BoneData, Bone> made = new Dictionary<BoneData, Bone>();
            foreach (BoneData boneData in data.Bones)
            {
                Bone parent = null;
                if (boneData.Parent != null)
                {
                    made.TryGetValue(boneData.Parent, out parent);
                }
                Bone bone = new Bone(boneData, this, parent);
                made[boneData] = bone;
                Bones.Add(bone);
            }
        }

        public SkeletonData Data { get; }

        public List<Bone> Bones { get; } = new List<Bone>();

        /// <summary>
        /// Mirrored along x.
        /// </summary>
        public bool FlipX { get; set; }

        /// <summary>
        /// A null boneName gives null in this stub, unlike Spine, which throws an
        /// ArgumentNullException.
        /// </summary>
        public Bone FindBone(string boneName)
        {
            return Bones.Find(b => b.Data.Name == boneName);
        }
    }
}
