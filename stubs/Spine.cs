// Stand-in for the Spine runtime (namespace Spine): no skeleton is posed or drawn. An animation
// state holds what each track plays, and the host raises the animation's keyed events through it.
using System.Collections.Generic;

namespace Spine
{
    public class Event
    {
        public string String { get; set; }
    }

    public class TrackEntry
    {
        public string Animation;
        public bool Loop;
    }

    public delegate void TrackEntryEventDelegate(TrackEntry trackEntry, Event e);

    public class AnimationState
    {
        readonly Dictionary<int, TrackEntry> tracks = new Dictionary<int, TrackEntry>();

        public event TrackEntryEventDelegate Event;

        public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
        {
            return tracks[trackIndex] = new TrackEntry { Animation = animationName, Loop = loop };
        }

        public TrackEntry GetCurrent(int trackIndex) => tracks.TryGetValue(trackIndex, out TrackEntry entry) ? entry : null;

        /// <summary>
        /// The host's call: the animation on the track reached a keyed event.
        /// </summary>
        public void RaiseEvent(int trackIndex, Event e) => Event?.Invoke(GetCurrent(trackIndex), e);
    }
}
