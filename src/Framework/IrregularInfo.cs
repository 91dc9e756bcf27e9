/*
 * Holds one row's type, length and optional payload, plus the rect and index that IrregularLoop
 * computes for it.
 */
using UnityEngine;

namespace Framework
{
    public class IrregularInfo
    {
        public int type;
        public int lineWidth;
        public object param;

        internal Rect rect = new Rect();
        internal int index;

        public IrregularInfo(int type, int lineWidth, object param = null)
        {
            this.type = type;
            this.lineWidth = lineWidth;
            this.param = param;
        }
    }
}
