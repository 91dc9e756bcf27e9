/*
 * Animates scrolling of the IrregularLoop on the same object when inserting rows, appending rows
 * and focusing a row. AddCell and AppendCell change the loop's rows and re-run its layout while
 * keeping the shown cells; with a transition, they aim at the end of the list. FocusCell computes
 * a normalized target for any row. The target lives in targetNormalizedPos, where -1 means idle.
 * Each LateUpdate with a target in 0..1 moves one SmoothDamp step toward it and has the loop swap
 * visible cells, then resets the target to -1 once within 0.001.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Framework
{
    [RequireComponent(typeof(IrregularLoop))]
    public class IrregularTransition : MonoBehaviour
    {
        ScrollRect m_scrollRect;
        IrregularLoop m_irregularLoop;
        RectTransform m_rectTransform;

        /// <summary>
        /// Approximate time, in seconds, that SmoothDamp takes to reach the target.
        /// </summary>
        float smoothTime = 0.05f;

        /// <summary>
        /// Target along the scroll axis; -1, or any value outside 0..1, means no transition is
        /// running.
        /// </summary>
        float targetNormalizedPos = -1;

        /// <summary>
        /// Components are looked up on first use and cached.
        /// </summary>
        ScrollRect scrollRect
        {
            get { return m_scrollRect ?? (m_scrollRect = gameObject.GetComponent<ScrollRect>()); }
        }
        IrregularLoop irregularLoop
        {
            get { return m_irregularLoop ?? (m_irregularLoop = gameObject.GetComponent<IrregularLoop>()); }
        }
        RectTransform rectTransform
        {
            get { return m_rectTransform ?? (m_rectTransform = gameObject.GetComponent<RectTransform>()); }
        }

        public static IrregularTransition Get(GameObject go)
        {
            IrregularTransition transition = go.AddComponentOnce<IrregularTransition>();
            return transition;
        }

        /// <summary>
        /// 添加一个Cell到某一个索引里
        /// </summary>
        /// <param name="irregularInfo"></param>
        /// <param name="index"></param>
        /// <param name="hasTransition"></param>
        public RectTransform AddCell(IrregularInfo irregularInfo, int index, bool hasTransition = true)
        {
            // SetValue replaces the row at index in the existing array, so index must already be
            // in range because the list does not grow. The layout is then recomputed while keeping
            // existing cells.
            irregularLoop.InfoList.SetValue(irregularInfo, index);
            irregularLoop.UpdateCells(true, false);
            if (hasTransition)
            {
                SetTransition();
            }
            // Null when the row is not in view yet; the transition only starts on the next
            // LateUpdate.
            return irregularLoop.GetRenderCellRect(index);
        }

        /// <summary>
        /// 在列表尾部新加一个Cell
        /// 走动画要求Pivot为Center~Bottom范围内
        /// </summary>
        /// <param name="irregularInfo"></param>
        /// <param name="hasTransition"></param>
        public RectTransform AppendCell(IrregularInfo irregularInfo, bool hasTransition = true)
        {
            // An array can't grow in place: a copy one longer, holding the new row last, replaces it.
            var infoList = new IrregularInfo[irregularLoop.InfoList.Length + 1];
            // Every existing row must be an IrregularInfo for this copy into the typed array to
            // succeed.
            irregularLoop.InfoList.CopyTo(infoList, 0);
            infoList[infoList.Length - 1] = irregularInfo;
            irregularLoop.UpdateIrregularInfo(infoList, true, false);
            if (hasTransition)
            {
                SetTransition();
            }
            // Null if the new last row is outside the current view.
            return irregularLoop.GetRenderCellRect(infoList.Length - 1);
        }

        public void FocusLastCell(bool hasTransition = false)
        {
            var infoList = irregularLoop.InfoList;
            if (infoList != null && infoList.Length > 0)
            {
                FocusCell(infoList.Length - 1, hasTransition);
            }
        }

        /// <summary>
        /// 聚焦该索引对应的Cell
        /// </summary>
        /// <param name="cellIndex"></param>
        /// <param name="hasTransition"></param>
        public void FocusCell(int cellIndex, bool hasTransition = true)
        {
            var infoList = irregularLoop.InfoList;
            if(cellIndex < 0 || cellIndex >= infoList.Length)
            {
                return;
            }

            //计算移动距离
            int dir = (int)irregularLoop.Direction;
            float loopSize = rectTransform.GetSize(dir);
            float contentSize = scrollRect.content.GetSize(dir);
            float itemOffset = 0;
            // The offset is the sum of the lengths of the earlier rows, which equals the row's
            // start position in CalculateAllCellsPosition.
            for(int i = 0; i < cellIndex; i++)
            {
                var item = infoList[i] as IrregularInfo;
                itemOffset += item.lineWidth;
            }
            //normalized
            float normalizedOffset = itemOffset / (contentSize - loopSize);
            //垂直滚动+反转
            if (irregularLoop.Direction == ScrollDir.Vertical)
            {
                normalizedOffset = 1 - normalizedOffset;
            }
            // Example with rows of 100, content 1000 and viewport 400: row 5 gives 500 / 600 =
            // 0.83, inverted to 0.17 when vertical; row 8 gives 1.33, inverted to -0.33 and
            // clamped to 0.
            normalizedOffset = Mathf.Clamp01(normalizedOffset);
            //动态变化
            if (hasTransition)
            {
                targetNormalizedPos = normalizedOffset;
            }
            else//瞬时变化
            {
                // Going through NormalizedScrollPos triggers the loop's full refresh.
                irregularLoop.NormalizedScrollPos = scrollRect.normalizedPosition.ChangeVector2(dir, normalizedOffset);
            }
        }

        void SetTransition()
        {
            if (irregularLoop.Direction == ScrollDir.Horizontal)
            {
                // Horizontal 1 is the right end and vertical 0 is the bottom, so both aim at the
                // last rows.
                targetNormalizedPos = 1;
            }
            else
            {
                targetNormalizedPos = 0;
            }
        }

        void LateUpdate()
        {
            int dir = (int)irregularLoop.Direction;
            //如果不合法，动态变化调用失败自己取消过渡即可（一帧可以接受）
            if (targetNormalizedPos >= 0 && targetNormalizedPos <= 1)
            {
                SmoothMove(dir, targetNormalizedPos, () =>
                {
                    //取消过渡
                    targetNormalizedPos = -1;
                });
            }
        }

        void SmoothMove(int scrollDir, float targetPos, UnityEngine.Events.UnityAction moveEndDelegate)
        {
            // velocity starts at zero on each call, so each frame's step is computed from rest.
            // The result is also written into the ScrollRect's own velocity on that axis.
            var velocity = 0f;

            var newPos = Mathf.SmoothDamp(irregularLoop.NormalizedScrollPos[scrollDir], targetPos, ref velocity, smoothTime);
            //结束移动
            var moveEnd = Mathf.Abs(newPos - targetPos) < 0.001;
            if (moveEnd)
            {
                newPos = targetPos;
            }
            else
            {
                scrollRect.velocity = scrollRect.velocity.ChangeVector2(scrollDir, velocity);
            }

            // Setting the ScrollRect directly skips the loop's full refresh; the explicit call
            // then swaps only the cells entering or leaving the view.
            scrollRect.normalizedPosition = irregularLoop.NormalizedScrollPos.ChangeVector2(scrollDir, newPos);
            irregularLoop.OnScrollRectValueChange(scrollRect.normalizedPosition);

            if (moveEnd)
            {
                moveEndDelegate();
            }
        }
    }
}
