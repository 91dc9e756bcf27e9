using UnityEngine;

namespace Framework
{
    /// <summary>
    /// Binds a TreeLoop root cell: its type and root index.
    /// </summary>
    public delegate void TreeRootUpdateDelegate(RectTransform cell, int type, int index);
}
