// Stand-in for the Unity engine's UnityEngine.EventSystems.IBeginDragHandler: called when a drag starts.
namespace UnityEngine.EventSystems
{
    public interface IBeginDragHandler
    {
        void OnBeginDrag(PointerEventData eventData);
    }
}
