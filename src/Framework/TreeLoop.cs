/*
 * A scrolling list for a two-level tree inside a ScrollRect that only keeps cells for the visible
 * entries. Each root entry is followed by its child entries, laid out in lines of
 * childNodeCountEachLine. InfoDimensionReduceToList flattens the TreeRootInfo list into
 * allNodeInfoList, and every index used by renderCellDict, GetRenderCellRect and UpdateCell is a
 * position in that flat list. CalculateAllCellsPosition writes each entry's rect and the content
 * length from each root's ChildMaskRatio; UpdateVisualCells then compares the visible indices with
 * the rendered ones, pools cells per type and binds new ones through C# delegates or Lua handlers.
 * Init must run first, Expand, Shrink and ExpandReverse animate ChildMaskRatio with DOTween and
 * relayout on each step, and Clear undoes Init so it can run again.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using LuaInterface;

namespace Framework
{
    /// <summary>
    /// TreeLoop
    /// </summary>
    [RequireComponent(typeof(ScrollRect))]
    public class TreeLoop : MonoBehaviour
    {
        /// <summary>
        /// 默认淡入时长
        /// </summary>
        public const float DefaultTweenTime = 0.5f;
        /// <summary>
        /// Normalized (0, 1) is the left and top edge of a ScrollRect; ClearCells jumps back here.
        /// </summary>
        private static readonly Vector2 DefaultScrollPos = new Vector2(0, 1);

        #region private data
        private RectTransform rectTransform;
        private RectTransform contentTransform;
        private ScrollRect scrollRect;

        /// <summary>
        /// Scratch lists that UpdateVisualCells reuses on each pass: indices to recycle, indices
        /// that need a new cell, and indices that are visible and already rendered.
        /// </summary>
        private readonly List<int> unUseKeys = new List<int>();
        private readonly List<int> needKeys = new List<int>();
        private readonly List<int> hasKeys = new List<int>();

        /// <summary>
        /// Rendered cells keyed by flat index into allNodeInfoList; only entries that are currently
        /// shown are in it.
        /// </summary>
        private readonly Dictionary<int, TreeCell> renderCellDict = new Dictionary<int, TreeCell>();

        /// <summary>
        /// Hidden cells pooled by node type, so a cell is reused only for entries with the same
        /// type value; GetCell takes from here before it creates a new GameObject.
        /// </summary>
        private readonly Dictionary<int, Queue<TreeCell>> unshowCellDict = new Dictionary<int, Queue<TreeCell>>();

        //所有根节点动画句柄
        private readonly Dictionary<int, Tweener> rootTweenerDict = new Dictionary<int, Tweener>();

        /// <summary>
        /// Each root followed directly by its children, rebuilt whenever InfoList is replaced; this
        /// order is what the index arithmetic in GetRenderCellRect relies on.
        /// </summary>
        private readonly List<TreeNodeInfo> allNodeInfoList = new List<TreeNodeInfo>();
        #endregion

        #region 方法委托
        //更新滚动界面的根节点表现
        private TreeRootUpdateDelegate rootUpdateDelegate;
        //更新滚动界面的子节点表现
        private TreeNodeUpdateDelegate nodeUpdateDelegate;

        //lua委托  updateCell 刷新节点的时候调用的委托、会把当前刷新的节点与他的根节点索引传递出去
        private LuaFunction cellUpdateHandler;
        /// <summary>
        /// When set, this table is passed as the first argument, so the Lua function runs as a
        /// method of it.
        /// </summary>
        private LuaTable cellUpdateHanderTarget;

        // selectCell 当前节点被选择的时候传出去
        private LuaFunction cellSelectHandler;
        private LuaTable cellSelectHandlerTarget;
        #endregion

        #region public 数据
        /// <summary>
        /// 根节点数据容器
        /// </summary>
        public List<TreeRootInfo> InfoList { get; private set; }
        /// <summary>
        /// 滚动方向
        /// </summary>
        public ScrollDir Direction { get; private set; }
        /// <summary>
        /// 是否已经初始化
        /// </summary>
        public bool HasInit { get; private set; }
        #endregion

        #region public
        /// <summary>
        /// 获取当前渲染的某个cell节点
        /// </summary>
        public RectTransform GetRenderCellRect(int index)
        {
            // Returns null for entries that are scrolled out of view or hidden by a collapsed
            // root, because only visible entries have cells.
            if (renderCellDict.ContainsKey(index))
            {
                return renderCellDict[index].cellRect;
            }
            return null;
        }
        /// <summary>
        /// 获取当前渲染的某个cell节点
        /// 用于根节点与子节点的分开计数
        /// </summary>
        public RectTransform GetRenderCellRect(int rootIndex, int nodeIndex)
        {
            // Each earlier root takes its own slot plus one per child. Example: with roots of 3
            // and 2 children, rootIndex 1 and nodeIndex 0 give (3 + 1) + 0 + 1 = 5, R1's first
            // child, and nodeIndex -1 gives 4, R1 itself.
            var index = 0;
            for (int i = 0; i < rootIndex && i < InfoList.Count; i++)
            {
                index += InfoList[i].childNodeInfoList.Count + 1;
            }
            index += nodeIndex + 1;
            return GetRenderCellRect(index);
        }
        #endregion

        /// <summary>
        /// 获取或设置滚动位置0~1，设置该属性会立即跳转位置，得不到滚动缓冲效果
        /// </summary>
        public Vector2 NormalizedScrollPos
        {
            get { return scrollRect.normalizedPosition; }
            set { scrollRect.normalizedPosition = value; }
        }

        /// <summary>
        /// 获取或设置横轴的滚动进度，设置该属性会立即跳转位置，得不到滚动缓冲效果
        /// </summary>
        public float HorizontalScrollPixel
        {
            set
            {
                // Maps pixels onto the scrollable length (content minus viewport). With content
                // 1000 and viewport 400, 150 px gives 0.25.
                scrollRect.horizontalNormalizedPosition =
                    Mathf.Clamp01(value / (GeometryUtil.GetWidth(contentTransform) - GeometryUtil.GetWidth(rectTransform)));
            }
            get
            {
                return scrollRect.horizontalNormalizedPosition *
                    (GeometryUtil.GetWidth(contentTransform) - GeometryUtil.GetWidth(rectTransform));
            }
        }

        /// <summary>
        /// 获取或设置横轴的滚动进度，设置该属性会立即跳转位置，得不到滚动缓冲效果
        /// 填负数会导致错误的结果
        /// 当前的考虑只支持正常的表，而不是支持往上移动的，所以应该是不需要适配往上移动的
        /// </summary>
        public float VerticalScrollPixel
        {
            set
            {
                // Normalized 1 is the top, so pixels are counted down from it: with content 1000
                // and viewport 400, 150 px gives 1 - 0.25 = 0.75. The getter reverses this.
                scrollRect.verticalNormalizedPosition =
                    Mathf.Clamp01(1 - value / (GeometryUtil.GetHeight(contentTransform) - GeometryUtil.GetHeight(rectTransform)));
            }
            get
            {
                return (1 - scrollRect.verticalNormalizedPosition) *
                    (GeometryUtil.GetHeight(contentTransform) - GeometryUtil.GetHeight(rectTransform));
            }
        }



        /// <summary>
        /// Because of RequireComponent, Unity also adds a ScrollRect when this component is added
        /// to an object that has none.
        /// </summary>
        public static TreeLoop Get(GameObject go)
        {
            TreeLoop cmp = GameObjectUtil.AddComponentOnce<TreeLoop>(go);
            return cmp;
        }

        /// <summary>
        /// _Init calls this again, so the references are set even when Init runs before Unity has
        /// called Awake.
        /// </summary>
        private void Awake()
        {
            rectTransform = transform as RectTransform;
            scrollRect = gameObject.GetComponent<ScrollRect>();
            contentTransform = scrollRect.content;
        }
        #region public function

        public void Init(ScrollDir direction, List<TreeRootInfo> infoList, TreeRootUpdateDelegate rootUpdateDelegate, TreeNodeUpdateDelegate nodeUpdateDelegate)
        {
            // Stored before _Init, which binds the first cells, and only when _Init will accept.
            if (!HasInit)
            {
                this.nodeUpdateDelegate = nodeUpdateDelegate;
                this.rootUpdateDelegate = rootUpdateDelegate;
            }
            _Init(direction, infoList);
        }

        private bool _Init(ScrollDir direction, List<TreeRootInfo> infoList)
        {
            // Runs at most once until Clear resets HasInit; a second call logs, returns false and
            // leaves the old data and delegates in place.
            if (HasInit)
            {
                CLogger.LogError("TreeLoop can only Initialize once!");
                return false;
            }
            HasInit = true;

            Awake();

            // Copies the viewport's size on the cross axis (index 1 when Horizontal, otherwise 0)
            // onto the content, so child columns later divide exactly the visible width or height.
            var unsetDirection = direction == ScrollDir.Horizontal ? 1 : 0;
            GeometryUtil.SetSize(contentTransform, unsetDirection, GeometryUtil.GetSize(rectTransform, unsetDirection));
            Direction = direction;
            InfoList = infoList;

            InfoDimensionReduceToList();

            UpdateCells();

            // The scroll listener is attached only after the first layout is built.
            scrollRect.onValueChanged.AddListener(OnScrollRectValueChange);
            return true;
        }

        /// <summary>
        /// Lua entry point: it starts with an empty tree, so the first pass binds no cells, and it
        /// stores the handlers only if _Init accepted. Data comes later through
        /// UpdateTreeInfoList(LuaTable).
        /// </summary>
        public void Init(int direction, LuaFunction cellUpdateHandler, LuaTable cellUpdateTarget = null, LuaFunction cellSelectHandler = null, LuaTable cellSelectTarget = null)
        {
            var infoList = new List<TreeRootInfo>();

            if (_Init((ScrollDir)direction, infoList))
            {
                this.cellUpdateHandler = cellUpdateHandler;
                this.cellUpdateHanderTarget = cellUpdateTarget;
                this.cellSelectHandler = cellSelectHandler;
                this.cellSelectHandlerTarget = cellSelectTarget;
            }
        }
        /// <summary>
        /// Rebuilds everything: UpdateCells with its defaults pools every rendered cell, recomputes
        /// all rects and binds the visible ones again.
        /// </summary>
        public void UpdateTreeInfoList(List<TreeRootInfo> infoList)
        {
            InfoList = infoList;
            InfoDimensionReduceToList();
            UpdateCells();
        }

        public void UpdateTreeInfoList(LuaTable infoList)
        {
            var data = new List<TreeRootInfo>();
            // Each Lua element must hold these keys. Lua numbers arrive as double, so each value
            // is unboxed as double before the int cast, and a missing key or a non-number value
            // throws at the cast.
            foreach (LuaTable rootInfo in infoList.ToArray())
            {
                data.Add(new TreeRootInfo(
                    (int)((double)rootInfo["rootType"]),
                    (int)((double)rootInfo["rootIndex"]),
                    (int)((double)rootInfo["rootLength"]),
                    (int)((double)rootInfo["childNodeType"]),
                    (int)((double)rootInfo["childNodeLength"]),
                    (int)((double)rootInfo["childNodeCountEachLine"]),
                    (int)((double)rootInfo["childNodeCount"]),
                    (bool)rootInfo["isExpanded"]));
            }
            InfoList = data;
            InfoDimensionReduceToList();
            UpdateCells();
        }

        /// <summary>
        /// 将多维的数据转换成一维的数据
        /// </summary>
        private void InfoDimensionReduceToList()
        {
            // Children follow their root in order, so a child's flat index is its root's flat
            // index + 1 + its own index. Example: roots with 2 and 1 children give [R0, R0c0,
            // R0c1, R1, R1c0].
            allNodeInfoList.Clear();
            for (int i = 0, iMax = InfoList.Count; i < iMax; i++)
            {
                var rootInfo = InfoList[i];
                allNodeInfoList.Add(rootInfo);
                allNodeInfoList.AddRange(rootInfo.childNodeInfoList);
            }
        }

        /// <summary>
        ///  更新Cell显示，并初始化位置，
        /// </summary>
        public void UpdateCells(bool forceUpdate = true, bool removeOldCell = true)
        {
            // removeOldCell first returns every rendered cell to the pool, so all visible entries
            // are bound afresh. forceUpdate recomputes every rect and rebinds visible cells that
            // are already rendered. Scrolling uses (false, false), so only cells entering or
            // leaving the view change.
            if (removeOldCell)
            {
                RemoveAllCells();
            }
            if (forceUpdate)
            {
                CalculateAllCellsPosition();
            }
            UpdateVisualCells(forceUpdate);
        }

        private void RemoveAllCells()
        {
            // Every rendered cell is deactivated and pooled, then the map is cleared; the
            // GameObjects are kept for reuse.
            foreach (var cell in renderCellDict.Values)
            {
                RemoveCellToQueue(cell);
            }
            renderCellDict.Clear();
        }

        private void UpdateCell(int index)
        {
            // Reuses the cell already mapped to this index or takes one of the entry's type from
            // the pool. It then places the cell and notifies the C# delegate and the Lua handler,
            // calling both when both are set.
            var info = allNodeInfoList[index];
            var rootInfo = InfoList[info.rootIndex];

            TreeCell cell;
            if (renderCellDict.ContainsKey(index))
            {
                cell = renderCellDict[index];
            }
            else
            {
                cell = GetCell(info.type);
                renderCellDict[index] = cell;
            }
            cell.UpdateCell(info, rootInfo, Direction);
            // Roots pass their own index and -1 as the last Lua argument; children pass their root
            // index and their child index.
            if (info is TreeRootInfo)
            {
                if (rootUpdateDelegate != null)
                {
                    rootUpdateDelegate(cell.cellRect, info.type, info.index);
                }
                if (cellUpdateHandler != null)
                {
                    if (cellUpdateHanderTarget != null)
                    {
                        cellUpdateHandler.Call(cellUpdateHanderTarget, cell.cellRect, info.type, info.index, -1);
                    }
                    else
                    {
                        cellUpdateHandler.Call(cell.cellRect, info.type, info.index, -1);
                    }
                }
            }
            else
            {
                if (nodeUpdateDelegate != null)
                {
                    nodeUpdateDelegate(cell.cellRect, info.type, info.rootIndex, info.index);
                }
                if (cellUpdateHandler != null)
                {
                    if (cellUpdateHanderTarget != null)
                    {
                        cellUpdateHandler.Call(cellUpdateHanderTarget, cell.cellRect, info.type, info.rootIndex, info.index);
                    }
                    else
                    {
                        cellUpdateHandler.Call(cell.cellRect, info.type, info.rootIndex, info.index);
                    }
                }
            }
        }

        public void OnScrollRectValueChange(Vector2 vec2)
        {
            // TreeTransition also calls this directly, and InfoList stays null until _Init has
            // run.
            if (InfoList != null)
            {
                UpdateCells(false, false);
            }
        }

        private void UpdateVisualCells(bool forceUpdate)
        {
            // Builds the viewport in content space: x grows rightward from the scrolled offset and
            // y is negative downward, matching the rects CalculateAllCellsPosition writes.
            // Example, vertical: content height 1000, viewport 400 and normalized y 0.75 give posY
            // 150, so the range covers y from -550 to -150.
            var posX = NormalizedScrollPos.x * (GeometryUtil.GetWidth(contentTransform) -
                                                GeometryUtil.GetWidth(rectTransform));
            var posY = (1 - NormalizedScrollPos.y) * (GeometryUtil.GetHeight(contentTransform) -
                                                GeometryUtil.GetHeight(rectTransform));
            var sizeX = posX + GeometryUtil.GetWidth(rectTransform);
            var sizeY = posY + GeometryUtil.GetHeight(rectTransform);
            var visualRange = new Rect(posX, -sizeY, sizeX - posX, sizeY - posY);

            int from;
            int to;
            // Only entries between the first and the last overlapping one are examined. Entries
            // inside that span can still miss, so each one is checked again.
            CalculateFromTo(visualRange, out from, out to);

            unUseKeys.Clear();
            needKeys.Clear();
            hasKeys.Clear();

            for (int i = from; i <= to; i++)
            {
                var info = allNodeInfoList[i];
                if (!CheckOverlays(visualRange, info.rect))
                {
                    continue;
                }
                if (!(info is TreeRootInfo))
                {
                    var rootInfo = InfoList[info.rootIndex];
                    var lineCount = Mathf.CeilToInt((float)rootInfo.childNodeInfoList.Count / rootInfo.childNodeCountEachLine);
                    var visualChildLineCount = Mathf.CeilToInt(Mathf.Abs(rootInfo.ChildMaskRatio) * lineCount);
                    var lineIndex = Mathf.FloorToInt((float)info.index / rootInfo.childNodeCountEachLine);
                    if (rootInfo.ChildMaskRatio >= 0 && lineIndex >= visualChildLineCount ||
                        rootInfo.ChildMaskRatio < 0 && lineIndex < lineCount - visualChildLineCount)
                    {
                        continue;
                    }
                }
                // Newly visible indices are bound after recycling, so they can take cells freed in
                // this same pass. Cells that are already rendered are rebound only on forceUpdate,
                // since only then can their rect or mask have changed.
                if (!renderCellDict.ContainsKey(i))
                {
                    needKeys.Add(i);
                }
                else
                {
                    hasKeys.Add(i);
                    if (forceUpdate)
                    {
                        this.UpdateCell(i);
                    }
                }
            }

            // Any rendered index not found visible in this pass is recycled. needKeys never appear
            // here, because they are not yet in renderCellDict.
            foreach (var pair in renderCellDict)
            {
                if (hasKeys.IndexOf(pair.Key) < 0)
                {
                    unUseKeys.Add(pair.Key);
                }
            }

            foreach (var key in unUseKeys)
            {
                var cell = renderCellDict[key];
                // A cell whose GameObject has been destroyed is removed from the map without being
                // pooled.
                if (null != cell.cellGO)
                {
                    RemoveCellToQueue(cell);
                }
                renderCellDict.Remove(key);
            }

            for (int i = 0; i < needKeys.Count; i++)
            {
                this.UpdateCell(needKeys[i]);
            }
        }

        private void RemoveCellToQueue(TreeCell cell)
        {
            // The cell is pooled under the type of the entry it last showed, so GetCell hands it
            // back only for that same type value.
            cell.cellGO.SetActive(false);

            Queue<TreeCell> queue;
            unshowCellDict.TryGetValue(cell.info.type, out queue);
            if (queue == null)
            {
                queue = new Queue<TreeCell>();
                unshowCellDict.Add(cell.info.type, queue);
            }
            unshowCellDict[cell.info.type].Enqueue(cell);
        }

        #endregion

        #region others
        private void CalculateFromTo(Rect rect, out int from, out int to)
        {
            // If no entry overlaps, from stays 0 and to stays count - 1, so the caller checks
            // every entry; with an empty list, to is -1 and nothing is examined.
            var count = allNodeInfoList.Count;
            from = 0;
            to = count - 1;
            for (var i = 0; i < count; i++)
            {
                var info = allNodeInfoList[i];
                if (CheckOverlays(rect, info.rect))
                {
                    from = i;
                    break;
                }
            }
            // The backward scan stops at from, so to never falls below from when some entry
            // overlaps.
            for (var i = count - 1; i >= from; i--)
            {
                var info = allNodeInfoList[i];
                if (CheckOverlays(rect, info.rect))
                {
                    to = i;
                    break;
                }
            }
        }
        #endregion

        /// <summary>
        /// 仅展开根节点（rootIndexs中的节点）
        /// </summary>
        /// <param name="rootIndexs">根节点索引列表</param>
        public void ExpandOnly(params int[] rootIndexs)
        {
            ExpandOnly(false, rootIndexs);
        }

        /// <summary>
        /// 仅展开根节点（rootIndexs中的节点）
        /// </summary>
        /// <param name="bReverse">是否反转</param>
        /// <param name="rootIndexs">根节点索引列表</param>
        public void ExpandOnly(bool bReverse, params int[] rootIndexs)
        {
            // Sets every root at once without animation: listed roots get 1 (or -1 with bReverse,
            // which shows the last lines), all others get 0. Indices outside the list never match.
            // UpdateCells(true, false) then relayouts and rebinds without pooling every cell.
            for (int i = 0; i < InfoList.Count; i++)
            {
                InfoList[i].ChildMaskRatio = ContainsInt(rootIndexs, i) ? bReverse ? -1 : 1 : 0;
            }
            UpdateCells(true, false);
        }

        private bool ContainsInt(int[] array, int value)
        {
            // Linear search; an empty array collapses every root.
            for (int i = 0, iMax = array.Length; i < iMax; i++)
            {
                if (array[i] == value)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 展开某一个根节点
        /// </summary>
        public void Expand(int index, bool bHasTransition = true, float expandTime = DefaultTweenTime, System.Action OnExpandComplete = null)
        {
            // Stops any running tween on this root first. DOTween's Kill does not complete the
            // tween by default, so a cancelled tween's completion callback never fires.
            KillTween(index);
            var rootInfo = InfoList[index];
            if (bHasTransition)
            {
                // Tweens ChildMaskRatio from its current value to 1, and each step relayouts all
                // rects and rebinds visible cells, so the content length and the masks change
                // together. From -1 the value passes through 0, so the children first shrink
                // toward the bottom lines and then grow from the top.
                var tweener = DOTween.To(x =>
                {
                    rootInfo.ChildMaskRatio = x;
                    UpdateCells(true, false);
                }, rootInfo.ChildMaskRatio, 1, expandTime).OnComplete(() =>
                {
                    rootTweenerDict.Remove(index);
                    if (OnExpandComplete != null)
                    {
                        OnExpandComplete();
                    }
                });
                // KillTween above has freed this key, so Add does not throw; the completion
                // handler removes the entry again.
                rootTweenerDict.Add(index, tweener);
            }
            else
            {
                // Without a transition the ratio jumps to 1 and OnExpandComplete is not invoked.
                rootInfo.ChildMaskRatio = 1;
                UpdateCells(true, false);
            }
        }

        /// <summary>
        /// 缩起某一个根节点
        /// </summary>
        public void Shrink(int index, bool bHasTransition = true, float shrinkTime = DefaultTweenTime, System.Action OnShrinkComplete = null)
        {
            // Mirror of Expand with target 0. From a negative ratio the last lines are the ones
            // that stay visible longest.
            KillTween(index);
            var rootInfo = InfoList[index];
            if (bHasTransition)
            {
                var tweener = DOTween.To(x =>
                {
                    rootInfo.ChildMaskRatio = x;
                    UpdateCells(true, false);
                }, rootInfo.ChildMaskRatio, 0, shrinkTime).OnComplete(() =>
                {
                    rootTweenerDict.Remove(index);
                    if (OnShrinkComplete != null)
                    {
                        OnShrinkComplete();
                    }
                });
                rootTweenerDict.Add(index, tweener);
            }
            else
            {
                rootInfo.ChildMaskRatio = 0;
                UpdateCells(true, false);
            }
        }

        /// <summary>
        /// Always animated, toward -1: the visible lines are taken from the end of the child list
        /// and placed right below the root, so the block reveals from its last line backward.
        /// </summary>
        public void ExpandReverse(int index, float expandTime = DefaultTweenTime, System.Action OnExpandComplete = null)
        {
            KillTween(index);
            var rootInfo = InfoList[index];
            var tweener = DOTween.To(x =>
            {
                rootInfo.ChildMaskRatio = x;
                UpdateCells(true, false);
            }, rootInfo.ChildMaskRatio, -1, expandTime).OnComplete(() =>
            {
                rootTweenerDict.Remove(index);
                if (OnExpandComplete != null)
                {
                    OnExpandComplete();
                }
            });
            rootTweenerDict.Add(index, tweener);
        }

        /// <summary>
        /// 选中某一个根节点
        /// </summary>
        public void SelectCell(int rootIndex, int subIndex, bool isSelected)
        {
            // Works through the flat index, so it finds only rendered entries; a hidden or
            // scrolled-out entry is ignored, and subIndex -1 selects the root itself.
            RectTransform rect = GetRenderCellRect(rootIndex, subIndex);
            if (rect != null)
            {
                SelectUpdate(rect, isSelected);
            }
        }

        private void SelectUpdate(RectTransform rect, bool isSelected)
        {
            // Selection is only forwarded to Lua and does not change the cell; with no handler the
            // call does nothing.
            if (cellSelectHandler != null)
            {
                if (cellSelectHandlerTarget != null)
                {
                    cellSelectHandler.Call(cellSelectHandlerTarget, rect, isSelected);
                }
                else
                {
                    cellSelectHandler.Call(rect, isSelected);
                }
            }
        }

        /// <summary>
        /// 立即结束动画（如果有的话）
        /// </summary>
        private void KillTween(int rootIndex)
        {
            if (rootTweenerDict.ContainsKey(rootIndex))
            {
                rootTweenerDict[rootIndex].Kill();
                rootTweenerDict.Remove(rootIndex);
            }
        }

        /// <summary>
        /// 结束所有根节点的动画（如果有的话）
        /// </summary>
        private void KillAllTween()
        {
            // Used by ClearCells; killing the tweens fires none of their pending completion
            // callbacks.
            foreach (var tween in rootTweenerDict.Values)
            {
                tween.Kill();
            }
            rootTweenerDict.Clear();
        }

        private static bool CheckOverlays(Rect visualRect, Rect cellRect)
        {
            // Entry rects keep their top edge in y, with y going negative downward, so y is
            // lowered by the height to get the bottom edge. Rect is a struct, so the stored entry
            // is unchanged, and allowInverse true lets rects with a negative size still match.
            cellRect.y -= cellRect.height;
            var result = visualRect.Overlaps(cellRect, true);
            return result;
        }

        private TreeCell GetCell(int type)
        {
            TreeCell cell;
            // Reactivates a pooled cell of the same type if there is one. Otherwise it creates a
            // cell under the content with worldPositionStays false, so the local values set in the
            // constructor are kept.
            if (unshowCellDict.ContainsKey(type) && unshowCellDict[type].Count > 0)
            {
                cell = unshowCellDict[type].Dequeue();
                cell.cellRect.gameObject.SetActive(true);
            }
            else
            {
                cell = new TreeCell();
                cell.cellGO.transform.SetParent(contentTransform, false);
            }
            return cell;
        }

        /// <summary>
        /// 设置位置信息
        /// </summary>
        private void CalculateAllCellsPosition()
        {
            // Walks the roots in order, with count as the running main-axis length. Positions go
            // negative downward when vertical (invertedIndex -1) and positive rightward when
            // horizontal, and normalIndex gives the opposite sign on the cross axis. Example,
            // vertical: a root of length 50 with 3 children of length 40 at 2 per line and ratio 1
            // puts the root at y 0 and the children at y -50, -50 and -90, and count reaches 50 +
            // 80 = 130.
            var dimension     = (int)Direction; //主体维度： 有效长度所在维度
            var unsetDirection = Direction == ScrollDir.Horizontal ? 1 : 0; //非主体维度：表格短所在的维度
            var invertedIndex = Direction == ScrollDir.Horizontal ? 1 : -1;
            var normalIndex   = Direction == ScrollDir.Horizontal ? -1 : 1;

            // content 非主体维度的尺寸 大小由 节点数量 * 节点单位长度 * 表格高度 确定
            var unSetSize = GeometryUtil.GetSize(contentTransform, unsetDirection);

            var count = 0f;
            var pos = Vector2.zero;
            var size = Vector2.zero;
            for (int i = 0, iMax = InfoList.Count; i < iMax; i++)
            {
                var root = InfoList[i];

                pos[dimension] = invertedIndex * count;
                pos[unsetDirection] = 0;
                size[dimension] = root.length;
                size[unsetDirection] = unSetSize;

                root.rect.position = pos;
                root.rect.size = size;

                count += root.length;
                //count = 每个节点长度 * (固定长度的根节点数量(非隐藏子节点的个数) + 根节点个数)
                //这里不需要考虑 ChildMaskRatio 为负数的情况，因为当 ChildMaskRatio 为负数的时候
                //总长度是不变的，修改的只是间隔的位置

                var childCount = root.childNodeInfoList.Count;
                var childEachCount = root.childNodeCountEachLine;
                var childItemLength = root.childNodeLength;
                // The line count rounds up, so a partly filled last line still takes a full
                // childNodeLength. A childNodeCountEachLine of 0 with any children makes the
                // integer division j / childEachCount throw.
                var lineCount = Mathf.CeilToInt((float)childCount / childEachCount);
                var visualChildLength = lineCount * childItemLength;
                for (int j = 0, jMax = childCount; j < jMax; j++)
                {
                    var child = root.childNodeInfoList[j];

                    // 起止点 与 根节点对齐
                    // 跟节点所占用的长度，是该节点的渲染长度(显示+隐藏)* 该根节点的比重
                    pos[dimension] = invertedIndex* (count + (j / childEachCount)* childItemLength);
                    // 当 ChildMaskRatio 为负数时， 起始点为自身大小的-1（ChildMaskRatio为1）+ 显示部分的大小
                    if (root.ChildMaskRatio < 0)
                    {
                        if (j / childEachCount < (1 + root.ChildMaskRatio)* lineCount)
                        {
                            pos[dimension] = invertedIndex*count;
                        }
                        else
                        {
                            pos[dimension] = pos[dimension] - invertedIndex*visualChildLength*(1 + root.ChildMaskRatio);
                        }
                    }

                    //非主体维度大小不变  pos
                    var unSetChildItemLength = unSetSize / childEachCount;
                    // Columns split the cross-axis size evenly: with 300 and 2 per line, column 1
                    // starts at 150 (x rightward when vertical, y downward when horizontal).
                    pos[unsetDirection] = normalIndex * ((j % childEachCount) * unSetChildItemLength);

                    //size
                    size[dimension] = childItemLength;
                    size[unsetDirection] = unSetChildItemLength;

                    child.rect.position = pos;
                    child.rect.size     = size;
                }

                // Only the shown share of the children adds length. At ratio 0 the next root
                // starts right after this one and the hidden children overlap it, and the line
                // check in UpdateVisualCells keeps them from showing.
                count += visualChildLength * Mathf.Abs(root.ChildMaskRatio);
            }

            // The content's main-axis size becomes the total, which changes the scrollable range
            // and with it what every normalized position means.
            contentTransform.sizeDelta = GeometryUtil.ChangeVector2(contentTransform.sizeDelta, dimension, count);
        }
        #region Clear

        /// <summary>
        /// 清除布局
        /// </summary>
        public void ClearCells()
        {
            // Resets the scroll to the top-left, destroys every rendered and pooled GameObject and
            // stops all tweens. InfoList, the flat list and the listener remain, so a later
            // UpdateCells builds new cells from scratch.
            NormalizedScrollPos = DefaultScrollPos;

            foreach (var treeCell in renderCellDict.Values)
            {
                treeCell.Destroy();
            }
            renderCellDict.Clear();

            foreach (var pair in unshowCellDict)
            {
                foreach (var treeCell in pair.Value)
                {
                    treeCell.Destroy();
                }
            }
            unshowCellDict.Clear();

            KillAllTween();
        }

        /// <summary>
        /// 清空资源
        /// </summary>
        public void Clear()
        {
            ClearCells();

            // Undoes Init so it can run again. The C# delegates are dropped, while the Lua
            // handlers stay stored until a later accepted Lua Init replaces them.
            allNodeInfoList.Clear();

            HasInit = false;

            scrollRect.onValueChanged.RemoveListener(OnScrollRectValueChange);

            rootUpdateDelegate = null;
            nodeUpdateDelegate = null;
        }

        /// <summary>
        /// 树节点显示Cell
        /// </summary>
        private class TreeCell
        {
            /// <summary>
            /// The entry last bound to this cell; its type decides which pool the cell goes back
            /// to.
            /// </summary>
            internal TreeNodeInfo info;
            internal GameObject cellGO;
            internal RectTransform cellRect;

            /// <summary>
            /// Added the first time the cell shows a partly visible line, then kept and switched on
            /// or off as the cell is reused.
            /// </summary>
            private Mask mask;
            private Image maskImage;

            internal TreeCell()
            {
                // Layer 5 is Unity's built-in UI layer. Centered anchors and pivot make
                // localPosition the cell's center.
                cellGO = new GameObject { layer = 5 };
                cellRect = GameObjectUtil.AddComponentOnce<RectTransform>(cellGO);
                cellRect.pivot = new Vector2(0.5f, 0.5f);
                cellRect.anchorMin = new Vector2(0.5f, 0.5f);
                cellRect.anchorMax = new Vector2(0.5f, 0.5f);
                cellRect.localScale = Vector3.one;
                cellRect.localPosition = Vector3.zero;
            }

            internal void UpdateCell(TreeNodeInfo info, TreeRootInfo rootInfo, ScrollDir direction)
            {
                this.info = info;

                //因为每个单元格都存储了自己的起始坐标，所以只需赋值该起始坐标即可
                var rectSize = info.rect.size;
                // Turns the entry's top-left rect into a center: x + w/2 and y - h/2.
                var rectPos = new Vector2(info.rect.x + rectSize.x / 2, info.rect.y - rectSize.y / 2);

                if (info is TreeRootInfo)
                {
                    cellRect.gameObject.name = string.Format("Root{0}", info.index);
                }
                else
                {
                    cellRect.gameObject.name = string.Format("Node_{0}_{1}", info.rootIndex, info.index);
                    var lineCount = Mathf.CeilToInt((float)rootInfo.childNodeInfoList.Count / rootInfo.childNodeCountEachLine);

                    //当前这个Cell可见部分，占整个的比重
                    float visualPercent;
                    if (rootInfo.ChildMaskRatio >= 0)
                    {
                        visualPercent = rootInfo.ChildMaskRatio * lineCount - info.index / rootInfo.childNodeCountEachLine;
                    }
                    else
                    {
                        visualPercent = -rootInfo.ChildMaskRatio * lineCount - (lineCount - info.index / rootInfo.childNodeCountEachLine - 1);
                    }

                    // A reused cell switches its mask off again when its line is fully shown.
                    if (mask != null)
                    {
                        maskImage.enabled = visualPercent < 1;
                        mask.enabled = visualPercent < 1;
                    }
                    if (visualPercent < 1)
                        //如果根节点只有部分（小于 1 ）可见时，该Cell开启遮罩，只渲染一部分
                    {
                        if (mask == null)
                        {
                            maskImage = GameObjectUtil.AddComponentOnce<Image>(cellGO);
                            mask = GameObjectUtil.AddComponentOnce<Mask>(cellGO);
                            // The Image only supplies the stencil shape; with showMaskGraphic
                            // false it is not drawn, so the cell's content is clipped to the
                            // shortened rect.
                            mask.showMaskGraphic = false;
                        }

                        //起始坐标处理
                        var index = (int)direction;
                        var invertedIndex = direction == ScrollDir.Vertical ? 1 : -1;
                        // Shortens the main-axis size to visualPercent of the length and moves the
                        // center so the leading edge stays in place. When vertical the center
                        // rises by (1 - p) * h / 2, keeping the top edge; when horizontal it moves
                        // left, keeping the left edge. Example: h 40 and p 0.5 give a height of 20
                        // with the center 10 higher.
                        rectPos[index] = rectPos[index] + (invertedIndex * (1 - visualPercent) * rectSize[index]) / 2;
                        //尺寸处理
                        rectSize[index] = visualPercent * info.length;
                    }
                }

                GeometryUtil.SetWidth(cellRect, rectSize.x);
                GeometryUtil.SetHeight(cellRect, rectSize.y);

                cellRect.localPosition = rectPos;
            }

            /// <summary>
            /// Only ClearCells calls this, and it clears both cell maps afterwards.
            /// </summary>
            internal void Destroy()
            {
                GameObjectUtil.Destroy(cellGO);

                info = null;
                cellGO = null;
                cellRect = null;
                mask = null;
            }
        }
        #endregion
    }
}
