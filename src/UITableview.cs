/*
 * Recycling list view over a ScrollRect. A data source supplies the row count, each row's size and
 * a cell for a row; only rows inside the viewport keep an active cell, and the rest wait in a free
 * pool. ReloadData rebuilds the position cache and clamps the offset. UpdateScroll, which also
 * runs on every scroll change, then drops cells that left the visible range from both ends and
 * asks for rows that entered it. Offsets are distances along the scroll axis from the first row,
 * turned into content.localPosition with a sign that depends on orientation and fill order.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System;
using LuaInterface;


/// <summary>
/// only can has one child
/// </summary>
public partial class UITableview : UIDragContainerForLua
{
    [NoToLua]
    public TableCellSizeForIndex tableCellSizeForIndex;

    [NoToLua]
    public TableCellAtIndex tableCellAtIndex;

    [NoToLua]
    public NumberCellsInTableview numberCellsInTableview;

    [NoToLua]
    public UpdateCell updateCell;

    [NoToLua]
    public TableCellWillInsert tableCellWillInsert;

    [NoToLua]
    public TableCellWillRemove tableCellWillRemove;

    [NoToLua]
    public ReloadTableviewFinishCallback reloadFinishCallback;

    [NoToLua]
    public OnSetOffsetSpringFinish onSetOffsetSpringFinish;

    #region ViewsOperator
    /// <summary>
    /// _freeCells holds inactive cells for reuse. _usedCells holds the active cells in row order,
    /// and _indices holds their row numbers; the code keeps the two in step.
    /// </summary>
    protected List<UITableviewCell> _freeCells = new List<UITableviewCell>();
    protected ArrayList _usedCells = new ArrayList();
    protected List<uint> _indices = new List<uint>();
    protected List<float> _cellsPosition = new List<float>();
    /// <summary>
    /// Sentinel that GetIndexByOffset returns for an offset past the last row.
    /// </summary>
    public static uint InvalidIndex = uint.MaxValue; /*UInt32.MaxValue*/

    public enum ScrollBarCondition
    {
        Always,
        OnlyWhenNeeded
    }
    #endregion
    public void ReloadData()
    {
        // Before Start the reload is only recorded; Start replays it once.
        if (!isReady)
        {
            _reloadOnReady = true;
            return;
        }
        // UpdateScroll does nothing until this flag is set, so no cell is requested before the
        // first reload.
        _isReloadData = true;

        if (!IsValid())
        {
            return;
        }
        // Every active cell goes back to the pool, where the data source can take it again through
        // DequeueCell.
        for (int i = 0; i < _usedCells.Count; ++i)
        {
            var cell = (UITableviewCell)_usedCells[i];
            _freeCells.Add(cell);
            cell.gameObject.SetActive(false);
        }

        _usedCells.Clear();
        _indices.Clear();
        _cellsPosition.Clear();

        UpdateCellsPosition();
        UpdateContentSize();

        // Clamps without a spring so a shorter list does not leave the view past its end;
        // UpdateScroll then builds the visible cells.
        if (numberCellsInTableview != null && numberCellsInTableview(this) > 0)
        {
            float offset = GetOffset();
            float min = GetMinOffset();
            if (offset < min)
            {
                SetOffset(min, false);
            }
            else
            {
                float max = GetMaxOffset();
                if (offset > max)
                {
                    SetOffset(max, false);
                }
            }

            UpdateScroll();
            UpdateScrollBarValue();
        }

        // Invoked on every reload that passes the ready and delegate checks, even one with zero
        // rows.
        if (reloadFinishCallback != null)
        {
            reloadFinishCallback(this);
        }
    }

    /// <summary>
    /// 刷新每个cell的显示状态（若某cell隐藏则cell的回收）
    /// </summary>
    public virtual void UpdateScroll()
    {
        if (!IsValid() || !_isReloadData)
        {
            return;
        }

        uint cellsCount = numberCellsInTableview(this);
        if (cellsCount == 0)
        {
            return;
        }

        uint startIdx = 0;
        uint endIdx = 0;
        // Example: rows 3 to 7 visible and cells 2 to 6 shown. Cell 2 is pooled from the front,
        // nothing leaves the back, and row 7 is requested.
        CalVisibleIndices(ref startIdx, ref endIdx);

        //cell of different index should redraw
        uint idx = 0;
        uint maxIdx = cellsCount - 1;

        //discard unused cells (starting from the left side)
        if (_usedCells.Count > 0)
        {
            var cell = (UITableviewCell)_usedCells[0];
            idx = cell.index;
            // Front trim: pools cells whose row comes before the first visible row.
            while (idx < startIdx)
            {
                MoveCellOutOfSight(cell);
                if (_usedCells.Count > 0)
                {
                    cell = (UITableviewCell)_usedCells[0];
                    idx = cell.index;
                }
                else
                {
                    break;
                }
            }
        }

        //discard unused cells (starting from the right side)
        if (_usedCells.Count > 0)
        {
            var cell = (UITableviewCell)_usedCells[_usedCells.Count - 1];
            idx = cell.index;
            // The back trim stops at the first cell whose row is within endIdx or above maxIdx.
            while (idx <= maxIdx && idx > endIdx)
            {
                MoveCellOutOfSight(cell);
                if (_usedCells.Count > 0)
                {
                    cell = (UITableviewCell)_usedCells[_usedCells.Count - 1];
                    idx = cell.index;
                }
                else
                {
                    break;
                }
            }
        }

        //check the left space should fill a cell
        for (uint i = startIdx; i <= endIdx; ++i)
        {
            // Rows already shown keep their cell; only missing rows reach UpdateCellAtIndex.
            if (_indices.Contains(i))
                continue;
            UpdateCellAtIndex(i);
        }
    }

    public UITableviewCell AddChild(GameObject prefabs, int tag = 0)
    {
        // The clone starts as a child of the content. A UITableviewCell is added when the prefab
        // lacks one, and the tag is set only in that case.
        GameObject childObj = GameObject.Instantiate(prefabs, _content);
        UITableviewCell cell = childObj.GetComponent<UITableviewCell>();
        if (cell == null)
        {
            cell = childObj.AddComponent<UITableviewCell>();
            cell.tag = tag;
        }
        return cell;
    }

    public ScrollRect GetScrollRect()
    {
        return _scrollview;
    }

    public GameObject GetContent()
    {
        return _content.gameObject;
    }

    public RectTransform GetViewport()
    {
        return _viewport;
    }


    /// <summary>
    /// 根据偏移值获取对应的下标
    /// </summary>
    /// <param name="offset"></param>
    /// <returns></returns>
    public uint GetIndexByOffset(float offset)
    {
        // Binary search over the spans in _cellsPosition. Example with [0, 110, 160]: offset 50
        // falls in [0, 110] and gives 0; offset 200 runs past the end and gives InvalidIndex; a
        // negative offset or an empty table gives 0. An offset exactly on a border matches
        // whichever neighbour is tested first.
        int startIdx = 0;
        int endIdx = (int)numberCellsInTableview(this) - 1;

        while (endIdx >= startIdx)
        {
            int middleIdx = startIdx + (endIdx - startIdx) / 2;
            float startPos = _cellsPosition[middleIdx];
            float endPos = _cellsPosition[middleIdx + 1];

            if (offset >= startPos && offset <= endPos)
            {
                return (uint)middleIdx;
            }
            else if (offset < startPos)
            {
                endIdx = middleIdx - 1;
            }
            else
            {
                startIdx = middleIdx + 1;
            }
        }

        if (startIdx <= 0)
        {
            return 0;
        }

        return UITableview.InvalidIndex;
    }
    /// <summary>
    /// 根据下标获取对应的位置
    /// </summary>
    /// <param name="idx"></param>
    /// <returns></returns>
    public float GetOffsetByIndex(uint idx)
    {
        // No bounds check here; an idx equal to the row count returns the total length.
        return _cellsPosition[(int)idx];
    }

    /// <summary>
    /// 获取content最小偏移
    /// </summary>
    /// <returns></returns>
    public virtual float GetMinOffset()
    {
        return 0;
    }

    /// <summary>
    /// 获取content最大偏移
    /// </summary>
    /// <returns></returns>
    public virtual float GetMaxOffset()
    {
        float contentSize = GetContentSize();
        float viewSize = GetViewSize();

        if (contentSize < viewSize)
        {
            // A list shorter than the viewport cannot scroll, so the maximum is 0.
            return 0;
        }

        return contentSize - viewSize;
    }

    /// <summary>
    /// 获取viewport偏移量
    /// </summary>
    /// <returns></returns>
    public float GetOffset()
    {
        // Scrolling forward moves horizontal content toward negative x, top-down content toward
        // positive y and bottom-up content toward negative y. The signs here turn all three into a
        // positive distance.
        if (_scrollview.horizontal)
        {
            return -_content.localPosition.x;
        }
        else
        {
            if (verticalFillOrder == TableViewVerticalFillOrder.TableViewFillTopDown)
            {
                return _content.localPosition.y;
            }
            else
            {
                return -_content.localPosition.y;
            }
        }
    }

    /// <summary>
    /// 设置viewport的偏移量
    /// </summary>
    /// <param name="offset"></param>
    /// <param name="spring"></param>
    public void SetOffset(float offset, bool spring = true)
    {
        // Clearing this keeps a move made in code from being snapped by the after-drag alignment.
        _checkAlignedOnStopMoving = false;

        if (_scrollview != null)
        {

            Vector3 target = Vector3.zero;
            if (_scrollview.horizontal)
            {
                target.x = -offset;
            }
            else
            {
                if (verticalFillOrder == TableViewVerticalFillOrder.TableViewFillTopDown)
                {
                    target.y = offset;
                }
                else
                {
                    target.y = -offset;
                }
            }

            // Cancels ScrollRect inertia before the new target is applied.
            _scrollview.StopMovement();

            if (spring)
            {
                // Animates toward the target with strength 8; when it finishes,
                // OnOffsetSpringFinished calls onSetOffsetSpringFinish.
                SpringPosition springPos = SpringPosition.Begin(_content.gameObject, target, 8f); ;
                springPos.onFinished = OnOffsetSpringFinished;
            }
            else
            {
                // Immediate path: stops the spring, writes the position, and refreshes cells and
                // scrollbar in the same call.
                DisableSpringPosition();
                _content.localPosition = target;
                UpdateScroll();
                UpdateScrollBarValue();
            }
        }
    }

    public void SetOffsetWithoutRefresh(float offset)
    {
        _checkAlignedOnStopMoving = false;

        // Writes the position with the scroll callback muted. Cells and scrollbar stay as they
        // were until the caller refreshes them, for example with UpdateScroll.
        _ingoreScrollValueChange = true;

        if (_scrollview != null)
        {
            Vector3 target = Vector3.zero;
            if (_scrollview.horizontal)
            {
                target.x = -offset;
            }
            else
            {
                if (verticalFillOrder == TableViewVerticalFillOrder.TableViewFillTopDown)
                {
                    target.y = offset;
                }
                else
                {
                    target.y = -offset;
                }
            }

            _scrollview.StopMovement();

            DisableSpringPosition();
            _content.localPosition = target;
        }

        _ingoreScrollValueChange = false;
    }

    public uint GetVisibleCount()
    {
        // Counts active cells, not rows.
        return (uint)_usedCells.Count;
    }

    /// <summary>
    /// 获取下标为idx的cell
    /// </summary>
    public UITableviewCell GetCellAtIndex(uint idx)
    {
        // _indices.Contains is a quick miss test before the linear scan; null means the row has no
        // active cell.
        if (_indices.Contains(idx))
        {
            for (int i = 0; i < _usedCells.Count; ++i)
            {
                var cell = (UITableviewCell)_usedCells[i];
                if (cell.index == idx)
                {
                    return cell;
                }
            }
        }

        return null;
    }

    /// <summary>
    /// 根据下标获取cell
    /// </summary>
    /// <param name="idx">下标</param>
    public UITableviewCell GetCellByIndex(uint idx)
    {
        // idx is a position in _usedCells, not a row number. Values too large for int turn
        // negative in the cast and return null.
        if ((int)idx < 0 || (int)idx >= _usedCells.Count)
            return null;

        return (UITableviewCell)_usedCells[(int)idx];
    }

    /// <summary>
    /// 获取已被回收的cell
    /// </summary>
    /// <returns>The free cell</returns>
    public UITableviewCell DequeueCell()
    {
        // Takes the oldest pooled cell, still inactive. Null means the pool is empty and the
        // caller must create a cell, for example with AddChild.
        UITableviewCell result = null;

        if (_freeCells.Count > 0)
        {
            result = _freeCells[0];
            _freeCells.RemoveAt(0);
        }

        return result;
    }

    public UITableviewCell DequeueCellByTag(int tag)
    {
        UITableviewCell result = null;

        if (_freeCells.Count > 0)
        {
            // Returns the first pooled cell with a matching tag, or null if none matches.
            for (int i = 0; i < _freeCells.Count; ++i)
            {
                if (_freeCells[i].tag == tag)
                {
                    result = _freeCells[i];
                    _freeCells.RemoveAt(i);
                    break;
                }
            }
        }

        return result;
    }

    /// <summary>
    /// 刷新下标为idx的cell
    /// </summary>
    /// <param name="idx">下标</param>
    public void UpdateCellAtIndex(uint idx)
    {
        if (!IsIndexValid(idx))
        {
            return;
        }

        var cell = GetCellAtIndex(idx);

        // A shown row is refreshed in place when updateCell is set. Otherwise its cell is pooled
        // and the row is requested again.
        if (cell != null)
        {
            if (updateCell != null)
            {
                updateCell(this, cell);
                return;
            }

            MoveCellOutOfSight(cell);
        }

        // The index is assigned here, so the data source only has to return a cell.
        cell = tableCellAtIndex(this, idx);
        cell.index = idx;

        MoveCellInSight(cell);
    }

    //the script side has no reflection API, so we have to add a interface to refresh all cell
    public void Refresh()
    {
        // Works on a copy, because UpdateCellAtIndex removes and re-adds entries in _indices.
        var temp = new List<uint>(_indices.ToArray());
        int count = temp.Count;
        for (int i = 0; i < count; i++)
        {
            UpdateCellAtIndex(temp[i]);
        }
    }

    public void RemoveCellAtIndex(uint idx, bool recycle, bool move = true)
    {
        if (!IsIndexValid(idx))
        {
            return;
        }

        // The hook runs while the old count is still in place and can cancel. The layout rebuilt
        // below reads the count again, so by then the data source should report the row as gone.
        if (tableCellWillRemove == null || !tableCellWillRemove(this, idx))
        {
            return;
        }

        var cell = GetCellAtIndex(idx);
        // A row that is not shown has no cell to take out, but the layout and the shown indices
        // after it still change.
        bool shown = cell != null;

        if (shown)
        {
            _usedCells.Remove(cell);
            _indices.Remove(cell.index);
        }

        // reset position for all cells which are after this cell
        if (shown && recycle)
        {
            // With recycle false, the cell leaves tracking but stays active, and the caller owns
            // it.
            _freeCells.Add(cell);
            cell.gameObject.SetActive(false);
        }

        UpdateCellsPosition();
        UpdateContentSize();

        // Sorting lines _indices[i] up with _usedCells[i], which MoveCellInSight keeps in row
        // order.
        _indices.Sort();
        // Rows removed after the shown run move no cell and free no slot.
        if (_indices.Count > 0 && (shown || idx < _indices[0]))
        {
            for (int i = 0; i < _indices.Count; ++i)
            {
                if (_indices[i] < idx)
                {
                    continue;
                }

                // Example: rows 3 to 7 shown and row 5 removed. The cells for 6 and 7 become 5 and
                // 6 and move into place, then row 7 is requested to fill the freed slot.
                cell = _usedCells[i] as UITableviewCell;
                cell.index = cell.index - 1;

                if (move)
                {
                    // Slides the cell with a SpringPosition of strength 15 instead of jumping.
                    SpringPosition.Begin(cell.gameObject, GetCellPosition(cell.index), 15f);
                }
                else
                {
                    SetCellPosition(cell);
                }

                _indices[i] = cell.index;
            }

            // UpdateCellAtIndex ignores the request when that row is past the new count.
            UpdateCellAtIndex(_indices[_indices.Count - 1] + 1);
        }

    }

    private void InsertCellAtIndex(uint idx, bool moveCell = true, uint numCell = 1)
    {
        uint cellsCount = numberCellsInTableview(this);
        if (idx >= cellsCount)
        {
            idx = cellsCount;
        }

        if (!IsIndexValid(idx))
        {
            return;
        }

        // Same veto as removal; the data source should already count the new rows when the layout
        // is rebuilt below.
        if (tableCellWillInsert == null || !tableCellWillInsert(this, idx, numCell))
        {
            return;
        }

        UpdateCellsPosition();
        UpdateContentSize();

        _indices.Sort();
        // Shown cells are shifted only when the row at idx currently has a cell.
        var cell = GetCellAtIndex(idx);

        if (cell != null)
        {
            for (int i = 0; i < _indices.Count; ++i)
            {
                if (_indices[i] < idx)
                {
                    continue;
                }

                cell = _usedCells[i] as UITableviewCell;
                // Example: rows 3 to 7 shown and two rows inserted at 5. The cells for 5, 6 and 7
                // become 7, 8 and 9.
                cell.index = cell.index + numCell;
                _indices[i] = cell.index;

                if (moveCell)
                {
                    SpringPosition.Begin(cell.gameObject, GetCellPosition(cell.index), 15f);
                }
                else
                {
                    SetCellPosition(cell);
                }
            }
        }

        // Creates and shows a cell for each inserted row, from idx to idx + numCell - 1.
        for (uint i = 0; i < numCell; ++i)
        {
            cell = tableCellAtIndex(this, idx + i);
            cell.index = idx + i;

            MoveCellInSight(cell);
        }
    }

    /// <summary>
    /// 将下标为idx的cell移动到指定位置(中间或屏幕顶端或尾部)
    /// </summary>
    /// <param name="idx">下标</param>
    /// <param name="motion">Motion.</param>
    public void MoveCellInView(uint idx, bool motion)
    {
        uint cellsCount = numberCellsInTableview(this);
        if (idx >= cellsCount)
        {
            return;
        }

        // The first and last rows jump straight to the minimum or maximum offset.
        if (idx == 0)
        {
            SetOffset(GetMinOffset(), motion);
            return;
        }

        if (idx == cellsCount - 1)
        {
            SetOffset(GetMaxOffset(), motion);
            return;
        }

        float offset = GetOffsetByIndex(idx);
        float viewOffset = GetOffset();
        float finalOffset;
        float viewSize = GetViewSize();
        float cellSize = GetCellSize(idx);

        // A row already wholly inside the viewport leaves the offset as it is.
        if (offset >= viewOffset && offset <= viewOffset + viewSize - cellSize)
        {
            return;
        }

        if (offset < viewOffset)
        {
            finalOffset = offset;
        }
        else
        {
            // Brings a row below the view up to the far edge. Example: view 400 and a row at 1000
            // spanning 100 give 1000 + 100 - 400 = 700.
            finalOffset = -viewSize + offset + cellSize;
        }
        SetOffset(finalOffset, motion);
    }

    public void MoveCellToCebter(uint idx)
    {
        float offset = GetOffsetByIndex(idx);
        float viewSize = GetViewSize();
        float cellSize = GetCellSize(idx);

        // Centres the row. Example: a row at 1000 spanning 100 in a view of 400 gives 1000 - 200 +
        // 50 = 850, which is then clamped to the scroll range.
        float newOffset = offset - viewSize * 0.5f + cellSize * 0.5f;
        float min = GetMinOffset();
        float max = GetMaxOffset();

        if (newOffset < min)
        {
            newOffset = min;
        }

        if (newOffset > max)
        {
            newOffset = max;
        }

        SetOffset(newOffset, false);
    }

    public void ForceMoveCellToCenter(uint idx)
    {
        float offset = GetOffsetByIndex(idx);
        float viewSize = GetViewSize();
        float cellSize = GetCellSize(idx);

        // Same centring without the clamp, so the offset may go past either end.
        float newOffset = offset - viewSize * 0.5f + cellSize * 0.5f;
        SetOffset(newOffset, false);
    }

    /// <summary>
    /// 获取viewport尺寸（横屏则为宽度，竖屏则为高度）
    /// </summary>
    /// <returns>尺寸</returns>
    public float GetViewSize()
    {
        float viewSize = 0;
        if (_scrollview.horizontal)
        {
            viewSize = _viewport.sizeDelta.x;
        }
        else
        {
            viewSize = _viewport.sizeDelta.y;
        }
        return viewSize;
    }

    /// <summary>
    /// 获取content尺寸（横屏则为宽度，竖屏则为高度）
    /// </summary>
    /// <returns></returns>
    public float GetContentSize()
    {
        if (_scrollview.horizontal)
        {
            return _content.sizeDelta.x;
        }
        else
        {
            return _content.sizeDelta.y;
        }
    }

    public void MoveOffset(float delta, bool ignoreBoundary, bool spring = true)
    {
        float offset = GetOffset();

        offset += delta;

        if (!ignoreBoundary)
        {
            // Without the clamp, the offset may leave the scroll range.
            offset = ClampOffset(offset);
        }

        SetOffset(offset, spring);
    }

    public void Clear()
    {
        // Destroys every cell, shown or pooled, at once. Content size and the reload flag stay as
        // they are, and ReloadData builds the rows again.
        _indices.Clear();
        _cellsPosition.Clear();

        if (_usedCells != null)
        {
            for (int i = 0, count = _usedCells.Count; i < count; ++i)
            {
                GameObject.DestroyImmediate(((UITableviewCell)_usedCells[i]).gameObject);
            }
            _usedCells.Clear();
        }

        if (_freeCells != null)
        {
            for (int i = 0, count = _freeCells.Count; i < count; ++i)
            {
                GameObject.DestroyImmediate(_freeCells[i].gameObject);
            }
            _freeCells.Clear();
        }
    }
}
