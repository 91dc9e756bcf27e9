// Stand-in for the Unity engine's UnityEngine.AudioSource: a component type only; nothing plays.
namespace UnityEngine
{
    public sealed class AudioSource : Behaviour
    {
    }
}
