/*
 * Shared base for tests that all run in one static engine world, which is why parallel test runs
 * are switched off for the assembly. The constructor resets the engine, points PlayerPrefs at a
 * fresh temp file, sends Debug output to 日志, seeds Random with 1 and records every instantiated
 * object in 生成. Dispose resets the engine again and deletes the settings file. The helpers build a
 * small battle scene or load one, make plain target units, place zombies, deal sourceless damage,
 * read Spine clips, count clones, and step frames until a condition holds.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The engine stand-in is one static world: tests take turns.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts a fresh player: no objects, its own settings file, and the log kept in 日志. Below: the helpers the tests share.</summary>
public abstract class 测试基础 : IDisposable
{
    /// <summary>
    /// One 60 fps frame. 跑到 and most tests step time in this unit.
    /// </summary>
    protected const float 帧 = 1f / 60;
    protected readonly List<string> 日志 = new List<string>();
    protected readonly List<GameObject> 生成 = new List<GameObject>();   // 每个克隆出的物体
    /// <summary>
    /// The N-format Guid gives each test instance its own file name.
    /// </summary>
    readonly string 设置文件 = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N") + ".prefs");

    protected 测试基础()
    {
        Engine.Reset();
        PlayerPrefs.path = 设置文件;
        Debug.sink = 日志.Add;
        // A fixed seed makes random draws repeat from run to run.
        UnityEngine.Random.InitState(1);
        Engine.Instantiated += 生成.Add;
    }

    public void Dispose()
    {
        Engine.Reset();
        // The file exists only if a test saved settings.
        if (File.Exists(设置文件)) File.Delete(设置文件);
    }

    // ---------- 场景 ----------

    // 最小战斗场景：游戏管理器；可加摄像机（镜头管理器）与 UI管理器（不掉阳光；UI运行 为 false 时建好就停用，只为 GetManager）。
    // 另建 的物体放在同一次 Build 里（Awake 在它设好字段之后）
    protected static Manager_UI管理器 建场景(bool 摄像机 = false, bool UI = false, bool UI运行 = true, bool 晋升 = false, Action 另建 = null)
    {
        Manager_UI管理器 M = null;
        // All objects are created inside one Build, so each Awake sees the fields set here.
        Engine.Build(() =>
        {
            if (摄像机) 建摄像机();
            new GameObject("游戏管理器").AddComponent<Manager_游戏管理器>();
            if (UI)
            {
                M = new GameObject("UI管理器").AddComponent<Manager_UI管理器>();
                M.天降阳光_时间上限 = float.MaxValue;
                M.被动技能_晋升 = 晋升;
            }
            另建?.Invoke();
        });
        // M stays null when UI is false, so nothing is disabled and the helper returns null.
        if (M != null && !UI运行) M.enabled = false;
        return M;
    }

    // 主摄像机：位于 (0, 5, -10)，正交 10，带镜头管理器（在 Build 里调用）
    protected static Manager_镜头管理器 建摄像机()
    {
        GameObject 摄像机 = new GameObject("Main Camera") { tag = "MainCamera" };
        摄像机.transform.position = new Vector3(0, 5, -10);
        摄像机.AddComponent<Camera>().orthographicSize = 10;
        return 摄像机.AddComponent<Manager_镜头管理器>();
    }

    // 载入战斗场景（含预设草坪；或同样的沙盒场景），跑一帧
    protected static Manager_UI管理器 载入战斗(string 名字 = 场景.战斗)
    {
        // Scenes are registered before LoadScene can find them by name. The step afterwards starts
        // the loaded objects.
        场景.登记();
        SceneManager.LoadScene(名字);
        Engine.Step(帧);
        return Manager_UI管理器.GetManager;
    }

    // ---------- 单位 ----------

    // 靶子：单位数据加身体碰撞箱（宽 × 1）的普通单位
    protected static Data_单位主属性 靶(string 名字, int 行, float x, float 生命值 = 1000, 单位_碰撞类型 类型 = 单位_碰撞类型.地面,
        int 阵营 = 2, float 体型 = 0, float 身高 = 0, float 高度 = 0, float 宽 = 1, float 碰撞范围 = 0.4f)
    {
        GameObject g = new GameObject(名字);
        g.transform.position = new Vector3(x, 布局.行Y(行), 0);
        g.AddComponent<BoxCollider2D>().size = new Vector2(宽, 1);
        Data_单位主属性 D = g.AddComponent<Data_单位主属性>();
        D.属性_名字 = 名字;
        D.判断_行 = 行; D.判断_阵营 = 阵营; D.判断_碰撞类型 = 类型;
        D.判断_体型 = 体型; D.判断_身高 = 身高; D.判断_高度 = 高度; D.判断_碰撞范围 = 碰撞范围;
        // Health and its maximum start equal, so the tests can compare against the 1000 default.
        D.抗性_生命值 = D.抗性_生命值_上限 = 生命值;
        return D;
    }

    // 从预制体放一个僵尸：阵营 2，朝左
    protected static Data_单位主属性 僵尸(string 名字, int 行, float x) => 布局.放置(名字, 行, x, 2, -1);

    // 没有来源的物理伤害（方向 1 推向右）
    protected static void 打(Data_单位主属性 D, float 伤害, float 力度 = 0, float 击退 = 0, float 方向 = 1,
        伤害_弹药类型 弹药 = 伤害_弹药类型.射击, float 破甲比例 = 0, float 防具穿透 = 0)
        => 输出.输出_伤害(D.gameObject, null, 伤害, 力度, 击退, 方向, 伤害_属性类型.物理, 弹药, 破甲比例, 防具穿透);

    // Spine 某轨上正在播的片段
    protected static string 片段(Data_单位主属性 D, int 轨 = 0) => D.Data_Ske.AnimationState.GetCurrent(轨)?.Animation.Name;

    /// <summary>
    /// Counts recorded objects named after the prefab plus the "(Clone)" suffix Unity gives
    /// instantiated copies.
    /// </summary>
    protected int 生成数(string 名字) => 生成.Count(g => g.name == 名字 + "(Clone)");

    // ---------- 跑帧 ----------

    // 跑帧直到条件成立或到时限，每帧后可做记录；返回用去的秒数
    protected static float 跑到(Func<bool> 条件, float 最多秒数 = 3, Action 每帧 = null)
    {
        float t = 0;
        // The condition is checked before every step, so it returns 0 when already true. On
        // timeout it returns about 最多秒数 without failing: a 4 s limit is roughly 240 steps, and
        // callers assert afterwards.
        for (; t < 最多秒数 && !条件(); t += 帧) { Engine.Step(帧); 每帧?.Invoke(); }
        return t;
    }
}
