using System.Collections;

/// <summary>
/// Orders UITableviewCell objects by their table index, lowest first (for ArrayList.Sort).
/// </summary>
public class TableCellsCompare : IComparer
{
    public int Compare(object x, object y)
    {
        return ((UITableviewCell)x).index.CompareTo(((UITableviewCell)y).index);
    }
}
