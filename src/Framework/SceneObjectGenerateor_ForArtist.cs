/*
 * Copies toCopy into a prism pattern under this object. Each level places side copies evenly
 * around a circle of the given radius, and clip levels are stacked within height. Genarate adds
 * one new group object per call, while Modify deletes every child first and restarts group
 * numbering. judge rejects a missing source and counts below one.
 */
using UnityEngine;

namespace Framework
{
    /// <summary> 在场景里按多边柱状排列复制生成物体的辅助脚本</summary>
    [ExecuteInEditMode, AddComponentMenu("PelvoTia Component/SceneObjectGenerateor_ForArtist")]
    public class SceneObjectGenerateor_ForArtist : MonoBehaviour
    {
        /// <summary>
        /// 需要复制的资源
        /// </summary>
        public GameObject toCopy;
        /// <summary>
        /// 生成边数
        /// </summary>
        public int side = 1;
        /// <summary>
        /// 生成层数
        /// </summary>
        public int clip = 1;
        /// <summary>
        /// 生成半径
        /// </summary>
        public float radius;
        /// <summary>
        /// 生成总高度
        /// </summary>
        public float height;
        /// <summary>
        /// Counts groups made since the last Modify and sets the next group's name, such as New0 or
        /// New1.
        /// </summary>
        int GenCount;
        
        /// <summary>删除所有孩子，重新生成</summary>
        public void Modify()
        {
            for (int i = this.transform.childCount - 1; i >= 0; i--)
            {
                // Runs backward because DestroyImmediate removes each child at once, which would
                // shift the later indices.
                GameObject.DestroyImmediate(transform.GetChild(i).gameObject);
            }
            GenCount = 0;
            Genarate();
        }

        public void Genarate()
        {
            if (!judge())
            {
                return;
            }
            GameObject father = new GameObject("New" + GenCount);
            GenCount++;
            father.transform.parent = this.transform;
            father.transform.localRotation = Quaternion.identity;
            father.transform.localPosition = Vector3.zero;

            var Distances = new System.Collections.Generic.List<Vector3>((1 + side) * clip);
            System.Collections.Generic.List<Vector3> mNPosition = new System.Collections.Generic.List<Vector3>(side);
            for (int i = 0; i < side; i++)
            {
                // Angles start on local +X and step by 2π/side. Side 4 with radius 2 gives
                // (2,0,0), (0,0,2), (-2,0,0) and (0,0,-2), up to float rounding.
                float angle = Mathf.PI * 2 / side * i;
                Vector3 vector = new Vector3(Mathf.Cos(angle), 0, Mathf.Sin(angle));
                var pos = radius * vector;
                mNPosition.Add(pos);
            }

            // Levels are height/clip apart starting at 0, so the top level sits one step below
            // height. Height 3 with clip 3 gives y values 0, 1 and 2.
            var fHei = height / clip;

            for (int j = 0; j < clip; j++)
            {
                for (int i = 0; i < mNPosition.Count; i++)
                {
                    Distances.Add(mNPosition[i] + new Vector3(0, fHei * j, 0));
                }
            }

            string objName = toCopy.name;
            Quaternion objRot = toCopy.transform.localRotation;
            Transform father2 = father.transform;

            for (int i = 0; i < Distances.Count; i++)
            {
                var pos = Distances[i];
                var nextToCopy = GameObject.Instantiate(toCopy);
                // i / side is integer division, so copies are named by level: with side 4, indices
                // 0–3 end in 0 and 4–7 end in 1.
                nextToCopy.name = objName + i / side;
                var tempTran = nextToCopy.transform;
                tempTran.parent = father2;
                tempTran.localPosition = pos;
                // Every copy keeps the source's local rotation rather than facing outward.
                tempTran.localRotation = objRot;
            }
        }

        bool judge()
        {
            if(toCopy == null)
            {
                Debug.LogError("toCopy物理无效");
                return false;
            }
            if(side < 1)
            {
                Debug.LogError("side边数不能小于1");
                return false;
            }
            if(clip < 1)
            {
                Debug.LogError("Clip不能小于1");
                return false;
            }
            return true;
        }
    }
}
