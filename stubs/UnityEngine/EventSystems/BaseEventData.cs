// Stand-in for the Unity engine's UnityEngine.EventSystems.BaseEventData: the data an event system hands
// to the handlers of one event. The game passes it through and reads nothing from it.
namespace UnityEngine.EventSystems
{
    public class BaseEventData
    {
    }
}
