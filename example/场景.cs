/*
 * Builds each scene entirely in code once it is registered with SceneManager. The main menu gets a
 * camera and a menu manager with two language toggles. Battle and sandbox share 建造_战斗 and differ
 * only in the sandbox flag. 建造_战斗 fills the UI manager's fields step by step: settings, options,
 * card frames, sandbox controls and pickups. It then lays out the lawn grid with one mower per row
 * and finishes with 布阵.布置预设. The selection frame must exist before 战斗界面.建造卡牌 parents cards under
 * it.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/*
场景：项目里三个场景文件的内容，按生成顺序登记：主界面、战斗，然后沙盒（与战斗相同，只是开着沙盒模式）。
*/
public static class 场景
{
    public const string 主界面 = "主界面";
    public const string 战斗 = "战斗";
    public const string 沙盒 = "沙盒";

    public static void 登记()
    {
        // Program.运行 loads scene 0 and then looks for the main-menu manager, which only 建造_主界面
        // creates.
        SceneManager.AddScene(主界面, 建造_主界面);
        SceneManager.AddScene(战斗, () => 建造_战斗(false));
        SceneManager.AddScene(沙盒, () => 建造_战斗(true));
    }

    static GameObject 物体(string 名字, Transform 父 = null)
    {
        GameObject o = new GameObject(名字);
        // Passing false keeps the local transform, so a new child starts at its parent's origin.
        if (父 != null) { o.transform.SetParent(父, false); }
        return o;
    }

    static T 控件<T>(string 名字, Transform 父 = null) where T : Component => 物体(名字, 父).AddComponent<T>();

    static void 建造_主界面()
    {
        GameObject 摄像机 = 物体("Main Camera");
        摄像机.tag = "MainCamera";
        摄像机.AddComponent<Camera>();

        Manager_主界面UI管理器 M = 物体("主界面UI管理器").AddComponent<Manager_主界面UI管理器>();
        M.UI_选项框_语言_简体中文 = 控件<Toggle>("简体中文");
        M.UI_选项框_语言_English = 控件<Toggle>("English");
        // Each toggle passes a fixed language index, 0 or 1, and ignores the toggle's new value.
        M.UI_选项框_语言_简体中文.onValueChanged.AddListener(v => M.事件_语言切换(0));
        M.UI_选项框_语言_English.onValueChanged.AddListener(v => M.事件_语言切换(1));
    }

    static void 建造_战斗(bool 沙盒模式)
    {
        GameObject 摄像机 = 物体("Main Camera");
        摄像机.tag = "MainCamera";
        // A camera at y = 5 with orthographic size 10 shows y from -5 to 15, which covers rows 1
        // to 5 (y = 8 down to 0); 布局.屏幕 reads this position and size.
        摄像机.transform.position = new Vector3(0, 5, -10);
        摄像机.AddComponent<Camera>().orthographicSize = 10;
        摄像机.AddComponent<Manager_镜头管理器>();

        // 选卡时游戏停住：开始战斗时 事件_开始战斗 才载入游戏速度
        物体("游戏管理器").AddComponent<Manager_游戏管理器>().游戏属性_游戏速度 = 0;

        Manager_UI管理器 UI = 物体("UI管理器").AddComponent<Manager_UI管理器>();
        Transform 画布 = UI.transform;
        UI.UI_阳光显示 = 控件<Text>("阳光显示", 画布);
        UI.UI_叶绿素显示 = 控件<Text>("叶绿素显示", 画布);
        // Every battle starts with 150 sun.
        UI.属性_阳光 = 150;
        UI.沙盒_沙盒模式 = 沙盒模式;

        // 设置：四个开关与两个滑动条，改动即保存
        UI.UI_菜单栏 = 物体("菜单栏", 画布).transform;
        UI.UI_选项框_显示生命值 = 控件<Toggle>("显示生命值", UI.UI_菜单栏);
        UI.UI_选项框_显示伤害 = 控件<Toggle>("显示伤害", UI.UI_菜单栏);
        UI.UI_选项框_显示种植 = 控件<Toggle>("显示种植", UI.UI_菜单栏);
        UI.UI_选项框_显示效果 = 控件<Toggle>("显示效果", UI.UI_菜单栏);
        UI.UI_滑动条_音效 = 控件<Slider>("音效", UI.UI_菜单栏);
        UI.UI_滑动条_音乐 = 控件<Slider>("音乐", UI.UI_菜单栏);
        // All four toggles and both sliders call the same 更新_UI_选项框, whatever value changed.
        foreach (Toggle t in new[] { UI.UI_选项框_显示生命值, UI.UI_选项框_显示伤害, UI.UI_选项框_显示种植, UI.UI_选项框_显示效果 })
        {
            t.onValueChanged.AddListener(v => UI.更新_UI_选项框());
        }
        UI.UI_滑动条_音效.onValueChanged.AddListener(v => UI.更新_UI_选项框());
        UI.UI_滑动条_音乐.onValueChanged.AddListener(v => UI.更新_UI_选项框());
        // The menu bar is hidden only after its controls exist and their listeners are attached.
        UI.UI_菜单栏.gameObject.SetActive(false);

        // 选项：加速、暂停、菜单
        UI.选项_加速 = 控件<Data_UI_选项框>("选项_加速", 画布);
        UI.选项_暂停 = 控件<Data_UI_选项框>("选项_暂停", 画布);
        UI.选项_菜单 = 控件<Data_UI_选项框>("选项_菜单", 画布);

        // 选卡界面：选择卡牌框里是全部卡牌，携带卡牌框开始时为空
        UI.UI_选卡界面 = 物体("选卡界面", 画布).transform;
        UI.UI_选择卡牌框 = 物体("选择卡牌框", UI.UI_选卡界面).transform;
        // The carried-card frame hangs from the canvas rather than from 选卡界面.
        UI.UI_携带卡牌框 = 物体("携带卡牌框", 画布).transform;
        UI.UI_卡牌介绍 = 物体("卡牌介绍", 画布).transform;
        UI.卡牌介绍_简介 = 控件<Text>("简介", UI.UI_卡牌介绍);
        战斗界面.建造卡牌(UI);

        // 沙盒：阵营与方向各一对开关，输入框
        UI.沙盒_选项框_阵营1 = 控件<Toggle>("阵营1", 画布);
        UI.沙盒_选项框_阵营2 = 控件<Toggle>("阵营2", 画布);
        UI.沙盒_选项框_方向右 = 控件<Toggle>("方向右", 画布);
        UI.沙盒_选项框_方向左 = 控件<Toggle>("方向左", 画布);
        // Team 2 and left-facing start off; Program.沙盒放置 switches both on.
        UI.沙盒_选项框_阵营2.isOn = false;
        UI.沙盒_选项框_方向左.isOn = false;
        foreach (Toggle t in new[] { UI.沙盒_选项框_阵营1, UI.沙盒_选项框_阵营2, UI.沙盒_选项框_方向右, UI.沙盒_选项框_方向左 })
        {
            // The foreach variable is captured fresh each iteration, so every listener passes its
            // own toggle.
            t.onValueChanged.AddListener(v => UI.更新_UI_选项框_沙盒(t));
        }
        UI.沙盒_输入框_生命值 = 控件<InputField>("生命值", 画布);
        UI.沙盒_输入框_防具生命值 = 控件<InputField>("防具生命值", 画布);
        UI.沙盒_输入框_攻击力 = 控件<InputField>("攻击力", 画布);
        UI.沙盒_输入框_经验值 = 控件<InputField>("经验值", 画布);

        UI.物体_阳光 = 预制体.取("物体_阳光");
        UI.天降阳光_时间上限 = 6;
        UI.音效_种植.Add(new AudioClip("种植"));

        // 草坪：5 行格子，每行起点一台割草机
        for (int 行 = 1; 行 <= 布局.行数; 行++)
        {
            for (int 列 = 0; 列 < 布局.列数; 列++)
            {
                战斗界面.建造格子(行, 列);
            }
            // The mower sits at x = -11, one cell width (2) left of column 0 at x = -9.
            GameObject 割草机 = Object.Instantiate(预制体.取("AI_割草机"), new Vector3(布局.割草机X, 布局.行Y(行), 0), Quaternion.identity);
            战斗界面.设置割草机(割草机);
        }

        // Preset placement runs last, after the grid and mowers exist.
        布阵.布置预设();
    }
}
