// Stand-in for UnityEngine.SceneManagement: the start registers each scene by name in build order with the
// code that builds it (what a scene file holds); loading one destroys the old scene's objects and builds the new.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        static readonly List<(string 名字, Action 建造)> 场景 = new List<(string, Action)>();
        static Scene 当前 = new Scene();
        static int? 待加载;

        public static void AddScene(string name, Action build) => 场景.Add((name, build));

        public static Scene GetActiveScene() => 当前;

        public static void LoadScene(string sceneName)
        {
            int i = 场景.FindIndex(s => s.名字 == sceneName);
            if (i < 0) throw new ArgumentException($"Scene '{sceneName}' couldn't be loaded: it is not in the build");
            LoadScene(i);
        }

        /// <summary>Inside a frame the load happens when the frame ends, as in Unity; outside one, at once.</summary>
        public static void LoadScene(int sceneBuildIndex)
        {
            if (sceneBuildIndex < 0 || sceneBuildIndex >= 场景.Count) throw new ArgumentException($"Scene {sceneBuildIndex} is not in the build");
            待加载 = sceneBuildIndex;
            if (!Engine.帧中) 执行待加载();
        }

        internal static void 执行待加载()
        {
            if (待加载 is not int i) return;
            待加载 = null;
            Engine.清场();
            当前 = new Scene { name = 场景[i].名字 };
            Engine.Build(场景[i].建造);
        }

        internal static void Reset() { 场景.Clear(); 当前 = new Scene(); 待加载 = null; }
    }
}
