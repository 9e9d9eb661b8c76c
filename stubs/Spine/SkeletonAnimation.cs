// Stand-in for spine-unity's SkeletonAnimation (both the 2.x global-namespace and 3.x Spine.Unity names) and its AnimationState: plain state.
using System.Collections.Generic;
using UnityEngine;

namespace Spine
{
    public class TrackEntry
    {
        public string animationName;
        public bool loop;
        public float delay;
    }

    public class AnimationState
    {
        readonly Dictionary<int, TrackEntry> current = new Dictionary<int, TrackEntry>();
        readonly Dictionary<int, List<TrackEntry>> queued = new Dictionary<int, List<TrackEntry>>();

        /// <summary>
        /// Any name is accepted; spine's AnimationState throws when the skeleton has no animation
        /// of that name.
        /// </summary>
        public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
        {
            TrackEntry e = new TrackEntry { animationName = animationName, loop = loop };
            current[trackIndex] = e;
            queued.Remove(trackIndex);
            return e;
        }

        public TrackEntry AddAnimation(int trackIndex, string animationName, bool loop, float delay)
        {
            TrackEntry e = new TrackEntry { animationName = animationName, loop = loop, delay = delay };
            if (!current.ContainsKey(trackIndex)) { current[trackIndex] = e; return e; }
            List<TrackEntry> q;
            if (!queued.TryGetValue(trackIndex, out q)) queued[trackIndex] = q = new List<TrackEntry>();
            q.Add(e);
            return e;
        }

        public TrackEntry GetCurrent(int trackIndex)
        {
            TrackEntry e;
            return current.TryGetValue(trackIndex, out e) ? e : null;
        }
    }
}

namespace Spine.Unity
{
    public class SkeletonAnimation : MonoBehaviour
    {
        public Spine.AnimationState state = new Spine.AnimationState();
        public bool loop;

        public string AnimationName
        {
            get { Spine.TrackEntry e = state.GetCurrent(0); return e != null ? e.animationName : null; }
            // An empty or null name is set as a track entry here, where spine-unity clears track 0
            // instead.
            set { if (value != AnimationName) state.SetAnimation(0, value, loop); }
        }
    }
}

public class SkeletonAnimation : Spine.Unity.SkeletonAnimation
{
}
