// Stand-in for the Unity engine's UnityEngine.AnimationEvent: a call keyed in an AnimationClip at a
// time, to the method of that name on the scripts of the animated GameObject.
namespace UnityEngine
{
    public sealed class AnimationEvent
    {
        /// <summary>
        /// Seconds from the start of the clip.
        /// </summary>
        public float time { get; set; }

        public string functionName { get; set; }
    }
}
