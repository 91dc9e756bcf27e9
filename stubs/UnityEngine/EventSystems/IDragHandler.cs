// Stand-in for the Unity engine's UnityEngine.EventSystems.IDragHandler: receives each move of the pointer during a drag.
namespace UnityEngine.EventSystems
{
    public interface IDragHandler
    {
        void OnDrag(PointerEventData eventData);
    }
}
