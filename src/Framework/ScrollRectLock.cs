/*
 * Watches how far a vertical ScrollRect is from its bottom and notifies lockAction when that
 * distance crosses lockThreshold. It can also restore the view after the content grows: BeforeLock
 * records the content height and anchored y, and LockPosition, called after the change, sets the
 * position from those values.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Framework
{
    [RequireComponent(typeof(ScrollRect))]
    public class ScrollRectLock : MonoBehaviour
    {
        public float lockThreshold;
        public System.Action<bool> lockAction;

        private ScrollRect scrollRect;
        private bool hasLock = false;
        public bool lockForever = true;

        private float lastContentHeight = float.MinValue;
        private float lastContentYPos = float.MinValue;


        public bool AutoLock { get { return hasLock; } }

        // Use this for initialization
        void Start()
        {
            scrollRect = gameObject.GetComponent<ScrollRect>();
        }

        public void BeforeLock()
        {
            lastContentHeight = scrollRect.content.GetHeight();
            lastContentYPos = scrollRect.content.anchoredPosition.y;
        }

        public bool LockPosition()
        {
            float contentHeight = scrollRect.content.GetHeight();
            float viewportHeight = (scrollRect.transform as RectTransform).GetHeight();

            // Taking anchored y as the offset scrolled from the top, distGrow is the distance from
            // the viewport top to the content bottom, and that distance is kept. Example: height
            // 1000 and y 300 give 700; after growing to 1500 with a 400 viewport, the position
            // becomes 1 - 800 / 1100 = 0.27.
            float distGrow = lastContentHeight - lastContentYPos;
            float targetNormalizedPos = 1f - (contentHeight - distGrow) / ((contentHeight - viewportHeight));

            scrollRect.verticalNormalizedPosition = targetNormalizedPos;
            return true;
        }

        public void ResetHasLock()
        {
            hasLock = false;
        }

        void LateUpdate()
        {
            if (!lockForever && lockAction != null)
            {
                float contentHeight = scrollRect.content.GetHeight();
                float viewportHeight = (scrollRect.transform as RectTransform).GetHeight();
                float normalizedPos = scrollRect.verticalNormalizedPosition;
                // Normalized 0 is the bottom, so this is the offset from the bottom; lockAction
                // fires only when that offset crosses lockThreshold.
                float distance = (contentHeight - viewportHeight) * normalizedPos;

                if (hasLock && distance <= lockThreshold)
                {
                    hasLock = false;
                    lockAction(false);
                }
                else if (!hasLock && distance > lockThreshold)
                {
                    hasLock = true;
                    lockAction(true);
                }
            }
        }
    }
}
