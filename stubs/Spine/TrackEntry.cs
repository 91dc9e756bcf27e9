// Stand-in for Spine's Spine.TrackEntry: an animation playing (or queued) on a track of an AnimationState.
namespace Spine
{
    public class TrackEntry
    {
        internal TrackEntry(int trackIndex, Animation animation, bool loop)
        {
            TrackIndex = trackIndex;
            Animation = animation;
            Loop = loop;
        }

        public int TrackIndex { get; }

        public Animation Animation { get; }

        public bool Loop { get; set; }

        /// <summary>
        /// Seconds played, growing past the duration (a looping entry goes round again).
        /// </summary>
        public float TrackTime { get; set; }

        public float TimeScale { get; set; } = 1f;

        /// <summary>
        /// For a queued entry: seconds after the start of the entry before it when this one starts.
        /// </summary>
        public float Delay { get; set; }

        public float AnimationEnd { get { return Animation.Duration; } }

        /// <summary>
        /// The entry queued to follow this one, or null.
        /// </summary>
        public TrackEntry Next { get; internal set; }

        internal bool m_Stepped;

        public override string ToString()
        {
            return Animation.Name;
        }
    }
}
