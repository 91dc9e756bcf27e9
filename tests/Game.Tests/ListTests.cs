/*
 * Drives the scrolling list components through whole scenarios. Each test builds a ScrollRect with
 * View, with the viewport and content anchored and pivoted at the top-left. It fills a list with
 * rows of fixed sizes, moves the scroll position and steps the frame loop. Callbacks write what
 * they bind into a log. The asserts compare that log, the offsets, cell positions and content
 * sizes with values worked out from the row sizes. Animated moves are checked after Frames, which
 * steps time by 1/30 second, so 30 frames cover one second.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Framework;
using LuaInterface;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The UI lists (UITableview, TreeLoop, IrregularLoop, their transitions and ScrollRectLock) in a
/// ScrollRect of known sizes, under the frame loop.
/// </summary>
public class ListTests
{
    private const float Frame = 1f / 30f;

    private static void Frames(int count)
    {
        TestGame.Frames(count, Frame);
    }

    private static RectTransform Rect(string name, Transform parent, float width, float height)
    {
        RectTransform rect = new GameObject(name).AddComponent<RectTransform>();
        rect.SetParent(parent, false);
        // A top-left anchor and pivot put the rect's corner on its parent's, so sizeDelta is the
        // real size and rows further down the content have negative y.
        rect.anchorMin = rect.anchorMax = rect.pivot = new Vector2(0, 1);
        rect.sizeDelta = new Vector2(width, height);
        rect.anchoredPosition = Vector2.zero;
        return rect;
    }

    /// <summary>
    /// A ScrollRect whose viewport (width x height) and content start at its top-left corner.
    /// </summary>
    private static ScrollRect View(float width, float height, bool horizontal)
    {
        // Every test that builds a view, including each pass of the two-direction loop, starts
        // from a reset loop.
        EngineLoop.Reset();
        RectTransform root = Rect("Scroll", null, width, height);
        ScrollRect scroll = root.gameObject.AddComponent<ScrollRect>();
        scroll.horizontal = horizontal;
        scroll.viewport = Rect("Viewport", root, width, height);
        scroll.content = Rect("Content", scroll.viewport, width, height);
        return scroll;
    }

    /// <summary>
    /// A vertical table of rows 100 high in a view 350 high; the log gets "cell N" (N the row's
    /// data) for each cell asked for and "reloaded".
    /// </summary>
    private static UITableview Table(List<int> rows, List<string> log, Action<UITableview> setUp = null)
    {
        ScrollRect scroll = View(300, 350, false);
        RectTransform prefab = Rect("Cell", null, 300, 100);
        UITableview table = scroll.gameObject.AddComponent<UITableview>();
        // The count is read from rows on each call, so removing from rows in tableCellWillRemove
        // shrinks the table.
        table.numberCellsInTableview = tv => (uint)rows.Count;
        table.tableCellSizeForIndex = (tv, i) => new Vector2(300, 100);
        table.tableCellAtIndex = (tv, i) =>
        {
            // Logs the row's data, not its index, so after a removal the number shows which row
            // moved into the index.
            log.Add("cell " + rows[(int)i]);
            return tv.DequeueCell() ?? tv.AddChild(prefab.gameObject);
        };
        table.reloadFinishCallback = tv => log.Add("reloaded");
        // setUp runs before ReloadData, so the callbacks and scrollbar it installs take part in
        // the first load.
        setUp?.Invoke(table);
        table.ReloadData();
        EngineLoop.RunFrame(Frame);
        return table;
    }

    private static List<int> Rows(int count)
    {
        return Enumerable.Range(0, count).ToList();
    }

    private static uint[] ShownIndices(UITableview table)
    {
        // Maps each visible cell, in position order, to the row index it currently shows.
        return Enumerable.Range(0, (int)table.GetVisibleCount()).Select(i => table.GetCellByIndex((uint)i).index).ToArray();
    }

    private static string[] Range(string format, int from, int to)
    {
        // Both ends are included: from 0 to 3 gives four strings.
        return Enumerable.Range(from, to - from + 1).Select(i => string.Format(format, i)).ToArray();
    }

    [Fact]
    public void TableViewBindsTheRowsInViewAndReusesCellsAsItScrolls()
    {
        var log = new List<string>();
        UITableview table = Table(Rows(100), log);
        // The 350 high view reaches into row 3 (300 to 400), so four rows bind before the reload
        // callback, and the content is 100 × 100 = 10000.
        Assert.Equal(Range("cell {0}", 0, 3).Append("reloaded"), log);
        Assert.Equal(10000f, table.GetContentSize());

        log.Clear();
        // Normalized 1 is the top and the scroll range is 10000 − 350 = 9650, so this asks for
        // offset 1020, whose view 1020 to 1370 spans rows 10 to 13.
        table.GetScrollRect().verticalNormalizedPosition = 1f - 1020f / (10000f - 350f);
        EngineLoop.RunFrame(Frame);

        Assert.Equal(1020f, table.GetOffset(), 2);
        Assert.Equal(Range("cell {0}", 10, 13), log);
        Assert.Equal(new uint[] { 10, 11, 12, 13 }, ShownIndices(table));
        Assert.Equal(new Vector3(0, -1200, 0), table.GetCellAtIndex(12).transform.localPosition);
        // Only four cells exist after the jump, so the cells of rows 0 to 3 were reused.
        Assert.Equal(4, table.GetContent().transform.childCount);
    }

    [Fact]
    public void TableViewOffsetsSpringSetAtOnceMoveRowsInViewAndSnapAfterADrag()
    {
        var log = new List<string>();
        UITableview table = Table(Rows(100), log, tv => tv.onSetOffsetSpringFinish = t => log.Add("spring"));
        log.Clear();

        // The default call animates: the offset is still 0 right after it and reaches 500 within
        // two seconds. Row 4 binds on the way, the spring callback fires at the end, and the view
        // 500 to 850 spans rows 5 to 8.
        table.SetOffset(500);
        Assert.Equal(0f, table.GetOffset());
        Frames(60);
        Assert.Equal(500f, table.GetOffset());
        Assert.Equal(Range("cell {0}", 4, 8).Append("spring"), log);
        Assert.Equal(new uint[] { 5, 6, 7, 8 }, ShownIndices(table));

        // With false the offset applies at once: 200 to 550 spans rows 2 to 5.
        table.SetOffset(200, false);
        Assert.Equal(new uint[] { 2, 3, 4, 5 }, ShownIndices(table));
        // Row 20 (2000 to 2100) is brought in with its bottom on the view's bottom: 2100 − 350 =
        // 1750. Row 19 already lies inside 1750 to 2100 and keeps the offset, and row 99 gives
        // 9650, the end of the range.
        table.MoveCellInView(20, false);
        Assert.Equal(1750f, table.GetOffset());
        table.MoveCellInView(19, false);
        Assert.Equal(1750f, table.GetOffset());
        table.MoveCellInView(99, false);
        Assert.Equal(9650f, table.GetOffset());

        // With alignedOnStopMoving, the release at offset 1040 settles on the nearer row boundary,
        // 1000 rather than 1100.
        table.alignedOnStopMoving = true;
        table.OnBeginDrag(null);
        table.GetContent().transform.localPosition = new Vector3(0, 1040, 0);
        EngineLoop.RunFrame(Frame);
        table.OnEndDrag(null);
        Frames(60);
        Assert.Equal(1000f, table.GetOffset());
    }

    [Fact]
    public void TableViewRemovesRowsShownBeforeAndAfterTheView()
    {
        var log = new List<string>();
        var rows = Rows(100);
        // The handler refuses the row holding 0 and otherwise removes the row from rows before
        // agreeing, keeping the count callback in step with the table.
        UITableview table = Table(rows, log, tv => tv.tableCellWillRemove = (t, i) =>
        {
            if (rows[(int)i] == 0)
            {
                return false;
            }
            rows.RemoveAt((int)i);
            return true;
        });
        table.SetOffset(1020, false);
        log.Clear();

        // Row 0 holds 0, so the removal is refused and rows keeps all 100.
        table.RemoveCellAtIndex(0, true);
        Assert.Equal(100, rows.Count);

        // Removing row 11 inside the view pulls later rows up one index, so index 13 now holds 14
        // and only that cell binds. The content drops to 9900, and a second later index 11 sits at
        // −1100.
        table.RemoveCellAtIndex(11, true);
        Assert.Equal(new[] { "cell 14" }, log);
        Assert.Equal(9900f, table.GetContentSize());
        Assert.Equal(new uint[] { 10, 11, 12, 13 }, ShownIndices(table));
        Frames(30);
        Assert.Equal(new Vector3(0, -1100, 0), table.GetCellAtIndex(11).transform.localPosition);

        // A row above the view: the content drops to 9800, indices 9 to 13 show with row 9 at
        // −900, and one more cell binds, holding 15.
        table.RemoveCellAtIndex(2, true, false);
        Assert.Equal(new[] { "cell 14", "cell 15" }, log);
        Assert.Equal(9800f, table.GetContentSize());
        Assert.Equal(new uint[] { 9, 10, 11, 12, 13 }, ShownIndices(table));
        Assert.Equal(new Vector3(0, -900, 0), table.GetCellAtIndex(9).transform.localPosition);

        // A row below the view only shortens the content, to 9700; nothing binds and the shown
        // indices stay.
        table.RemoveCellAtIndex(50, true, false);
        Assert.Equal(2, log.Count);
        Assert.Equal(9700f, table.GetContentSize());
        Assert.Equal(new uint[] { 9, 10, 11, 12, 13 }, ShownIndices(table));
    }

    [Fact]
    public void TableViewScrollbarFollowsTheOffsetDrivesItAndFades()
    {
        Scrollbar bar = null;
        CanvasGroup group = null;
        UITableview table = Table(Rows(100), new List<string>(), tv =>
        {
            RectTransform viewport = tv.GetComponent<ScrollRect>().viewport;
            viewport.anchorMin = Vector2.zero;
            viewport.anchorMax = Vector2.one;
            viewport.sizeDelta = Vector2.zero;
            tv.needAdjustSize = true;

            RectTransform barRect = Rect("Bar", null, 10, 350);
            bar = barRect.gameObject.AddComponent<Scrollbar>();
            group = barRect.gameObject.AddComponent<CanvasGroup>();
            bar.targetGraphic = Rect("Thumb", barRect, 10, 10).gameObject.AddComponent<Image>();
            tv.scrollBar = bar;
        });
        // The thumb covers the visible share, 350 / 10000 = 0.035.
        Assert.Equal(0.035f, bar.size, 4);

        // 4825 is half of the 9650 range, so the bar reads 0.5. Its CanvasGroup is fully shown
        // half a second later and faded to 0 two seconds after that.
        table.SetOffset(4825, false);
        Assert.Equal(0.5f, bar.value);
        Frames(15);
        Assert.Equal(1f, group.alpha);
        Frames(60);
        Assert.Equal(0f, group.alpha);

        // Moving the bar drives the table to 0.25 × 9650 = 2412.5 within three seconds.
        bar.value = 0.25f;
        Frames(90);
        Assert.Equal(2412.5f, table.GetOffset(), 1);
        Assert.Equal(0.25f, bar.value, 4);
    }

    private static List<TreeRootInfo> TreeRoots(int count, int children)
    {
        // Roots are 50 long and children 40, two per line, so six children make three lines, 120
        // long, and an expanded root spans 170.
        return Enumerable.Range(0, count).Select(i => new TreeRootInfo(0, i, 50, 1, 40, 2, children)).ToList();
    }

    private static void AssertCell(RectTransform cell, float x, float y, float width, float height)
    {
        Assert.Equal(new Vector3(x, y, 0), cell.localPosition);
        Assert.Equal(new Vector2(width, height), cell.rect.size);
    }

    [Fact]
    public void TreeLoopLaysOutRootsAndLinesExpandsShrinksAndRevealsFromTheBottom()
    {
        ScrollRect scroll = View(600, 400, false);
        List<TreeRootInfo> roots = TreeRoots(100, 6);
        var log = new List<string>();
        TreeLoop loop = TreeLoop.Get(scroll.gameObject);
        loop.Init(ScrollDir.Vertical, roots, (cell, type, index) => log.Add("root " + index),
            (cell, type, root, index) => log.Add(root + "." + index));

        Assert.Equal(new[] { "root 0" }.Concat(Range("0.{0}", 0, 5)).Append("root 1").Concat(Range("1.{0}", 0, 5))
            .Concat(new[] { "root 2", "2.0", "2.1" }), log);
        AssertCell(loop.GetRenderCellRect(1, -1), 300, -195, 600, 50);
        AssertCell(loop.GetRenderCellRect(0, 5), 450, -150, 300, 40);
        Assert.False(loop.GetRenderCellRect(0, 5).GetComponent<Mask>()?.enabled ?? false);

        // Root 0's children go and root 1 moves up to 50 + 25 = 75.
        loop.Shrink(0, false);
        Assert.Null(loop.GetRenderCellRect(0, 0));
        AssertCell(loop.GetRenderCellRect(1, -1), 300, -75, 600, 50);

        int expanded = 0;
        // Twenty frames outlast the 0.5 second expansion, so the callback has run once.
        loop.Expand(0, true, 0.5f, () => expanded++);
        Frames(20);
        Assert.Equal(1, expanded);
        AssertCell(loop.GetRenderCellRect(1, -1), 300, -195, 600, 50);

        roots[0].ChildMaskRatio = -0.5f;
        loop.UpdateCells();
        Assert.Null(loop.GetRenderCellRect(0, 0));
        AssertCell(loop.GetRenderCellRect(0, 2), 150, -60, 300, 20);
        AssertCell(loop.GetRenderCellRect(0, 4), 150, -90, 300, 40);
        AssertCell(loop.GetRenderCellRect(1, -1), 300, -135, 600, 50);
    }

    [Fact]
    public void TreeTransitionFocusesARootAtOnceAndSmoothly()
    {
        ScrollRect scroll = View(600, 400, false);
        TreeLoop loop = TreeLoop.Get(scroll.gameObject);
        loop.Init(ScrollDir.Vertical, TreeRoots(100, 6), null, null);
        TreeTransition transition = scroll.gameObject.AddComponent<TreeTransition>();

        // 16600 is the furthest scroll: 100 roots of 170 make 17000, less the 400 high view.
        transition.ScrollForExpand(1, false);
        Assert.Equal(0f, loop.VerticalScrollPixel);
        transition.ScrollForExpand(2, false);
        Assert.Equal(16600f, loop.VerticalScrollPixel);

        // Root 3 starts at 3 × 170 = 510, which becomes the scroll, with its centre at 535.
        transition.FocusRoot(3, false);
        EngineLoop.RunFrame(Frame);
        Assert.Equal(510f, loop.VerticalScrollPixel, 1);
        AssertCell(loop.GetRenderCellRect(3, -1), 300, -535, 600, 50);

        int focused = 0;
        // Root 10 starts at 1700; there root 3 is out of view and no longer rendered.
        transition.FocusRoot(10, true, () => focused++);
        Frames(60);
        Assert.Equal(1, focused);
        Assert.Equal(1700f, loop.VerticalScrollPixel, 1);
        Assert.NotNull(loop.GetRenderCellRect(10, -1));
        Assert.Null(loop.GetRenderCellRect(3, -1));

        // The last root lies past the furthest scroll, so the focus ends there.
        transition.FocusRoot(99, true, () => focused++);
        Frames(60);
        Assert.Equal(2, focused);
        Assert.Equal(16600f, loop.VerticalScrollPixel, 1);
    }

    [Fact]
    public void TreeLoopFilledFromLuaBindsTheRowsInViewThroughTheLuaHandler()
    {
        // Only root 0 is expanded here, and its four children form two lines of 40, so the roots
        // after it follow every 50.
        string dir = TestGame.Data("Lua/Main.lua", @"
            local target, calls = {}, {}
            function Main() end
            function Target() return target end
            function OnCell(self, cell, type, root, index)
                assert(self == target and cell ~= nil)
                calls[#calls + 1] = type .. ':' .. root .. ':' .. index
            end
            function Calls() local s = table.concat(calls, ' '); calls = {}; return s end
            function Roots(n)
                local t = {}
                for i = 0, n - 1 do
                    t[#t + 1] = { rootType = 1, rootIndex = i, rootLength = 50, childNodeType = 2,
                        childNodeLength = 40, childNodeCountEachLine = 2, childNodeCount = 4, isExpanded = i == 0 }
                end
                return t
            end");
        ScrollRect scroll = View(600, 400, false);
        EngineLoop.SetPaths(dir);
        GameMain main = new GameObject("GameMain").AddComponent<GameMain>();
        EngineLoop.RunFrame(Frame);
        LuaState lua = main.luaState;

        TreeLoop loop = TreeLoop.Get(scroll.gameObject);
        // Target's table is the self that OnCell asserts; roots report type 1 with index −1,
        // children type 2 with their own index.
        loop.Init((int)ScrollDir.Vertical, lua.GetFunction("OnCell"), lua.GetFunction("Target").Invoke<int, LuaTable>(0));
        loop.UpdateTreeInfoList(lua.GetFunction("Roots").Invoke<int, LuaTable>(100));
        // Root 0 (0 to 50) and its lines (50 to 130) bind first, then roots 1 to 6, starting at
        // 130 and every 50 up to 380.
        Assert.Equal("1:0:-1 2:0:0 2:0:1 2:0:2 2:0:3 " + string.Join(" ", Range("1:{0}:-1", 1, 6)),
            lua.GetFunction("Calls").Invoke<int, string>(0));

        // Root k from 1 on starts at 80 + 50k, so 1000 to 1400 covers roots 18 (980 to 1030,
        // centre 1005) to 26 (from 1380).
        loop.VerticalScrollPixel = 1000;
        EngineLoop.RunFrame(Frame);
        Assert.Equal(string.Join(" ", Range("1:{0}:-1", 18, 26)), lua.GetFunction("Calls").Invoke<int, string>(0));
        AssertCell(loop.GetRenderCellRect(18, -1), 300, -1005, 600, 50);
    }

    private static IrregularInfo[] IrregularRows(int count)
    {
        // Types alternate 0 and 1, every row is 100 long, and the string goes through to the
        // handler.
        return Enumerable.Range(0, count).Select(i => new IrregularInfo(i % 2, 100, "row" + i)).ToArray();
    }

    [Fact]
    public void IrregularLoopBindsTheRowsInViewInBothDirections()
    {
        foreach (bool horizontal in new[] { false, true })
        {
            ScrollRect scroll = View(400, 400, horizontal);
            var log = new List<string>();
            IrregularLoop loop = IrregularLoop.Get(scroll.gameObject);
            loop.Init(horizontal ? ScrollDir.Horizontal : ScrollDir.Vertical, IrregularRows(100),
                (cell, index, type, param) => log.Add(index + ":" + type + ":" + param));
            loop.UpdateIrregularInfo(IrregularRows(100));
            Assert.Equal(new[] { "0:0:row0", "1:1:row1", "2:0:row2", "3:1:row3" }, log);

            log.Clear();
            if (horizontal)
            {
                loop.HorizontalScrollPixel = 1050;
            }
            else
            {
                loop.VerticalScrollPixel = 1050;
            }
            EngineLoop.RunFrame(Frame);
            // 1050 to 1450 covers rows 10 (1000 to 1100) to 14 (1400 to 1500).
            Assert.Equal(new[] { "10:0:row10", "11:1:row11", "12:0:row12", "13:1:row13", "14:0:row14" }, log);
            Assert.Equal(Enumerable.Range(10, 5), loop.RenderCells.Keys.OrderBy(k => k));
            // Row 12's centre is 1250 along the scroll axis and 200, the middle of the 400 wide
            // view, across it.
            Vector3 centre = horizontal ? new Vector3(1250, -200, 0) : new Vector3(200, -1250, 0);
            Assert.Equal(centre, loop.GetRenderCellRect(12).localPosition);
        }
    }

    [Fact]
    public void IrregularTransitionFocusesRowsAndAppendsOne()
    {
        ScrollRect scroll = View(400, 400, false);
        var log = new List<string>();
        IrregularLoop loop = IrregularLoop.Get(scroll.gameObject);
        loop.Init(ScrollDir.Vertical, IrregularRows(100), (cell, index, type, param) => log.Add(index + ":" + param));
        loop.UpdateIrregularInfo(IrregularRows(100));
        IrregularTransition transition = IrregularTransition.Get(scroll.gameObject);

        // Rows are 100 long, so row 48 sits at 4800 and the 400 long view renders rows 48 to 51.
        transition.FocusCell(48, false);
        Assert.Equal(4800f, loop.VerticalScrollPixel);
        Assert.Equal(Enumerable.Range(48, 4), loop.RenderCells.Keys.OrderBy(k => k));

        transition.FocusCell(10);
        Frames(30);
        Assert.Equal(1000f, loop.VerticalScrollPixel, 1);

        log.Clear();
        // InfoList grows at once; the new row is 60 long, so the content becomes 10060 and the
        // list scrolls to its end, 10060 − 400 = 9660. The row binds last, centred at 10000 + 30 =
        // 10030.
        transition.AppendCell(new IrregularInfo(2, 60, "new"));
        Assert.Equal(101, loop.InfoList.Length);
        Frames(30);
        Assert.Equal(9660f, loop.VerticalScrollPixel, 1);
        Assert.Equal("100:new", log.Last());
        Assert.Equal(new Vector3(200, -10030, 0), loop.GetRenderCellRect(100).localPosition);
    }

    [Fact]
    public void ScrollRectLockKeepsTheRowsInPlaceAsContentGrows()
    {
        ScrollRect scroll = View(300, 400, false);
        scroll.content.sizeDelta = new Vector2(300, 1000);
        ScrollRectLock scrollLock = scroll.gameObject.AddComponent<ScrollRectLock>();
        EngineLoop.RunFrame(Frame);
        scroll.content.anchoredPosition = new Vector2(0, 300);

        // The content grows by 500 between the two calls and the position moves from 300 to 800,
        // keeping 300 between the view's bottom and the content's (1000 − 300 − 400 before, 1500 −
        // 800 − 400 after).
        scrollLock.BeforeLock();
        scroll.content.sizeDelta = new Vector2(300, 1500);
        scrollLock.LockPosition();
        Assert.Equal(800f, scroll.content.anchoredPosition.y, 2);

        var locks = new List<bool>();
        // With lockForever off and a 50 threshold, moving to the bottom and then the top records a
        // single lockAction call, with true.
        scrollLock.lockForever = false;
        scrollLock.lockThreshold = 50f;
        scrollLock.lockAction = locked => locks.Add(locked);
        scroll.verticalNormalizedPosition = 0f;
        EngineLoop.RunFrame(Frame);
        scroll.verticalNormalizedPosition = 1f;
        EngineLoop.RunFrame(Frame);
        Assert.Equal(new[] { true }, locks);
    }
}
