// Stand-in for Spine's Spine.Bone: a bone of a skeleton, in its setup pose (animations do not move it).
// Its world values are in the skeleton's space: the parent's world position plus the bone's offset
// turned by the parent's world rotation (scale is not applied to positions). As in Spine, they follow
// the skeleton's FlipX when read: flipped, the world x and the x axis are mirrored in x.
using System;

namespace Spine
{
    public class Bone
    {
        public float x, y, rotation, scaleX, scaleY;
        public float worldY;

        private readonly Skeleton skeleton;

        // World x and rotation of the x axis as if the skeleton were not flipped.
        private float unflippedWorldX, unflippedWorldRotationX;

        public Bone(BoneData data, Skeleton skeleton, Bone parent)
        {
            Data = data;
            this.skeleton = skeleton;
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
        /// The world x, negated when the skeleton is flipped.
        /// </summary>
        public float worldX
        {
            get { return skeleton.FlipX ? -unflippedWorldX : unflippedWorldX; }
        }

        /// <summary>
        /// The world rotation of the bone's x axis, in degrees; when the skeleton is flipped the axis
        /// is mirrored in x, so the angle is 180 less the unflipped one.
        /// </summary>
        public float WorldRotationX
        {
            get { return skeleton.FlipX ? 180f - unflippedWorldRotationX : unflippedWorldRotationX; }
        }

        private void UpdateWorldTransform()
        {
            if (Parent == null)
            {
                unflippedWorldX = x;
                worldY = y;
                unflippedWorldRotationX = rotation;
                return;
            }
            double radians = Parent.unflippedWorldRotationX * Math.PI / 180.0;
            float cos = (float)Math.Cos(radians);
            float sin = (float)Math.Sin(radians);
            unflippedWorldX = Parent.unflippedWorldX + cos * x - sin * y;
            worldY = Parent.worldY + sin * x + cos * y;
            unflippedWorldRotationX = Parent.unflippedWorldRotationX + rotation;
        }

        public override string ToString()
        {
            return Data.Name;
        }
    }
}
