// Stand-in for the Unity engine's UnityEngine.EventSystems.PointerEventData: the pointer event handed to
// the handlers (passed through only).
namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
    }
}
