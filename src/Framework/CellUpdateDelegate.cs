using UnityEngine;

namespace Framework
{
    /// <summary>
    /// Binds a list cell: its type and index.
    /// </summary>
    public delegate void CellUpdateDelegate(RectTransform cell, int type, int index);
}
