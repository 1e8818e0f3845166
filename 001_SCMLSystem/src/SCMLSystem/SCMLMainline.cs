using System.Collections.Generic;

namespace SCMLSystem
{
    //A main line contains main line keys
    public class SCMLMainlineKey
    {
        /// <summary>
        /// Position of this key in its mainline, as read from the "id" attribute.
        /// </summary>
        public int ID;
        /// <summary>
        /// Parsed as a 16-bit integer and stored as float, so it is always whole and at most 32767.
        /// </summary>
        public float Time;
        /// <summary>
        /// Each reference names a sprite timeline and one of its keys by ID. The reader appends
        /// them in document order.
        /// </summary>
        public List<SCMLObjectRef> ObjectReferences = new List<SCMLObjectRef>();
        public List<SCMLBoneRef> BoneReferences = new List<SCMLBoneRef>();
    }

    // Anim contains a list of timeline
    // Timeline define and hold a list of timeline key
    public class Timeline
    {
        public int ID;
        public string Name;
    }

    /// <summary>
    /// Keys are appended in document order as the reader meets "key" elements under a sprite
    /// timeline.
    /// </summary>
    public class SpriteTimeline : Timeline
    {
        public List<SpriteTimelineKey> SpriteTimelineKeys = new List<SpriteTimelineKey>();
    }

    /// <summary>
    /// Holds keys whose transform is a bone rather than a sprite.
    /// </summary>
    public class BoneTimeline : Timeline
    {
        public List<BoneTimelineKey> BoneTimelineKeys = new List<BoneTimelineKey>();
    }

    public class SCMLMainline
    {
        public List<SCMLMainlineKey> MainlineKeys = new List<SCMLMainlineKey>();
    }
}
