// Stand-in for the Unity engine's UnityEngine.AudioClip: a named clip, no samples.
namespace UnityEngine
{
    public sealed class AudioClip : Object
    {
    }
}
