// Stand-in for the Spine runtime (spine-csharp): the animation tracks of a skeleton. Each track plays
// one TrackEntry at a time on the time given to Update (scaled by the entry's timeScale) and keeps a
// queue of entries added with AddAnimation. A looping entry raises Complete at the end of each loop;
// a non-looping one raises Complete then End after its animation's Duration and leaves the track.
// Timed events of the animation are raised through Event as the track time passes them.
using System;
using System.Collections.Generic;

namespace Spine
{
    public class AnimationState
    {
        public delegate void TrackEntryDelegate(TrackEntry trackEntry);

        public delegate void TrackEntryEventDelegate(TrackEntry trackEntry, Spine.Event e);

        public event TrackEntryEventDelegate Event;

        private readonly SkeletonData data;
        private readonly List<TrackEntry> tracks = new List<TrackEntry>();

        public AnimationState(SkeletonData data)
        {
            this.data = data;
        }

        public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
        {
            // A name the skeleton data lacks reaches the next overload as null and throws
            // ArgumentNullException, where real Spine throws ArgumentException naming the
            // animation.
            return SetAnimation(trackIndex, data.FindAnimation(animationName), loop);
        }

        // Replaces what the track plays now and drops its queue.
        public TrackEntry SetAnimation(int trackIndex, Animation animation, bool loop)
        {
            if (animation == null)
                throw new ArgumentNullException("animation");
            TrackEntry entry = new TrackEntry(trackIndex, animation, loop);
            TrackEntry current = GetCurrent(trackIndex);
            SetTrack(trackIndex, entry);
            if (current != null)
            {
                current.next = null;
                // End is raised at once and no Interrupt is raised, while real Spine raises
                // Interrupt on the replaced entry and Start on the new one.
                current.RaiseEnd();
            }
            return entry;
        }

        public TrackEntry AddAnimation(int trackIndex, string animationName, bool loop, float delay)
        {
            return AddAnimation(trackIndex, data.FindAnimation(animationName), loop, delay);
        }

        // Queues after the last entry of the track. A delay above 0 counts from the start of the
        // entry before; 0 or less counts from its end (the end of its current loop when it loops).
        // On an empty track the entry starts at once, after a positive delay.
        public TrackEntry AddAnimation(int trackIndex, Animation animation, bool loop, float delay)
        {
            if (animation == null)
                throw new ArgumentNullException("animation");
            TrackEntry entry = new TrackEntry(trackIndex, animation, loop);
            TrackEntry last = GetCurrent(trackIndex);
            if (last == null)
            {
                entry.delay = Math.Max(delay, 0f);
                SetTrack(trackIndex, entry);
                return entry;
            }
            while (last.next != null)
                last = last.next;
            if (delay <= 0f)
            {
                float duration = last.Animation.Duration;
                float end = duration;
                if (last.Loop && duration > 0f)
                    end = duration * ((float)Math.Floor(last.trackTime / duration) + 1f);
                delay = Math.Max(end + delay, 0f);
            }
            entry.delay = delay;
            last.next = entry;
            return entry;
        }

        public void ClearTrack(int trackIndex)
        {
            TrackEntry current = GetCurrent(trackIndex);
            if (current == null)
                return;
            tracks[trackIndex] = null;
            current.next = null;
            current.RaiseEnd();
        }

        public TrackEntry GetCurrent(int trackIndex)
        {
            return trackIndex >= 0 && trackIndex < tracks.Count ? tracks[trackIndex] : null;
        }

        public void Update(float delta)
        {
            for (int i = 0; i < tracks.Count; i++)
            {
                TrackEntry entry = tracks[i];
                if (entry == null)
                    continue;
                float time = delta * entry.timeScale;
                if (entry.delay > 0f)
                {
                    entry.delay -= time;
                    if (entry.delay > 0f)
                        continue;
                    time = -entry.delay;
                    entry.delay = 0f;
                }
                Advance(entry, time);
            }
        }

        private void Advance(TrackEntry entry, float time)
        {
            int trackIndex = entry.TrackIndex;
            float duration = entry.Animation.Duration;
            float previous = entry.trackTime;
            float now = previous + time;
            entry.trackTime = now;

            RaiseEvents(entry, previous, now);
            if (GetCurrent(trackIndex) != entry)
                return;

            if (entry.Loop)
            {
                int loops = duration > 0f ? (int)Math.Min(now / duration, int.MaxValue) : entry.completedLoops + 1;
                while (entry.completedLoops < loops && GetCurrent(trackIndex) == entry)
                {
                    entry.completedLoops++;
                    entry.RaiseComplete();
                }
            }
            else if (now >= duration && entry.completedLoops == 0)
            {
                entry.completedLoops = 1;
                entry.RaiseComplete();
            }
            if (GetCurrent(trackIndex) != entry)
                return;

            TrackEntry next = entry.next;
            if (next != null)
            {
                if (now < next.delay)
                    return;
                float left = entry.timeScale > 0f ? (now - next.delay) / entry.timeScale : 0f;
                next.delay = 0f;
                entry.next = null;
                SetTrack(trackIndex, next);
                entry.RaiseEnd();
                if (GetCurrent(trackIndex) == next)
                    Advance(next, left * next.timeScale);
            }
            else if (!entry.Loop && now >= duration)
            {
                // The finished non-looping entry leaves its track and raises End, while in real
                // Spine it stays current after Complete, holding its last pose, until it is
                // replaced or cleared.
                tracks[trackIndex] = null;
                entry.RaiseEnd();
            }
        }

        private void RaiseEvents(TrackEntry entry, float previous, float now)
        {
            List<Spine.Event> events = entry.Animation.events;
            if (events.Count == 0 || Event == null)
                return;
            float duration = entry.Animation.Duration;
            if (!entry.Loop || duration <= 0f)
            {
                if (entry.completedLoops > 0)
                    return;
                foreach (Spine.Event e in events.ToArray())
                {
                    if (e.Time >= previous && (e.Time < now || (now >= duration && e.Time <= duration)))
                        RaiseEvent(entry, e);
                }
                return;
            }
            int firstLoop = (int)(previous / duration);
            int lastLoop = (int)Math.Min(now / duration, firstLoop + 1000);
            for (int loop = firstLoop; loop <= lastLoop; loop++)
            {
                foreach (Spine.Event e in events.ToArray())
                {
                    float at = loop * duration + e.Time;
                    if (at >= previous && at < now)
                        RaiseEvent(entry, e);
                }
            }
        }

        private void RaiseEvent(TrackEntry entry, Spine.Event e)
        {
            if (GetCurrent(entry.TrackIndex) == entry && Event != null)
                Event(entry, e);
        }

        private void SetTrack(int trackIndex, TrackEntry entry)
        {
            while (tracks.Count <= trackIndex)
                tracks.Add(null);
            tracks[trackIndex] = entry;
        }
    }

    public class TrackEntry
    {
        // Scales how fast the entry's track time passes; same value as TimeScale.
        public float timeScale = 1f;

        internal TrackEntry next;
        internal float delay;
        internal float trackTime;
        internal int completedLoops;

        internal TrackEntry(int trackIndex, Animation animation, bool loop)
        {
            TrackIndex = trackIndex;
            Animation = animation;
            Loop = loop;
        }

        /// <summary>
        /// Only Complete and End exist here, while real Spine's TrackEntry also has Start,
        /// Interrupt, Dispose and Event.
        /// </summary>
        public event AnimationState.TrackEntryDelegate Complete;

        public event AnimationState.TrackEntryDelegate End;

        public int TrackIndex { get; private set; }

        public Animation Animation { get; private set; }

        public bool Loop { get; set; }

        public float TimeScale
        {
            get { return timeScale; }
            set { timeScale = value; }
        }

        internal void RaiseComplete()
        {
            if (Complete != null)
                Complete(this);
        }

        internal void RaiseEnd()
        {
            if (End != null)
                End(this);
        }
    }
}
