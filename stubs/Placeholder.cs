// Placeholder animation data behind the Spine and DragonBones stand-ins: there is no art, so each clip is a
// name, a length, whether it loops by default, and the event keys at their times; bones are names with a place.
using System.Collections.Generic;
using System.Linq;

namespace Placeholder
{
    public class Clip
    {
        public string name;
        public float length;
        public bool loop = true;
        public List<(string 名字, float 时间)> events = new List<(string, float)>();
    }

    public class AnimationData : UnityEngine.Object
    {
        public List<Clip> clips = new List<Clip>();
        public List<(string 名字, float x, float y)> bones = new List<(string, float, float)>();

        public Clip Find(string clip) => clips.FirstOrDefault(c => c.name == clip) ?? new Clip { name = clip, length = 0, loop = false };
    }

    public static class AnimationDataExtensions
    {
        /// <summary>Adds a clip with event keys given as name, time, name, time ...</summary>
        public static T Add<T>(this T data, string clip, float length, bool loop, params object[] keys) where T : AnimationData
        {
            var c = new Clip { name = clip, length = length, loop = loop };
            for (int i = 0; i + 1 < keys.Length; i += 2) c.events.Add(((string)keys[i], System.Convert.ToSingle(keys[i + 1])));
            data.clips.Add(c);
            return data;
        }

        /// <summary>Adds a bone at its place in the skeleton.</summary>
        public static T Bone<T>(this T data, string bone, float x, float y) where T : AnimationData
        {
            data.bones.Add((bone, x, y));
            return data;
        }
    }

    /// <summary>One playing clip: advances its time and says which event keys it passed.</summary>
    internal class ClipPlayer
    {
        public Clip clip;
        public bool loop;
        public float time;
        public int 剩余次数 = -1;
        bool 未更新 = true;

        public List<string> Advance(float dt)
        {
            var passed = new List<string>();
            if (dt <= 0 && !未更新) return passed;
            float from = time, to = time + dt;
            bool 含起点 = 未更新;
            未更新 = false;
            while (true)
            {
                float end = clip.length > 0 ? System.Math.Min(to, clip.length) : to;
                foreach (var e in clip.events.OrderBy(e => e.时间))
                    if ((含起点 ? e.时间 >= from : e.时间 > from) && e.时间 <= end) passed.Add(e.名字);
                bool 还转 = loop && 剩余次数 != 1;
                if (clip.length <= 0 || to < clip.length || !还转) { time = clip.length > 0 && !还转 ? System.Math.Min(to, clip.length) : to; break; }
                if (剩余次数 > 0) 剩余次数--;
                to -= clip.length; from = 0; 含起点 = true;
            }
            return passed;
        }
    }
}
