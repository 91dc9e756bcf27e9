/// <summary>
/// Where a vertical UITableview puts its first row: at the top, later rows going down, or at the
/// bottom, later rows going up.
/// </summary>
public enum TableViewVerticalFillOrder
{
    TableViewFillTopDown,
    TableViewFillBottomUp
}
