// Stand-in for Spine's Spine.BoneData: the setup pose of a bone, relative to its parent.
namespace Spine
{
    public class BoneData
    {
        public BoneData(string name, BoneData parent)
        {
            Name = name;
            Parent = parent;
        }

        public string Name { get; }

        public BoneData Parent { get; }

        public float X { get; set; }

        public float Y { get; set; }

        /// <summary>
        /// Degrees, counter-clockwise.
        /// </summary>
        public float Rotation { get; set; }

        public float ScaleX { get; set; } = 1f;

        public float ScaleY { get; set; } = 1f;
    }
}
