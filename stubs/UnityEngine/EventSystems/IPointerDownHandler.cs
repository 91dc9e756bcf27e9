// Stand-in for the Unity engine's UnityEngine.EventSystems.IPointerDownHandler: receives a press on the object.
namespace UnityEngine.EventSystems
{
    public interface IPointerDownHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }
}
