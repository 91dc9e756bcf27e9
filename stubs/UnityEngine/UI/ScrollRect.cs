// Stand-in for the Unity engine's UnityEngine.UI.ScrollRect: a scrolled view whose onValueChanged runs
// with the normalized scroll position (each axis 0 to 1) when the content moves.
using UnityEngine.EventSystems;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class ScrollRect : UIBehaviour
    {
        public UnityEvent<Vector2> onValueChanged { get; set; } = new UnityEvent<Vector2>();
    }
}
