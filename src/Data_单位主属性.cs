/*
 * Holds every unit's shared data, which AI scripts, bullets and damage code read and write. It
 * also keeps the game manager's row sets in step with the unit's lifetime. Start registers the
 * unit under 判断_行 and remembers that row in 登记_行, so OnDestroy removes it from the same set even
 * if 判断_行 changes later. Update counts the four status timers down in game time and sets the
 * animation rate from freezing.
 */
using Spine.Unity;
using DragonBones;
using UnityEngine;

/*
单位主属性，每个单位的数据
*/
public class Data_单位主属性 : MonoBehaviour
{
    // 组件
    [Header("组件")]
    public SkeletonAnimation Data_Ske;              // Spine骨骼动画（子物体）
    /// <summary>
    /// 预制体.单位 fills Data_Ske or Data_Arm depending on the skeleton data, leaving the other null.
    /// </summary>
    public UnityArmatureComponent Data_Arm;         // 龙骨动画（子物体，鬼针草）

    // 动画
    [Header("动画")]
    public string 动画_当前动画;                     // 当前状态
    /// <summary>
    /// Scripts start a clip only when this differs from 动画_当前动画, then copy the state here.
    /// </summary>
    public string 动画_播放动画;                     // 正在播放的动画

    // 属性
    [Header("属性")]
    public string 属性_名字;                         // 单位名字
    /// <summary>
    /// Scales x, y and z alike; AI scripts multiply the x scale by the facing direction.
    /// </summary>
    public float 属性_尺寸 = 1;                      // 单位尺寸

    // 判断
    [Header("判断")]
    public Data_单位主属性 判断_当前目标;             // 当前目标
    /// <summary>
    /// Read once in Start for registration; a later change does not move the unit between sets.
    /// </summary>
    public int 判断_行;                              // 所在行（单位集1-6）
    public int 判断_阵营;                            // 阵营
    public 单位_碰撞类型 判断_碰撞类型;               // 碰撞类型
    public float 判断_高度;                          // 离地高度
    public float 判断_身高;                          // 身高
    public float 判断_体型;                          // 体型
    public float 判断_碰撞范围;                      // 碰撞范围
    public bool 判断_标签_Boss;                      // Boss
    public bool 判断_标签_铁制品;                    // 铁制品

    // 抗性
    [Header("抗性")]
    public float 抗性_生命值;                        // 生命值
    public float 抗性_生命值_上限;                   // 生命值上限
    public float 抗性_生命值_尸体;                   // 尸体生命值
    public int 抗性_生命值_状态;                     // 生命值状态（0-4）
    public float 抗性_力度;                          // 力度抗性
    public float 抗性_累计力度;                      // 累计力度
    public float 抗性_防具_生命值;                   // 防具生命值
    public float 抗性_防具_力度;                     // 防具力度
    public bool 抗性_防具_前端保护;                  // 防具保护前端
    public bool 抗性_防具_头部保护;                  // 防具保护头部
    public bool 抗性_防具_掉落显示;                  // 防具掉落显示
    public bool 抗性_防具状态_免疫冰冻;              // 防具免疫冰冻
    public bool 抗性_状态_免疫冰冻;                  // 免疫冰冻
    public bool 抗性_灰烬死亡;                       // 灰烬死亡
    public bool 抗性_电击死亡;                       // 电击死亡

    // 无法检测
    [Header("无法检测")]
    public bool 无法检测_真实;
    /// <summary>
    /// 鬼针草子弹 skips any unit with 真实, 隐形, 远程 or 子弹 set.
    /// </summary>
    public bool 无法检测_隐形;
    public bool 无法检测_近战;
    public bool 无法检测_远程;
    public bool 无法检测_子弹;

    // 攻击
    [Header("攻击")]
    public float 攻击_伤害;                          // 伤害
    public float 攻击_击退;                          // 击退
    public float 攻击_力度;                          // 力度
    public float 攻击_破甲比例;                      // 破甲比例
    public float 攻击_防具穿透;                      // 防具穿透
    public float 攻击_范围;                          // 攻击范围
    public float 攻击_间隔;                          // 攻击间隔计时
    public float 攻击_间隔上限;                      // 攻击间隔上限

    // 状态
    [Header("状态")]
    public bool 状态_初始化;                         // 已初始化
    public bool 状态_无法攻击;                       // 无法攻击
    public bool 状态_被吞噬;                         // 被吞噬
    /// <summary>
    /// Update rewrites this every frame, to 0.5 while frozen and 1 otherwise.
    /// </summary>
    public float 状态_全局动画 = 1;                  // 全局动画倍率
    public float 状态_移动动画 = 1;                  // 移动动画倍率
    public float 状态_攻击动画 = 1;                  // 攻击动画倍率
    public float 状态_修正_攻击伤害 = 1;             // 攻击伤害修正
    public float 状态_修正_破甲比例 = 1;             // 破甲比例修正
    public float 状态_修正_防具穿透 = 1;             // 防具穿透修正
    public float 状态_附加_攻击伤害;                 // 附加攻击伤害
    public float 状态_附加_破甲比例;                 // 附加破甲比例
    /// <summary>
    /// Seconds of game time, counted down in Update and clamped at zero.
    /// </summary>
    public float 状态_晕厥;                          // 晕厥时间
    public float 状态_短路;                          // 短路时间
    public float 状态_冰冻;                          // 冰冻时间
    public float 状态_脆弱;                          // 脆弱时间（受到的伤害增加）
    public float 状态_Buff_叶绿素;                   // 叶绿素Buff

    // 移动
    [Header("移动")]
    public float 移动_当前方向;                      // 当前朝向
    public float 移动_前进方向;                      // 前进方向
    public float 移动_当前速度;                      // 当前速度
    public float 移动_移动速度;                      // 移动速度

    // 经验
    [Header("经验")]
    public float 经验_经验获取;                      // 经验获取倍率
    public float 经验_经验值;                        // 经验值

    // 部件
    [Header("部件")]
    public float 部件_击飞X;                         // 断肢击飞X速度
    public float 部件_击飞Y;                         // 断肢击飞Y速度

    // 标签
    [Header("标签")]
    public bool 标签_花朵;                           // 花朵

    // 装备
    [Header("装备")]
    public bool 装备_坚果壳;
    public bool 装备_锯齿叶;
    public bool 装备_绿叶印记;

    /// <summary>
    /// Keeps the row used at registration so removal targets the same set.
    /// </summary>
    private int 登记_行;                             // 加入的单位集

    /*
    生命周期
    */

    // 开始时加入所在行的单位集
    void Start()
    {
        Manager_游戏管理器 GM = Manager_游戏管理器.GetManager;
        // Without a game manager, as in the main menu, the unit joins no sets.
        if (GM != null)
        {
            登记_行 = 判断_行;
            GM.单位集_添加(登记_行, this);
            GM.Obj总单位集.Add(this);
        }
    }

    // 状态时间随游戏时间流逝；冰冻期间移动与攻击减半
    void Update()
    {
        // With game speed 2 and a 1/60-second frame, each timer loses 1/30 per frame, so a
        // 2-second stun ends after 1 real second.
        float 时间 = Time.deltaTime * (Manager_游戏管理器.GetManager != null ? Manager_游戏管理器.GetManager.游戏属性_游戏速度 : 1f);
        状态_晕厥 = Mathf.Max(0, 状态_晕厥 - 时间);
        状态_短路 = Mathf.Max(0, 状态_短路 - 时间);
        状态_冰冻 = Mathf.Max(0, 状态_冰冻 - 时间);
        状态_脆弱 = Mathf.Max(0, 状态_脆弱 - 时间);
        状态_全局动画 = 状态_冰冻 > 0 ? 0.5f : 1f;
    }

    // 销毁时离开单位集
    void OnDestroy()
    {
        Manager_游戏管理器 GM = Manager_游戏管理器.GetManager;
        if (GM != null)
        {
            GM.单位集_删除(登记_行, this);
            GM.Obj总单位集.Remove(this);
        }
    }
}
