// Stand-in for the Unity engine's UnityEngine.UI.ScrollRect: content moved inside a view (the viewport, or
// the ScrollRect's own rectangle when there is none). On each axis the normalized position is
// (view min - content min) / (content size - view size), both rectangles taken in the view's space: 0 is
// the left or bottom end, 1 the right or top end. In its LateUpdate the ScrollRect moves the content by
// its velocity (units a second, slowing by the rate 0.135 a second and stopping under 1 unit a second),
// then raises onValueChanged when the content or the view moved or changed size since the last check.
// There is no dragging and no pull back into range: content set past an end stays there.
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public class ScrollRect : UIBehaviour
    {
        private const float DecelerationRate = 0.135f;

        private UnityEvent<Vector2> m_OnValueChanged = new UnityEvent<Vector2>();
        private Vector2 m_Velocity;
        private bool m_HasChecked;
        private Rect m_CheckedContent;
        private Rect m_CheckedView;

        public RectTransform content { get; set; }

        public RectTransform viewport { get; set; }

        public bool horizontal { get; set; } = true;

        public Vector2 velocity
        {
            get { return m_Velocity; }
            set { m_Velocity = value; }
        }

        public UnityEvent<Vector2> onValueChanged
        {
            get { return m_OnValueChanged; }
            set { m_OnValueChanged = value; }
        }

        public Vector2 normalizedPosition
        {
            get { return new Vector2(GetNormalizedPosition(0), GetNormalizedPosition(1)); }
            set
            {
                SetNormalizedPosition(value.x, 0);
                SetNormalizedPosition(value.y, 1);
            }
        }

        public float horizontalNormalizedPosition
        {
            get { return GetNormalizedPosition(0); }
            set { SetNormalizedPosition(value, 0); }
        }

        public float verticalNormalizedPosition
        {
            get { return GetNormalizedPosition(1); }
            set { SetNormalizedPosition(value, 1); }
        }

        public void StopMovement()
        {
            m_Velocity = Vector2.zero;
        }

        private RectTransform ViewRect
        {
            get { return viewport != null ? viewport : (RectTransform)transform; }
        }

        /// <summary>
        /// The content's rectangle in the view's local space.
        /// </summary>
        private Rect ContentBounds()
        {
            Vector3[] corners = new Vector3[4];
            content.GetWorldCorners(corners);
            float xMin = float.MaxValue, yMin = float.MaxValue, xMax = float.MinValue, yMax = float.MinValue;
            foreach (Vector3 corner in corners)
            {
                Vector3 p = ViewRect.InverseTransformPoint(corner);
                xMin = Mathf.Min(xMin, p.x);
                yMin = Mathf.Min(yMin, p.y);
                xMax = Mathf.Max(xMax, p.x);
                yMax = Mathf.Max(yMax, p.y);
            }
            return new Rect(xMin, yMin, xMax - xMin, yMax - yMin);
        }

        /// <summary>
        /// When the content is no longer than the view there is nothing to scroll: 1 when the content
        /// starts after the view's start, else 0.
        /// </summary>
        private float GetNormalizedPosition(int axis)
        {
            Rect view = ViewRect.rect;
            Rect bounds = ContentBounds();
            float range = bounds.size[axis] - view.size[axis];
            if (range <= 0f)
            {
                return view.min[axis] > bounds.min[axis] ? 1f : 0f;
            }
            return (view.min[axis] - bounds.min[axis]) / range;
        }

        /// <summary>
        /// Moves the content so that its start lies value * (content size - view size) before the
        /// view's start.
        /// </summary>
        private void SetNormalizedPosition(float value, int axis)
        {
            Rect view = ViewRect.rect;
            Rect bounds = ContentBounds();
            Vector2 delta = Vector2.zero;
            delta[axis] = view.min[axis] - value * (bounds.size[axis] - view.size[axis]) - bounds.min[axis];
            MoveContent(delta);
        }

        /// <summary>
        /// Moves the content by a distance given in the view's space.
        /// </summary>
        private void MoveContent(Vector2 delta)
        {
            if (delta.x == 0f && delta.y == 0f)
            {
                return;
            }
            Transform view = ViewRect;
            content.position += view.TransformPoint(delta) - view.TransformPoint(Vector3.zero);
        }

        private void LateUpdate()
        {
            if (content == null)
            {
                return;
            }
            float deltaTime = Time.unscaledDeltaTime;
            if ((m_Velocity.x != 0f || m_Velocity.y != 0f) && deltaTime > 0f)
            {
                MoveContent(m_Velocity * deltaTime);
                m_Velocity *= Mathf.Pow(DecelerationRate, deltaTime);
                if (Mathf.Abs(m_Velocity.x) < 1f)
                {
                    m_Velocity.x = 0f;
                }
                if (Mathf.Abs(m_Velocity.y) < 1f)
                {
                    m_Velocity.y = 0f;
                }
            }

            Rect contentBounds = ContentBounds();
            Rect viewBounds = ViewRect.rect;
            if (!m_HasChecked || contentBounds != m_CheckedContent || viewBounds != m_CheckedView)
            {
                m_HasChecked = true;
                m_CheckedContent = contentBounds;
                m_CheckedView = viewBounds;
                m_OnValueChanged.Invoke(normalizedPosition);
            }
        }
    }
}
