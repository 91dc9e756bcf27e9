// Stand-in for the Unity engine's UnityEngine.Canvas: nothing is drawn, but a root canvas lays out its
// RectTransform as Unity does: Screen Space - Overlay covers the screen in world units of pixels (centre
// at half the screen size); Screen Space - Camera faces its camera at planeDistance, filling its view;
// World Space is left alone. This happens when the canvas is added or changed, and every frame.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum RenderMode
    {
        ScreenSpaceOverlay = 0,
        ScreenSpaceCamera = 1,
        WorldSpace = 2
    }

    [RequireComponent(typeof(RectTransform))]
    public sealed class Canvas : Behaviour
    {
        public delegate void WillRenderCanvases();

        private static readonly List<Canvas> s_Canvases = new List<Canvas>();

        private RenderMode m_RenderMode = RenderMode.ScreenSpaceOverlay;
        private Camera m_WorldCamera;
        private float m_ScaleFactor = 1f;
        private float m_PlaneDistance = 100f;

        public int sortingOrder { get; set; }
        public bool overrideSorting { get; set; }

        public RenderMode renderMode
        {
            get { return m_RenderMode; }
            set { m_RenderMode = value; DriveRootRect(); }
        }

        public Camera worldCamera
        {
            get { return m_WorldCamera; }
            set { m_WorldCamera = value; DriveRootRect(); }
        }

        /// <summary>
        /// No other Canvas above it in the hierarchy.
        /// </summary>
        public bool isRootCanvas
        {
            get
            {
                for (Transform t = transform.parent; t != null; t = t.parent)
                {
                    if (t.GetComponent<Canvas>() != null)
                    {
                        return false;
                    }
                }
                return true;
            }
        }

        /// <summary>
        /// The Canvas nearest the root among this one and its parents.
        /// </summary>
        public Canvas rootCanvas
        {
            get
            {
                Canvas root = this;
                for (Transform t = transform.parent; t != null; t = t.parent)
                {
                    Canvas canvas = t.GetComponent<Canvas>();
                    if (canvas != null)
                    {
                        root = canvas;
                    }
                }
                return root;
            }
        }

        internal override void OnAttachedInternal()
        {
            s_Canvases.Add(this);
            DriveRootRect();
        }

        internal override void OnDestroyedInternal()
        {
            s_Canvases.Remove(this);
        }

        /// <summary>
        /// Lays out a root canvas's RectTransform for its render mode.
        /// </summary>
        private void DriveRootRect()
        {
            RectTransform rt = transform as RectTransform;
            if (rt == null || !isRootCanvas)
            {
                return;
            }
            Camera cam = m_RenderMode == RenderMode.ScreenSpaceCamera ? m_WorldCamera : null;
            if (m_RenderMode == RenderMode.WorldSpace)
            {
                return;
            }
            Rect pixels = cam != null ? cam.pixelRect : new Rect(0f, 0f, Screen.width, Screen.height);
            rt.anchorMin = Vector2.zero;
            rt.anchorMax = Vector2.zero;
            rt.pivot = new Vector2(0.5f, 0.5f);
            rt.sizeDelta = pixels.size / m_ScaleFactor;
            if (cam == null)
            {
                rt.rotation = Quaternion.identity;
                rt.position = new Vector3(pixels.width * 0.5f, pixels.height * 0.5f, 0f);
                rt.localScale = new Vector3(m_ScaleFactor, m_ScaleFactor, m_ScaleFactor);
                return;
            }
            float viewHeight = cam.orthographic
                ? 2f * cam.orthographicSize
                : 2f * m_PlaneDistance * Mathf.Tan(cam.fieldOfView * 0.5f * Mathf.Deg2Rad);
            float scale = pixels.height > 0f ? viewHeight * m_ScaleFactor / pixels.height : 1f;
            rt.rotation = cam.transform.rotation;
            rt.position = cam.ViewportToWorldPoint(new Vector3(0.5f, 0.5f, m_PlaneDistance));
            rt.localScale = new Vector3(scale, scale, scale);
        }

        /// <summary>
        /// Called by the frame loop before the end of the frame: lays out the root canvases.
        /// </summary>
        internal static void UpdateCanvasesInternal()
        {
            foreach (Canvas canvas in s_Canvases.ToArray())
            {
                if (canvas.isActiveAndEnabled)
                {
                    canvas.DriveRootRect();
                }
            }
        }
    }
}
