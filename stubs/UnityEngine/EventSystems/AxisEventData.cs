// Stand-in for the Unity engine's UnityEngine.EventSystems.AxisEventData: the data of a move (axis)
// event. The game only names the type.
namespace UnityEngine.EventSystems
{
    public class AxisEventData : BaseEventData
    {
    }
}
