using UnityEngine;

namespace Framework
{
    /// <summary>
    /// Binds a TreeLoop child cell: its type, its root's index and its index within the root.
    /// </summary>
    public delegate void TreeNodeUpdateDelegate(RectTransform cell, int type, int rootIndex, int index);
}
