using UnityEngine;

namespace Framework
{
    /// <summary>
    /// Binds an IrregularLoop row: its index, its type and the param of its IrregularInfo.
    /// </summary>
    public delegate void IrregularUpdateDelegate(RectTransform cell, int index, int type, object param);
}
