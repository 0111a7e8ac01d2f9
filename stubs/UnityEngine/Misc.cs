// Stand-ins for small UnityEngine parts: Camera, Screen, Input, PlayerPrefs (kept in a file), Resources,
// renderers, sprites, audio clips (played sounds are reported, there being no sound device) and Debug.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;

        public static Camera main =>
            Engine.所有组件.OfType<Camera>().FirstOrDefault(c => !c.已销毁 && c.enabled && c.gameObject.在场景中 && c.tag == "MainCamera")
            ?? Engine.所有组件.OfType<Camera>().FirstOrDefault(c => !c.已销毁 && c.enabled && c.gameObject.在场景中);

        public Vector3 ViewportToWorldPoint(Vector3 p)
        {
            float h = orthographicSize, w = h * Screen.width / Screen.height;
            Vector3 c = transform.position;
            return new Vector3(c.x + (p.x * 2 - 1) * w, c.y + (p.y * 2 - 1) * h, c.z + p.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 p)
            => ViewportToWorldPoint(new Vector3(p.x / Screen.width, p.y / Screen.height, p.z));
    }

    public static class Screen
    {
        public static int width = 1920;
        public static int height = 1080;
    }

    /// <summary>The cursor: the start or a test sets it; pressed and released last one frame.</summary>
    public static class Input
    {
        public static Vector3 mousePosition;
        static readonly HashSet<int> 按下 = new HashSet<int>(), 松开 = new HashSet<int>();

        public static void PressMouseButton(int button) => 按下.Add(button);
        public static void ReleaseMouseButton(int button) => 松开.Add(button);
        public static bool GetMouseButtonDown(int button) => 按下.Contains(button);
        public static bool GetMouseButtonUp(int button) => 松开.Contains(button);
        internal static void Reset() { 按下.Clear(); 松开.Clear(); }
    }

    /// <summary>Settings kept in a file (path), so they survive a restart.</summary>
    public static class PlayerPrefs
    {
        public static string path = Path.Combine(Path.GetTempPath(), "unity-playerprefs.prefs");
        static Dictionary<string, string> 值;
        static string 已读路径;

        static Dictionary<string, string> 表()
        {
            if (值 == null || 已读路径 != path)
            {
                已读路径 = path;
                值 = File.Exists(path)
                    ? File.ReadAllLines(path).Select(l => l.Split('\t')).Where(p => p.Length == 2).ToDictionary(p => p[0], p => p[1])
                    : new Dictionary<string, string>();
            }
            return 值;
        }

        static void 存(string key, string v)
        {
            表()[key] = v;
            File.WriteAllLines(path, 值.Select(p => p.Key + "\t" + p.Value));
        }

        public static int GetInt(string key, int defaultValue = 0)
            => 表().TryGetValue(key, out var v) && int.TryParse(v, out var i) ? i : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0f)
            => 表().TryGetValue(key, out var v) && float.TryParse(v, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out var f) ? f : defaultValue;
        public static void SetInt(string key, int value) => 存(key, value.ToString());
        public static bool HasKey(string key) => 表().ContainsKey(key);
        public static void SetFloat(string key, float value) => 存(key, value.ToString("R", System.Globalization.CultureInfo.InvariantCulture));
    }

    /// <summary>What the start registers under a name stands in for the project's Resources folder.</summary>
    public static class Resources
    {
        static readonly Dictionary<string, Object> 资源 = new Dictionary<string, Object>();
        public static void Add(string path, Object asset) => 资源[path] = asset;
        public static Object Load(string path) => 资源.TryGetValue(path, out var o) ? o : null;
        internal static void Reset() => 资源.Clear();
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public int sortingOrder;
    }
    public class MeshRenderer : Renderer { }
    public class SpriteRenderer : Renderer { }

    public class Sprite : Object { }

    public class AudioClip : Object { public AudioClip(string name) { this.name = name; } }

    public class AudioSource : Behaviour
    {
        /// <summary>No sound device: the clip is reported through Debug.Log.</summary>
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume = 1f)
            => Debug.Log($"音效 {clip?.name} 音量 {volume:0.##}");
    }

    public static class Debug
    {
        /// <summary>Where the log goes; the console unless the start or a test points it elsewhere.</summary>
        public static Action<string> sink = Console.WriteLine;
        public static void Log(object message) => sink?.Invoke(message?.ToString());
    }
}
