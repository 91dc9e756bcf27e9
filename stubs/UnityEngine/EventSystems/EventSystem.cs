// Stand-in for the Unity engine's UnityEngine.EventSystems.EventSystem: the current event system (the
// one last enabled) and whether the pointer (Input.mousePosition) is over UI: inside the rectangle of
// an active Graphic that takes raycasts, on an enabled canvas (seen through the root canvas's camera
// unless it is Screen Space - Overlay). Nothing else of event handling is done here.
using UnityEngine.UI;

namespace UnityEngine.EventSystems
{
    public class EventSystem : UIBehaviour
    {
        public static EventSystem current { get; set; }

        protected virtual void OnEnable()
        {
            current = this;
        }

        protected virtual void OnDisable()
        {
            if (current == this)
            {
                current = null;
            }
        }

        public bool IsPointerOverGameObject()
        {
            Vector2 pointer = Input.mousePosition;
            foreach (Transform t in Lifecycle.AllTransforms())
            {
                foreach (Graphic graphic in t.GetComponents<Graphic>())
                {
                    Canvas canvas = graphic.GetComponentInParent<Canvas>();
                    if (!graphic.raycastTarget || !graphic.isActiveAndEnabled || canvas == null || !canvas.isActiveAndEnabled)
                    {
                        continue;
                    }
                    Canvas root = canvas.rootCanvas;
                    Camera cam = root.renderMode == RenderMode.ScreenSpaceOverlay ? null : root.worldCamera;
                    if (RectTransformUtility.RectangleContainsScreenPoint((RectTransform)graphic.transform, pointer, cam))
                    {
                        return true;
                    }
                }
            }
            return false;
        }
    }
}
