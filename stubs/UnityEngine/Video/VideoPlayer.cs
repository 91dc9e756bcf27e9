// Stand-in for the Unity engine's UnityEngine.Video namespace, which DelegateFactory.cs opens: the
// video player type only; nothing plays.
namespace UnityEngine.Video
{
    public sealed class VideoPlayer : Behaviour
    {
    }
}
