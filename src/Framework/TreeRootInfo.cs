/*
 * Root entry that builds and holds its children. The base call gives the root its rootType and
 * rootIndex as its own type and index. Each child gets childNodeType, its position i and
 * childNodeLength.
 */
using System.Collections.Generic;
namespace Framework
{
    /// <summary>
    /// 树结构根节点数据
    /// </summary>
    public class TreeRootInfo : TreeNodeInfo
    {
        /// <summary>
        /// 子节点遮罩比率 >0:顶部显示   <0:底部显示
        /// </summary>
        public float ChildMaskRatio;
        //以下属性只提供构造方法设定，不提供属性访问器，该类仅用于描述树根节点数据,该类不负责管理资源，
        internal int childNodeType;
        internal int childNodeLength;     //每个节点cell的长度
        internal int childNodeCountEachLine;
        internal List<TreeNodeInfo> childNodeInfoList;

        public TreeRootInfo(int rootType, int rootIndex, int rootLength, 
            int childNodeType, int childNodeLength, int childNodeCountEachLine,  int childNodeCount, bool isExpanded = true)
            :base(rootType, rootIndex, rootType, rootIndex, rootLength)
        {
            this.childNodeType = childNodeType;
            this.childNodeLength = childNodeLength;
            this.childNodeCountEachLine = childNodeCountEachLine;
            this.ChildMaskRatio = isExpanded ? 1 : 0;

            // A negative count only logs and leaves childNodeInfoList null, so the count must not
            // be negative before the root is handed to TreeLoop.
            if (childNodeCount >= 0 )
            {
                childNodeInfoList = new List<TreeNodeInfo>(childNodeCount);
                for (int i = 0; i < childNodeCount; i++)
                {
                    childNodeInfoList.Add(new TreeNodeInfo(rootType, rootIndex, childNodeType, i, childNodeLength));
                }
            }
            else
            {
                CLogger.LogError("nodeCount >= 0 not satisfy");
            }
        }
    }
}
