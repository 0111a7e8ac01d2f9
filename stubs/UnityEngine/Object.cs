// Stand-in for UnityEngine's object model (Object, GameObject, Component, Behaviour, MonoBehaviour):
// components on game objects, messages by method name, and the destroyed-equals-null rule.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool 已销毁;

        public static bool operator ==(Object a, Object b)
        {
            bool an = a is null || a.已销毁, bn = b is null || b.已销毁;
            if (an || bn) return an && bn;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object o) => o is Object other ? this == other : o is null && 已销毁;
        public override int GetHashCode() => System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
        /// <summary>
        /// Gives the name only; Unity's ToString also appends the type in parentheses.
        /// </summary>
        public override string ToString() => name;

        public static void Destroy(Object obj) => Engine.Destroy(obj, 0f);
        public static void Destroy(Object obj, float t) => Engine.Destroy(obj, t);
        /// <summary>
        /// The rotation argument is ignored here, while Unity applies it to the copy.
        /// </summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
            => (T)Engine.Instantiate(original, position);
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
            => Engine.Instantiate(original, position);
        public static T FindObjectOfType<T>() where T : Object
        {
            // Only presence in the scene is checked, unlike Unity, which by default skips
            // components on inactive game objects.
            foreach (var c in Engine.所有组件) if (c is T t && !c.已销毁 && c.gameObject.在场景中) return t;
            return null;
        }
    }

    public sealed class GameObject : Object
    {
        public string tag = "Untagged";
        internal bool 激活 = true;
        internal bool 预制体;
        internal readonly List<Component> 组件 = new List<Component>();
        public Transform transform { get; }

        public GameObject(string name = "GameObject")
        {
            this.name = name;
            transform = new Transform();
            Engine.挂上(this, transform);
            Engine.所有物体.Add(this);
        }

        public bool activeSelf => 激活;
        public bool activeInHierarchy => 激活 && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        internal bool 在场景中 => !已销毁 && !根().预制体;
        internal GameObject 根() { Transform t = transform; while (t.parent != null) t = t.parent; return t.gameObject; }

        public void SetActive(bool value)
        {
            激活 = value;
            if (value) Engine.唤醒(this);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            Engine.挂上(this, c);
            Engine.唤醒(this);
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (var c in 组件) if (c is T t && !c.已销毁) return t;
            return default;
        }

        public void SendMessage(string methodName, object value = null)
        {
            foreach (var c in 组件.ToArray())
                if (c is MonoBehaviour m && !c.已销毁) Engine.调用(m, methodName, value, true);
        }

        /// <summary>
        /// A tag that is not defined gives an empty array here, unlike Unity, which throws.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag)
            => Engine.所有物体.FindAll(o => o.tag == tag && o.在场景中 && o.activeInHierarchy).ToArray();
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        internal bool 已唤醒;
    }

    public class Behaviour : Component
    {
        [SerializeField] bool m_Enabled = true;
        public bool enabled { get => m_Enabled; set { if (m_Enabled && !value) 关闭时(); m_Enabled = value; } }
        internal virtual void 关闭时() { }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool 已开始;

        public void InvokeRepeating(string methodName, float time, float repeatRate)
            => Engine.定时器.Add(new Engine.定时 { 脚本 = this, 方法 = methodName, 下次 = Time.time + time, 间隔 = repeatRate });
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }
}
