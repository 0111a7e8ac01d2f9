// Stand-in for the Unity player's own loop, which has no script API: the start (or a test) calls Step once per
// frame. It wakes and starts scripts, runs FixedUpdate, 2D triggers, Update, InvokeRepeating timers and
// LateUpdate, then the deferred Destroy with OnDestroy. Instantiate clones a prefab's hierarchy here.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        internal class 定时 { public MonoBehaviour 脚本; public string 方法; public float 下次, 间隔; }

        internal static readonly List<GameObject> 所有物体 = new List<GameObject>();
        internal static readonly List<Component> 所有组件 = new List<Component>();
        internal static readonly List<定时> 定时器 = new List<定时>();
        static readonly List<(Object 物体, float 时间)> 待销毁 = new List<(Object, float)>();
        static HashSet<(Collider2D, Collider2D)> 接触 = new HashSet<(Collider2D, Collider2D)>();
        static readonly Dictionary<(Type, string), MethodInfo> 方法缓存 = new Dictionary<(Type, string), MethodInfo>();
        static int 建场景中;
        internal static bool 帧中;

        /// <summary>Raised for each clone that Instantiate makes, and for each game object a Destroy removes.</summary>
        public static event Action<GameObject> Instantiated, Destroyed;

        /// <summary>Forgets every object, timer, scene and resource: a fresh player.</summary>
        public static void Reset()
        {
            所有物体.Clear(); 所有组件.Clear(); 定时器.Clear(); 待销毁.Clear(); 接触.Clear();
            Instantiated = null; Destroyed = null;
            Time.time = 0; Time.deltaTime = 0;
            Input.Reset();
            SceneManager.Reset();
            Resources.Reset();
            建场景中 = 0; 帧中 = false;
        }

        /// <summary>A prefab root or part: it is cloned by Instantiate and never runs itself.</summary>
        public static GameObject NewPrefab(string name, Transform parent = null)
        {
            var g = new GameObject(name) { 预制体 = parent == null };
            if (parent != null) g.transform.SetParent(parent, false);
            return g;
        }

        /// <summary>Builds objects the way a loaded scene appears: Awake runs once the whole build is wired.</summary>
        public static void Build(Action build)
        {
            建场景中++;
            try { build(); }
            finally { 建场景中--; }
            if (建场景中 == 0) foreach (var g in 所有物体.ToArray()) 唤醒(g);
        }

        public static void Run(float seconds, float dt = 1f / 60f)
        {
            for (float t = 0; t < seconds - 1e-6f; t += dt) Step(dt);
        }

        // A slow frame runs several physics steps (FixedUpdate and triggers), each with its share of the frame's time.
        public static void Step(float dt, int physicsSteps = 1)
        {
            帧中 = true;
            Time.deltaTime = dt;
            Time.time += dt;
            foreach (var m in 运行中())
                if (!m.已开始) { m.已开始 = true; 调用(m, "Start", null, false); }
            for (int i = 0; i < physicsSteps; i++)
            {
                // FixedUpdate runs exactly physicsSteps times per Step, with Time.deltaTime set to
                // that share of the frame, unlike Unity, which runs it on a fixed timestep however
                // long the frame is.
                Time.deltaTime = dt / physicsSteps;
                foreach (var m in 运行中()) if (m.已开始) 调用(m, "FixedUpdate", null, false);
                Physics2D.触发();
            }
            Time.deltaTime = dt;
            foreach (var m in 运行中()) if (m.已开始) 调用(m, "Update", null, false);
            foreach (var t in 定时器.ToArray())
            {
                while (t.脚本 != null && t.间隔 > 0 && Time.time >= t.下次 && 定时器.Contains(t))
                {
                    t.下次 += t.间隔;
                    调用(t.脚本, t.方法, null, false);
                }
            }
            foreach (var m in 运行中()) if (m.已开始) 调用(m, "LateUpdate", null, false);
            销毁到期();
            帧中 = false;
            SceneManager.执行待加载();
            Input.Reset();
        }

        static List<MonoBehaviour> 运行中()
            => 所有组件.OfType<MonoBehaviour>().Where(m => !m.已销毁 && m.已唤醒 && m.enabled && m.gameObject.在场景中 && m.gameObject.activeInHierarchy).ToList();

        internal static void 挂上(GameObject g, Component c)
        {
            c.gameObject = g;
            c.name = g.name;
            g.组件.Add(c);
            所有组件.Add(c);
        }

        internal static void 唤醒(GameObject g)
        {
            if (建场景中 > 0 || !g.在场景中 || !g.activeInHierarchy) return;
            foreach (var c in g.组件.ToArray())
                if (!c.已唤醒 && !c.已销毁) { c.已唤醒 = true; if (c is MonoBehaviour m) 调用(m, "Awake", null, false); }
            foreach (var t in g.transform.子.ToArray()) 唤醒(t.gameObject);
        }

        internal static void 调用(MonoBehaviour m, string 名字, object 参数, bool 带参数)
        {
            var key = (m.GetType(), 名字);
            if (!方法缓存.TryGetValue(key, out var mi))
            {
                for (Type t = m.GetType(); t != null && mi == null; t = t.BaseType)
                    mi = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                          .FirstOrDefault(x => x.Name == 名字 && x.GetParameters().Length <= 1);
                方法缓存[key] = mi;
            }
            if (mi == null) return;
            try { mi.Invoke(m, mi.GetParameters().Length == 1 ? new[] { 参数 } : null); }
            catch (TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
        }

        internal static void Destroy(Object obj, float t)
        {
            if (obj is null || obj.已销毁) return;
            待销毁.Add((obj, Time.time + t));
            if (!帧中 && t <= 0) 销毁到期();
        }

        static void 销毁到期()
        {
            foreach (var d in 待销毁.ToArray())
            {
                if (d.时间 > Time.time + 1e-6f) continue;
                待销毁.Remove(d);
                if (d.物体 is GameObject g) 销毁物体(g);
                else if (d.物体 is Component c && !c.已销毁) 销毁组件(c);
            }
        }

        static void 销毁物体(GameObject g)
        {
            if (g.已销毁) return;
            Destroyed?.Invoke(g);
            foreach (var child in g.transform.子.ToArray()) 销毁物体(child.gameObject);
            foreach (var c in g.组件.ToArray()) 销毁组件(c);
            g.已销毁 = true;
            g.transform.SetParent(null, false);
            所有物体.Remove(g);
        }

        static void 销毁组件(Component c)
        {
            if (c is MonoBehaviour m && m.已唤醒) 调用(m, "OnDestroy", null, false);
            c.已销毁 = true;
            所有组件.Remove(c);
            定时器.RemoveAll(t => t.脚本 == c);
        }

        /// <summary>Destroys every live object at once, as a scene change does.</summary>
        internal static void 清场()
        {
            foreach (var g in 所有物体.Where(o => o.transform.parent == null && o.在场景中).ToArray()) 销毁物体(g);
            待销毁.RemoveAll(d => d.物体.已销毁 || d.物体 is GameObject);
            接触.Clear();
        }

        internal static HashSet<(Collider2D, Collider2D)> 当前接触 { get => 接触; set => 接触 = value; }

        internal static Object Instantiate(Object original, Vector3 position)
        {
            GameObject 源 = original as GameObject ?? ((Component)original).gameObject;
            var 对照 = new Dictionary<Object, Object>();
            GameObject 克隆 = 复制层级(源, null, 对照);
            foreach (var pair in 对照.ToArray())
                if (pair.Key is Component a && !(a is Transform)) 复制字段(a, (Component)pair.Value, 对照);
            克隆.name = 源.name + "(Clone)";
            克隆.transform.localPosition = position;
            唤醒(克隆);
            Instantiated?.Invoke(克隆);
            return original is GameObject ? 克隆 : 对照[original];
        }

        static GameObject 复制层级(GameObject 源, Transform 父, Dictionary<Object, Object> 对照)
        {
            var g = new GameObject(源.name) { tag = 源.tag, 激活 = 源.激活 };
            if (父 != null) g.transform.SetParent(父, false);
            g.transform.localPosition = 源.transform.localPosition;
            g.transform.localScale = 源.transform.localScale;
            g.transform.localEulerAngles = 源.transform.localEulerAngles;
            对照[源] = g;
            对照[源.transform] = g.transform;
            foreach (var c in 源.组件)
            {
                if (c is Transform || c.已销毁) continue;
                var n = (Component)Activator.CreateInstance(c.GetType(), true);
                挂上(g, n);
                对照[c] = n;
            }
            foreach (var child in 源.transform.子) 复制层级(child.gameObject, g.transform, 对照);
            return g;
        }

        // Copies what Unity serializes: public fields and [SerializeField] ones; references into the prefab point at the clone.
        static void 复制字段(object 源, object 目标, Dictionary<Object, Object> 对照)
        {
            for (Type t = 源.GetType(); t != null && t != typeof(Object); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if ((f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsInitOnly && !f.IsNotSerialized)
                        f.SetValue(目标, 深拷贝(f.GetValue(源), 对照));
        }

        static object 深拷贝(object v, Dictionary<Object, Object> 对照)
        {
            switch (v)
            {
                case null: return null;
                case Object o: return 对照.TryGetValue(o, out var m) ? m : o;
                case string _: return v;
                case Delegate _: return null;
                case Array a:
                    var na = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                    for (int i = 0; i < a.Length; i++) na.SetValue(深拷贝(a.GetValue(i), 对照), i);
                    return na;
                case IList l when v.GetType().IsGenericType:
                    var nl = (IList)Activator.CreateInstance(v.GetType());
                    foreach (var x in l) nl.Add(深拷贝(x, 对照));
                    return nl;
            }
            Type type = v.GetType();
            // A non-[Serializable] class here leaves the clone's field pointing at the original's
            // object. Unity does not serialize such a field, so its clone keeps the value its
            // constructor gave.
            if (type.IsValueType || !type.IsSerializable) return v;
            var n = Activator.CreateInstance(type, true);
            复制字段(v, n, 对照);
            return n;
        }
    }

    public static class Time
    {
        public static float deltaTime;
        /// <summary>
        /// These are settable fields here, while Unity's Time.time and Time.deltaTime are read-only
        /// properties.
        /// </summary>
        public static float time;
    }

    public static class Application
    {
        public static int targetFrameRate = -1;
    }
}
