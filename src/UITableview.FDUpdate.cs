/*
 * Binds the table to its parent ScrollRect, caches where each row starts along the scroll axis,
 * places cells on the content, works out which rows are visible, and snaps to a row edge after a
 * drag settles. UpdateCellsPosition fills _cellsPosition. UpdateContentSize, GetCellSize,
 * GetOffsetByIndex and the visibility search all read it, so it must be rebuilt before them
 * whenever the row count or sizes change. Stop detection is split between two methods:
 * OnScrollRectValueChange raises _movement on each scroll change, and LateUpdate calls
 * OnStopMoving once a full frame passes with no change.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Linq;


public partial class UITableview
{
    /// <summary>
    /// Added to each cell's local position. In top-down order the y part is applied downwards,
    /// matching the negative y used for rows.
    /// </summary>
    public Vector2 cellOffset;
    /// <summary>
    /// Gap between neighbouring rows, on the scroll axis only. No gap is counted after the last
    /// row.
    /// </summary>
    public Vector2 cellSpacing;

    public TableViewVerticalFillOrder verticalFillOrder = TableViewVerticalFillOrder.TableViewFillTopDown;

    [Tooltip("移动完成后对否对齐单元格")]
    public bool alignedOnStopMoving = false;

    [Tooltip("如果content比viewsize小，则不允许拖动scrollview")]
    public bool disableDragIfFits = false;

    [Tooltip("是否根据分辨率需要适配尺寸")]
    public bool needAdjustSize = false;

    /// <summary>
    /// Set true only at the end of Start. A ReloadData call before then is just recorded in
    /// _reloadOnReady.
    /// </summary>
    public bool isReady;

    protected ScrollRect _scrollview;
    protected bool _reloadOnReady = false;
    protected RectTransform _content;
    protected RectTransform _viewport;

    /// <summary>
    /// _movement marks a scroll since the last stop. _movementStop marks that one LateUpdate has
    /// already seen no new change. _isDragging holds stop checks off while a pointer is dragging.
    /// </summary>
    protected bool _movement;
    protected bool _movementStop;
    protected bool _isDragging;

    /// <summary>
    /// Raised by OnBeginDrag and cleared by SetOffset, SetOffsetWithoutRefresh and OnStopMoving.
    /// Alignment therefore follows user drags, not offset changes made in code.
    /// </summary>
    protected bool _checkAlignedOnStopMoving;
    /// <summary>
    /// Raised only inside SetOffsetWithoutRefresh, so the ScrollRect callback neither rebuilds
    /// cells nor moves the scrollbar.
    /// </summary>
    protected bool _ingoreScrollValueChange;

    private void Awake()
    {
        // Cleared here so that a ReloadData call between Awake and Start is deferred instead of
        // running against an unbound ScrollRect.
        isReady = false;
    }

    protected virtual void Start()
    {
        // The ScrollRect must be bound before any reload, because ReloadData reads _scrollview,
        // _content and _viewport through the offset and size helpers.
        InitScrollview();

        if (needAdjustSize)
            UITableviewSizer.ScaleTableview(this);

        isReady = true;

        // Runs one ReloadData that was requested before Start; several early requests collapse
        // into this single call.
        if (_reloadOnReady)
        {
            _reloadOnReady = false;
            ReloadData();
        }
    }

    private void LateUpdate()
    {
        // Trace: a scroll change sets _movement and clears _movementStop. The next LateUpdate with
        // no drag sets _movementStop. If no change arrives before the following LateUpdate,
        // OnStopMoving runs, so a stop needs one quiet frame.
        if (_movement && _checkAlignedOnStopMoving && !_isDragging)
        {
            if (_movementStop)
            {
                OnStopMoving();
            }
            else
            {
                _movementStop = true;
            }
        }

        // Runs every frame so the scrollbar's auto-hide countdown keeps ticking.
        UpdateScrollBarState();
    }

    private void OnStopMoving()
    {
        // Clearing all three flags ends stop detection until the next drag begins.
        _movement = false;
        _movementStop = false;
        _checkAlignedOnStopMoving = false;

        if (IsValid() && alignedOnStopMoving)
        {
            CheckAlignedOnStopMove();
        }
    }

    /// <summary>
    /// 设置参数
    /// </summary>
    private void InitScrollview()
    {
        // Searches this object and its parents, so the table may sit on the ScrollRect itself or
        // below it.
        _scrollview = GetComponentInParent<ScrollRect>();
        _content = _scrollview.content;
        _viewport = _scrollview.viewport;
        // Pivots follow the fill direction so that GetOffset can read the scroll distance straight
        // from content.localPosition, with zero meaning the first row.
        AdjustRectTransform(_content);
        AdjustRectTransform(_viewport);
        _content.localPosition = Vector3.zero;
        _viewport.localPosition = Vector3.zero;

        // From here on, every ScrollRect position change refreshes the visible cells and the
        // scrollbar.
        _scrollview.onValueChanged.AddListener(OnScrollRectValueChange);

        InitScrollBar();
    }

    private void InitScrollBar()
    {
        if (scrollBar != null)
        {
            _scrollBarBg = scrollBar.GetComponent<RectTransform>();
            if (scrollBar.targetGraphic != null)
            {
                _scrollBarThumb = scrollBar.targetGraphic.GetComponent<RectTransform>();
            }

            // Fading uses a CanvasGroup when the bar has one. Otherwise it uses the alpha of the
            // bar's own Graphic, falling back to its targetGraphic.
            CanvasGroup group = scrollBar.GetComponent<CanvasGroup>();
            Graphic graphic = null;
            if (group == null)
            {
                graphic = scrollBar.GetComponent<Graphic>();
                if (graphic == null)
                {
                    graphic = scrollBar.targetGraphic;
                }
            }

            // Starting alpha matches the starting state: Always shows the bar fully, while
            // OnlyWhenNeeded starts hidden until the first scroll fades it in.
            if (showCondition == UITableview.ScrollBarCondition.Always)
            {
                _scrollBarState = ScrollBarState.Show;
                if (group != null)
                {
                    group.alpha = 1f;
                }
                else
                {
                    Color color = graphic.color;
                    color.a = 1f;
                    graphic.color = color;
                }
            }
            else
            {
                _scrollBarState = ScrollBarState.Hide;
                if (group != null)
                {
                    group.alpha = 0f;
                }
                else
                {
                    Color color = graphic.color;
                    color.a = 0f;
                    graphic.color = color;
                }
            }

            // A bar that is not interactable at setup only displays position; dragging it will not
            // move the content.
            if (scrollBar.interactable)
            {
                scrollBar.onValueChanged.AddListener(OnScrollBarValueChange);
            }
        }
    }

    /// <summary>
    /// 当滚动区域发生变化时，刷新滚动条
    /// </summary>
    /// <param name="vec2"></param>
    private void OnScrollRectValueChange(Vector2 vec2)
    {
        if (_ingoreScrollValueChange)
            return;

        // Each change resets _movementStop, so LateUpdate must see another quiet frame before it
        // declares a stop.
        if (_checkAlignedOnStopMoving)
        {
            _movement = true;
            _movementStop = false;
        }

        UpdateScroll();

        UpdateScrollBarValue();
    }

    protected void AdjustRectTransform(RectTransform rect)
    {
        //when horizontal pivot is zero anchored position is zero
        //when vertical, if fill from bottom to top, pivot is zero, anchored position is zero; if fill from top to bottom ,pivot and anchored position is (0, 1)
       
        if (_scrollview.horizontal)
        {
            rect.pivot = Vector2.zero;
            rect.anchoredPosition = Vector2.zero;
        }
        else
        {
            if (verticalFillOrder == TableViewVerticalFillOrder.TableViewFillBottomUp)
            {
                rect.pivot = Vector2.zero;
                rect.anchoredPosition = Vector2.zero;
            }
            else
            {
                rect.pivot = new Vector2(0f, 1f);
                rect.anchoredPosition = new Vector2(0f, 1f);

            }
        }
    }

    /// <summary>
    /// 刷新content和每个cell的位置缓存
    /// </summary>
    protected virtual void UpdateCellsPosition()
    {
        // Layout example: two rows of size 100 and 50 with spacing 10 give [0, 110, 160]. Each
        // entry is a row's start, and the extra last entry is the total length without trailing
        // spacing.
        _cellsPosition.Clear();
        uint cellsCount = numberCellsInTableview(this);
        if (cellsCount > 0)
        {
            // count + 1 slots hold every start plus the end entry; raising Capacity first avoids
            // regrowth during the adds.
            int tmp = (int)cellsCount + 1;
            if (_cellsPosition.Capacity < tmp)
            {
                _cellsPosition.Capacity = tmp;
            }

            float offset = 0f;

            for (uint i = 0; i < cellsCount; ++i)
            {
                _cellsPosition.Add(offset);

                // Only the size component on the scroll axis is used; the cross size is ignored.
                Vector2 tmpVec = tableCellSizeForIndex(this, i);

                if (_scrollview.horizontal)
                {
                    offset += tmpVec.x + cellSpacing.x;
                }
                else
                {
                    offset += tmpVec.y + cellSpacing.y;
                }
            }

            if (_scrollview.horizontal)
            {
                // Takes back the spacing added after the last row, so the content ends flush with
                // it.
                _cellsPosition.Add(offset - cellSpacing.x);
            }
            else
            {
                _cellsPosition.Add(offset - cellSpacing.y);
            }
        }
    }

    /// <summary>
    /// 刷新content的尺寸
    /// </summary>
    protected virtual void UpdateContentSize()
    {
        uint cellsCount = numberCellsInTableview(this);
        // With zero rows the content keeps its previous size, but the thumb and the drag lock are
        // still refreshed.
        if (cellsCount > 0)
        {
            Vector2 size = _content.sizeDelta;
            if (_scrollview.horizontal)
            {
                // Index cellsCount is the end entry, which holds the total length.
                size.x = _cellsPosition[(int)cellsCount];
            }
            else
            {
                size.y = _cellsPosition[(int)cellsCount];
            }

            _content.sizeDelta = size;
        }

        UpdateScrollBarThumbSize();
        DisableDragIfFits();
    }

    /// <summary>
    /// Example with positions [0, 110, 160]: row 0 spans 110, which includes its trailing spacing,
    /// while row 1 spans 50 because the last row has none. Out-of-range rows return 0.
    /// </summary>
    public virtual float GetCellSize(uint idx)
    {
        uint cellsCount = numberCellsInTableview(this);
        if (cellsCount > 0 && idx < cellsCount)
        {
            return _cellsPosition[(int)idx + 1] - _cellsPosition[(int)idx];
        }

        return 0f;
    }

    /// <summary>
    /// 根据下标刷新cell位置
    /// </summary>
    protected virtual void SetCellPosition(UITableviewCell cell)
    {
        // Moves pooled or new cells onto the content, so the localPosition set below is relative
        // to it.
        if (cell.gameObject.transform.parent != _content)
        {
            cell.gameObject.transform.parent = _content;
        }

        Vector3 position = GetCellPosition(cell.index);
        cell.gameObject.transform.localPosition = position;
    }

    /// <summary>
    /// 根据下标获取cell位置
    /// </summary>
    protected virtual Vector3 GetCellPosition(uint idx)
    {
        // Top-down rows grow toward negative y because the content pivot is at its top; bottom-up
        // rows grow toward positive y from a bottom pivot.
        float offset = GetOffsetByIndex(idx);
        if (_scrollview.horizontal)
        {
            return new Vector3(offset + cellOffset.x, cellOffset.y, 0f);
        }
        else
        {
            if (verticalFillOrder == TableViewVerticalFillOrder.TableViewFillTopDown)
            {
                return new Vector3(cellOffset.x, -offset - cellOffset.y, 0f);
            }
            else
            {
                return new Vector3(cellOffset.x, offset + cellOffset.y, 0f);
            }
        }
    }

    /// <summary>
    /// 设置缓存的可视的startIdx和endIdx
    /// </summary>
    protected virtual void CalVisibleIndices(ref uint startIdx, ref uint endIdx)
    {
        uint cellsCount = numberCellsInTableview(this);
        if (cellsCount == 0)
        {
            // With no rows, the refs keep whatever values the caller passed in.
            return;
        }
        uint maxIdx = cellsCount - 1;

        float offset = GetOffset();
        // An offset past the end gives InvalidIndex, which is clamped to the last row; a negative
        // offset maps to row 0 through GetIndexByOffset.
        startIdx = GetIndexByOffset(offset);
        if (startIdx == UITableview.InvalidIndex)
        {
            startIdx = maxIdx;
        }

        // The end row is the one under the far edge of the viewport, so a row that is only partly
        // shown still counts.
        offset += GetViewSize();
        endIdx = GetIndexByOffset(offset);
        if (endIdx == UITableview.InvalidIndex)
        {
            endIdx = maxIdx;
        }
    }

    /// <summary>
    /// 停止移动的(滚动停止时)位置对否处于单元格尺寸的中间位置
    /// </summary>
    protected virtual bool CheckAlignedOnStopMove()
    {
        uint cellsCount = numberCellsInTableview(this);
        if (cellsCount == 0)
        {
            return false;
        }

        uint startIdx = 0;
        uint endIdx = 0;
        CalVisibleIndices(ref startIdx, ref endIdx);

        float offset = GetOffset();
        float startOffset = GetOffsetByIndex(startIdx);

        uint maxIdx = cellsCount - 1;
        // When the first visible row is the last row, the view snaps to that row's start without
        // clamping.
        if (startIdx == maxIdx)
        {
            SetOffset(startOffset, true);
            return true;
        }
        else
        {
            float maxOffset = GetMaxOffset();
            // At or past the furthest scroll, the view settles on the maximum instead of a row
            // edge.
            if (offset >= maxOffset)
            {
                SetOffset(maxOffset, true);
                return true;
            }
            else
            {
                // Snaps to the nearer edge of the first visible row. Example: a row at 110
                // spanning 50 with offset 140 gives move 30, which is not below the half of 25, so
                // the target is 160 before clamping.
                float cellSize = GetCellSize(startIdx);
                float middleSize = cellSize * 0.5f;

                float endOffset = startOffset + cellSize;

                float move = offset - startOffset;
                if (move == 0)
                {
                    // Already on a row edge: no snap is needed, and false reports that.
                    return false;
                }
                else if (move < middleSize)
                {
                    SetOffset(ClampOffset(startOffset), true);
                }
                else
                {
                    SetOffset(ClampOffset(endOffset), true);
                }
                return true;
            }
        }
    }

    /// <summary>
    /// 不显示cell，加入空闲栈
    /// </summary>
    /// <param name="cell">Cell.</param>
    protected void MoveCellOutOfSight(UITableviewCell cell)
    {
        // Disables any SpringPosition started on the cell by the insert or remove animations
        // before the cell is pooled.
        SpringPosition springPos = cell.GetComponent<SpringPosition>();
        if (springPos != null)
        {
            springPos.enabled = false;
        }

        _usedCells.Remove(cell);
        _freeCells.Add(cell);
        // cell.index must still hold the old row here, because it is the key removed from
        // _indices.
        _indices.Remove(cell.index);
        cell.gameObject.SetActive(false);
    }

    /// <summary>
    /// 显示并移动cell
    /// </summary>
    protected void MoveCellInSight(UITableviewCell cell)
    {
        // cell.index must already be set, because both _indices and the placement below use it.
        _usedCells.Add(cell);
        _indices.Add(cell.index);

        cell.gameObject.SetActive(true);
        SetCellPosition(cell);
        // UpdateScroll trims from both ends of _usedCells, and insert/remove pair _usedCells[i]
        // with the sorted _indices[i], so both rely on this sort keeping cells in row order.
        _usedCells.Sort(new TableCellsCompare());
    }

    /// <summary>
    /// 判断下标是否合法
    /// </summary>
    protected bool IsIndexValid(uint idx)
    {
        // Returns false for the sentinel, for an empty table and for any row at or past the count.
        if (idx == UITableview.InvalidIndex)
        {
            return false;
        }

        uint cellsCount = numberCellsInTableview(this);
        if (cellsCount == 0 || idx >= cellsCount)
        {
            return false;
        }
        return true;
    }

    protected float ClampOffset(float offset)
    {
        float min = GetMinOffset();
        if (offset < min)
        {
            return min;
        }

        float max = GetMaxOffset();
        if (offset > max)
        {
            return max;
        }

        return offset;
    }

    protected void DisableDragIfFits()
    {
        if (disableDragIfFits)
        {
            float viewSize = GetViewSize();
            float contentSize = GetContentSize();

            // Content no longer than the viewport is pinned at zero and the ScrollRect is
            // disabled. A later UpdateContentSize turns it back on once the rows outgrow the view.
            if (contentSize <= viewSize)
            {
                DisableSpringPosition();
                _scrollview.StopMovement();
                _content.transform.localPosition = Vector3.zero;
                _scrollview.enabled = false;
            }
            else
            {
                _scrollview.enabled = true;
            }
        }
    }

    protected void DisableSpringPosition()
    {
        // Turns off the content's SpringPosition, if there is one, before a drag or a direct
        // position write.
        SpringPosition springPos = _content.GetComponent<SpringPosition>();
        if (springPos != null)
        {
            springPos.enabled = false;
        }
    }
}
