/*
 * Drives one unit each frame through a fixed sequence: health stages, the state machine, Spine
 * animation sync, then sorting order. Every step reads and writes the shared Data_单位主属性 component.
 * A repeating timer started in Start scans the unit's row through Manager_游戏管理器. The scan picks
 * the nearest valid melee target and sets 状态_射击 when any enemy stands ahead in the row. The state
 * machine only writes 动画_当前动画; 更新_动画更新 turns that name into a Spine animation. Spine events then
 * deal the melee damage, fire the bullet, play sounds and return the unit to idle, while 事件响应_伤害
 * turns accumulated hit force into hit or bhit knockback states.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Rendering;
using Spine.Unity;
using Spine;

public class AI_保龄球僵尸 : MonoBehaviour
{
    #region 参数设置

    [Header("组件")]
    public Data_单位主属性 Data_主属性;
    [Header("状态")]
    public bool 状态_射击;
    [Header("技能")]
    public float 技能_间隔;
    public float 技能_间隔上限 = 10;

    [Header("物体")]
    public GameObject 物体_子弹;
    public GameObject 物体_断肢_头部;
    /// <summary>
    /// Both death prefabs must carry Data_灰烬动画主属性.
    /// </summary>
    public GameObject 物体_灰烬死亡;
    public GameObject 物体_电击死亡;

    [Header("音效")]
    public List<AudioClip> 音效_攻击 = new List<AudioClip>();
    public List<AudioClip> 音效_射击 = new List<AudioClip>();
    public List<AudioClip> 音效_断肢 = new List<AudioClip>();
    public List<AudioClip> 音效_倒地 = new List<AudioClip>();
    public List<AudioClip> 音效_电击死亡 = new List<AudioClip>();

    #endregion

    #region 初始化

    void Start()
    {
        Manager_游戏管理器 管理器 = Manager_游戏管理器.GetManager;
        if (管理器 != null)
        {
            // The first scan is delayed by the manager's shared offset, which is then advanced by
            // one frame and wrapped at 检测单位_时间上限. For example, an offset of 0.02 and deltaTime of
            // 0.016 give the next spawned unit a start delay of 0.036, so units spawned in
            // sequence scan on staggered frames.
            InvokeRepeating("更新_目标集判断", 管理器.检测单位_时间点, 管理器.检测单位_时间间隔);
       
            管理器.检测单位_时间点 += Time.deltaTime;
            if (管理器.检测单位_时间点 > 管理器.检测单位_时间上限)
            {
                管理器.检测单位_时间点 = 0;
            }
        }
        Data_主属性.动画_当前动画 = "idle";
        // 响应_事件响应 must be subscribed here, because attacks, spells and every return to idle are
        // driven by Spine events.
        Data_主属性.Data_Ske.AnimationState.Event += 响应_事件响应;
        // Running one Update by hand applies the first animation and sorting order immediately.
        // Because 状态_初始化 is still false here, a unit that spawns at corpse health skips the head
        // drop.
        Update();
        Data_主属性.状态_初始化 = true;
    }

    #endregion

    #region 主体

    void Update()
    {
        更新_生命值更新();
        更新_状态更新();
        更新_动画更新();
        更新_层更新();
    }

    public void 更新_生命值更新()
    {
        if (Data_主属性.抗性_累计力度 > 0)
        {
            // Decays accumulated force toward 0. At 60 fps and game speed 1, t is about 0.0056, so
            // roughly 0.56% is removed per frame.
            Data_主属性.抗性_累计力度 = Mathf.Lerp(Data_主属性.抗性_累计力度, 0, Time.deltaTime / 3 * Manager_游戏管理器.GetManager.游戏属性_游戏速度);
        }

        //动画
        if (Data_主属性.抗性_生命值_状态 < 4)
        {
            // Stages play on Spine track 1, layered over track 0. With 上限 300, health 250 gives
            // hp1, 150 gives hp2 and 90 gives hp3. Each stage is set only when it changes, so the
            // looping animation is not restarted every frame.
            if (Data_主属性.抗性_生命值_状态 != 1 && Data_主属性.抗性_生命值 > Data_主属性.抗性_生命值_上限 * 0.66f)
            {
                Data_主属性.抗性_生命值_状态 = 1;
                Data_主属性.Data_Ske.AnimationState.SetAnimation(1, "hp1", true);
            }

            if (Data_主属性.抗性_生命值_状态 != 2 && Data_主属性.抗性_生命值 <= Data_主属性.抗性_生命值_上限 * 0.66f && Data_主属性.抗性_生命值 > Data_主属性.抗性_生命值_上限 * 0.33f)
            {
                Data_主属性.抗性_生命值_状态 = 2;
                Data_主属性.Data_Ske.AnimationState.SetAnimation(1, "hp2", true);
            }

            if (Data_主属性.抗性_生命值_状态 != 3 && Data_主属性.抗性_生命值 <= Data_主属性.抗性_生命值_上限 * 0.33f && Data_主属性.抗性_生命值 > 0)
            {
                Data_主属性.抗性_生命值_状态 = 3;
                Data_主属性.Data_Ske.AnimationState.SetAnimation(1, "hp3", true);
            }
        }

        //倒地
        if (Data_主属性.抗性_生命值_状态 != 4 && Data_主属性.抗性_生命值 <= (Data_主属性.抗性_生命值_上限 - Data_主属性.抗性_生命值_尸体) * 0 + Data_主属性.抗性_生命值_尸体)
        {
            Data_主属性.抗性_生命值_状态 = 4;
            Data_主属性.Data_Ske.AnimationState.SetAnimation(1, "hp4", true);
            Data_主属性.抗性_防具_生命值 = 0;

            //死亡
            if (Data_主属性.抗性_电击死亡)
            {
                输出.输出_音效(音效_电击死亡[Random.Range(0, 音效_电击死亡.Count)]);
                GameObject 死亡特效 = Instantiate(物体_电击死亡, transform.position + new Vector3(0, Data_主属性.判断_高度, 0), Quaternion.identity);
                // A negative 移动_当前方向 mirrors the effect to match the unit's facing.
                死亡特效.transform.localScale = new Vector3(Data_主属性.移动_当前方向 * Data_主属性.属性_尺寸, Data_主属性.属性_尺寸, Data_主属性.属性_尺寸);
                死亡特效.GetComponent<Data_灰烬动画主属性>().属性_落地Y = transform.position.y;
                Destroy(gameObject);
            }
            else if (Data_主属性.抗性_灰烬死亡)
            {
                GameObject 死亡特效 = Instantiate(物体_灰烬死亡, transform.position + new Vector3(0, Data_主属性.判断_高度, 0), Quaternion.identity);
                死亡特效.transform.localScale = new Vector3(Data_主属性.移动_当前方向 * Data_主属性.属性_尺寸, Data_主属性.属性_尺寸, Data_主属性.属性_尺寸);
                死亡特效.GetComponent<Data_灰烬动画主属性>().属性_落地Y = transform.position.y;
                Destroy(gameObject);
            }
            else if (Data_主属性.状态_初始化)
            {
                //音效
                输出.输出_音效(音效_断肢[Random.Range(0, 音效_断肢.Count)]);

                //头部
                Data_断肢主属性 断肢 = Instantiate(物体_断肢_头部, transform.position, Quaternion.identity).GetComponent<Data_断肢主属性>();
                // The head starts three quarters of the way up the body, falls to the unit's
                // current ground y, and flies with the last hit's 部件_击飞 values.
                断肢.图像.transform.localPosition = new Vector2(0, Data_主属性.判断_高度 + Data_主属性.判断_身高 * 0.75f);
                断肢.Y落点 = transform.position.y;
                断肢.尺寸 = Data_主属性.属性_尺寸;
                断肢.图像.localScale = new Vector3(Data_主属性.移动_当前方向 * 断肢.尺寸, 断肢.尺寸, 断肢.尺寸);
                断肢.X速度 = Data_主属性.部件_击飞X;
                断肢.Y速度 = Data_主属性.部件_击飞Y;
            }
        }

        if (Data_主属性.抗性_生命值 <= Data_主属性.抗性_生命值_尸体)
        {
            // Below corpse health, the unit loses a quarter of 抗性_生命值_尸体 per second. With 尸体 100
            // at speed 1, it drains 25 per second, so the corpse reaches 0 in four seconds.
            Data_主属性.抗性_生命值 -= Data_主属性.抗性_生命值_尸体 * Time.deltaTime * Manager_游戏管理器.GetManager.游戏属性_游戏速度 * 0.25f;
        }

        //耗尽
        if (Data_主属性.抗性_生命值 <= 0)
        {
            // The death state has no transitions out, and only the DEATH_END event removes the
            // object.
            Data_主属性.动画_当前动画 = "death";
        }

        // These one-frame inputs are consumed here, so a hit only counts during the frame it is
        // reported in.
        Data_主属性.抗性_电击死亡 = false;
        Data_主属性.抗性_灰烬死亡 = false;

        Data_主属性.部件_击飞X = 0;
        Data_主属性.部件_击飞Y = 0;
    }

    public void 更新_状态更新()
    {
        //转向
        if (Data_主属性.动画_当前动画 == "walk" || Data_主属性.动画_当前动画 == "idle" || Data_主属性.动画_当前动画 == "attack")
        {
            Data_主属性.移动_当前方向 = Data_主属性.移动_前进方向;
        }

        //状态
        if (Data_主属性.状态_晕厥 <= 0)
        {
            //间隔
            if (Data_主属性.攻击_间隔 < (Data_主属性.攻击_间隔上限))
            {
                Data_主属性.攻击_间隔 += Time.deltaTime * Data_主属性.状态_全局动画 * Data_主属性.状态_攻击动画 * Manager_游戏管理器.GetManager.游戏属性_游戏速度;
            }

            if (技能_间隔 < 技能_间隔上限)
            {
                技能_间隔 += Time.deltaTime * Data_主属性.状态_全局动画 * Data_主属性.状态_攻击动画 * Manager_游戏管理器.GetManager.游戏属性_游戏速度;
            }
        }

        //清理
        if (Data_主属性.判断_当前目标 != null && 判断_目标判断(Data_主属性.判断_当前目标) == false)
        {
            Data_主属性.判断_当前目标 = null;
        }

        //动画
        if (Data_主属性.状态_晕厥 > 0)
        {
            // Stun overrides every state except death, hit and bhit; leaving stun always returns
            // to idle.
            if (Data_主属性.动画_当前动画 != "death" && Data_主属性.动画_当前动画 != "hit" && Data_主属性.动画_当前动画 != "bhit")
            {
                Data_主属性.动画_当前动画 = "yj";
            }
        }
        else
        {
            if (Data_主属性.动画_当前动画 == "yj")
            {
                Data_主属性.动画_当前动画 = "idle";
            }
        }

        //移动
        Data_主属性.移动_当前速度 = 0;

        switch (Data_主属性.动画_当前动画)
        {
            case "idle":

                if (Data_主属性.判断_当前目标 != null)
                {
                    if (Data_主属性.攻击_间隔 >= (Data_主属性.攻击_间隔上限))
                    {
                        // Clearing 动画_播放动画 forces 更新_动画更新 to restart the animation, even when the
                        // name repeats.
                        Data_主属性.动画_播放动画 = "";
                        Data_主属性.动画_当前动画 = "attack";
                        // The attack timer resets to a random value between -0.1 and 0.1 rather
                        // than 0, so the next attack arrives slightly earlier or later than
                        // 攻击_间隔上限.
                        Data_主属性.攻击_间隔 = Random.Range(-0.1f, 0.1f);
                    }
                }
                else
                {
                    Data_主属性.动画_播放动画 = "";
                    Data_主属性.动画_当前动画 = "walk";
                }

                // This runs after the attack choice, so a ready spell overrides an attack chosen
                // in the same frame. The attack timer is still spent in that case.
                if (技能_间隔 >= (技能_间隔上限) && 状态_射击 == true)
                {
                    Data_主属性.动画_播放动画 = "";
                    Data_主属性.动画_当前动画 = "spell";
                    技能_间隔 = 0;
                }

                break;

            case "walk":

                if (Data_主属性.判断_当前目标 != null)
                {
                    Data_主属性.动画_播放动画 = "";
                    Data_主属性.动画_当前动画 = "idle";
                }
                else
                {
                    // Speed is 移动速度 scaled by size and multipliers. For example, 0.5 × 1.2 × 1 × 1
                    // gives 0.6 units per second along the sign of 前进方向.
                    Data_主属性.移动_当前速度 = Data_主属性.移动_移动速度 * Data_主属性.属性_尺寸 * Data_主属性.状态_全局动画 * Data_主属性.状态_移动动画;
                    transform.Translate(new Vector3(Data_主属性.移动_前进方向, 0, 0) * Data_主属性.移动_当前速度 * Time.deltaTime * Manager_游戏管理器.GetManager.游戏属性_游戏速度, Space.World);

                    if (技能_间隔 >= (技能_间隔上限) && 状态_射击 == true)
                    {
                        Data_主属性.动画_播放动画 = "";
                        Data_主属性.动画_当前动画 = "spell";
                        技能_间隔 = 0;
                    }
                }

                break;

            case "attack":

                // Without this cancel, an attack only ends through the ATTACK_END event.
                if (Data_主属性.状态_无法攻击)
                {
                    Data_主属性.动画_播放动画 = "";
                    Data_主属性.动画_当前动画 = "idle";
                }

                break;
            case "death":

                break;
        }
    }

    public void 更新_动画更新()
    {
        //组件
        Data_主属性.transform.localScale = new Vector3(Data_主属性.移动_当前方向 * Data_主属性.属性_尺寸, Data_主属性.属性_尺寸, Data_主属性.属性_尺寸);
        Data_主属性.Data_Ske.transform.localPosition = new Vector2(0, Data_主属性.判断_高度);

        //变更
        if (Data_主属性.动画_当前动画 != Data_主属性.动画_播放动画)
        {
            Data_主属性.动画_播放动画 = Data_主属性.动画_当前动画;
            int Var_动画随机 = 0;

            switch (Data_主属性.动画_播放动画)
            {
                case "walk":
                    // The int overload excludes its upper bound, so every case yields 0. Every
                    // animation name, including idle, spell and yj, therefore gets the suffix 0
                    // (walk becomes walk0), and the skeleton must hold animations with those
                    // names.
                    Var_动画随机 = Random.Range(0, 1);
                    break;
                case "attack":
                    Var_动画随机 = Random.Range(0, 1);
                    break;
                case "death":
                    Var_动画随机 = Random.Range(0, 1);
                    break;
                case "bhit":
                    Var_动画随机 = Random.Range(0, 1);
                    break;
                case "hit":
                    Var_动画随机 = Random.Range(0, 1);
                    break;
            }

            bool Var_动画是否循环播放 = false;
            // Non-looping animations rely on their *_END events to return to idle, except death,
            // which ends with DEATH_END.
            if (Data_主属性.动画_播放动画 == "idle" || Data_主属性.动画_播放动画 == "walk" || Data_主属性.动画_播放动画 == "yj")
            {
                Var_动画是否循环播放 = true;
            }

            TrackEntry entry = Data_主属性.Data_Ske.AnimationState.SetAnimation(0, Data_主属性.动画_播放动画 + Var_动画随机.ToString(), Var_动画是否循环播放);

            if (Data_主属性.动画_播放动画 == "hit" || Data_主属性.动画_播放动画 == "bhit" || Data_主属性.动画_播放动画 == "yj")
            {
                // Hit, bhit and stun blend in over 0.05 seconds instead of the default mix.
                entry.MixDuration = 0.05f;
            }
        }

        //速度
        switch (Data_主属性.动画_播放动画)
        {
            case "idle":
                Data_主属性.Data_Ske.AnimationState.TimeScale = Data_主属性.状态_全局动画 * Data_主属性.状态_移动动画 * Manager_游戏管理器.GetManager.游戏属性_游戏速度 * Random.Range(0.8f, 1.2f);
                break;
            case "walk":
                Data_主属性.Data_Ske.AnimationState.TimeScale = Data_主属性.状态_全局动画 * Data_主属性.状态_移动动画 * Manager_游戏管理器.GetManager.游戏属性_游戏速度 * Random.Range(0.8f, 1.2f);
                break;
            case "bhit":
                Data_主属性.Data_Ske.AnimationState.TimeScale = Data_主属性.状态_全局动画 * Data_主属性.状态_移动动画 * Manager_游戏管理器.GetManager.游戏属性_游戏速度 * Random.Range(0.8f, 1.2f);
                break;
            case "hit":
                Data_主属性.Data_Ske.AnimationState.TimeScale = Data_主属性.状态_全局动画 * Data_主属性.状态_移动动画 * Manager_游戏管理器.GetManager.游戏属性_游戏速度 * Random.Range(0.8f, 1.2f);
                break;
            case "yj":
                Data_主属性.Data_Ske.AnimationState.TimeScale = Data_主属性.状态_全局动画 * Data_主属性.状态_移动动画 * Manager_游戏管理器.GetManager.游戏属性_游戏速度 * Random.Range(0.8f, 1.2f);
                break;
            case "death":
                Data_主属性.Data_Ske.AnimationState.TimeScale = Data_主属性.状态_全局动画 * Data_主属性.状态_移动动画 * Manager_游戏管理器.GetManager.游戏属性_游戏速度 * Random.Range(0.8f, 1.2f);
                break;

            case "attack":
                Data_主属性.Data_Ske.AnimationState.TimeScale = Data_主属性.状态_全局动画 * Data_主属性.状态_攻击动画 * Manager_游戏管理器.GetManager.游戏属性_游戏速度 * Random.Range(0.8f, 1.2f);
                break;
            case "spell":
                Data_主属性.Data_Ske.AnimationState.TimeScale = Data_主属性.状态_全局动画 * Data_主属性.状态_攻击动画 * Manager_游戏管理器.GetManager.游戏属性_游戏速度 * Random.Range(0.8f, 1.2f);
                break;
        }
    }

    public void 更新_层更新()
    {
        // Lower units draw in front: y 1.5 gives order -150, and y -2 gives 200. The int cast
        // truncates toward zero.
        Data_主属性.Data_Ske.GetComponent<SortingGroup>().sortingOrder = (int)(transform.position.y * (-100));
    }

    #endregion

    #region 技能

    public void 更新_目标集判断()
    {
        // Row 0 skips scanning, which leaves both the target and 状态_射击 unchanged.
        if (Data_主属性.判断_行 != 0)
        {
            List<Data_单位主属性> 单位集 = Manager_游戏管理器.GetManager.单位集_获取(Data_主属性.判断_行);

            状态_射击 = false;

            for (int i = 0; i < 单位集.Count; i++)
            {
                if (单位集[i] != null)
                {
                    // 判断_目标判断 only accepts a candidate nearer than the current target, so after
                    // the loop the target is the nearest valid unit. Clearing a stale target is
                    // left to 更新_状态更新.
                    if (判断_目标判断(单位集[i]))
                    {
                        Data_主属性.判断_当前目标 = 单位集[i];
                    }

                    if (判断_目标判断_远程(单位集[i]))
                    {
                        状态_射击 = true;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Checks run from cheap to costly, and any failure rejects the candidate. A unit still counts
    /// as ahead while its edge, widened by the unscaled 判断_碰撞范围, reaches the attacker's x.
    /// </summary>
    private bool 判断_目标判断(Data_单位主属性 data)
    {
        //死亡
        if (data.抗性_生命值 <= 0)
        {
            return false;
        }

        //本阵营单位
        if (Data_主属性.判断_阵营 == data.判断_阵营)
        {
            return false;
        }

        //无法检测
        if (data.无法检测_真实 || data.无法检测_隐形 || data.无法检测_近战)
        {
            return false;
        }

        //仅对地面单位生效
        if (data.判断_碰撞类型 != 单位_碰撞类型.地面 && data.判断_碰撞类型 != 单位_碰撞类型.低空 && data.判断_碰撞类型 != 单位_碰撞类型.低矮)
        {
            return false;
        }

        //攻击方朝向
        if (Data_主属性.移动_当前方向 > 0)
        {
            if (data.transform.position.x + data.判断_碰撞范围 < transform.position.x)
            {
                return false;
            }
        }
        else
        {
            if (data.transform.position.x - data.判断_碰撞范围 > transform.position.x)
            {
                return false;
            }
        }

        //判断范围
        if (Mathf.Abs(transform.position.x - data.transform.position.x) - data.判断_碰撞范围 * data.属性_尺寸 > Data_主属性.攻击_范围 * Data_主属性.属性_尺寸)
        {
            return false;
        }

        //行
        if (data.判断_行 != Data_主属性.判断_行)
        {
            return false;
        }

        //当前目标非空，距离更远的返回假
        if (Data_主属性.判断_当前目标 != null)
        {
            if (data != Data_主属性.判断_当前目标)
            {
                // Equal distances are rejected, so the earliest found of two equally near units
                // stays the target.
                if (Mathf.Abs(transform.position.x - data.transform.position.x) - data.判断_碰撞范围 * data.属性_尺寸 >= Mathf.Abs(transform.position.x - Data_主属性.判断_当前目标.transform.position.x) - Data_主属性.判断_当前目标.判断_碰撞范围 * Data_主属性.判断_当前目标.属性_尺寸)
                {
                    return false;
                }
            }
        }

        return true;
    }

    /// <summary>
    /// Same as the melee check but without range or nearness, so any enemy ahead in the row enables
    /// the spell at any distance.
    /// </summary>
    private bool 判断_目标判断_远程(Data_单位主属性 data)
    {
        //死亡
        if (data.抗性_生命值 <= 0)
        {
            return false;
        }

        //本阵营单位
        if (Data_主属性.判断_阵营 == data.判断_阵营)
        {
            return false;
        }

        //无法检测
        if (data.无法检测_真实 || data.无法检测_隐形 || data.无法检测_近战)
        {
            return false;
        }

        //仅对地面单位生效
        if (data.判断_碰撞类型 != 单位_碰撞类型.地面 && data.判断_碰撞类型 != 单位_碰撞类型.低空 && data.判断_碰撞类型 != 单位_碰撞类型.低矮)
        {
            return false;
        }

        //攻击方朝向
        if (Data_主属性.移动_当前方向 > 0)
        {
            if (data.transform.position.x + data.判断_碰撞范围 < transform.position.x)
            {
                return false;
            }
        }
        else
        {
            if (data.transform.position.x - data.判断_碰撞范围 > transform.position.x)
            {
                return false;
            }
        }

        //行
        if (data.判断_行 != Data_主属性.判断_行)
        {
            return false;
        }
 
        return true;
    }

    #endregion

    #region 动画

    private void 响应_事件响应(Spine.TrackEntry Track, Spine.Event E)
    {
        // Events are matched by their String payload, not their name.
        switch (E.String)
        {
            case "DEATH_END":
                Destroy(gameObject);
                break;
            case "DEATH_SOUND":
                输出.输出_音效(音效_倒地[Random.Range(0, 音效_倒地.Count)]);
                break;
            case "HIT_END":
                // Returning to idle lets the state machine choose the next action on the following
                // frame.
                Data_主属性.动画_当前动画 = "idle";
                break;
            case "ATTACK_END":
                Data_主属性.动画_当前动画 = "idle";
                break;
            case "SPELL_END":
                Data_主属性.动画_当前动画 = "idle";
                break;
            case "ATTACK":

                // Corpses deal no damage. The rescan makes the hit land on the nearest valid
                // target at the moment of impact.
                if (Data_主属性.抗性_生命值 > Data_主属性.抗性_生命值_尸体)
                {
                    //更新目标判断
                    更新_目标集判断();
                    
                    //造成伤害
                    if (Data_主属性.判断_当前目标 != null)
                    {
                        // One multiplier scales both force and knockback; damage itself is not
                        // randomized.
                        float 攻击随机乘数 = Random.Range(0.75f, 1.25f);

                        输出.输出_伤害(Data_主属性.判断_当前目标.gameObject, gameObject,
                        (Data_主属性.攻击_伤害 + Data_主属性.状态_附加_攻击伤害) * Data_主属性.状态_修正_攻击伤害,
                        (Data_主属性.攻击_力度) * 攻击随机乘数,
                        (Data_主属性.攻击_击退) * 攻击随机乘数,
                        Data_主属性.移动_当前方向,
                        伤害_属性类型.物理,
                        伤害_弹药类型.近战,
                        (Data_主属性.攻击_破甲比例 + Data_主属性.状态_附加_破甲比例) * Data_主属性.状态_修正_破甲比例,
                        Data_主属性.攻击_防具穿透 * Data_主属性.状态_修正_防具穿透
                        );

                        //音效
                        输出.输出_音效(音效_攻击[Random.Range(0, 音效_攻击.Count)]);
                    }
                }

                break;

            case "SPELL":

                if (Data_主属性.抗性_生命值 > Data_主属性.抗性_生命值_尸体)
                {
                    //输出子弹
                    {
                        //音效
                        输出.输出_音效(音效_射击[Random.Range(0, 音效_射击.Count)]);

                        //创建子弹
                        Data_子弹主属性 子弹 = Instantiate(物体_子弹, transform.position + new Vector3(Data_主属性.移动_当前方向 * 0.25f * Data_主属性.属性_尺寸, 0, 0), Quaternion.identity).GetComponent<Data_子弹主属性>();

                        //设置阵营
                        子弹.判断_阵营 = Data_主属性.判断_阵营;
                        // The faction and owner are set before 输出_阵营_子弹 receives the bullet.
                        子弹.判断_主人 = Data_主属性;
                        输出.输出_阵营_子弹(子弹, 子弹.判断_阵营);

                        //设置属性
                        子弹.攻击_伤害 = (Data_主属性.攻击_伤害 + Data_主属性.状态_附加_攻击伤害) * Data_主属性.状态_修正_攻击伤害 * 2;

                        float 攻击随机乘数 = Random.Range(0.75f, 1.25f);
                        子弹.攻击_击退 = Data_主属性.攻击_击退 * 攻击随机乘数 * 2;
                        子弹.攻击_力度 = Data_主属性.攻击_力度 * 攻击随机乘数 * 2;
                        子弹.攻击_破甲比例 = (Data_主属性.攻击_破甲比例 + Data_主属性.状态_附加_破甲比例) * Data_主属性.状态_修正_破甲比例;
                        子弹.攻击_防具穿透 = Data_主属性.攻击_防具穿透 * Data_主属性.状态_修正_防具穿透;

                        子弹.判断_行 = Data_主属性.判断_行;
                        子弹.抗性_生命值 = 1;
                        子弹.抗性_生命值_上限 = 1;

                        子弹.移动_移动方向 = new Vector2(Data_主属性.移动_当前方向, 0);
                        子弹.移动_移动速度 = 9;
                        子弹.移动_前进方向 = Data_主属性.移动_当前方向;

                        子弹.判断_高度 = 0;

                        // The collision anchor is set to the unit's x before 更新_碰撞箱更新 runs.
                        子弹.碰撞_碰撞箱上位置 = transform.position.x;
                        子弹.更新_碰撞箱更新();

                        子弹.transform.localScale = new Vector3(Data_主属性.移动_当前方向, 1, 1) * Data_主属性.属性_尺寸;
                    }
                }

                break;
        }
    }

    #endregion

    #region 子函数

    /// <summary>
    /// Clears the iron tag and the armor, and turns off the armor drop display.
    /// </summary>
    public void 事件响应_吸取铁制品()
    {
        Data_主属性.判断_标签_铁制品 = false;
        Data_主属性.抗性_防具_掉落显示 = false;
        Data_主属性.抗性_防具_生命值 = 0;
    }

    public void 事件响应_伤害(object[] A)
    {
        // Arguments arrive by position: index 1 is the source and 2 through 7 are damage, force,
        // knockback, direction and the two type enums. This method changes no health.
        GameObject 来源 = (GameObject)A[1];

        float 伤害 = (float)A[2];
        float 力度 = (float)A[3];
        float 击退 = (float)A[4];
        float 方向 = (float)A[5];

        伤害_属性类型 属性类型 = (伤害_属性类型)A[6];
        伤害_弹药类型 弹药类型 = (伤害_弹药类型)A[7];

        //防具穿透
        float 防具力度 = 0;

        // Armor adds its force resistance only while its health is above 0.
        if (Data_主属性.抗性_防具_生命值 > 0)
        {
            防具力度 = Data_主属性.抗性_防具_力度;
        }

        //力度类型伤害
        Data_主属性.抗性_累计力度 += 力度;

        //施加重力击退 
        if (Data_主属性.抗性_累计力度 > (Data_主属性.抗性_力度 + 防具力度) * 2)
        {
            输出.输出_击退(gameObject, 击退 * 4, 方向);
            Data_主属性.动画_播放动画 = "";
            Data_主属性.动画_当前动画 = "bhit";

            // A living unit turns to face the opposite of the hit direction.
            if (Data_主属性.抗性_生命值 > Data_主属性.抗性_生命值_尸体)
            { Data_主属性.移动_当前方向 = -方向; }

            Data_主属性.抗性_累计力度 = 0;
        }

        if (Data_主属性.抗性_累计力度 > (Data_主属性.抗性_力度 + 防具力度))
        {
            if (Data_主属性.动画_当前动画 != "bhit")
            {
                输出.输出_击退(gameObject, 击退 * 2, 方向);
                Data_主属性.动画_播放动画 = "";
                Data_主属性.动画_当前动画 = "hit";

                if (Data_主属性.抗性_生命值 > Data_主属性.抗性_生命值_尸体)
                { Data_主属性.移动_当前方向 = -方向; } 

                Data_主属性.抗性_累计力度 = 0;
            }
        }
    }

    #endregion
}
