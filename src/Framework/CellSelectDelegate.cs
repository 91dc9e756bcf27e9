using UnityEngine;

namespace Framework
{
    /// <summary>
    /// Tells a list cell whether it is selected.
    /// </summary>
    public delegate void CellSelectDelegate(RectTransform cell, bool isSelected);
}
