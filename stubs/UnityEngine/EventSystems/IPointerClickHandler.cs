// Stand-in for the Unity engine's UnityEngine.EventSystems.IPointerClickHandler: receives a press and release on the same object (a click).
namespace UnityEngine.EventSystems
{
    public interface IPointerClickHandler
    {
        void OnPointerClick(PointerEventData eventData);
    }
}
