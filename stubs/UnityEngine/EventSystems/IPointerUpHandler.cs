// Stand-in for the Unity engine's UnityEngine.EventSystems.IPointerUpHandler: receives the release of a press that began on the object.
namespace UnityEngine.EventSystems
{
    public interface IPointerUpHandler
    {
        void OnPointerUp(PointerEventData eventData);
    }
}
