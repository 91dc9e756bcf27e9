/*
 * Scrolls a TreeLoop's ScrollRect so that a root comes into view, either at once or eased frame by
 * frame. FocusRoot and ScrollForExpand compute a normalized target from the same per-root lengths
 * that TreeLoop lays out. They then write the target directly or store it in targetNormalizedPos,
 * where -1 means no move is pending. LateUpdate eases toward a pending target through SmoothMove,
 * which sets the position and refreshes TreeLoop's visible cells; within 0.001 it clears the
 * target and fires the callback once. The ScrollRect, TreeLoop and RectTransform are taken from
 * the same GameObject.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

namespace Framework
{
    public class TreeTransition : MonoBehaviour
    {
        // 滑动操作组件
        private ScrollRect m_scrollRect;
        /// <summary>
        /// Looked up on first use and then cached.
        /// </summary>
        private ScrollRect scrollRect {
            get {
                return m_scrollRect ?? (m_scrollRect = gameObject.GetComponent<ScrollRect>());
            }
        }

        // TreeLoop 管理器
        private TreeLoop m_treeLoop;
        private TreeLoop treeLoop {
            get {
                return m_treeLoop ?? (m_treeLoop = gameObject.GetComponent<TreeLoop>());
            }
        }
        
        private RectTransform m_rectTransform;

        private RectTransform rectTransform
        {
            get { return m_rectTransform ?? (m_rectTransform = gameObject.GetComponent<RectTransform>()); }
        }

        public float smoothTime = 0.05f;

        /// <summary>
        /// -1 is the idle marker. Real targets are 0 or 1 or clamped into 0..1, so they never equal
        /// it.
        /// </summary>
        private float targetNormalizedPos = -1;

        private Action onFocusComplete = null;

        /// <summary>
        /// Example: one earlier root of length 50 with 3 children of length 40, one a line, at ratio 1
        /// gives 170. With content 1000 and viewport 400, the result is 170 / 600 ≈ 0.283, or 0.717 when
        /// vertical.
        /// </summary>
        public void FocusRoot(int rootIndex, bool hasTransition = true, Action onFocusComplete = null)
        {
            var infoList = treeLoop.InfoList;
            // Out-of-range roots are ignored and the callback is not stored.
            if (rootIndex < 0 || rootIndex >= infoList.Count)
            {
                return;
            }

            this.onFocusComplete = onFocusComplete;

            var dimension = (int)treeLoop.Direction;  //滑动方向 纵向滑动
            //显示区域单边的长度
            var visualSize = GeometryUtil.GetSize(rectTransform, dimension);

            //contentTransform 区域单边长度
            var contentSize = GeometryUtil.GetSize(scrollRect.content, dimension);

            //先找到页签选中节点跳转到起始边界时候的（0,0）坐标
            var posSize = 0f;
            // Sums each earlier root plus the shown share of its children, matching the running
            // total in CalculateAllCellsPosition.
            for (var i = 0; i < rootIndex; i++)
            {
                var rootInfo = infoList[i];
                // rootInfo.length ：根节点长度（即dat数据中的rootlength）
                posSize += rootInfo.length;
                // rootInfo.childNodeLength : 子节点长度（dat数据中的childNodeLength）
                // ChildMaskRatio : 子节点遮罩比率  >0:顶部显示   <0:底部显示,该值的绝对值越大表示子节点开放的比例越高
                // 该节点下子节点的行数 childNodeInfoList.Count / childNodeCountEachLine（向上取整）
                var lineCount = Mathf.CeilToInt((float)rootInfo.childNodeInfoList.Count / rootInfo.childNodeCountEachLine);
                posSize += rootInfo.childNodeLength * Mathf.Abs(rootInfo.ChildMaskRatio) * lineCount;
            }

            //算出整个内容区域除以显示区域后的差值,就是可以滑动的长度(实际数值非比例数值)
            var divideSize = contentSize - visualSize;
            //标准化位置，位置看做布局单位指差值而来的，标准化位置大于1时，算到底部
            var newNormalizedPos = divideSize > 0 ? Mathf.Clamp01(posSize / divideSize) : 0f;

            //如果是纵向拉动， 被选中的元素应该显示在 容器的上侧，而不是显示在下侧，需要调整 
            if (treeLoop.Direction == ScrollDir.Vertical)
            {   
                // Normalized vertical 1 is the top, so the offset is flipped.
                newNormalizedPos = 1 - newNormalizedPos;
            }

            // With a transition, LateUpdate picks the target up; otherwise only the scrolling axis
            // of the current position is replaced, and the callback is not called on this path.
            if (hasTransition)
            {
                targetNormalizedPos = newNormalizedPos;
            }
            else
            {
                treeLoop.NormalizedScrollPos = GeometryUtil.ChangeVector2(
                    scrollRect.normalizedPosition, dimension, newNormalizedPos);
            }
        }

        public void ScrollForExpand(int rootIndex, bool hasTransition = true)
        {
            var infoList = treeLoop.InfoList;
            if (rootIndex < 0 || rootIndex >= infoList.Count)
            {
                return;
            }

            // Drops any pending focus callback, so a smooth move started here finishes without
            // one.
            onFocusComplete = null;

            var dimension = (int)treeLoop.Direction;  //滑动方向 纵向滑动
            //显示区域单边的长度
            var visualSize = GeometryUtil.GetSize(rectTransform, dimension);

            //contentTransform 区域单边长度
            var contentSize = GeometryUtil.GetSize(scrollRect.content, dimension);

            //跳转到指定节点，如果被强制收起后，被选中的节点应该显示指定展开状态
            //没有被强制收起前，被选中的节点显示指定展开状态，且 正常展开状态的（可见）应该显示
            var posSize = 0f;
            // Includes the target root itself, counting all its children as fully shown whatever
            // its current ratio.
            for (var i = 0; i <= rootIndex; i++)
            {
                var rootInfo = infoList[i];
                // rootInfo.length ：根节点长度（即dat数据中的rootlength）
                posSize += rootInfo.length;
                // rootInfo.childNodeLength : 子节点长度（dat数据中的childNodeLength）
                // ChildMaskRatio : 子节点遮罩比率  >0:顶部显示   <0:底部显示,该值的绝对值越大表示子节点开放的比例越高
                // 该节点下子节点的行数 childNodeInfoList.Count / childNodeCountEachLine（向上取整）
                var lineCount = Mathf.CeilToInt((float)rootInfo.childNodeInfoList.Count / rootInfo.childNodeCountEachLine);
                if (i == rootIndex)
                {
                    posSize += rootInfo.childNodeLength*lineCount;
                }
                else
                {
                    posSize += rootInfo.childNodeLength*Mathf.Abs(rootInfo.ChildMaskRatio)*lineCount;
                }
            }

            // Scrolls only when this span is larger than the viewport, and then always to the far
            // end (normalized 1, flipped to 0, the bottom, when vertical); otherwise the position
            // is left alone.
            if (posSize > visualSize)
            {
                var newNormalizedPos = 1f;

                //如果是纵向拉动， 被选中的元素应该显示在 容器的上侧，而不是显示在下侧，需要调整 
                if (treeLoop.Direction == ScrollDir.Vertical)
                {
                    newNormalizedPos = 1 - newNormalizedPos;
                }

                if (hasTransition)
                {
                    targetNormalizedPos = newNormalizedPos;
                }
                else
                {
                    treeLoop.NormalizedScrollPos = GeometryUtil.ChangeVector2(
                        scrollRect.normalizedPosition, dimension, newNormalizedPos);
                }
            }
        }

        private void LateUpdate()
        {
            int dimension = (int)treeLoop.Direction;
            // Runs only while a target is pending.
            if (Math.Abs(targetNormalizedPos + 1) > 0.001f)
            {
                SmoothMove(dimension, targetNormalizedPos, () =>
                {
                    targetNormalizedPos = -1;
                    //移动完成的回调
                    if (onFocusComplete != null)
                    {
                        onFocusComplete();
                        onFocusComplete = null;
                    }
                });
            }
        }

        private void SmoothMove(int scrollDir, float targetPos, UnityAction moveEndDelegate)
        {
            // Velocity starts at 0 on each call, so each frame's SmoothDamp step starts fresh from
            // the current position instead of continuing a tracked speed.
            var currentVelocity = 0f;
            var relPos = Mathf.SmoothDamp(treeLoop.NormalizedScrollPos[scrollDir], targetPos, ref currentVelocity, smoothTime);

            var moveEnd = Mathf.Abs(relPos - targetPos) < 0.001f;
            if (moveEnd)
            {
                relPos = targetPos;
            }
            else
            {
                // While moving, the damped speed replaces the ScrollRect's velocity on that axis;
                // on the final step the velocity is left unchanged.
                scrollRect.velocity = GeometryUtil.ChangeVector2(
                    scrollRect.velocity, scrollDir, currentVelocity);
            }

            scrollRect.normalizedPosition = GeometryUtil.ChangeVector2(treeLoop.NormalizedScrollPos, scrollDir, relPos);
            // Calls TreeLoop directly, so the visible cells are refreshed in the same frame as the
            // move.
            treeLoop.OnScrollRectValueChange(scrollRect.normalizedPosition);
            if (moveEnd)
            {
                moveEndDelegate();
            }
        }
    }

}
