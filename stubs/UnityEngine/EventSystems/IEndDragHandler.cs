// Stand-in for the Unity engine's UnityEngine.EventSystems.IEndDragHandler: receives the end of a drag.
namespace UnityEngine.EventSystems
{
    public interface IEndDragHandler
    {
        void OnEndDrag(PointerEventData eventData);
    }
}
