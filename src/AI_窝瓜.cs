/*
 * Runs a one-shot unit driven by Spine animation events. It picks the nearest valid enemy in its
 * row, jumps at it, and on landing damages and stuns every enemy close to the landing point, then
 * sets its own health to zero and destroys itself. Each frame, Update advances health, state,
 * animation and draw order in that order. Spine events fired by the clips move the state between
 * stages: redy, idle, attack_redy, jump, attack, death. Target scanning runs on a repeating invoke
 * whose start time is staggered through a counter shared on the game manager.
 */
using UnityEngine;
using UnityEngine.UI;
using Spine;
using System.Collections.Generic;

public class AI_窝瓜 : MonoBehaviour
{
    [Header("组件")]
    public Data_单位主属性 Data_主属性;


    [Header("属性")]
    public Vector3 属性_目标点;
    public Vector3 属性_移动方向;
    /// <summary>
    /// Horizontal jump speed: 1.1 times the distance to the target point, so it scales with how far
    /// the jump has to go.
    /// </summary>
    public float 属性_移动速度;
    /// <summary>
    /// Vertical speed added to 判断_高度 while in the jump state; it starts at 20 and gravity lowers
    /// it.
    /// </summary>
    public float 属性_Y速度;


    //初始化
    void Start()
    {
        //检测组件
        Manager_游戏管理器 GM = Manager_游戏管理器.GetManager;
        if (GM != null)
        {
            //开始检测线程
            InvokeRepeating("更新_目标集判断", GM.检测单位_时间点, GM.检测单位_时间间隔);
            GM.检测单位_时间点 += Time.deltaTime;
            if (GM.检测单位_时间点 > GM.检测单位_时间上限)
            {
                GM.检测单位_时间点 = 0;
            }
        }


        //初始为待机
        if (
            //初始化
            Data_主属性.状态_初始化 == false &&
            //不为沙盒
            Manager_UI管理器.GetManager.沙盒_沙盒模式 == false
            )
        {
            // A fresh unit outside sandbox mode starts in redy, which switches to idle when its
            // REDY_END event fires. Units that are already initialised, or in sandbox mode, start
            // straight in idle.
            Data_主属性.动画_当前动画 = "redy";
        }
        else
        {
            Data_主属性.动画_当前动画 = "idle";
        }

        Data_主属性.Data_Ske.AnimationState.Event += 响应_事件响应;

        //刷新一次
        Update();

        //初始化完成
        Data_主属性.状态_初始化 = true;
    }

    //定时器
    void Update()
    {
        更新_生命值更新();
        更新_状态更新();
        更新_动画更新();
        更新_层更新();
    }


    private void 更新_生命值更新()
    {
        // An idle unit whose health has run out with no target still jumps in place. Landing sends
        // it into attack, so it performs its smash before dying.
        if (Data_主属性.抗性_生命值 <= 0 && Data_主属性.动画_当前动画 == "idle" && Data_主属性.判断_当前目标 == null)
        {
            Data_主属性.动画_当前动画 = "jump";
            属性_Y速度 = 20;
            属性_目标点 = transform.position;
        }
    }
    public void 更新_状态更新()
    {
        //转向
        if (Data_主属性.动画_当前动画 == "idle")
        {
            // Facing returns to the forward direction only while idle, so the direction set for a
            // jump holds until the unit is back in idle.
            Data_主属性.移动_当前方向 = Data_主属性.移动_前进方向;
        }

        if (
            //目标存在
            Data_主属性.判断_当前目标 != null &&
            //目标失效
            判断_目标判断(Data_主属性.判断_当前目标) == false
            )
        {
            Data_主属性.判断_当前目标 = null;
        }
        //碰撞类型
        if (Data_主属性.判断_高度 >= 2f)//飞行
        {
            Data_主属性.判断_碰撞类型 = 单位_碰撞类型.飞行;
        }
        else if (Data_主属性.判断_高度 > 0)//低空
        {
            Data_主属性.判断_碰撞类型 = 单位_碰撞类型.低空;
        }
        else//地面
        {
            Data_主属性.判断_碰撞类型 = 单位_碰撞类型.地面;
        }
        switch (Data_主属性.动画_当前动画)
        {
            case "idle"://待机
                if (
                    //目标存在
                    Data_主属性.判断_当前目标 != null &&
                    //不为攻击蓄力
                    Data_主属性.动画_当前动画 != "attack_redy"
                    )
                {
                    //播放方式
                    Data_主属性.动画_播放动画 = "";
                    Data_主属性.动画_当前动画 = "attack_redy";
                }
                break;
            case "attack_redy":
                if (Data_主属性.状态_无法攻击 == true)
                {
                    //播放方式
                    Data_主属性.动画_播放动画 = "";
                    Data_主属性.动画_当前动画 = "idle";
                }
                break;
            case "jump":
                // Gravity is 40 per second while rising and 120 while falling. A jump starting at
                // 20 rises for about 0.5 s to a height near 5, then falls in about 0.29 s. Over
                // those roughly 0.79 s, horizontal motion at 1.1 times the distance covers about
                // 87% of the way to the target point, whatever the game speed.
                transform.Translate(属性_移动方向 * 属性_移动速度 * Time.deltaTime * Manager_游戏管理器.GetManager.游戏属性_游戏速度, Space.World);
                Data_主属性.判断_高度 += 属性_Y速度 * Time.deltaTime * Manager_游戏管理器.GetManager.游戏属性_游戏速度;
                if (属性_Y速度 < 0)
                {
                    属性_Y速度 -= Time.deltaTime * Manager_游戏管理器.GetManager.游戏属性_游戏速度 * 120;
                }
                else
                {
                    属性_Y速度 -= Time.deltaTime * Manager_游戏管理器.GetManager.游戏属性_游戏速度 * 40;
                }

                // Landing clamps height to 0 and starts the attack clip, whose ATTACK event
                // applies the damage.
                if (Data_主属性.判断_高度 <= 0)
                {
                    Data_主属性.判断_高度 = 0;
                    Data_主属性.动画_播放动画 = "";
                    Data_主属性.动画_当前动画 = "attack";
                }
                break;
            case "death":
                break;
        }
    }
    public void 更新_动画更新()
    {

        //初始头部方向
        Data_主属性.transform.localScale = new Vector3(Data_主属性.移动_当前方向 * Data_主属性.属性_尺寸, Data_主属性.属性_尺寸, Data_主属性.属性_尺寸);
        //设备高度
        Data_主属性.Data_Ske.transform.localPosition = new Vector2(0, Data_主属性.判断_高度);

        if (Data_主属性.动画_当前动画 != Data_主属性.动画_播放动画)
        {
            Data_主属性.动画_播放动画 = Data_主属性.动画_当前动画;


            // The integer Random.Range excludes its maximum, so index is always 0 and the clip
            // played is the state name with 0 appended, such as "attack0".
            int index = 0;
            switch (Data_主属性.动画_播放动画)
            {
                case "attack":
                    index = UnityEngine.Random.Range(0, 1);
                    break;
                case "death":
                    index = UnityEngine.Random.Range(0, 1);
                    break;
                case "bhit":
                    index = UnityEngine.Random.Range(0, 1);
                    break;
                case "hit":
                    index = UnityEngine.Random.Range(0, 1);
                    break;
            }



            bool loop = false;
            if (
               Data_主属性.动画_播放动画 == "idle" ||
               Data_主属性.动画_播放动画 == "yj"
               )
            {
                loop = true;
            }


            TrackEntry 音轨 = Data_主属性.Data_Ske.AnimationState.SetAnimation(0, Data_主属性.动画_播放动画 + index,
           loop);

            if (
              Data_主属性.动画_播放动画 == "jump" ||
              Data_主属性.动画_播放动画 == "attack"
              )
            {
                // A 0.05 s mix makes the jump and attack clips cut in almost immediately instead
                // of blending slowly.
                音轨.MixDuration = 0.05f;
            }
        }

        // The time scale is recomputed every frame with a fresh 0.8–1.2 random factor. Idle, redy
        // and death use the move-animation multiplier, while attack and attack_redy use the attack
        // one. The jump state has no case here, so it keeps the last scale that was set.
        switch (Data_主属性.动画_播放动画)
        {
            case "idle":
                Data_主属性.Data_Ske.AnimationState.TimeScale = Data_主属性.状态_全局动画 * Data_主属性.状态_移动动画 * Manager_游戏管理器.GetManager.游戏属性_游戏速度 * UnityEngine.Random.Range(0.8f, 1.2f);
                break;
            case "redy":
                Data_主属性.Data_Ske.AnimationState.TimeScale = Data_主属性.状态_全局动画 * Data_主属性.状态_移动动画 * Manager_游戏管理器.GetManager.游戏属性_游戏速度 * UnityEngine.Random.Range(0.8f, 1.2f);
                break;
            case "death":
                Data_主属性.Data_Ske.AnimationState.TimeScale = Data_主属性.状态_全局动画 * Data_主属性.状态_移动动画 * Manager_游戏管理器.GetManager.游戏属性_游戏速度 * UnityEngine.Random.Range(0.8f, 1.2f);
                break;
            case "attack":
                Data_主属性.Data_Ske.AnimationState.TimeScale = Data_主属性.状态_全局动画 * Data_主属性.状态_攻击动画 * Manager_游戏管理器.GetManager.游戏属性_游戏速度 * UnityEngine.Random.Range(0.8f, 1.2f);
                break;
            case "attack_redy":
                Data_主属性.Data_Ske.AnimationState.TimeScale = Data_主属性.状态_全局动画 * Data_主属性.状态_攻击动画 * Manager_游戏管理器.GetManager.游戏属性_游戏速度 * UnityEngine.Random.Range(0.8f, 1.2f);
                break;
        }
    }
    public void 更新_层更新()
    {

        // Sorting by negative y draws lower units in front. For example, y 1.23 gives order -123
        // and y -0.5 gives 50.
        Data_主属性.Data_Ske.GetComponent<UnityEngine.Rendering.SortingGroup>().sortingOrder = (int)(transform.position.y * -100);

    }


    public void 更新_目标集判断()
    {
        // Row 0 is never scanned.
        if (Data_主属性.判断_行 != 0)
        {
            List<Data_单位主属性> 目标集 = Manager_游戏管理器.GetManager.单位集_获取(Data_主属性.判断_行);


            // Each candidate that passes becomes the current target, and later candidates must
            // then be strictly closer. The loop therefore ends on the nearest eligible enemy, with
            // ties keeping the earlier one.
            for (int i = 0; i < 目标集.Count; i++)
            {
                if (
                    目标集[i] != null &&
                    判断_目标判断(目标集[i]) == true
                    )
                {
                    Data_主属性.判断_当前目标 = 目标集[i];
                }
            }
        }
    }


    //目标判断
    private bool 判断_目标判断(Data_单位主属性 data)
    {
        if (
            //目标死亡
            data.抗性_生命值 <= 0
            )
        {
            return false;
        }
        if (
            //处于同阵营
            Data_主属性.判断_阵营 == data.判断_阵营
            )
        {
            return false;
        }
        if (data.无法检测_真实 == true ||
            data.无法检测_隐形 == true ||
            data.无法检测_近战 == true
            )
        {
            return false;
        }
        if (
            //碰撞盒类型
            data.判断_碰撞类型 != 单位_碰撞类型.地面 &&
            data.判断_碰撞类型 != 单位_碰撞类型.低空 &&
            data.判断_碰撞类型 != 单位_碰撞类型.低矮
            )
        {
            return false;
        }
        if (Mathf.Abs(transform.position.x - data.transform.position.x) - data.判断_碰撞范围 * data.属性_尺寸
              >
              Data_主属性.攻击_范围 * Data_主属性.属性_尺寸
              )
        {
            return false;
        }
        if (
            //不在同一行
            data.判断_行 != Data_主属性.判断_行
            )
        {
            return false;
        }

        // A unit other than the current target must be strictly closer to replace it, while the
        // current target itself passes and so stays valid in 更新_状态更新.
        if (
            Data_主属性.判断_当前目标 != null &&
            data != Data_主属性.判断_当前目标 &&
            Mathf.Abs(transform.position.x - data.transform.position.x) - data.判断_碰撞范围 * data.属性_尺寸
            >=
            Mathf.Abs(transform.position.x - Data_主属性.判断_当前目标.transform.position.x) - Data_主属性.判断_当前目标.判断_碰撞范围 * Data_主属性.判断_当前目标.属性_尺寸
            )
        {
            return false;
        }


        return true;
    }
    /// <summary>
    /// Same filter used for the landing splash, but with a fixed reach of 1.5 times this unit's
    /// size and no comparison against the current target, so every nearby enemy passes.
    /// </summary>
    private bool 判断_目标判断_范围(Data_单位主属性 data)
    {
        if (
            //目标死亡
            data.抗性_生命值 <= 0
            )
        {
            return false;
        }
        if (
            //处于同阵营
            Data_主属性.判断_阵营 == data.判断_阵营
            )
        {
            return false;
        }
        if (data.无法检测_真实 == true ||
            data.无法检测_隐形 == true ||
            data.无法检测_近战 == true
            )
        {
            return false;
        }
        if (
            //碰撞盒类型
            data.判断_碰撞类型 != 单位_碰撞类型.地面 &&
            data.判断_碰撞类型 != 单位_碰撞类型.低空 &&
            data.判断_碰撞类型 != 单位_碰撞类型.低矮
            )
        {
            return false;
        }
        if (Mathf.Abs(transform.position.x - data.transform.position.x) - data.判断_碰撞范围 * data.属性_尺寸
              >
             1.5f * Data_主属性.属性_尺寸
              )
        {
            return false;
        }
        if (
            //不在同一行
            data.判断_行 != Data_主属性.判断_行
            )
        {
            return false;
        }
        return true;
    }

    //响应_事件响应
    private void 响应_事件响应(TrackEntry Track, Spine.Event E)
    {
        // The Spine event's string value chooses the state change, so event names in the skeleton
        // data must match these cases exactly.
        switch (E.String)
        {
            case "DEATH_END":  // 窝瓜DEATH过渡
                Destroy(this.gameObject);
                break;
            case "REDY_END":  // 窝瓜REDY过渡
                Data_主属性.动画_当前动画 = "idle";
                break;
            case "ATTACK_END":  // 窝瓜ATTACK过渡
                Data_主属性.动画_当前动画 = "death";
                break;
            case "ATTACK_REDY":  // 窝瓜ATTACK_REDY过渡
                Data_主属性.动画_当前动画 = "jump";
                属性_Y速度 = 20;
                属性_目标点 = transform.position;
                if (
                    Data_主属性.判断_当前目标 != null
                    )
                {
                    属性_目标点 = Data_主属性.判断_当前目标.transform.position;
                }
                // With no target the target point equals the current position, so the direction is
                // zero and the speed is 0, and the unit jumps straight up.
                属性_移动方向 = (属性_目标点 - transform.position).normalized;
                属性_移动速度 = Vector3.Distance(transform.position, 属性_目标点) * 1.1f;
                if (属性_移动方向.x > 0)
                {
                    Data_主属性.移动_当前方向 = 1;
                }
                if (属性_移动方向.x < 0)
                {
                    Data_主属性.移动_当前方向 = -1;
                }
                break;
            case "ATTACK":  // 窝瓜ATTACK攻击
                                                                             //产生音效
                输出.输出_音效(音效_命中[UnityEngine.Random.Range(0, 音效_命中.Count)]);
                Manager_镜头管理器.GetManager.震动(0.3f);
                Manager_游戏管理器 GM = Manager_游戏管理器.GetManager;
                // Damage is applied over a copy, so changes to the manager's row list during the
                // loop do not affect the iteration.
                List<Data_单位主属性> 目标集 = new List<Data_单位主属性>();
                if (GM.单位集_获取(Data_主属性.判断_行) != null)
                {
                    目标集.AddRange(GM.单位集_获取(Data_主属性.判断_行));
                }


                for (int i = 0; i < 目标集.Count; i++)
                {
                    if (
                        目标集[i] != null &&
                        判断_目标判断_范围(目标集[i]) == true
                        )
                    {
                        // Knockback pushes each target away from this unit along x, and a target
                        // at the same x is pushed toward -1.
                        float 方向;
                        if (目标集[i].transform.position.x > transform.position.x)
                        {
                            方向 = 1;
                        }
                        else
                        {
                            方向 = -1;
                        }
                        // One random factor per target scales both force and knockback together;
                        // damage and armor values are not randomised.
                        float 攻击随机乘数 = UnityEngine.Random.Range(0.75f, 1.25f);
                        输出.输出_伤害(目标集[i].gameObject, this.gameObject
                            , (Data_主属性.攻击_伤害 + Data_主属性.状态_附加_攻击伤害) * Data_主属性.状态_修正_攻击伤害
                            , Data_主属性.攻击_力度 * 攻击随机乘数
                            , Data_主属性.攻击_击退 * 攻击随机乘数
                            , 方向
                            , 伤害_属性类型.物理
                            , 伤害_弹药类型.爆炸
                            , (Data_主属性.攻击_破甲比例 + Data_主属性.状态_附加_破甲比例) * Data_主属性.状态_修正_破甲比例
                            , Data_主属性.攻击_防具穿透 * Data_主属性.状态_修正_防具穿透);
                        输出.输出_状态(目标集[i], "晕厥", 4);
                    }
                }
                // Zeroing its own health makes the attack a single use. ATTACK_END then plays
                // death, and DEATH_END destroys the object.
                Data_主属性.抗性_生命值 = 0;
                break;
        }

    }



    [Header("音效")]
    public List<AudioClip> 音效_攻击 = new List<AudioClip>();
    public List<AudioClip> 音效_命中 = new List<AudioClip>();
}
