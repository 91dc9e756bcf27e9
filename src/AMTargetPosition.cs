/*
 * Computes world positions and facing directions for objects that follow a target, allowing for
 * Spine skeletons whose FlipX mirrors them horizontally. GetPosition finds an optional named bone
 * on the target's SkeletonAnimation and applies an offset in world or local space. It can also pin
 * Z to another transform. The direction helpers treat local +X as forward, using bone rotation,
 * skeleton flip or plain transform rotation. Methods that take or return Vector3 are marked
 * NoToLua, and overloads with float parameters or out-float results wrap them for Lua callers.
 * Flip conversion uses spineFliXRotationMatrix, which is built once from spineDirectionWithFlipX
 * when the type is initialized.
 */
using System;
using Spine;
using Spine.Unity;
using UnityEngine;
using LuaInterface;
using Script;

public class AMTargetPosition
{
    public AMTargetPosition()
    {
    }

    /// <summary>
    /// Read on every conversion call, but the flip quaternion and matrix below come only from its
    /// initial value (true), so changing it at runtime selects branches without rebuilding the
    /// matrix.
    /// </summary>
    public static bool spineDirectionWithFlipX = true;

    [NoToLuaAttribute]
    public static UnityEngine.Vector3 LocalToWorldForSpineWithFlipX(UnityEngine.Transform tf, UnityEngine.Vector3 localPos, bool withFlipX, bool isFlipX)
    {
        // When flipping, a SkeletonAnimation found on tf or its children decides by its own FlipX,
        // and isFlipX is used only when none is found. Negating z and then rotating 180° about Y
        // mirrors only X: (1,2,3) becomes (1,2,-3), then (-1,2,3) in local space.
        if (spineDirectionWithFlipX && withFlipX)
        {
            SkeletonAnimation skeleton_anim = tf.GetComponentInChildren<SkeletonAnimation>();
            if (skeleton_anim != null)
            {
                if (skeleton_anim.Skeleton.FlipX)
                {
                    localPos.z = -localPos.z;
                    // In localToWorld * rotation the rotation is applied to the point first, then
                    // the skeleton's own transform.
                    return (skeleton_anim.transform.localToWorldMatrix * spineFliXRotationMatrix).MultiplyPoint3x4(localPos);
                }
                return skeleton_anim.transform.localToWorldMatrix.MultiplyPoint3x4(localPos);
            }
            else
            {
                if (isFlipX)
                {
                    localPos.z = -localPos.z;
                    return (tf.localToWorldMatrix * spineFliXRotationMatrix).MultiplyPoint3x4(localPos);
                }
                return tf.localToWorldMatrix.MultiplyPoint3x4(localPos);
            }
        }
        else
        {
            return tf.localToWorldMatrix.MultiplyPoint3x4(localPos);
        }
    }

    [NoToLuaAttribute]
    public static UnityEngine.Vector3 WorldToLocalForSpineWithFlipX(UnityEngine.Transform tf, UnityEngine.Vector3 worldPos, bool isFlipX)
    {
        // Inverse of LocalToWorldForSpineWithFlipX, but it has no withFlipX switch, so flip
        // handling depends only on the static flag.
        if (spineDirectionWithFlipX)
        {
            SkeletonAnimation skeleton_anim = tf.GetComponentInChildren<SkeletonAnimation>();
            if (skeleton_anim != null)
            {
                if (skeleton_anim.Skeleton.FlipX)
                {
                    // Undoes the local-to-world mapping in reverse order: local (a,b,c) is rotated
                    // to (-a,b,-c), and negating z then gives (-a,b,c).
                    var p = (spineFliXRotationMatrix * skeleton_anim.transform.worldToLocalMatrix).MultiplyPoint3x4(worldPos);
                    p.z = -p.z;
                    return p;
                }
                return skeleton_anim.transform.worldToLocalMatrix.MultiplyPoint3x4(worldPos);
            }
            else
            {
                if (isFlipX)
                {
                    var p = (spineFliXRotationMatrix * tf.worldToLocalMatrix).MultiplyPoint3x4(worldPos);
                    p.z = -p.z;
                    return p;
                }
                return tf.worldToLocalMatrix.MultiplyPoint3x4(worldPos);
            }
        }
        else
        {
            return tf.worldToLocalMatrix.MultiplyPoint3x4(worldPos);
        }
    }

    /// <summary>
    /// A bone is used only when target is non-null, boneName is non-empty, a SkeletonAnimation
    /// exists and FindBone matches. Otherwise the target's own transform is followed, or with no
    /// target the raw offset is returned.
    /// </summary>
    [NoToLuaAttribute]
    public static UnityEngine.Vector3 GetPosition(UnityEngine.Transform transf, UnityEngine.Transform target, string boneName, float offsetX, float offsetY, float offsetZ,
        bool followZPosition, bool followFlipX, bool offsetUseWorld, bool isFlipX)
    {
        Bone skelBone = null;
        SkeletonAnimation skeletonanim = null;
        if (target != null)
        {
            skeletonanim = target.GetComponentInChildren<SkeletonAnimation>();
            if (!string.IsNullOrEmpty(boneName))
            {
                if (skeletonanim != null)
                {
                    skelBone = skeletonanim.Skeleton.FindBone(boneName);
                }
            }
        }

        UnityEngine.Vector3 localPos = new UnityEngine.Vector3(offsetX, offsetY, offsetZ);
        // There is no bone here, so the offset is relative to the target transform itself.
        if (skelBone == null && target != null)
        {
            if (offsetUseWorld)
            {
                UnityEngine.Vector3 t = target.position;
                // A world-space offset is mirrored by hand, because no transform flip is applied
                // to it.
                if (isFlipX && followFlipX)
                {
                    localPos.x = -localPos.x;
                }
                t += localPos;
                if (!followZPosition)
                {
                    // Pinning Z keeps the follower's current depth, or falls back to offsetZ when
                    // there is no follower transform.
                    t.z = transf == null ? offsetZ : transf.position.z;
                }
                return t;
            }

            // A local offset goes through the Spine flip conversion, where followFlipX acts as
            // withFlipX and the mirroring comes from the matrix rather than from negating x.
            UnityEngine.Vector3 w =LocalToWorldForSpineWithFlipX(target, localPos, followFlipX, isFlipX);
                
            if (!followZPosition)
            {
                w.z = transf == null ? offsetZ : transf.position.z;
            }
            return w;
        }

        if (target != null)
        {
            if (offsetUseWorld)
            {
                if (isFlipX && followFlipX)
                {
                    localPos.x = -localPos.x;
                }
                // Bone worldX/worldY are placed in target's local space at z = 0. The world-space
                // offset is added after TransformPoint, so target rotation and scale do not affect
                // it.
                UnityEngine.Vector3 w = target.TransformPoint(new UnityEngine.Vector3(skelBone.worldX, skelBone.worldY)) + localPos;
                if (!followZPosition)
                {
                    w.z = transf == null ? offsetZ : transf.position.z;
                }
                return w;
            }
            if (isFlipX && followFlipX)
            {
                localPos.x = -localPos.x;
            }
            // Here the offset is added before TransformPoint, so it is rotated and scaled with the
            // target along with the bone point.
            UnityEngine.Vector3 m = target.TransformPoint(new UnityEngine.Vector3(skelBone.worldX, skelBone.worldY) + localPos);
            if (!followZPosition)
            {
                m.z = transf == null ? offsetZ : transf.position.z;
            }
            return m;
        }
        // With no target, the offset is returned untouched, with no mirroring and no Z pinning.
        return localPos;
    }

    public static void GetPosition(UnityEngine.Transform transf, UnityEngine.Transform target, string boneName, float offsetX, float offsetY, float offsetZ,
        bool followZPosition, bool followFlipX, bool offsetUseWorld, bool isFlipX, out float posX, out float posY, out float posZ)
    {
        UnityEngine.Vector3 v3 = GetPosition(transf, target, boneName, offsetX, offsetY, offsetZ, followZPosition, followFlipX, offsetUseWorld, isFlipX);
        posX = v3.x;
        posY = v3.y;
        posZ = v3.z;
    }

    /// <summary>
    /// Target must not be null, because it is dereferenced immediately. The result is a unit
    /// vector.
    /// </summary>
    [NoToLuaAttribute]
    public static UnityEngine.Vector3 GetDirection(UnityEngine.Transform target, string boneName)
    {
        Bone skelBone = null;
        SkeletonAnimation skeletonanim = target.GetComponentInChildren<SkeletonAnimation>();
        if (!string.IsNullOrEmpty(boneName))
        {
            if (skeletonanim != null)
            {
                skelBone = skeletonanim.Skeleton.FindBone(boneName);
            }
        }
        if (skelBone != null)
        {
            // The bone's world rotation in degrees is later added to the target's Z Euler angle.
            float worldRotation = skelBone.WorldRotationX;
            Transform parent = target.parent;
            if (parent != null)
            {
                Matrix4x4 matrix = parent.localToWorldMatrix;
                // This is the determinant of the parent's XY block. A mirroring parent, such as
                // scale (-1,1,1), gives m00=-1, m11=1 and det=-1, which reverses the sense of
                // rotation.
                float det = matrix.m00 * matrix.m11 - matrix.m01 * matrix.m10;
                if (det < 0)
                {
                    worldRotation = -worldRotation;
                }
            }

            UnityEngine.Vector3 euAngle = target.rotation.eulerAngles;
            // A negative bone scaleX makes the bone's +X point backward, so the angle is turned by
            // half a turn.
            if (skelBone.scaleX < 0)
            {
                worldRotation += 180;
            }
            Quaternion rot = Quaternion.Euler(euAngle.x, euAngle.y, euAngle.z + worldRotation);
            return rot * UnityEngine.Vector3.right;
        }
        // Without a bone, only the X component is negated on FlipX, which is a mirror across the
        // YZ plane rather than a rotation.
        UnityEngine.Vector3 dir = target.transform.rotation * UnityEngine.Vector3.right;
        if (skeletonanim != null)
        {
            if (skeletonanim.Skeleton.FlipX)
            {
                dir.x = -dir.x;
            }
        }

        return dir;
    }

    [NoToLuaAttribute]
    public static UnityEngine.Vector3 GetHagPointPosition(UnityEngine.Transform target, string hagPointName)
    {
        var translatePoint = target.Find(hagPointName);
        if (translatePoint == null)
        {
            var count = target.childCount;
            for (int i = 0; i < count; i++)
            {
                var child = target.GetChild(i);
                translatePoint = child.Find(hagPointName);
                if (translatePoint != null)
                {
                    break;
                }
            }
        }

        if (translatePoint == null)
        {
            translatePoint = target.transform;
        }
        return translatePoint.position;
    }

    public static void GetDirection(UnityEngine.Transform target, string boneName, out float dx, out float dy, out float dz)
    {
        UnityEngine.Vector3 v3 = GetDirection(target, boneName);
        dx = v3.x;
        dy = v3.y;
        dz = v3.z;
    }

    [NoToLuaAttribute]
    public static void SetObjectDir(UnityEngine.Transform tf, UnityEngine.Vector3 dir)
    {
        if (dir != UnityEngine.Vector3.zero)
        {
            dir.Normalize();
            UnityEngine.Quaternion q = UnityEngine.Quaternion.FromToRotation(UnityEngine.Vector3.right, dir);
            tf.rotation = q;
        }
    }

    public static void SetObjectDir(UnityEngine.Transform tf, float dx, float dy, float dz)
    {
        SetObjectDir(tf, new UnityEngine.Vector3(dx, dy, dz));
    }

    [NoToLuaAttribute]
    public static UnityEngine.Vector3 GetObjectDir(UnityEngine.Transform tf)
    {
        SkeletonAnimation skeletonanim = tf.GetComponentInChildren<SkeletonAnimation>();
        if (skeletonanim != null && skeletonanim.Skeleton.FlipX)
        {
            var dir = skeletonanim.transform.rotation * new UnityEngine.Vector3(-1, 0, 0);
            dir.z = -dir.z;
            dir.Normalize();
            return dir;
        }
        if (skeletonanim != null)
        {
            UnityEngine.Vector3 dir = skeletonanim.transform.rotation * UnityEngine.Vector3.right;
            dir.Normalize();
            return dir;
        }
        else
        {
            UnityEngine.Vector3 dir = tf.rotation * UnityEngine.Vector3.right;
            dir.Normalize();
            return dir;
        }
    }

    public static void GetObjectDir(UnityEngine.Transform tf, out float dx, out float dy, out float dz)
    {
        UnityEngine.Vector3 v3 = GetObjectDir(tf);
        dx = v3.x;
        dy = v3.y;
        dz = v3.z;
    }

    [NoToLuaAttribute]
    public static Quaternion spineFliXQuaternion = spineDirectionWithFlipX ? new Quaternion(0, 1, 0, 0) : new Quaternion(0, 0, 0, 1);
    [NoToLuaAttribute]
    public static Matrix4x4 spineFliXRotationMatrix = spineDirectionWithFlipX ? Matrix4x4.Rotate(spineFliXQuaternion) : new Matrix4x4();

    /// <summary>
    /// Returns the unsigned angle between the two vectors in degrees, from 0 to 180.
    /// </summary>
    public static float CalculateAngle(float fromX, float fromY, float fromZ, float toX, float toY, float toZ)
    {
        return UnityEngine.Vector3.Angle(new UnityEngine.Vector3(fromX, fromY, fromZ), new UnityEngine.Vector3(toX, toY, toZ));
    }

    /// <summary>
    /// Converts a world direction into tf's local space using rotation only, unaffected by tf's
    /// position or scale.
    /// </summary>
    public static void InverseTransformDirection(UnityEngine.Transform tf, float dx, float dy, float dz, out float odx, out float ody, out float odz)
    {
        var dir = tf.transform.InverseTransformDirection(dx, dy, dz);
        odx = dir.x;
        ody = dir.y;
        odz = dir.z;
    }
}
