/*
 * Keeps a Scrollbar and the table offset in step in both directions, and can fade the bar in and
 * out. Scrolling the content writes scrollBar.value under the _changingScrollBarValue guard, so
 * the bar's own change callback, which drives SetOffset, ignores that echo. With OnlyWhenNeeded,
 * each scroll fades the bar in and restarts a countdown that UpdateScrollBarState, run from
 * LateUpdate, uses up before fading it out.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;


public partial class UITableview
{
    public Scrollbar scrollBar;

    public ScrollBarCondition showCondition = ScrollBarCondition.OnlyWhenNeeded;

    /// <summary>
    /// Seconds the bar stays fully shown after the last scroll before it starts fading out.
    /// </summary>
    public float scrollBarHoldTime = 0.85f;

    [Tooltip("是否动态调节ScrollBar的尺寸")]
    public bool fitScrollBarSize = true;

    protected RectTransform _scrollBarBg;
    protected RectTransform _scrollBarThumb;

    public enum ScrollBarState
    {
        Hide,
        Show
    }
    protected ScrollBarState _scrollBarState;
    /// <summary>
    /// True while this class is writing scrollBar.value itself.
    /// </summary>
    protected bool _changingScrollBarValue;
    protected bool _isReloadData;
    /// <summary>
    /// Countdown in unscaled seconds, reset on each scroll to the hold time plus the 0.5 second
    /// fade-in.
    /// </summary>
    protected float _scrollBarHideTime = 0.85f;



    #region ScrollBar
    //更新滚动条滑块尺寸
    //当滚动区域内容尺寸或者滚动条尺寸发生变化时变化
    protected void UpdateScrollBarThumbSize()
    {
        if (_scrollBarBg != null && _scrollBarThumb != null && fitScrollBarSize)
        {
            float scrollBarSize = 0;
            if (_scrollview.horizontal)
            {
                scrollBarSize = _scrollBarBg.sizeDelta.x;
            }
            else
            {
                scrollBarSize = _scrollBarBg.sizeDelta.y;
            }

            float viewSize = GetViewSize();
            float contentSize = GetContentSize();
            float thumbSize = scrollBarSize <= 0.001f ? viewSize : scrollBarSize;
            // The thumb's share of the bar is view over content, capped at 1. For example, view
            // 400 and content 1600 give 0.25; an empty content gives 0.
            float size = contentSize <= 0.001f ? 0 : viewSize / contentSize;

            if (size > 1f)
            {
                size = 1f;
            }

            scrollBar.size = size;
        }
    }

    //当content滚动区域发生变化的时候
    //如果不是由滚动条驱动的滚动区域变化，刷新滚动条滑块的位置
    protected void UpdateScrollBarValue()
    {
        if (scrollBar != null && !_changingScrollBarValue)
        {
            float offset = GetOffset();
            // Value is the offset over the scrollable length: offset 600 with content 1600 and
            // view 400 gives 0.5. A list that fits reads 0 and does not show the bar.
            float max = GetContentSize() - GetViewSize();

            _changingScrollBarValue = true;

            if (max <= 0)
            {
                scrollBar.value = 0;
            }
            else
            {
                scrollBar.value = offset / max;
                ShowScrollBarThumb();
            }

            _changingScrollBarValue = false;
        }
    }

    protected void ShowScrollBarThumb()
    {
        if (scrollBar != null && showCondition == UITableview.ScrollBarCondition.OnlyWhenNeeded)
        {
            if (_scrollBarState == ScrollBarState.Hide)
            {
                _scrollBarState = ScrollBarState.Show;
                UITweenFadeTo.Begin(scrollBar.gameObject, .5f, 1f);
            }

            _scrollBarHideTime = scrollBarHoldTime + .5f;
        }
    }

    void UpdateScrollBarState()
    {
        if (scrollBar != null && showCondition == UITableview.ScrollBarCondition.OnlyWhenNeeded)
        {
            if (_scrollBarState == ScrollBarState.Show)
            {
                // Unscaled time keeps the fade working when Time.timeScale is 0.
                _scrollBarHideTime -= Time.unscaledDeltaTime;
                if (_scrollBarHideTime <= 0f)
                {
                    _scrollBarState = ScrollBarState.Hide;
                    UITweenFadeTo.Begin(scrollBar.gameObject, .5f, 0f);
                }
            }
        }
    }

    //当滚动条变化时
    //根据当前滚动条的位置计算滚动区域的内容应该显示的位置
    private void OnScrollBarValueChange(float val)
    {
        if (!_changingScrollBarValue && isReady)
        {
            // Inverse of UpdateScrollBarValue: a value of 0.5 over a scrollable length of 1200
            // springs the view to offset 600.
            float max = GetContentSize() - GetViewSize();
            if (max < 0)
            {
                max = 0;
            }

            SetOffset(val * max, true);
        }
    }


    #endregion
}
