/*
 * Declares the delegate types a UITableview uses to ask its data source for row count, sizes and
 * cells, and to report events. The partial class passes a finished offset spring on to
 * onSetOffsetSpringFinish when one is set.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;


public delegate void OnSetOffsetSpringFinish(UITableview tableview);

public delegate void ReloadTableviewFinishCallback(UITableview tableview);

public partial class UITableview
{
    private void OnOffsetSpringFinished()
    {
        if (onSetOffsetSpringFinish != null)
        {
            onSetOffsetSpringFinish(this);
        }
    }
}

public delegate Vector2 TableCellSizeForIndex(UITableview tableview, uint idx);

public delegate UITableviewCell TableCellAtIndex(UITableview tableview, uint idx);

public delegate uint NumberCellsInTableview(UITableview tableview);

public delegate void UpdateCell(UITableview tableview, UITableviewCell cell);

/// <summary>
/// The insert and remove hooks return false to cancel the change. InsertCellAtIndex and
/// RemoveCellAtIndex also stop when the hook is not set.
/// </summary>
public delegate bool TableCellWillInsert(UITableview tableview, uint idx, uint numCell);

public delegate bool TableCellWillRemove(UITableview tableview, uint idx);
