/*
 * Data for one flattened tree entry: type picks the cell pool, index is the child's position or
 * the root's own index, and rect holds the layout TreeLoop writes.
 */
using UnityEngine;

namespace Framework
{
    /// <summary>
    /// 树结构节点数据
    /// </summary>
    public class TreeNodeInfo
    {
        internal int rootType;
        internal int rootIndex;
        internal int type;
        internal int index;
        internal int length;
        internal Rect rect;

        public TreeNodeInfo(int rootType, int rootIndex, int type, int index, int length)
        {
            this.rootType = rootType;
            this.rootIndex = rootIndex;
            this.type = type;
            this.index = index;
            this.length = length;
        }
    }
}
