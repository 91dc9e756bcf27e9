// Stand-in for Spine's Spine.SkeletonData: the bones (parents before children) and animations of a
// skeleton, as they are given.
using System.Collections.Generic;

namespace Spine
{
    public class SkeletonData
    {
        public string Name { get; set; }

        public List<BoneData> Bones { get; } = new List<BoneData>();

        public List<Animation> Animations { get; } = new List<Animation>();

        public Animation FindAnimation(string animationName)
        {
            return Animations.Find(a => a.Name == animationName);
        }
    }
}
