/*
 * Holds one animated object's position, rotation and scale values, together with the GameObject
 * they drive. SetPosition turns a target and an offset into value[POS], either as a world position
 * or relative to a coordinate object, and marks the slot dirty. Update later writes every dirty
 * slot to the GameObject, position through the controller's event handler and rotation and scale
 * through the transform, and then clears the flags. The coordinate object is fetched from the
 * controller by the GameObject's name and kept in coorObject. Destory releases the GameObject and
 * any camera effect, then marks the object destroyed.
 */
using UnityEngine;
using Framework;

/// <summary>
/// 动画对象
/// </summary>
public class AMObject
{
    /// <summary>
    /// 名称
    /// </summary>
    public string name = string.Empty;

    /// <summary>
    /// 动画参考值
    /// </summary>
    public Vector3[] valueRef = new Vector3[3];

    /// <summary>
    /// position, rotation, scale
    /// </summary>
    public Vector3[] value = new Vector3[3];

    public Vector3[] valueOrigin = new Vector3[3];

    /// <summary>
    /// Indexed by the AMTransformNode slot constants; Update clears only the POS, ROT and SCALE
    /// flags.
    /// </summary>
    public bool[] dirty = new bool[4];

    /// <summary>
    /// 状态控制器
    /// </summary>
    public AMAnimatorController controller;

    /// <summary>
    /// 是否销毁
    /// </summary>
    public bool isDestroy = false;

    /// <summary>
    /// 是否是反方向（翻转X值，拳印反向）
    /// </summary>
    public bool isFlipX = false;

    public bool coordNeedFlipX = true;

    public float f_value;

    /// <summary>
    /// 游戏对象
    /// </summary>
    public GameObject obj;

    /// <summary>
    /// 对象游戏是否需要销毁
    /// </summary>
    public bool isObjNeedDestroy = false;

    public Quaternion initQuat;

    /// <summary>
    /// 初始化的位置, 用于叠加位置信息到最后的结果
    /// </summary>
    public Vector3 initPosition;

    /// <summary>
    /// 绝对世界坐标
    /// </summary>
    public bool isInWorldSpace = false;


    /// <summary>
    /// 坐标系参考对象
    /// </summary>
    public AMObject coorObject;

    /// <summary>
    /// 技能相机特效
    /// </summary>
    public GameObject skillCameraEffect;

    public bool dontSetPosionOnActive;

    /// <summary>
    /// 构造函数
    /// </summary>
    public AMObject()
    {
        this.value[AMTransformNode.POS] = Vector3.zero;
        this.value[AMTransformNode.ROT] = new Vector3(0.0f, 0.0f, 0.0f);
        // Scale starts at one so that an object keeps its size until a scale value is set.
        this.value[AMTransformNode.SCALE] = new Vector3(1.0f, 1.0f, 1.0f);
        this.f_value = 0.0f;
    }

    /// <summary>
    /// 销毁对象
    /// </summary>
    public void Destory()
    {
        if (obj != null && isObjNeedDestroy)
        {
            // Only objects flagged isObjNeedDestroy are handed to the provider; other GameObjects
            // are just released by nulling obj below.
            controller.resPrivider.DestroyObject(obj);
        }
        
        if (skillCameraEffect != null)
        {
            GameObject.DestroyImmediate(skillCameraEffect);
            skillCameraEffect = null;
        }

        this.isDestroy = true;
        this.obj = null;
    }

    /// <summary>
    /// 位置设置
    /// </summary>
    public void SetPosition(Transform tgt, string tgtName, Vector3 pos)
    {
        if (tgt == null)
        {
            // 引用Position必须在target中输入相应的字符串
            if (!string.IsNullOrEmpty(tgtName))
            {
                // With a world or camera reference name, pos is used as an absolute world
                // position.
                if (tgtName.StartsWith(AMAnimatorController.WorldRefPosition)
                    || tgtName.StartsWith(AMAnimatorController.CamRefPosition))
                {
                    // 为了使相机不跟随动作技能的相机变化
                    isInWorldSpace = true;
                    value[AMTransformNode.POS] = pos;
                }
                else if (tgtName == AMAnimatorController.ReflectPosition)
                {
                    // ReflectPosition forces the sign of x: positive when flipped and negative
                    // otherwise; for example, pos.x = 2 unflipped becomes -2, and -2 flipped
                    // becomes 2.
                    if (isFlipX)
                    {
                        if (pos.x < 0)
                        {
                            pos.x = -pos.x;
                        }
                    }
                    else
                    {
                        if (pos.x > 0)
                        {
                            pos.x = -pos.x;
                        }
                    }


                    // For the player, the position is converted into the coordinate object's local
                    // space and offset by its reference position; other objects keep the world
                    // value.
                    if (name == AMAnimatorController.AMPlayerName)
                    {
                        var coord = GetCoordObject();
                        pos = controller.WorldToLocalForWithFlipX(coord.obj.transform, pos, coord.coordNeedFlipX) + coord.valueRef[AMTransformNode.POS];
                    }
                    else
                    {
                        isInWorldSpace = true;
                    }

                    value[AMTransformNode.POS] = pos;
                }
            }
            else
            {
                // With no target name, pos is stored as given and isInWorldSpace is left
                // unchanged.
                value[AMTransformNode.POS] = pos;
            }
        }
        else
        {
            if (obj.name == AMAnimatorController.AMPlayerName)
            {
                var coord = GetCoordObject();
                // With a target transform, pos is an offset from that transform, turned into world
                // space with the controller's spine flip.
                Vector3 worldPos = AMTargetPosition.LocalToWorldForSpineWithFlipX(tgt, pos, true, controller.IsSpineFlipX());

                value[AMTransformNode.POS] = controller.WorldToLocalForWithFlipX(coord.obj.transform, worldPos, coord.coordNeedFlipX) + coord.valueRef[AMTransformNode.POS];
            }
            else
            {
                isInWorldSpace = true;
                value[AMTransformNode.POS] = AMTargetPosition.LocalToWorldForSpineWithFlipX(tgt, pos, true, controller.IsSpineFlipX());
            }
        }

        // Only the POS slot is marked; the GameObject moves later, in Update.
        dirty[AMTransformNode.POS] = true;
    }

    /// <summary>
    /// 位置、角度、scale更新
    /// </summary>
    public void Update()
    {
        // Without a GameObject, the method returns before the dirty flags are cleared, so they
        // stay set.
        if (obj == null)
        {
            return;
        }

        if (dirty[AMTransformNode.POS])
        {
			//变化点特效的位置只与起始状态有关，和后续动作轨迹无关
			dontSetPosionOnActive = true;
			if (name == AMAnimatorController.AMPlayerName)
            {
                // For the player, the move is measured from valueRef, z is mirrored when the spine
                // is flipped, and the result is mapped through controller.initMat.
                Vector3 tPosition = value[AMTransformNode.POS] - valueRef[AMTransformNode.POS];
                if (controller.IsSpineFlipX())
                {
                    tPosition.z = -tPosition.z;
                }

                var finalP = controller.initMat.MultiplyPoint3x4(tPosition);
                controller.evtHandler.Move(obj, finalP);
            }
            else
            {
                if (isInWorldSpace)
                {
                    Vector3 finalP = value[AMTransformNode.POS];
                    controller.evtHandler.Move(obj, finalP);
                }
                else
                {
                    // Called to fill coorObject; this path uses the valueOrigin difference, not
                    // value[POS].
                    GetCoordObject();

                    Vector3 tPosition = valueOrigin[AMTransformNode.POS] - coorObject.valueOrigin[AMTransformNode.POS];
                    Vector3 finalP = controller.GetFinalPosition(obj, coorObject.obj, tPosition, coorObject.coordNeedFlipX);
                    controller.evtHandler.Move(obj, finalP);
                }

                // After the move, any camera shake on the object gets its start position reset to
                // the new spot.
                AMCameraShake shake = obj.GetComponent<AMCameraShake>();
                if (shake != null)
                {
                    shake.SetShakeStartPosition(obj.transform.position);
                }
            }

        }

        if (dirty[AMTransformNode.ROT])
        {
            // Euler angles are applied as world rotation, while scale below is set as local scale.
            Quaternion transfomrROt = Quaternion.Euler(value[AMTransformNode.ROT].x, value[AMTransformNode.ROT].y, value[AMTransformNode.ROT].z);
            obj.transform.rotation = transfomrROt;
        }

        if (dirty[AMTransformNode.SCALE])
        {
            obj.transform.localScale = value[AMTransformNode.SCALE];
        }

        // Flags are cleared after applying, so unchanged slots are not written again.
        dirty[AMTransformNode.POS] = false;
        dirty[AMTransformNode.ROT] = false;
        dirty[AMTransformNode.SCALE] = false;
    }

    /// <summary>
    /// Looked up once by obj.name and cached, so obj must be set on the first call.
    /// </summary>
    public AMObject GetCoordObject()
    {
        if (coorObject == null)
        {
            coorObject = controller.GetRefCoordObject(obj.name);
        }
        return coorObject;
    }
}
