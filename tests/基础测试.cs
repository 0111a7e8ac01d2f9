/*
 * Drives scene managers frame by frame through Engine and asserts their state: the main menu's
 * language toggles and scene switch, battle settings persisted to PlayerPrefs, the sandbox toggle
 * pairs, the game manager's per-row unit sets, and the camera's shake and correction. Most tests
 * load a scene, fetch its manager with 找 and step frames so Start has run before asserting.
 * PlayerPrefs is read directly to tell whether a change was stored, and destroyed managers are
 * detected through Unity's overloaded null comparison.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>Main menu, battle settings, sandbox pairs, game manager and camera, run through the frames.</summary>
public class 基础测试 : 测试基础
{
    /// <summary>
    /// Returns an active object of type T, or null when none is loaded; after a reload it finds the
    /// new instance.
    /// </summary>
    static T 找<T>() where T : UnityEngine.Object => UnityEngine.Object.FindObjectOfType<T>();

    // ---------- 主界面 ----------

    // 没有存档时 Start 关掉 English，不存设置，也不重载场景
    [Fact]
    public void 主界面_Start按存档清另一开关_不存不重载()
    {
        场景.登记();
        SceneManager.LoadScene(场景.主界面);
        Manager_主界面UI管理器 M = 找<Manager_主界面UI管理器>();
        // 0.1 s of frames so Start has run before the toggles are read.
        Engine.Run(0.1f);

        Assert.True(M.UI_选项框_语言_简体中文.isOn);
        Assert.False(M.UI_选项框_语言_English.isOn);
        Assert.False(PlayerPrefs.HasKey("设置_英语"));
        // Finding the same instance again shows Start did not reload the scene.
        Assert.Same(M, 找<Manager_主界面UI管理器>());
    }

    // Start 之后点 English：存下 1 并重载主界面；重载后的 Start 读到 1，关掉简体中文，仍不改存档
    [Fact]
    public void 主界面_切换语言_存设置并重载()
    {
        场景.登记();
        SceneManager.LoadScene(场景.主界面);
        Manager_主界面UI管理器 旧 = 找<Manager_主界面UI管理器>();
        // One frame first, so Start runs before the toggle is flipped.
        Engine.Step(帧);

        旧.UI_选项框_语言_English.isOn = true;
        Engine.Step(帧);

        // Unity's == reports the destroyed old manager as null, which proves the reload;
        // Assert.Null would not, since the C# reference still exists.
        Assert.True(旧 == null);
        Manager_主界面UI管理器 新 = 找<Manager_主界面UI管理器>();
        Assert.Equal(场景.主界面, SceneManager.GetActiveScene().name);
        Assert.False(新.UI_选项框_语言_简体中文.isOn);
        Assert.True(新.UI_选项框_语言_English.isOn);
        Assert.Equal(1, PlayerPrefs.GetInt("设置_英语", 0));
    }

    [Fact]
    public void 主界面_场景切换_载入战斗()
    {
        场景.登记();
        SceneManager.LoadScene(场景.主界面);
        Manager_主界面UI管理器 M = 找<Manager_主界面UI管理器>();
        Engine.Step(帧);

        M.事件_场景切换(场景.战斗);
        Engine.Step(帧);

        Assert.Equal(场景.战斗, SceneManager.GetActiveScene().name);
        Assert.True(M == null);
        Assert.NotNull(找<Manager_UI管理器>());
        // The static GetManager must point at the instance now in the scene.
        Assert.Same(找<Manager_UI管理器>(), Manager_UI管理器.GetManager);
    }

    // ---------- 战斗设置 ----------

    // 没有存档：四个开关开、两个滑动条 1.0；载入数值不回写存档
    [Fact]
    public void 战斗设置_无存档时全开满音量_载入不回写()
    {
        Manager_UI管理器 UI = 载入战斗();

        Assert.True(UI.属性_初始化UI);
        Assert.True(UI.UI_选项框_显示生命值.isOn);
        Assert.True(UI.UI_选项框_显示伤害.isOn);
        Assert.True(UI.UI_选项框_显示种植.isOn);
        Assert.True(UI.UI_选项框_显示效果.isOn);
        Assert.Equal(1.0f, UI.UI_滑动条_音效.value);
        Assert.Equal(1.0f, UI.UI_滑动条_音乐.value);
        // None of the six keys may exist, so loading defaults must not write them back.
        foreach (string 键 in new[] { "设置_显示生命值", "设置_显示伤害", "设置_显示种植", "设置_显示效果", "设置_音效", "设置_音乐" })
        {
            Assert.False(PlayerPrefs.HasKey(键), 键);
        }
    }

    // 改动即存；事件_重新开始重载场景，初始化_UI 之前的改动不存，之后读回存下的值
    [Fact]
    public void 战斗设置_改动即存_重新开始后读回()
    {
        Manager_UI管理器 UI = 载入战斗();
        UI.UI_选项框_显示伤害.isOn = false;
        UI.UI_选项框_显示效果.isOn = false;
        UI.UI_滑动条_音效.value = 0.25f;
        UI.UI_滑动条_音乐.value = 0.5f;
        // Changes are stored at once, with no frame step; each fallback is the opposite of the
        // expected value, so a missing key fails.
        Assert.Equal(0, PlayerPrefs.GetInt("设置_显示伤害", 1));
        Assert.Equal(0, PlayerPrefs.GetInt("设置_显示效果", 1));
        // The untouched 显示生命值 flag must read 1 against a fallback of 0, so its key was written as
        // well.
        Assert.Equal(1, PlayerPrefs.GetInt("设置_显示生命值", 0));
        Assert.Equal(0.25f, PlayerPrefs.GetFloat("设置_音效", 1));
        Assert.Equal(0.5f, PlayerPrefs.GetFloat("设置_音乐", 1));

        UI.事件_重新开始();
        Assert.True(UI == null);
        Assert.Equal(场景.战斗, SceneManager.GetActiveScene().name);
        Manager_UI管理器 新 = 找<Manager_UI管理器>();
        // Checked before any frame runs, while 属性_初始化UI is still false.
        Assert.False(新.属性_初始化UI);
        新.UI_选项框_显示生命值.isOn = false;        // 初始化_UI 之前：不存
        Assert.Equal(1, PlayerPrefs.GetInt("设置_显示生命值", 0));

        Engine.Step(帧);
        // One frame later the UI is initialised from the stored values, which turns the unsaved
        // toggle back on.
        Assert.True(新.UI_选项框_显示生命值.isOn);
        Assert.False(新.UI_选项框_显示伤害.isOn);
        Assert.True(新.UI_选项框_显示种植.isOn);
        Assert.False(新.UI_选项框_显示效果.isOn);
        Assert.Equal(0.25f, 新.UI_滑动条_音效.value);
        Assert.Equal(0.5f, 新.UI_滑动条_音乐.value);
        Assert.Equal(1, PlayerPrefs.GetInt("设置_显示生命值", 0));
    }

    [Fact]
    public void 战斗设置_开启关闭对话框()
    {
        Manager_UI管理器 UI = 载入战斗();
        GameObject 菜单栏 = UI.UI_菜单栏.gameObject;
        Assert.False(菜单栏.activeSelf);

        UI.事件_开启对话框(菜单栏);
        Engine.Step(帧);
        // activeInHierarchy also fails if a parent is inactive, which activeSelf alone would miss.
        Assert.True(菜单栏.activeInHierarchy);

        UI.事件_关闭对话框(菜单栏);
        Engine.Step(帧);
        Assert.False(菜单栏.activeInHierarchy);
    }

    // ---------- 沙盒开关对 ----------

    // 点亮一个关掉另一个；关掉唯一亮着的那个会自己亮回来
    [Fact]
    public void 沙盒_阵营与方向各保持恰好一个开()
    {
        Manager_UI管理器 UI = 载入战斗();
        (Toggle 甲, Toggle 乙)[] 对 = { (UI.沙盒_选项框_阵营1, UI.沙盒_选项框_阵营2), (UI.沙盒_选项框_方向右, UI.沙盒_选项框_方向左) };
        // No frame is stepped between changes, so the pairing must react synchronously to each
        // toggle's value change.
        foreach (var (甲, 乙) in 对)
        {
            Assert.True(甲.isOn); Assert.False(乙.isOn);

            乙.isOn = true;
            Assert.False(甲.isOn); Assert.True(乙.isOn);

            乙.isOn = false;
            Assert.False(甲.isOn); Assert.True(乙.isOn);

            甲.isOn = true;
            Assert.True(甲.isOn); Assert.False(乙.isOn);
        }
    }

    // ---------- 游戏管理器 ----------

    // Awake 设单例与帧率；单位在 Start 加入所在行（1 到 6），销毁时离开；别的行号取到 null，加入与删除什么也不做
    [Fact]
    public void 游戏管理器_单位集按行加入与离开()
    {
        // Cleared first, so the assertion shows Awake itself set 60.
        Application.targetFrameRate = -1;
        Manager_游戏管理器 G = null;
        // Rows 0 to 7: rows 1 to 6 are valid, while 0 and 7 probe both out-of-range sides.
        var 单位 = new Data_单位主属性[8];
        Engine.Build(() =>
        {
            G = new GameObject("游戏管理器").AddComponent<Manager_游戏管理器>();
            for (int 行 = 0; 行 < 8; 行++)
            {
                单位[行] = new GameObject("单位" + 行).AddComponent<Data_单位主属性>();
                单位[行].判断_行 = 行;
            }
        });
        Assert.Same(G, Manager_游戏管理器.GetManager);
        Assert.Equal(60, Application.targetFrameRate);

        Engine.Step(帧);
        for (int 行 = 1; 行 <= 6; 行++)
        {
            // Each valid row holds exactly its one unit after Start.
            Assert.Equal(new[] { 单位[行] }, G.单位集_获取(行));
        }
        Assert.Null(G.单位集_获取(0));
        Assert.Null(G.单位集_获取(7));
        // All eight units are counted, including the two on invalid rows.
        Assert.Equal(8, G.Obj总单位集.Count);

        foreach (Data_单位主属性 u in 单位) { UnityEngine.Object.Destroy(u.gameObject); }
        // Destroy takes effect at the end of the frame, so one step is needed before the sets
        // empty.
        Engine.Step(帧);
        for (int 行 = 1; 行 <= 6; 行++)
        {
            Assert.Empty(G.单位集_获取(行));
        }
        Assert.Empty(G.Obj总单位集);
    }

    // ---------- 镜头管理器 ----------

    static Manager_镜头管理器 建镜头()
    {
        Manager_镜头管理器 M = null;
        Engine.Build(() => M = 建摄像机());     // 视口右下角 x = 17.78，在 17.5 的死区里
        Engine.Step(帧);
        return M;
    }

    // 震动把镜头上下偏 a，随后缓回 位置
    [Fact]
    public void 镜头_震动偏移a后缓回()
    {
        Manager_镜头管理器 M = 建镜头();
        Vector3 位置 = M.位置;
        // 位置 is the resting point the camera returns to.
        Assert.Equal(new Vector3(0, 5, -10), 位置);

        // The offset applies immediately, without a frame step, on y only; its sign is not
        // checked.
        M.震动(0.3f);
        Vector3 偏 = M.transform.position;
        Assert.Equal(0.3f, Math.Abs(偏.y - 位置.y), 4);
        Assert.Equal(位置.x, 偏.x);
        Assert.Equal(位置.z, 偏.z);

        Engine.Step(帧);
        float 剩 = Math.Abs(M.transform.position.y - 位置.y);
        // After one frame the offset has shrunk but not vanished, so the return spans several
        // frames.
        Assert.InRange(剩, 0.01f, 0.29f);

        Engine.Run(3f);
        // Vector3's == compares approximately, allowing float error after three seconds of easing.
        Assert.True(M.transform.position == 位置);
    }

    // 校正点两侧 1 以内不动；之外以 摄像机校正速度 朝校正点移动，停在死区边上，位置 跟着走
    [Fact]
    public void 镜头_校正只在死区外移动()
    {
        Manager_镜头管理器 M = 建镜头();
        // Half the viewport width in world units: 10 × 1920 / 1080 ≈ 17.78, the right edge while x
        // is 0.
        float 半宽 = 10f * 1920 / 1080;
        Engine.Run(1f);
        Assert.Equal(0f, M.transform.position.x);

        M.摄像机校正点 = 半宽 - 0.99f;                   // 仍在死区里
        Engine.Run(1f);
        // The edge 17.78 is 0.99 from the point 16.79, inside the 1-unit zone, so nothing moves.
        Assert.Equal(0f, M.transform.position.x);

        M.摄像机校正点 = 15f;                            // 右边缘 17.78 > 16：向左
        Engine.Step(帧);
        // One frame moves the camera left by 10/60 ≈ 0.167.
        Assert.Equal(-10f / 60, M.transform.position.x, 4);
        Engine.Run(1f);
        float x = M.transform.position.x;
        // The right edge ends between 16 − 10/60 and 16, at most one step past the zone edge 15 +
        // 1.
        Assert.InRange(x + 半宽, 16f - 10f / 60, 16f);
        Assert.Equal(x, M.位置.x);
        Engine.Run(1f);
        // Once at the zone edge it stays put.
        Assert.Equal(x, M.transform.position.x);

        M.摄像机校正点 = 20f;                            // 右边缘 < 19：向右
        Engine.Run(1f);
        x = M.transform.position.x;
        // Moving right, the edge ends between 19 and 19 + 10/60, at most one step past 20 − 1.
        Assert.InRange(x + 半宽, 19f, 19f + 10f / 60);
        Assert.Equal(x, M.位置.x);
        // Correction changes x only.
        Assert.Equal(5f, M.transform.position.y);
    }
}
