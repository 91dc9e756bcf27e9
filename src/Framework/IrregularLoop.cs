/*
 * Shows a long list of rows of differing length inside a ScrollRect, keeping GameObjects only for
 * rows that overlap the viewport. Init sizes the content's cross axis to the viewport and
 * subscribes to scroll events. CalculateAllCellsPosition then lays every row end to end and sets
 * the content length. CalculateFromTo finds the visible index range, and UpdateVisualCells pools
 * cells that left that range and fills newly visible indices. Hidden cells are kept per row type
 * and reused by GetCell. For each filled row, UpdateCell passes the cell's RectTransform, index,
 * type and param to a C# delegate or a Lua function.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using LuaInterface;

namespace Framework
{
    [RequireComponent(typeof(ScrollRect))]
    public class IrregularLoop : MonoBehaviour
    {
        /// <summary>
        /// Normalized (0, 1) is the left and top edge, since a ScrollRect's vertical position 1
        /// shows the top of the content.
        /// </summary>
        private static readonly Vector2 DefaultScrollPos = new Vector2(0f, 1f);

        //depend on components
        private RectTransform rectTransform;
        private RectTransform contentTransform;
        private ScrollRect scrollRect;

        /// <summary>
        /// Called for every cell that UpdateCell fills; each Init overload stores one kind of
        /// callback, and UpdateCell calls whichever is set.
        /// </summary>
        private IrregularUpdateDelegate updateDelegate;
        private LuaInterface.LuaFunction updateHandler;
        private LuaInterface.LuaTable updateHandlerTarget;

        //viable cell index
        private readonly List<int> unUseKeys = new List<int>();
        private readonly List<int> needKeys = new List<int>();
        private readonly List<int> hasKeys = new List<int>();

        //index -> cellItem
        private readonly Dictionary<int, IrregularCell> renderCellDict = new Dictionary<int, IrregularCell>();
        //type -> cellItemQueue
        private readonly Dictionary<int, Queue<IrregularCell>> unshowCellDict = new Dictionary<int, Queue<IrregularCell>>();

        #region public functions

        public static IrregularLoop Get(GameObject go)
        {
            var loop = go.AddComponentOnce<IrregularLoop>();
            return loop;
        }

        public Vector2 DefaultPosition
        {
            get
            {
                return DefaultScrollPos;
            }
        }

        /// <summary>
        /// Setting the position also pools every shown cell, recomputes all row rects and refills
        /// the view, which is heavier than the update a scroll event triggers.
        /// </summary>
        public Vector2 NormalizedScrollPos
        {
            get
            {
                return scrollRect.normalizedPosition;
            }
            set
            {
                scrollRect.normalizedPosition = value;
                UpdateCells(true, true);
            }
        }

        public float HorizontalScrollPixel
        {
            get
            {
                // Pixel offset is the normalized x times the scrollable width; for example,
                // content 1000, viewport 400 and x 0.5 give 300.
                return scrollRect.horizontalNormalizedPosition * (contentTransform.GetWidth() - rectTransform.GetWidth());
            }
            set
            {
                // The setter divides by the same range and clamps to 0..1 before the full refresh.
                scrollRect.horizontalNormalizedPosition = Mathf.Clamp01(value / (contentTransform.GetWidth() - rectTransform.GetWidth()));
                UpdateCells(true, true);
            }
        }

        public float VerticalScrollPixel
        {
            get
            {
                // Vertical normalized 1 is the top, so one minus it gives the offset from the top:
                // content 1000, viewport 400 and y 0.25 give 0.75 * 600 = 450.
                return (1 - scrollRect.verticalNormalizedPosition) * (contentTransform.GetHeight() - rectTransform.GetHeight());
            }
            set
            {
                scrollRect.verticalNormalizedPosition = Mathf.Clamp01(1 - value / (contentTransform.GetHeight() - rectTransform.GetHeight()));
                UpdateCells(true, true);
            }
        }

        public Dictionary<int, IrregularCell> RenderCells
        {
            get
            {
                // Returns the live dictionary, so changes made through it alter which cells this
                // loop treats as shown.
                return renderCellDict;
            }
        }

        public ScrollDir Direction { get; private set; }

        //特比注意：所有IrregularInfo类型必须一致；或者使用ToArray初始化LoopInfo
        public object[] InfoList { get; private set; }

        /// <summary>
        /// Set by the first Init and cleared only by Clear; scroll events are ignored while it is
        /// false.
        /// </summary>
        public bool HasInit { get; private set; }

        /// <summary>
        /// Awake is called when the script instance is being loaded.
        /// </summary>
        void Awake()
        {
            rectTransform = transform as RectTransform;
            scrollRect = gameObject.GetComponent<ScrollRect>();
            contentTransform = scrollRect.content;
        }

        public void Init(ScrollDir direction, object[] infoList,
            IrregularUpdateDelegate updateDelegate)
        {
            this.updateDelegate = updateDelegate;
            _Init(direction, infoList);
        }
        public void Init(ScrollDir direction, object[] infoList,
            LuaFunction updateHandler, LuaTable updateTarget = null)
        {
            this.updateHandler = updateHandler;
            this.updateHandlerTarget = updateTarget;
            _Init(direction, infoList);
        }
        private void _Init(ScrollDir direction, object[] infoList)
        {
            // Both public overloads store their callback before reaching this check, so a repeated
            // Init still replaces the callback even though it logs and returns.
            if (HasInit)
            {
                CLogger.LogError("IrregularLoop can only Initialize once!");
                return;
            }
            HasInit = true;

            // Fetches the component references here too, because Init may be called before Unity
            // has run Awake, for example on an inactive object.
            Awake();

            //设置反向大小为最大（ContentSize == ViewportSize）
            //set the width/height same as the viewport
            int dir = (int)direction == (int)RectTransform.Axis.Horizontal ?
                (int)RectTransform.Axis.Vertical : (int)RectTransform.Axis.Horizontal;
            // (int)direction is used as a RectTransform.Axis, so dir is the cross axis. The
            // content takes the viewport's size there, which makes each row span the full viewport
            // width in a vertical list or the full height in a horizontal one.
            contentTransform.SetSize(dir, rectTransform.GetSize(dir));

            //记录一些基本数据
            Direction = direction;
            // Only stores the rows; no layout happens until the first UpdateCells with
            // forceUpdate.
            InfoList = infoList;

            //添加ScrollRect的事件监听
            scrollRect.onValueChanged.AddListener(OnScrollRectValueChange);
        }

        /// <summary>
        /// 更新数据源并刷新
        /// </summary>
        /// <param name="infoList"></param>
        /// <param name="forceUpdate"></param>
        /// <param name="removeOldCell"></param>
        public void UpdateIrregularInfo(IrregularInfo[] infoList, bool forceUpdate = true, bool removeOldCell = true)
        {
            // The previous rows' cells are pooled only if removeOldCell is true.
            InfoList = infoList;
            UpdateCells(forceUpdate, removeOldCell);
        }
        /// <summary>
        /// Order matters: cells are pooled before layout, and layout runs before the visible pass,
        /// because CalculateFromTo reads the rects that CalculateAllCellsPosition writes.
        /// forceUpdate is needed whenever rows are added, removed or resized; without it, cells
        /// already shown keep their old size, position and data.
        /// </summary>
        public void UpdateCells(bool forceUpdate = true, bool removeOldCell = true)
        {
            //未知原因，出现有RenderCell的索引和Info的索引对不上（有点像异步在处理）
            //一个临时的解决方法是刷新前先把Cell删掉，在刷新
            if (removeOldCell)
            {
                RemoveAllCells();
            }

            //重新计算视口
            //数据源变多或变少时需要重新计算
            if (forceUpdate)
            {
                CalculateAllCellsPosition();
            }

            //update cells
            UpdateVisualCells(forceUpdate);
        }

        /// <summary>
        /// Returns null when the row has no cell, which holds for every row outside the visible
        /// range.
        /// </summary>
        public RectTransform GetRenderCellRect(int index)
        {
            if (renderCellDict.ContainsKey(index))
            {
                return renderCellDict[index].cellRect;
            }
            return null;
        }

        /// <summary>
        /// Each shown cell is deactivated and queued under its type, so GetCell can reuse it on the
        /// next pass.
        /// </summary>
        void RemoveAllCells()
        {
            //回收当前所有Cell的GameObject
            foreach (var cell in renderCellDict.Values)
            {
                RemoveCellToQueue(cell);
            }
            renderCellDict.Clear();
        }

        /// <summary>
        /// A cell already shown for this index is refilled in place; otherwise one is taken from
        /// the pool for the row's type, or created. The row's rect and index come from
        /// CalculateAllCellsPosition, so they are zero until that has run. When a Lua target is
        /// given, the table is passed first, so a Lua method receives it as self.
        /// </summary>
        public void UpdateCell(int index)
        {
            IrregularInfo info = InfoList[index] as IrregularInfo;
            IrregularCell cell;
            if (renderCellDict.ContainsKey(index))
            {
                cell = renderCellDict[index];
            }
            else
            {
                cell = GetCell(info.type);
                renderCellDict[index] = cell;
            }
            cell.UpdateCell(info);
            if (updateDelegate != null)
            {
                updateDelegate(cell.cellRect, info.index, info.type, info.param);
            }
            if (updateHandler != null)
            {
                if (updateHandlerTarget != null)
                {
                    updateHandler.Call(updateHandlerTarget, cell.cellRect, info.index, info.type, info.param);
                }
                else
                {
                    updateHandler.Call(cell.cellRect, info.index, info.type, info.param);
                }
            }
        }

        public RectTransform GetRenderCell(int index)
        {
            if(renderCellDict.ContainsKey(index))
            {
                return renderCellDict[index].cellRect;
            }
            return null;
        }

        #endregion

        /// <summary>
        /// Scroll events take the light path, with no relayout and no pooling of cells still in
        /// view; only cells entering or leaving the view are swapped.
        /// </summary>
        public void OnScrollRectValueChange(Vector2 vec2)
        {
            //数据源为空不需要刷新
            if (HasInit && InfoList != null)
            {
                UpdateCells(false, false);
            }
        }
        /// <summary>
        /// Splits the visible range into rows that already have a cell and rows that need one. It
        /// then pools the cells of rows outside the range before filling the new rows, so cells
        /// that scrolled out can be reused in the same pass. Example: with cells for 3..7 and a
        /// visible range of 5..9, rows 5, 6 and 7 keep their cells, 3 and 4 are pooled, and 8 and 9
        /// are filled from that pool when the types match.
        /// </summary>
        void UpdateVisualCells(bool forceUpdate)
        {
            int from, to;
            CalculateFromTo(out from, out to);

            //clear
            unUseKeys.Clear();
            needKeys.Clear();
            hasKeys.Clear();

            //step1：遍历出需要的key
            for (int index = from; index <= to; ++index)
            {
                if (!renderCellDict.ContainsKey(index))
                {
                    needKeys.Add(index);
                }
                else
                {
                    hasKeys.Add(index);
                    // Only a forced pass refreshes rows that already have a cell; during plain
                    // scrolling their content stays as it was.
                    if (forceUpdate)
                    {
                        UpdateCell(index);
                    }
                }
            }

            //step3：遍历已有的key-》需要移除
            foreach (var item in renderCellDict)
            {
                if (hasKeys.IndexOf(item.Key) < 0)
                {
                    unUseKeys.Add(item.Key);
                }
            }

            //step4：移除需要移除的（数据源更新会导致已有的移除或新增）
            foreach (int key in unUseKeys)
            {
                IrregularCell cell = renderCellDict[key];
                // Unity's overloaded comparison also treats a destroyed GameObject as null, so
                // such a cell is dropped from the dictionary without entering the pool.
                if (null != cell.cellGO)
                {
                    RemoveCellToQueue(cell);
                }
                renderCellDict.Remove(key);
            }

            //step5：update cell
            for (int i = 0; i < needKeys.Count; ++i)
            {
                UpdateCell(needKeys[i]);
            }
        }
        /// <summary>
        /// The pool key is the type the cell last showed, so the cell must have been filled by
        /// UpdateCell at least once.
        /// </summary>
        void RemoveCellToQueue(IrregularCell cell)
        {
            cell.cellGO.SetActive(false);
            Queue<IrregularCell> cellQueue;
            unshowCellDict.TryGetValue(cell.info.type, out cellQueue);
            if (cellQueue == null)
            {
                cellQueue = new Queue<IrregularCell>();
                unshowCellDict.Add(cell.info.type, cellQueue);
            }
            unshowCellDict[cell.info.type].Enqueue(cell);
        }

        /// <summary>
        /// 返回滑动窗口中看见的Cell的索引范围
        /// </summary>
        private void CalculateFromTo(out int from, out int to)
        {
            // If the scans below find no non-overlapping neighbour, the range reaches the ends of
            // the list; an empty list yields 0..-1 and nothing is rendered.
            from = 0;
            to = InfoList.Length - 1;
            //1.视口
            //法线化的ScrollPos转换为实际ScrollPos
            Vector2 visualPos = this.NormalizedScrollPos;
            float visualX = visualPos.x * (contentTransform.GetWidth() - rectTransform.GetWidth());
            // Content space has x to the right and y upward, with rows below the top at negative
            // y, so the viewport spans -visualBottom to -visualY. Example: content 1000, viewport
            // 400 and normalized y 0.25 give visualY 450 and a rect from -850 to -450.
            float visualY = (1 - visualPos.y) * (contentTransform.GetHeight() - rectTransform.GetHeight());
            float visualRight = visualX + rectTransform.GetWidth();
            float visualBottom = visualY + rectTransform.GetHeight();
            Rect visualRect = new Rect(visualX, -visualBottom, visualRight - visualX, visualBottom - visualY);

            //2.用二分法找到其一个位置
            int low = 0;
            int hight = InfoList.Length;
            //默认取中间的位置
            int need = (low + hight) >> 1;
            Vector2 visualPoint = visualRect.min;
            // Narrows [low, hight) until it reaches a row that overlaps the viewport. With two
            // rows or fewer, the loop never runs and need stays at Length / 2.
            while (need > 0 && need < InfoList.Length - 1)
            {
                need = (low + hight) >> 1;
                IrregularInfo curInfo = InfoList[need] as IrregularInfo;
                Vector2 cellPoint = curInfo.rect.position;
                if (CheckOverlays(visualRect, curInfo.rect))
                {
                    break;
                }
                // A row that starts left of the viewport (horizontal), or above its top (vertical),
                // lies before it, so the search moves later.
                if (Direction == ScrollDir.Horizontal ? cellPoint.x < visualPoint.x : cellPoint.y > visualRect.yMax)
                {
                    low = need;
                }
                else
                {
                    hight = need;
                }
            }

            //3.位置靠前
            for (int i = need; i > 0; --i)
            {
                // Walks back from the found row while earlier rows still overlap, so from becomes
                // the first overlapping row. Example: with rows of height 100 and the viewport
                // from -850 to -450, the walk stops at row 3 (-400 to -300), giving from 4.
                IrregularInfo nextInfo = InfoList[i - 1] as IrregularInfo;
                if (!CheckOverlays(visualRect, nextInfo.rect))
                {
                    from = i;
                    break;
                }
            }

            //4.位置靠后
            for (int i = need, len = InfoList.Length; i < len - 1; ++i)
            {
                // The same walk forward. In that example, row 9 (-1000 to -900) misses, so to is
                // 8: five rows for a 400 px viewport, because rows at both ends are only partly
                // shown.
                IrregularInfo nextInfo = InfoList[i + 1] as IrregularInfo;
                if (!CheckOverlays(visualRect, nextInfo.rect))
                {
                    to = i;
                    break;
                }
            }
        }
        static bool CheckOverlays(Rect visualRect, Rect cellRect)
        {
            // A row's stored position is its top-left corner with y upward, while a Rect's y is
            // its minimum, so y moves down by the height. cellRect is a struct copy, so the stored
            // rect is left unchanged.
            cellRect.y -= cellRect.height;
            // Overlaps uses strict comparisons, so a row that only touches the viewport edge
            // counts as not visible; allowInverse accepts negative sizes.
            bool needFresh = visualRect.Overlaps(cellRect, true);
            return needFresh;
        }
        IrregularCell GetCell(int type)
        {
            IrregularCell cell;
            //优先从回收池中获取，没有则创建新的
            if (unshowCellDict.ContainsKey(type) && unshowCellDict[type].Count > 0)
            {
                // A pooled cell keeps its old name, size and position until UpdateCell refills it.
                cell = unshowCellDict[type].Dequeue();
                cell.cellRect.gameObject.SetActive(true);
            }
            else
            {
                //create
                cell = new IrregularCell();
                // Passing false keeps the local values set in the constructor instead of
                // preserving the world position.
                cell.cellGO.transform.SetParent(contentTransform, false);
            }
            return cell;
        }

        //计算所有Cell的位置，记录ScrollRect总大小
        void CalculateAllCellsPosition()
        {
            int dir = (int)Direction == (int)RectTransform.Axis.Horizontal ?
                (int)RectTransform.Axis.Vertical : (int)RectTransform.Axis.Horizontal;
            // Vertical rows run downward, so their offsets are negated; horizontal rows run toward
            // positive x.
            int orientation = (int)Direction == (int)RectTransform.Axis.Horizontal ? 1 : -1;
            float contentLineWidth = contentTransform.GetSize(dir);
            float contentLength = 0;
            Vector2 contentPos = Vector2.zero;
            Vector2 contentSize = Vector2.zero;
            for (int i = 0, len = InfoList.Length; i < len; ++i)
            {
                IrregularInfo info = InfoList[i] as IrregularInfo;
                // The index stored here is the one that cell names and callbacks report.
                info.index = i;
                contentPos[(int)Direction] = orientation * contentLength;
                contentSize[(int)Direction] = info.lineWidth;
                contentSize[dir] = contentLineWidth;
                info.rect.position = contentPos;
                info.rect.size = contentSize;
                // Example for a vertical list with lengths 100, 50 and 80: the rows start at y 0,
                // -100 and -150, and the content length becomes 230.
                contentLength += info.lineWidth;
            }
            // Writes the total length into the content's sizeDelta along the scroll axis.
            contentTransform.sizeDelta = contentTransform.sizeDelta.ChangeVector2((int)Direction, contentLength);
        }

        public void ClearCells()
        {
            // Resetting to the top-left first means a later refill starts at the beginning of the
            // list.
            scrollRect.normalizedPosition = DefaultScrollPos;

            //destroy all
            foreach (var cell in renderCellDict.Values)
            {
                // Shown and pooled cells are both destroyed and both dictionaries emptied.
                // InfoList and the callbacks remain, so UpdateCells can rebuild everything from
                // scratch.
                cell.cellGO.Destroy();
            }
            renderCellDict.Clear();
            foreach (var kvPair in unshowCellDict)
            {
                foreach (var cell in kvPair.Value)
                {
                    cell.cellGO.Destroy();
                }
            }
            unshowCellDict.Clear();
        }

        /// <summary>
        /// 停止使用此对象并释放相关Lua引用
        /// </summary>
        public void Clear()
        {
            ClearCells();

            // Unsubscribing and resetting HasInit let Init run again on the same component;
            // InfoList keeps the old rows.
            scrollRect.onValueChanged.RemoveListener(OnScrollRectValueChange);

            HasInit = false;
            updateDelegate = null;
            updateHandler = null;
            updateHandlerTarget = null;
        }

        /// <summary>
        /// Wraps one cell GameObject and remembers the row it last showed, which decides the pool
        /// it returns to.
        /// </summary>
        public class IrregularCell
        {
            internal IrregularInfo info;
            internal GameObject cellGO;
            internal RectTransform cellRect;

            //create and init transform
            internal IrregularCell()
            {
                //create
                cellGO = new GameObject();
                // Cells get the UI layer and a centered pivot and anchors, so localPosition gives
                // the cell's center relative to the content's pivot.
                cellGO.layer = LayerMask.NameToLayer("UI");

                cellRect = cellGO.AddComponentOnce<RectTransform>();
                cellRect.pivot = new Vector2(0.5f, 0.5f);
                cellRect.anchorMin = new Vector2(0.5f, 0.5f);
                cellRect.anchorMax = new Vector2(0.5f, 0.5f);
                cellRect.localScale = Vector3.one;
                cellRect.localPosition = Vector3.zero;
            }

            //update cell
            internal void UpdateCell(IrregularInfo info)
            {
                this.info = info;

                //设置数据
                cellRect.gameObject.name = "cell" + info.index;
                //位置：注意以中心为参照
                cellRect.sizeDelta = new Vector2(info.rect.width, info.rect.height);
                // Row rects are based on the top-left corner with y upward, so half the width is
                // added and half the height subtracted to reach the center. Example: a rect at (0,
                // -100) with size 400 x 50 places the cell at (200, -125).
                cellRect.localPosition = new Vector3(info.rect.x + cellRect.sizeDelta.x / 2, info.rect.y - cellRect.sizeDelta.y / 2);
            }
        }
    }
}
