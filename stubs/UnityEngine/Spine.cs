// Stand-in for the Spine runtime's types that the game's delegate factory names: only those.
namespace Spine
{
    public class AnimationState
    {
        public delegate void TrackEntryEventDelegate(TrackEntry trackEntry, Event e);
    }

    public class TrackEntry { }

    public class Event { }
}
