// Stand-in for the Unity engine's UnityEngine.AudioClip: a named clip, no samples, and the callback
// types of a streamed clip.
namespace UnityEngine
{
    public sealed class AudioClip : Object
    {
        public delegate void PCMReaderCallback(float[] data);

        public delegate void PCMSetPositionCallback(int position);
    }
}
