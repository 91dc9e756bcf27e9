// Stand-in for the Unity engine's UnityEngine.EventSystems.PointerEventData: the data of one pointer
// (mouse or touch) event. The game passes it through to its handlers and reads nothing from it.
namespace UnityEngine.EventSystems
{
    public class PointerEventData : BaseEventData
    {
    }
}
