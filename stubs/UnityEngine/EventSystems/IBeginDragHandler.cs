// Stand-in for the Unity engine's UnityEngine.EventSystems.IBeginDragHandler: receives the start of a drag that began on the object.
namespace UnityEngine.EventSystems
{
    public interface IBeginDragHandler
    {
        void OnBeginDrag(PointerEventData eventData);
    }
}
