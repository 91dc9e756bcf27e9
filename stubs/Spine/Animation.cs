// Stand-in for Spine's Spine.Animation. The skeleton runtime is not rebuilt: an animation is a name,
// a duration and the events keyed in it (no timelines move the bones).
using System.Collections.Generic;

namespace Spine
{
    public class Animation
    {
        public Animation(string name, float duration)
        {
            Name = name;
            Duration = duration;
        }

        public string Name { get; }

        /// <summary>
        /// Seconds from the start to the end of the animation.
        /// </summary>
        public float Duration { get; set; }

        /// <summary>
        /// The events keyed in the animation, each at its Time; AnimationState fires them as a track
        /// plays past them.
        /// </summary>
        public List<Event> Events { get; } = new List<Event>();
    }
}
