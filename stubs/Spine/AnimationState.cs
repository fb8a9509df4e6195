// Stand-in for the Spine runtime's AnimationState and TrackEntry: plays blank animations over time and raises their callbacks.
using System;
using System.Collections.Generic;

namespace Spine
{
    public delegate void TrackEntryDelegate(TrackEntry trackEntry);

    public delegate void TrackEntryEventDelegate(TrackEntry trackEntry, Event e);

    public class TrackEntry
    {
        public Animation Animation { get; internal set; }
        public bool Loop { get; set; }
        public float TrackTime { get; set; }
        internal bool started;
    }

    public class AnimationState
    {
        const float Epsilon = 1e-4f;
        readonly AnimationStateData data;
        readonly List<TrackEntry> tracks = new List<TrackEntry>();

        public float TimeScale { get; set; } = 1f;

        public event TrackEntryDelegate Start;
        public event TrackEntryDelegate Complete;
        public event TrackEntryEventDelegate Event;

        public AnimationState(AnimationStateData data)
        {
            this.data = data;
        }

        // The entry raises Start on the next Update, so listeners added before then hear it.
        public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
        {
            var entry = new TrackEntry { Animation = data.SkeletonData.FindAnimation(animationName), Loop = loop };
            while (tracks.Count <= trackIndex) tracks.Add(null);
            tracks[trackIndex] = entry;
            return entry;
        }

        public TrackEntry GetCurrent(int trackIndex)
        {
            return trackIndex < tracks.Count ? tracks[trackIndex] : null;
        }

        public void ClearTrack(int trackIndex)
        {
            if (trackIndex < tracks.Count) tracks[trackIndex] = null;
        }

        // Advances every track by delta seconds (times TimeScale): Start first, then per cycle the events at
        // half the duration and Complete at its end; a non-looping entry completes once and holds there.
        public void Update(float delta)
        {
            delta *= TimeScale;
            for (int i = 0; i < tracks.Count; i++)
            {
                TrackEntry entry = tracks[i];
                if (entry == null) continue;
                if (!entry.started)
                {
                    entry.started = true;
                    Start?.Invoke(entry);
                    if (tracks[i] != entry) continue;
                }
                // A mark is reached when it lies in (from, to], both ends moved up by Epsilon so that
                // sums of float frame times land on the marks.
                float d = entry.Animation.Duration, from = entry.TrackTime + Epsilon, to = from + delta;
                entry.TrackTime += delta;
                for (float cycle = MathF.Floor(from / d) * d; cycle < to && tracks[i] == entry; cycle += d)
                {
                    if (!entry.Loop && cycle > 0f) break;
                    float half = cycle + d / 2f;
                    if (half > from && half <= to)
                        foreach (var eventData in entry.Animation.Events)
                            if (tracks[i] == entry) Event?.Invoke(entry, new Spine.Event(eventData));
                    if (cycle + d <= to && tracks[i] == entry) Complete?.Invoke(entry);
                }
            }
        }
    }
}
