// Stand-in for Unity's 2D physics, triggers only: each frame, overlapping enabled box colliders of different
// objects send OnTriggerEnter2D on first contact and OnTriggerStay2D while it lasts, to the scripts of both.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
        public Vector2 offset;
        internal virtual bool 取范围(out Vector2 min, out Vector2 max) { min = max = default; return false; }
        // Switched off, it leaves its contacts: switched on again, they start anew.
        internal override void 关闭时() => Engine.当前接触.RemoveWhere(k => k.Item1 == this || k.Item2 == this);
        internal bool 生效 => !已销毁 && enabled && gameObject.在场景中 && gameObject.activeInHierarchy;
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;

        internal override bool 取范围(out Vector2 min, out Vector2 max)
        {
            Vector3 c = transform.TransformPoint(offset);
            Vector3 s = transform.lossyScale;
            Vector2 half = new Vector2(Mathf.Abs(size.x * s.x) / 2, Mathf.Abs(size.y * s.y) / 2);
            min = new Vector2(c.x, c.y) - half;
            max = new Vector2(c.x, c.y) + half;
            return true;
        }
    }

    public static class Physics2D
    {
        public static Collider2D[] OverlapPointAll(Vector2 point)
        {
            var hits = new List<Collider2D>();
            foreach (var c in 生效碰撞器())
                if (c.取范围(out var min, out var max) && point.x >= min.x && point.x <= max.x && point.y >= min.y && point.y <= max.y)
                    hits.Add(c);
            return hits.ToArray();
        }

        static List<Collider2D> 生效碰撞器() => Engine.所有组件.OfType<Collider2D>().Where(c => c.生效).ToList();

        internal static void 触发()
        {
            var cs = 生效碰撞器();
            var 范围 = cs.Select(c => { c.取范围(out var a, out var b); return (a, b); }).ToList();
            var 新接触 = new HashSet<(Collider2D, Collider2D)>();
            var 消息 = new List<(Collider2D, Collider2D, string)>();
            for (int i = 0; i < cs.Count; i++)
                for (int j = i + 1; j < cs.Count; j++)
                {
                    if (cs[i].gameObject == cs[j].gameObject) continue;
                    var (a1, a2) = 范围[i]; var (b1, b2) = 范围[j];
                    if (a1.x > b2.x || b1.x > a2.x || a1.y > b2.y || b1.y > a2.y) continue;
                    var key = (cs[i], cs[j]);
                    新接触.Add(key);
                    // Contacts here need no Rigidbody2D, and an ended contact sends no
                    // OnTriggerExit2D. Unity requires a Rigidbody2D and sends that exit message.
                    消息.Add((cs[i], cs[j], Engine.当前接触.Contains(key) ? "OnTriggerStay2D" : "OnTriggerEnter2D"));
                }
            Engine.当前接触 = 新接触;
            foreach (var (a, b, 名字) in 消息)
            {
                发送(a, b, 名字);
                发送(b, a, 名字);
            }
        }

        static void 发送(Collider2D 自己, Collider2D 对方, string 名字)
        {
            if (自己.gameObject.已销毁) return;
            foreach (var c in 自己.gameObject.组件.ToArray())
                if (c is MonoBehaviour m && !m.已销毁 && m.enabled && m.已开始) Engine.调用(m, 名字, 对方, true);
        }
    }
}
