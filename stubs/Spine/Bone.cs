// Stand-in for Spine's Spine.Bone: a bone of a skeleton, in its setup pose (animations do not move it).
// Its world values are in the skeleton's space: the parent's world position plus the bone's offset
// turned by the parent's world rotation (scale is not applied to positions).
using System;

namespace Spine
{
    public class Bone
    {
        public float x, y, rotation, scaleX, scaleY;
        public float worldX, worldY;

        public Bone(BoneData data, Bone parent)
        {
            Data = data;
            Parent = parent;
            x = data.X;
            y = data.Y;
            rotation = data.Rotation;
            scaleX = data.ScaleX;
            scaleY = data.ScaleY;
            UpdateWorldTransform();
        }

        public BoneData Data { get; }

        public Bone Parent { get; }

        /// <summary>
        /// The world rotation of the bone's x axis, in degrees.
        /// </summary>
        public float WorldRotationX { get; private set; }

        private void UpdateWorldTransform()
        {
            if (Parent == null)
            {
                worldX = x;
                worldY = y;
                WorldRotationX = rotation;
                return;
            }
            double radians = Parent.WorldRotationX * Math.PI / 180.0;
            float cos = (float)Math.Cos(radians);
            float sin = (float)Math.Sin(radians);
            worldX = Parent.worldX + cos * x - sin * y;
            worldY = Parent.worldY + sin * x + cos * y;
            WorldRotationX = Parent.WorldRotationX + rotation;
        }

        public override string ToString()
        {
            return Data.Name;
        }
    }
}
