/*
 * Runs the battle-scene interface every frame. It shows the sun and chlorophyll counts and drops
 * falling sun on a timer that runs in game time. Under the mouse it picks up resources, hovers and
 * clicks grid cells, aims and fires a butter cannon, and triggers a bamboo unit's skill. Option
 * toggles and sliders are loaded from PlayerPrefs in Start and written back on change, and
 * 属性_初始化UI holds back those writes until loading ends. Game speed lives on Manager_游戏管理器 and is
 * set here by the speed, pause and menu options, by starting a battle and by defeat.
 */
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;


/*
UI镜头
*/
public class Manager_UI管理器 : MonoBehaviour
{
    //获取数据
    [Header("初始化单例")]
    public static Manager_UI管理器 GetManager;

    //选项
    [Header("选项")]
    public Data_UI_选项框 选项_暂停;
    public Data_UI_选项框 选项_加速;
    public Data_UI_选项框 选项_菜单;

    //UI
    [Header("UI")]
    public Text UI_阳光显示;                //阳光UI
    public Text UI_叶绿素显示;              //叶绿素UI
    public Transform UI_选择卡牌框;
    public Transform UI_携带卡牌框;
    public Transform UI_选卡界面;
    public Transform UI_卡牌介绍;
    public Transform UI_菜单栏;
    public Transform UI_失败界面;

    //选项框
    public Toggle UI_选项框_显示生命值;
    public Toggle UI_选项框_显示伤害;
    public Toggle UI_选项框_显示种植;
    public Toggle UI_选项框_显示效果;
    public Slider UI_滑动条_音效;
    public Slider UI_滑动条_音乐;

    //卡牌介绍
    [Header("卡牌介绍")]
    public Image 卡牌介绍_图像;
    public Text 卡牌介绍_名字;
    public Text 卡牌介绍_生命值;
    public Text 卡牌介绍_攻击力;
    public Text 卡牌介绍_破甲;
    public Text 卡牌介绍_护甲;
    public Text 卡牌介绍_冷却;
    public Text 卡牌介绍_攻速;
    public Text 卡牌介绍_种族;
    public Text 卡牌介绍_伤害;
    public Text 卡牌介绍_简介;

    //卡牌筛选
    [Header("卡牌筛选")]
    public Transform 卡牌筛选_UI;
    public 卡牌筛选类型 卡牌筛选_当前类型;

    //属性
    [Header("属性")]
    public int 属性_阳光;
    public int 属性_叶绿素;
    /// <summary>
    /// Stays false until 初始化_UI has copied the saved settings into the controls. Both settings
    /// writers do nothing while it is false.
    /// </summary>
    public bool 属性_初始化UI;

    //状态
    [Header("状态")]
    public bool 状态_开始战斗;
    public bool 状态_点击事件;
    /// <summary>
    /// Once true, Update forces game speed to 0 every frame. This runs after 更新_选项, so no option
    /// can resume play.
    /// </summary>
    public bool 状态_失败;

    //音效
    [Header("音效")]
    public List<AudioClip> 音效_种植 = new List<AudioClip>();
    public List<AudioClip> 音效_铲除 = new List<AudioClip>();

    //天降阳光
    [Header("天降阳光")]
    public float 天降阳光_时间;                 //天降阳光计时
    /// <summary>
    /// Measured in game time. At speed 2 a cap of 10 fills in 5 real seconds, and at speed 0 it
    /// never fills.
    /// </summary>
    public float 天降阳光_时间上限;             //天降阳光计时上限

    //图标
    [Header("图标")]
    public Sprite 图标_种植;
    public Sprite 图标_铲除;

    //物体
    [Header("物体")]
    public GameObject 物体_阳光;

    //卡牌
    [Header("卡牌")]
    public Data_UI_卡牌 卡牌_选中卡牌;
    public Data_UI_卡牌 卡牌_上一张使用卡牌;

    //手动植物
    [Header("手动植物")]
    public GameObject 手动植物_目标;
    /// <summary>
    /// 手动植物_目标 and 手动植物_瞄准器 carry the chosen cannon and its aimer from the press that picks them to
    /// the release that fires.
    /// </summary>
    public Data_瞄准器 手动植物_瞄准器;
    public string 手动植物_类型;

    //沙盒
    [Header("沙盒")]
    public bool 沙盒_沙盒模式;
    /// <summary>
    /// 更新_UI_选项框_沙盒 keeps the two faction toggles and the two direction toggles as pairs. Switching
    /// one on turns its partner off, and the last one on in a pair cannot be switched off.
    /// </summary>
    public Toggle 沙盒_选项框_阵营1;
    public Toggle 沙盒_选项框_阵营2;
    public Toggle 沙盒_选项框_方向右;
    public Toggle 沙盒_选项框_方向左;
    public InputField 沙盒_输入框_生命值;
    public InputField 沙盒_输入框_防御;
    public InputField 沙盒_输入框_防具生命值;
    public InputField 沙盒_输入框_防具防御;
    public InputField 沙盒_输入框_攻击力;
    public InputField 沙盒_输入框_经验值;

    //被动技能
    [Header("被动技能")]
    public bool 被动技能_绿化带;
    /// <summary>
    /// Set by 事件_开始战斗 when a carried card has the matching name. Nothing here sets either flag back
    /// to false.
    /// </summary>
    public bool 被动技能_晋升;

    void Awake()
    {
        GetManager = this;
    }

    void Start()
    {
        初始化_UI();
    }

    void Update()
    {
        // The cannon check reads game speed before 更新_选项 recomputes it, so it sees the speed left
        // over from the previous frame.
        更新_手动植物();

        更新_天降阳光();

        更新_玩家操作();

        更新_选项();

        // 阳光UI
        if (UI_阳光显示 != null) { UI_阳光显示.text = (属性_阳光).ToString(); }

        // 叶绿素UI
        if (UI_叶绿素显示 != null) { UI_叶绿素显示.text = (属性_叶绿素).ToString(); }

        // 卡牌介绍高度
        if (卡牌介绍_简介 != null)
        {
            // Long descriptions get a smaller font: 200 or more characters use size 18, shorter
            // ones 22. This is rechecked every frame, so a newly shown card's text resizes at
            // once.
            if (卡牌介绍_简介.text.Length >= 200)
            {
                卡牌介绍_简介.fontSize = 18;
            }
            else
            {
                卡牌介绍_简介.fontSize = 22;
            }
        }

        // 失败暂停
        if (状态_失败)
        {
            Manager_游戏管理器.GetManager.游戏属性_游戏速度 = 0.0f;
        }
    }

    /// <summary>
    /// A toggle is on unless its saved key holds something other than 1, so a missing key means on.
    /// A missing volume means 1.0. Null controls are skipped.
    /// </summary>
    public void 初始化_UI()
    {
        if (UI_选项框_显示生命值 != null)
        {
            if (PlayerPrefs.GetInt("设置_显示生命值", 1) == 1)
            {
                UI_选项框_显示生命值.isOn = true;
            }
            else
            {
                UI_选项框_显示生命值.isOn = false;
            }
        }
        if (UI_选项框_显示伤害 != null)
        {
            if (PlayerPrefs.GetInt("设置_显示伤害", 1) == 1)
            {
                UI_选项框_显示伤害.isOn = true;
            }
            else
            {
                UI_选项框_显示伤害.isOn = false;
            }
        }
        if (UI_选项框_显示种植 != null)
        {
            if (PlayerPrefs.GetInt("设置_显示种植", 1) == 1)
            {
                UI_选项框_显示种植.isOn = true;
            }
            else
            {
                UI_选项框_显示种植.isOn = false;
            }
        }
        if (UI_选项框_显示效果 != null)
        {
            if (PlayerPrefs.GetInt("设置_显示效果", 1) == 1)
            {
                UI_选项框_显示效果.isOn = true;
            }
            else
            {
                UI_选项框_显示效果.isOn = false;
            }
        }

        if (UI_滑动条_音效 != null) { UI_滑动条_音效.value = PlayerPrefs.GetFloat("设置_音效", 1.0f); }
        if (UI_滑动条_音乐 != null) { UI_滑动条_音乐.value = PlayerPrefs.GetFloat("设置_音乐", 1.0f); }
        // Set last. If the controls' change events reach the settings writers while the values
        // above are being assigned, those writers ignore them, so a half-loaded state is never
        // saved.
        属性_初始化UI = true;
    }

    /// <summary>
    /// Each call saves every present toggle as 1 or 0 and both slider values, not just the control
    /// that changed. The keys are the same ones 初始化_UI reads.
    /// </summary>
    public void 更新_UI_选项框()
    {
        if (属性_初始化UI)
        {
            // 判断开关状态
            if (UI_选项框_显示生命值 != null)
            {
                if (UI_选项框_显示生命值.isOn)
                {
                    PlayerPrefs.SetInt("设置_显示生命值", 1);
                }
                else
                {
                    PlayerPrefs.SetInt("设置_显示生命值", 0);
                }
            }
            if (UI_选项框_显示伤害 != null)
            {
                if (UI_选项框_显示伤害.isOn)
                {
                    PlayerPrefs.SetInt("设置_显示伤害", 1);
                }
                else
                {
                    PlayerPrefs.SetInt("设置_显示伤害", 0);
                }
            }
            if (UI_选项框_显示种植 != null)
            {
                if (UI_选项框_显示种植.isOn)
                {
                    PlayerPrefs.SetInt("设置_显示种植", 1);
                }
                else
                {
                    PlayerPrefs.SetInt("设置_显示种植", 0);
                }
            }
            if (UI_选项框_显示效果 != null)
            {
                if (UI_选项框_显示效果.isOn)
                {
                    PlayerPrefs.SetInt("设置_显示效果", 1);
                }
                else
                {
                    PlayerPrefs.SetInt("设置_显示效果", 0);
                }
            }

            if (UI_滑动条_音效 != null) { PlayerPrefs.SetFloat("设置_音效", UI_滑动条_音效.value); }
            if (UI_滑动条_音乐 != null) { PlayerPrefs.SetFloat("设置_音乐", UI_滑动条_音乐.value); }
        }
    }

    /*
    方法
    */
    // 开关切换
    public void 更新_UI_选项框_沙盒(Toggle T)
    {
        if (属性_初始化UI)
        {
            // 判断开关状态
            if (T == 沙盒_选项框_阵营1)
            {
                if (T.isOn)
                {
                    // If the partner's change event also calls this method, that nested call sees
                    // its partner (this toggle) on and changes nothing.
                    沙盒_选项框_阵营2.isOn = false;
                }
                else
                {
                    if (!沙盒_选项框_阵营2.isOn)
                    {
                        T.isOn = true;
                    }
                }
            }
            if (T == 沙盒_选项框_阵营2)
            {
                if (T.isOn)
                {
                    沙盒_选项框_阵营1.isOn = false;
                }
                else
                {
                    if (!沙盒_选项框_阵营1.isOn)
                    {
                        T.isOn = true;
                    }
                }
            }
            if (T == 沙盒_选项框_方向右)
            {
                if (T.isOn)
                {
                    沙盒_选项框_方向左.isOn = false;
                }
                else
                {
                    if (!沙盒_选项框_方向左.isOn)
                    {
                        T.isOn = true;
                    }
                }
            }
            if (T == 沙盒_选项框_方向左)
            {
                if (T.isOn)
                {
                    沙盒_选项框_方向右.isOn = false;
                }
                else
                {
                    if (!沙盒_选项框_方向右.isOn)
                    {
                        T.isOn = true;
                    }
                }
            }
        }
    }

    // 天降阳光
    public void 更新_天降阳光()
    {
        float 游戏速度 = Manager_游戏管理器.GetManager.游戏属性_游戏速度;

        // The cap is checked before time is added, so the sun spawns on the frame after the timer
        // reaches it, and the reset to 0 drops any overshoot. Example: cap 10, timer 9.99 plus
        // 0.02 gives 10.01; the next frame spawns a sun and restarts from 0.
        if (天降阳光_时间 >= 天降阳光_时间上限)
        {
            天降阳光_时间 = 0.0f;
            // Spawns at height 11, at a random x between -10 and 7.5.
            GameObject 物体 = Instantiate(物体_阳光, new Vector3(Random.Range(-10f, 7.5f), 11, 0), Quaternion.identity);
            Data_阳光 阳光 = 物体.GetComponent<Data_阳光>();
            阳光.属性_阳光类型 = Data_阳光.类型_阳光类型.天降;
            阳光.速度_Y速度 = -1.5f;
            物体.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
        }
        else
        {
            // Scaled by game speed, so a pause freezes the countdown and speed 2 halves the wait.
            天降阳光_时间 += Time.deltaTime * 游戏速度;
        }
    }

    // 选项
    public void 更新_选项()
    {
        Manager_游戏管理器 G = Manager_游戏管理器.GetManager;
        // Nothing happens before 事件_开始战斗. Order matters: 加速 writes 2 or 1 every frame, then 暂停 or
        // 菜单 overwrite it with 0, so a pause wins over speed-up. Because this runs every frame
        // while 选项_加速 is assigned, a speed set elsewhere lasts only until the next frame, except
        // the defeat check in Update.
        if (GetManager.状态_开始战斗)
        {

            //加速
            if (选项_加速 != null)
            {
                if (选项_加速.状态_选中)
                {
                    G.游戏属性_游戏速度 = 2.0f;
                }
                else
                {
                    G.游戏属性_游戏速度 = 1.0f;
                }
            }
            //暂停
            if (选项_暂停 != null)
            {
                if (选项_暂停.状态_选中)
                {
                    G.游戏属性_游戏速度 = 0.0f;
                }
            }
            //菜单栏
            if (选项_菜单 != null)
            {
                if (选项_菜单.状态_选中)
                {
                    G.游戏属性_游戏速度 = 0.0f;
                }
            }
        }
    }

    //手动植物
    public void 更新_手动植物()
    {
        // A press starts aiming only when no card is selected and speed is above 0. The cannon
        // must be the parent of a 点击碰撞 collider, be named 黄油大炮, be idle and have 状态_炮弹 set.
        if (Input.GetMouseButtonDown(0) && 卡牌_选中卡牌 == null && Manager_游戏管理器.GetManager.游戏属性_游戏速度 > 0.0f)
        {
            // z is zeroed so the aimer spawns on the 2D plane rather than at the camera's depth.
            Vector3 Mpos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            Mpos.z = 0;
            Collider2D[] allcoliders_down = Physics2D.OverlapPointAll(Camera.main.ScreenToWorldPoint(Input.mousePosition));
            if (allcoliders_down.Length != 0)
            {
                for (int i = 0; i < allcoliders_down.Length; i++)
                {
                    //如果碰撞名字是点击碰撞，则执行语句
                    if (allcoliders_down[i].gameObject.tag == "点击碰撞")
                    {
                        //击碰撞上层的父物体名字是G黄油大炮，则执行语句,可以操纵
                        if (allcoliders_down[i].transform.parent.GetComponent<Data_单位主属性>() != null && allcoliders_down[i].transform.parent.GetComponent<Data_单位主属性>().属性_名字 == "黄油大炮")
                        {
                            if (allcoliders_down[i].transform.parent.GetComponent<AI_黄油大炮>() != null && allcoliders_down[i].transform.parent.GetComponent<Data_单位主属性>().动画_当前动画 == "idle" && allcoliders_down[i].transform.parent.GetComponent<AI_黄油大炮>().状态_炮弹)
                            {
                                手动植物_目标 = allcoliders_down[i].transform.parent.gameObject;
                                GameObject 瞄准器 = (GameObject)Instantiate(Resources.Load("MZ_瞄准器_黄油大炮"), Mpos, Quaternion.identity);
                                手动植物_瞄准器 = 瞄准器.GetComponent<Data_瞄准器>();
                            }
                        }
                    }
                }
            }
        }

        //松手
        if (Input.GetMouseButtonUp(0))
        {
            // The cannon conditions are checked again on release because they may have changed
            // while the button was held. The aimer's grid image must also be enabled. The shot is
            // sent by SendMessage to the cannon object with the grid image's position.
            if (手动植物_目标 != null)
            {
                if(手动植物_目标.GetComponent<Data_单位主属性>() != null && 手动植物_目标.GetComponent<Data_单位主属性>().属性_名字 == "黄油大炮")
                {
                    if (手动植物_目标.GetComponent<AI_黄油大炮>() != null && 手动植物_目标.GetComponent<Data_单位主属性>().动画_当前动画 == "idle" && 手动植物_目标.GetComponent<AI_黄油大炮>().状态_炮弹 && 手动植物_瞄准器 != null && 手动植物_瞄准器.图像_格子瞄准器.enabled == true)
                    {
                        手动植物_目标.SendMessage("事件响应_炮击", 手动植物_瞄准器.图像_格子瞄准器.transform.position);
                    }
                }
            }

            // The aimer is destroyed whether or not a shot was sent, even if the cannon is gone.
            if (手动植物_瞄准器 != null)
            {
                Destroy(手动植物_瞄准器.gameObject);
            }

            手动植物_目标 = null;
        }
    }

    //玩家鼠标操作
    public void 更新_玩家操作()
    {
        // While the menu option is selected, no hover, pickup, cell or skill input is handled.
        if (选项_菜单 != null && 选项_菜单.状态_选中) { return; }

        // Every collider under the cursor is handled, so overlapping objects with different tags
        // all react in the same frame.
        Collider2D[] allcolider = Physics2D.OverlapPointAll(Camera.main.ScreenToWorldPoint(Input.mousePosition));
        if (allcolider.Length != 0)
        {
            // 捕获鼠标下方所有碰撞器
            for (int i = 0; i < allcolider.Length; i++)
            {
                // 如果碰撞的名字是资源，则执行语句
                switch (allcolider[i].gameObject.tag)
                {
                    case "阳光":
                        // 如果资源脚本不是空值，则执行资源触发函数
                        Data_阳光 阳光 = allcolider[i].GetComponent<Data_阳光>();
                        if (阳光 != null)
                        {
                            // Pickup happens on hover alone, on every frame the cursor is over the
                            // sun, with no click needed. Chlorophyll below works the same way.
                            阳光.事件_拾取();
                        }
                        break;

                    case "叶绿素":
                        // 如果资源脚本不是空值，则执行资源触发函数
                        Data_叶绿素 叶绿素 = allcolider[i].GetComponent<Data_叶绿素>();
                        if (叶绿素 != null)
                        {
                            叶绿素.事件_拾取();
                        }
                        break;

                    case "地图格子":
                        // 如果脚本不是空值，则执行触发函数
                        Data_地图格子 格子 = allcolider[i].GetComponent<Data_地图格子>();
                        if (格子 != null)
                        {
                            // 触发函数
                            格子.事件_触碰();
                            // 触发函数
                            if (Input.GetMouseButtonUp(0))
                            {
                                // 事件_触碰 runs every frame the cursor is over the cell. 事件_点击 runs
                                // only on a release over it, so a press made elsewhere and
                                // released here still counts.
                                格子.事件_点击();
                            }
                        }
                        break;

                    case "点击碰撞":
                        // 如果脚本不是空值，单位向前移动
                        if (GetManager.状态_点击事件 == false && GetManager.卡牌_选中卡牌 == null)
                        {
                            //松开鼠标
                            if (Input.GetMouseButtonUp(0))
                            {
                                //碰撞上层的父物体名字是G剑竹，则执行语句,可以操纵
                                if (allcolider[i].transform.parent.GetComponent<Data_单位主属性>() != null && allcolider[i].transform.parent.GetComponent<Data_单位主属性>().属性_名字 == "剑竹")
                                {
                                    //如果技能间隔已转好，则播放技能
                                    if (allcolider[i].transform.parent.transform.GetComponent<AI_剑竹>().技能_间隔 >= allcolider[i].transform.parent.transform.GetComponent<AI_剑竹>().技能_间隔上限)
                                    {
                                        //读取当前动画不是技能，则播放技能
                                        if (allcolider[i].transform.parent.GetComponent<Data_单位主属性>().动画_当前动画 != "spell")
                                        {
                                            // The skill starts only when the bamboo's 技能_间隔 has
                                            // reached 技能_间隔上限 and it is not already casting.
                                            // Setting the animation name to spell is the whole
                                            // trigger here.
                                            allcolider[i].transform.parent.GetComponent<Data_单位主属性>().动画_当前动画 = "spell";
                                        }
                                    }
                                }
                            }
                        }
                        // Cleared for each 点击碰撞 collider checked, whether or not a skill fired. A
                        // true flag therefore blocks only one check.
                        GetManager.状态_点击事件 = false;
                        break;

                    default:
                        break;
                }
            }
        }
    }

    /*
    事件响应
    */

    // 重新开始
    public void 事件_重新开始()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }

    // 场景切换
    public void 事件_场景切换(string 场景名)
    {
        SceneManager.LoadScene(场景名);
    }

    // 返回主菜单
    public void 事件_返回主菜单()
    {
        // 主菜单是生成顺序里的第一个场景
        SceneManager.LoadScene(0);
    }

    // 窗口弹出
    public void 事件_开启对话框(GameObject 对话框)
    {
        对话框.SetActive(true);
    }

    // 窗口关闭
    public void 事件_关闭对话框(GameObject 对话框)
    {
        对话框.SetActive(false);
    }

    // 开始战斗
    public void 事件_开始战斗()
    {
        //开始战斗
        状态_开始战斗 = true;
        //加载游戏速度
        Manager_游戏管理器.GetManager.游戏属性_游戏速度 = 1.0f;

        //选卡界面关闭
        UI_选卡界面.gameObject.SetActive(false);

        //判断携带卡牌框是否有绿化带，有则开启绿化带
        for (int i = 0; UI_携带卡牌框.childCount > i; i += 1)
        {
            // Every child of the carry frame must have Data_UI_卡牌. Each card is switched from
            // carry state to battle state, and cards named 绿化带 or 晋升 turn on the matching passive
            // flag.
            Data_UI_卡牌 卡牌 = UI_携带卡牌框.GetChild(i).GetComponent<Data_UI_卡牌>();

            //标明进入战场状态
            卡牌.属性_携带卡牌框 = false;
            卡牌.属性_战斗卡牌框 = true;

            switch (卡牌.属性_单位名字)
            {
                case "绿化带":
                    被动技能_绿化带 = true;
                    break;
                case "晋升":
                    被动技能_晋升 = true;
                    break;
                default:
                    break;
            }
        }
    }
}
