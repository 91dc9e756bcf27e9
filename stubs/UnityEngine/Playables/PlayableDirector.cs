// Stand-in for the Unity engine's UnityEngine.Playables namespace, which the game's code names in a
// using directive but takes nothing from; a namespace only exists with a type in it.
namespace UnityEngine.Playables
{
    public class PlayableDirector
    {
    }
}
