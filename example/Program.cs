using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

/*
启动：做引擎的那部分。登记场景，载入主界面，像菜单按钮那样进入战斗，按每秒 60 帧跑约一分钟游戏时间，
把发生的事（音效、伤害、状态、发射的子弹、单位死亡）逐行打印，最后打印每个单位的状态并退出。
*/
public static class Program
{
    public static float 秒数 = 60;

    public static int Main(string[] args)
    {
        PlayerPrefs.path = Path.Combine(AppContext.BaseDirectory, "playerprefs.prefs");
        UnityEngine.Random.InitState(1);
        Debug.sink = 打印;
        return 运行(秒数);
    }

    static void 打印(string 行) => Console.WriteLine($"[{Time.time,6:0.00}] {行}");

    public static int 运行(float 秒)
    {
        场景.登记();
        Engine.Instantiated += 物体 =>
        {
            if (物体.GetComponent<Data_子弹主属性>() != null) { Debug.Log($"发射 {物体.name}"); }
        };
        Engine.Destroyed += 物体 =>
        {
            Data_单位主属性 单位 = 物体.GetComponent<Data_单位主属性>();
            if (单位 != null && SceneManager.GetActiveScene().name == 场景.战斗) { Debug.Log($"死亡 {单位.属性_名字} 行{单位.判断_行}"); }
        };

        SceneManager.LoadScene(0);
        Engine.Step(1f / 60);
        Debug.Log("进入战斗");
        UnityEngine.Object.FindObjectOfType<Manager_主界面UI管理器>().事件_场景切换(场景.战斗);
        Engine.Run(秒);

        foreach (Data_单位主属性 单位 in 现存单位())
        {
            Debug.Log($"单位 {单位.属性_名字} 行{单位.判断_行} 阵营{单位.判断_阵营} x={单位.transform.position.x:0.00} 生命值={单位.抗性_生命值:0.#} 防具={单位.抗性_防具_生命值:0.#} 动画={单位.动画_当前动画}");
        }
        return 0;
    }

    static Data_单位主属性[] 现存单位() => GameObject.FindGameObjectsWithTag("单位").Concat(GameObject.FindGameObjectsWithTag("僵尸鸽子"))
        .Select(o => o.GetComponent<Data_单位主属性>()).Where(d => d != null).ToArray();
}
