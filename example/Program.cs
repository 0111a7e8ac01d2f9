/*
 * Drives one full headless run. Main fixes the prefs file path and the random seed, and sends log
 * lines through 打印 so each one carries the game time. 运行 registers the scenes, hooks the engine's
 * create and destroy events, and enters the chosen scene through the main-menu handler. It then
 * picks cards and starts, places a unit in sandbox mode, runs for the given seconds and logs every
 * unit still alive. 沙盒放置 depends on 选卡并开始 having already moved its cards into the carried frame.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

/*
启动：做引擎的那部分。登记场景，载入主界面，像菜单按钮那样进入战斗（或参数给出的场景，如 沙盒），
像玩家那样在选卡界面点几张卡牌带上、按开始（沙盒里再放一株植物），按每秒 60 帧跑约一分钟游戏时间，
把发生的事（音效、伤害、状态、发射的子弹、单位死亡）逐行打印，最后打印每个单位的状态并退出。
*/
public static class Program
{
    public static float 秒数 = 60;
    static readonly string[] 携带卡牌 = { "菜问", "鬼针草", "大嘴花" };

    public static int Main(string[] args)
    {
        PlayerPrefs.path = Path.Combine(AppContext.BaseDirectory, "playerprefs.prefs");
        UnityEngine.Random.InitState(1);
        Debug.sink = 打印;
        // The first command-line argument, when present, names the scene to enter; with no
        // arguments the battle scene is used.
        return 运行(秒数, args.Length > 0 ? args[0] : 场景.战斗);
    }

    /// <summary>
    /// The time is padded to six characters with two decimals, so 1.5 seconds prints as "[  1.50]".
    /// </summary>
    static void 打印(string 行) => Console.WriteLine($"[{Time.time,6:0.00}] {行}");

    public static int 运行(float 秒, string 场景名 = 场景.战斗)
    {
        场景.登记();
        Engine.Instantiated += 物体 =>
        {
            if (物体.GetComponent<Data_子弹主属性>() != null) { Debug.Log($"发射 {物体.name}"); }
        };
        Engine.Destroyed += 物体 =>
        {
            Data_单位主属性 单位 = 物体.GetComponent<Data_单位主属性>();
            if (单位 != null && SceneManager.GetActiveScene().name != 场景.主界面) { Debug.Log($"死亡 {单位.属性_名字} 行{单位.判断_行}"); }
        };

        SceneManager.LoadScene(0);
        // One 1/60-second step runs after loading scene 0 and before FindObjectOfType searches for
        // the main-menu manager.
        Engine.Step(1f / 60);
        Debug.Log("进入" + 场景名);
        UnityEngine.Object.FindObjectOfType<Manager_主界面UI管理器>().事件_场景切换(场景名);
        选卡并开始();
        if (Manager_UI管理器.GetManager.沙盒_沙盒模式) { 沙盒放置(); }
        Engine.Run(秒);

        foreach (Data_单位主属性 单位 in 现存单位())
        {
            Debug.Log($"单位 {单位.属性_名字} 行{单位.判断_行} 阵营{单位.判断_阵营} x={单位.transform.position.x:0.00} 生命值={单位.抗性_生命值:0.#} 防具={单位.抗性_防具_生命值:0.#} 动画={单位.动画_当前动画}");
        }
        return 0;
    }

    // 选卡界面：点卡牌放进携带卡牌框（卡牌按钮调用 事件_点击），再按开始（开始按钮调用 事件_开始战斗）
    static void 选卡并开始()
    {
        Manager_UI管理器 UI = Manager_UI管理器.GetManager;
        // Each name must match a card's 属性_单位名字 in the selection frame, or 卡牌 throws.
        foreach (string 名字 in 携带卡牌) { 卡牌(UI.UI_选择卡牌框, 名字).事件_点击(); }
        UI.事件_开始战斗();
        Debug.Log("携带卡牌 " + string.Join(" ", 卡牌框(UI.UI_携带卡牌框).Select(k => k.属性_单位名字)));
    }

    // 沙盒：打开阵营2与方向左，输入生命值，选中第一张携带的卡牌，点一个空格子
    static void 沙盒放置()
    {
        Manager_UI管理器 UI = Manager_UI管理器.GetManager;
        UI.沙盒_选项框_阵营2.isOn = true;
        UI.沙盒_选项框_方向左.isOn = true;
        UI.沙盒_输入框_生命值.text = "777";
        卡牌(UI.UI_携带卡牌框, 携带卡牌[0]).事件_点击();
        // Column 8 and row 4 give the cell at x = 7, y = 2.
        float x = 布局.列X(8), y = 布局.行Y(4);
        Input.mousePosition = 布局.屏幕(x, y);
        // Press and release happen on separate steps, so each state lasts one 1/60-second frame.
        Input.PressMouseButton(0);
        Engine.Step(1f / 60);
        Input.ReleaseMouseButton(0);
        Engine.Step(1f / 60);
        // The placed unit is found by an exact position match with the clicked cell; First throws
        // if nothing landed there.
        Data_单位主属性 单位 = 现存单位().First(d => d.transform.position == new Vector3(x, y, 0));
        Debug.Log($"沙盒放置 {单位.属性_名字} 行{单位.判断_行} 阵营{单位.判断_阵营} 方向{单位.移动_前进方向} 生命值={单位.抗性_生命值}");
    }

    public static Data_UI_卡牌[] 卡牌框(Transform 框) => Enumerable.Range(0, 框.childCount).Select(i => 框.GetChild(i).GetComponent<Data_UI_卡牌>()).ToArray();
    /// <summary>
    /// Throws when no card in the frame has that name.
    /// </summary>
    static Data_UI_卡牌 卡牌(Transform 框, string 名字) => 卡牌框(框).First(k => k.属性_单位名字 == 名字);

    /// <summary>
    /// Objects tagged 单位 or 僵尸鸽子 are gathered, and any without Data_单位主属性 are dropped.
    /// </summary>
    static Data_单位主属性[] 现存单位() => GameObject.FindGameObjectsWithTag("单位").Concat(GameObject.FindGameObjectsWithTag("僵尸鸽子"))
        .Select(o => o.GetComponent<Data_单位主属性>()).Where(d => d != null).ToArray();
}
