// Stand-in for the Unity engine's UnityEngine.EventSystems.IEndDragHandler: called when a drag ends.
namespace UnityEngine.EventSystems
{
    public interface IEndDragHandler
    {
        void OnEndDrag(PointerEventData eventData);
    }
}
