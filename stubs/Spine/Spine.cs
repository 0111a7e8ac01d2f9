// Stand-in for the Spine runtime (Spine and Spine.Unity): a SkeletonAnimation plays clips from placeholder
// skeleton data, advancing each frame by Time.deltaTime times AnimationState.TimeScale and raising
// AnimationState.Event for each event key it passes. Nothing is drawn.
using System.Collections.Generic;
using Placeholder;

namespace Spine
{
    public class Event
    {
        public string String { get; }
        /// <summary>
        /// Here String holds the event key's name; in Spine it is the event's string value, and the
        /// name is in Data.Name.
        /// </summary>
        public Event(string s) { String = s; }
    }

    public class Animation
    {
        public string Name { get; }
        public Animation(string name) { Name = name; }
    }

    public class TrackEntry
    {
        internal ClipPlayer 播放;
        public Animation Animation => new Animation(播放.clip.name);
        public float MixDuration;
    }

    public class AnimationState
    {
        public delegate void TrackEntryEventDelegate(TrackEntry trackEntry, Event e);
        public event TrackEntryEventDelegate Event;
        public float TimeScale = 1f;
        readonly AnimationData 数据;
        readonly SortedDictionary<int, TrackEntry> 轨道 = new SortedDictionary<int, TrackEntry>();

        public AnimationState(AnimationData data) { 数据 = data; }

        public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
        {
            // An unknown name plays an empty clip here, where Spine's SetAnimation throws
            // ArgumentException.
            var clip = 数据 != null ? 数据.Find(animationName) : new Clip { name = animationName, length = 0 };
            return 轨道[trackIndex] = new TrackEntry { 播放 = new ClipPlayer { clip = clip, loop = loop } };
        }

        public TrackEntry GetCurrent(int trackIndex) => 轨道.TryGetValue(trackIndex, out var t) ? t : null;

        public void Update(float delta)
        {
            foreach (var pair in new List<KeyValuePair<int, TrackEntry>>(轨道))
            {
                foreach (var name in pair.Value.播放.Advance(delta * TimeScale))
                {
                    if (GetCurrent(pair.Key) != pair.Value) break;
                    Event?.Invoke(pair.Value, new Event(name));
                }
            }
        }
    }

    public class Bone
    {
        public float X, Y;
        /// <summary>
        /// These never follow a clip, unlike Spine's posed world values.
        /// </summary>
        public float WorldX => X;
        public float WorldY => Y;
    }

    public class Skeleton
    {
        readonly Dictionary<string, Bone> 骨骼 = new Dictionary<string, Bone>();
        public Skeleton(AnimationData data)
        {
            if (data != null) foreach (var b in data.bones) 骨骼[b.名字] = new Bone { X = b.x, Y = b.y };
        }
        public Bone FindBone(string boneName) => 骨骼.TryGetValue(boneName, out var b) ? b : null;
    }
}

namespace Spine.Unity
{
    public class SkeletonDataAsset : AnimationData { }

    public class SkeletonAnimation : UnityEngine.MonoBehaviour
    {
        public SkeletonDataAsset skeletonDataAsset;
        AnimationState 状态;
        Skeleton 骨架;

        public AnimationState AnimationState => 状态 ??= new AnimationState(skeletonDataAsset);
        public Skeleton Skeleton => 骨架 ??= new Skeleton(skeletonDataAsset);

        void Update() => AnimationState.Update(UnityEngine.Time.deltaTime);
    }
}
