/*
 * Cell component holding its current row index and a tag that DequeueCellByTag matches.
 */
using UnityEngine;
using UnityEngine.UI;

public class UITableviewCell : UIData
{
    public uint index;
    public int tag;
}
