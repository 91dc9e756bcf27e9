// Stand-in for Spine's Spine.AnimationState: plays animations by name on numbered tracks, moves their
// time on in Update, and reports Start, Interrupt, End, Complete and the keyed events as Spine does.
// Nothing is mixed or applied to the bones.
using System;
using System.Collections.Generic;

namespace Spine
{
    public class AnimationState
    {
        public delegate void TrackEntryDelegate(TrackEntry trackEntry);

        public delegate void TrackEntryEventDelegate(TrackEntry trackEntry, Event e);

        /// <summary>An entry became the current one of its track.</summary>
        public event TrackEntryDelegate Start;
        /// <summary>Another entry took the place of the current one.</summary>
        public event TrackEntryDelegate Interrupt;
        /// <summary>The entry is no longer the current one (replaced or cleared).</summary>
        public event TrackEntryDelegate End;
        /// <summary>The entry reached its end (each time round when it loops).</summary>
        public event TrackEntryDelegate Complete;
        /// <summary>The entry played past a keyed event.</summary>
        public event TrackEntryEventDelegate Event;

        private readonly List<TrackEntry> m_Tracks = new List<TrackEntry>();

        public AnimationState(SkeletonData data)
        {
            Data = data;
        }

        public SkeletonData Data { get; }

        public float TimeScale { get; set; } = 1f;

        /// <summary>
        /// The current entry of the track, or null.
        /// </summary>
        public TrackEntry GetCurrent(int trackIndex)
        {
            return trackIndex >= 0 && trackIndex < m_Tracks.Count ? m_Tracks[trackIndex] : null;
        }

        public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
        {
            return SetAnimation(trackIndex, Find(animationName), loop);
        }

        /// <summary>
        /// Plays the animation on the track from its start, in place of the current entry and its queue.
        /// </summary>
        public TrackEntry SetAnimation(int trackIndex, Animation animation, bool loop)
        {
            if (animation == null)
            {
                throw new ArgumentNullException("animation", "animation cannot be null.");
            }
            TrackEntry current = GetCurrent(trackIndex);
            if (current != null)
            {
                current.Next = null;
                Raise(Interrupt, current);
            }
            return Begin(trackIndex, new TrackEntry(trackIndex, animation, loop));
        }

        /// <summary>
        /// Queues the animation after the last entry of the track: delay seconds after that entry's
        /// start, or when delay is 0 or less, at its end plus delay. On an empty track it plays now.
        /// </summary>
        public TrackEntry AddAnimation(int trackIndex, Animation animation, bool loop, float delay)
        {
            if (animation == null)
            {
                throw new ArgumentNullException("animation", "animation cannot be null.");
            }
            TrackEntry last = GetCurrent(trackIndex);
            if (last == null)
            {
                return SetAnimation(trackIndex, animation, loop);
            }
            while (last.Next != null)
            {
                last = last.Next;
            }
            TrackEntry entry = new TrackEntry(trackIndex, animation, loop);
            entry.Delay = delay <= 0f ? Math.Max(0f, last.AnimationEnd + delay) : delay;
            last.Next = entry;
            return entry;
        }

        /// <summary>
        /// Ends the current entry of the track and drops its queue.
        /// </summary>
        public void ClearTrack(int trackIndex)
        {
            TrackEntry current = GetCurrent(trackIndex);
            if (current == null)
            {
                return;
            }
            m_Tracks[trackIndex] = null;
            current.Next = null;
            Raise(End, current);
        }

        /// <summary>
        /// Moves every track on by delta seconds (times TimeScale and the entry's TimeScale), starting
        /// queued entries when they are due.
        /// </summary>
        public void Update(float delta)
        {
            for (int i = 0; i < m_Tracks.Count; i++)
            {
                TrackEntry entry = m_Tracks[i];
                if (entry == null)
                {
                    continue;
                }
                float step = delta * TimeScale * entry.TimeScale;
                TrackEntry next = entry.Next;
                while (next != null && entry.TrackTime + step >= next.Delay)
                {
                    float left = entry.TrackTime + step - next.Delay;
                    Advance(entry, next.Delay - entry.TrackTime);
                    if (m_Tracks[i] != entry)
                    {
                        break;
                    }
                    Raise(Interrupt, entry);
                    Begin(i, next);
                    entry = next;
                    next = entry.Next;
                    step = left;
                }
                if (m_Tracks[i] == entry)
                {
                    Advance(entry, step);
                }
            }
        }

        private Animation Find(string animationName)
        {
            Animation animation = Data.FindAnimation(animationName);
            if (animation == null)
            {
                throw new ArgumentException("Animation not found: " + animationName, "animationName");
            }
            return animation;
        }

        private TrackEntry Begin(int trackIndex, TrackEntry entry)
        {
            while (m_Tracks.Count <= trackIndex)
            {
                m_Tracks.Add(null);
            }
            TrackEntry old = m_Tracks[trackIndex];
            m_Tracks[trackIndex] = entry;
            if (old != null)
            {
                Raise(End, old);
            }
            Raise(Start, entry);
            return entry;
        }

        /// <summary>
        /// Moves the entry's time on, firing the events it passes and Complete at each end it reaches.
        /// </summary>
        private void Advance(TrackEntry entry, float step)
        {
            float from = entry.TrackTime;
            float to = from + Math.Max(0f, step);
            bool first = !entry.m_Stepped;
            entry.m_Stepped = true;
            entry.TrackTime = to;
            float duration = entry.AnimationEnd;
            int lastRound = entry.Loop && duration > 0f ? (int)Math.Floor(to / duration) : 0;
            for (int round = entry.Loop && duration > 0f ? (int)Math.Floor(from / duration) : 0; round <= lastRound; round++)
            {
                foreach (Event e in entry.Animation.Events)
                {
                    float at = round * duration + e.Time;
                    if ((first ? at >= from : at > from) && at <= to)
                    {
                        TrackEntryEventDelegate handler = Event;
                        if (handler != null)
                        {
                            handler(entry, e);
                        }
                    }
                }
                float end = (round + 1) * duration;
                if (end > from && end <= to || duration <= 0f && first)
                {
                    Raise(Complete, entry);
                }
            }
        }

        private static void Raise(TrackEntryDelegate handler, TrackEntry entry)
        {
            if (handler != null)
            {
                handler(entry);
            }
        }
    }
}
