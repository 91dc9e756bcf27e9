// Stand-in for the Unity engine's UnityEngine.Timeline namespace, which the game's code names in a
// using directive but takes nothing from; a namespace only exists with a type in it.
namespace UnityEngine.Timeline
{
    public class TimelineAsset
    {
    }
}
