// Stand-in for Spine's Spine.Event: an event keyed in an animation at a time, with its string value.
namespace Spine
{
    public class Event
    {
        public Event(float time, EventData data)
        {
            Time = time;
            Data = data;
        }

        public EventData Data { get; }

        /// <summary>
        /// Seconds from the start of the animation.
        /// </summary>
        public float Time { get; }

        public string String { get; set; }
    }
}
