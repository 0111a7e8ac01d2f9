// Stand-in for the DragonBones Unity runtime: a UnityArmatureComponent plays clips from placeholder armature
// data through animation.Play and FadeIn, advancing by Time.deltaTime times animation.timeScale and raising its
// "frameEvent" listeners with EventObject.name for each event key it passes. Nothing is drawn.
using System.Collections.Generic;
using Placeholder;

namespace DragonBones
{
    public enum AnimationFadeOutMode { SameLayerAndGroup }

    public class EventObject
    {
        public const string FRAME_EVENT = "frameEvent";
        public string name;
    }

    public delegate void ListenerDelegate<T>(string type, T eventObject);

    public class Animation
    {
        public float timeScale = 1f;
        internal AnimationData 数据;
        internal ClipPlayer 播放;

        /// <summary>playTimes: 0 loops forever, -1 takes the clip's own default, n plays it n times.</summary>
        public void Play(string animationName = null, int playTimes = -1)
        {
            var clip = 数据 != null ? 数据.Find(animationName) : new Clip { name = animationName, length = 0 };
            播放 = new ClipPlayer { clip = clip, loop = playTimes == 0 || (playTimes < 0 ? clip.loop : playTimes > 1), 剩余次数 = playTimes > 0 ? playTimes : -1 };
        }

        public void FadeIn(string animationName, float fadeInTime = -1f, int playTimes = -1, int layer = 0, string group = null,
            AnimationFadeOutMode fadeOutMode = AnimationFadeOutMode.SameLayerAndGroup) => Play(animationName, playTimes);
    }

    public class UnityArmatureComponent : UnityEngine.MonoBehaviour
    {
        public AnimationData armatureData;
        Animation 动画;
        readonly Dictionary<string, List<ListenerDelegate<EventObject>>> 监听 = new Dictionary<string, List<ListenerDelegate<EventObject>>>();

        public Animation animation => 动画 ??= new Animation { 数据 = armatureData };

        public void AddEventListener(string type, ListenerDelegate<EventObject> listener)
        {
            if (!监听.TryGetValue(type, out var l)) 监听[type] = l = new List<ListenerDelegate<EventObject>>();
            l.Add(listener);
        }

        void Update()
        {
            var p = animation.播放;
            if (p == null) return;
            foreach (var name in p.Advance(UnityEngine.Time.deltaTime * animation.timeScale))
            {
                if (animation.播放 != p) break;
                if (监听.TryGetValue(EventObject.FRAME_EVENT, out var l))
                    foreach (var h in l.ToArray()) h(EventObject.FRAME_EVENT, new EventObject { name = name });
            }
        }
    }
}
