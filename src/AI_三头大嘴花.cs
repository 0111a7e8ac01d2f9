/*
 * Runs a three-headed melee unit on a Spine skeleton. Track 0 plays the body animation, tracks 1
 * to 3 play one head each, and track 4 plays a looping clip. Each frame, Update refreshes health,
 * state, the animation and the sort order, in that order. A repeating scan picks a target for each
 * head: the row minus one for head 1, the unit's own row for head 2, and the row plus one for head
 * 3. Spine events then drive the results: a hit frame either swallows a target of size 3 or less
 * or deals damage to it, and end events return heads to idle, play sounds or destroy the object.
 */
using System.Collections.Generic;
using UnityEngine;
using Spine.Unity;
using Spine;
using UnityEngine.Rendering;

public class AI_三头大嘴花 : MonoBehaviour
{
    /// <summary>
    /// All animation names, health, faction, row, position data and attack stats are read and
    /// written through this shared unit component. Other code sees this unit only through it.
    /// </summary>
    [Header("组件")]
    public Data_单位主属性 Data_主属性;

    [Header("吞噬")]
    public float 吞噬_时间;
    public int 吞噬_消化次数 = 0;

    [Header("状态")]
    public string 状态_头1;
    public string 状态_头2;
    public string 状态_头3;
    /// <summary>
    /// This is set at an ATTACK_Tn event when the target was swallowed. The matching ATTACK_END_Tn
    /// event reads and clears it, then plays the Tnts clip instead of returning to idle.
    /// </summary>
    public bool 状态_头1吞噬 = false;
    public bool 状态_头2吞噬 = false;
    public bool 状态_头3吞噬 = false;
    /// <summary>
    /// Each head's cooldown counts up toward Data_主属性.攻击_间隔上限. A head may start an attack only once
    /// its cooldown has reached that limit.
    /// </summary>
    public float 状态_头1攻击间隔 = 0;
    public float 状态_头2攻击间隔 = 0;
    public float 状态_头3攻击间隔 = 0;
    /// <summary>
    /// True when the head's current attack was aimed off-row. The ATTACK_T1 and ATTACK_T3 events
    /// read it to choose which row to rescan.
    /// </summary>
    public bool 状态_头1方向 = false;
    public bool 状态_头3方向 = false;
    /// <summary>
    /// This stagger timer is shared by all three heads. Starting any head's attack sets it to 0.25,
    /// which blocks the other heads until it counts back to zero.
    /// </summary>
    public float 状态_间隔 = 0;
    /// <summary>
    /// The scan methods fill these slots, and Spine attack events read them. Heads 1 and 3 fall
    /// back to the same-row target when their own row has none.
    /// </summary>
    public Data_单位主属性 状态_头1目标;
    public Data_单位主属性 状态_头2目标;
    public Data_单位主属性 状态_头3目标;
    [Header("音效")]
    public List<AudioClip> 音效_攻击 = new();
    public List<AudioClip> 音效_咀嚼 = new();
    public List<AudioClip> 音效_吞噬 = new();

    void Start()
    {
        Manager_游戏管理器 ManagerData = Manager_游戏管理器.GetManager;

        if (ManagerData != null)
        {
            // The first call is delayed by the manager's shared time slot. The slot is then
            // advanced by this frame's deltaTime and wrapped to 0 past the limit, so units spawned
            // together begin their repeating scans at offset moments.
            InvokeRepeating(nameof(更新_目标集判断), ManagerData.检测单位_时间点, ManagerData.检测单位_时间间隔);

            ManagerData.检测单位_时间点 += Time.deltaTime;
            if (ManagerData.检测单位_时间点 > ManagerData.检测单位_时间上限)
            {
                ManagerData.检测单位_时间点 = 0;
            }
        }

        // The flag is read before it is set to true at the end of Start. A fresh unit outside
        // sandbox mode therefore opens with "redy", while a unit already initialised, or any unit
        // in sandbox mode, opens with "idle".
        if (!Data_主属性.状态_初始化 && !Manager_UI管理器.GetManager.沙盒_沙盒模式)
        {
            Data_主属性.动画_当前动画 = "redy";
        }
        else
        {
            Data_主属性.动画_当前动画 = "idle";
        }

        // Each head track starts on the "null" clip with a 0.05 s mix. The REDY_END or HIT_END
        // event switches the heads to their idle clips later.
        状态_头1 = "null";
        Data_主属性.Data_Ske.AnimationState.SetAnimation(1, "null", true).MixDuration = 0.05f;
        状态_头2 = "null";
        Data_主属性.Data_Ske.AnimationState.SetAnimation(2, "null", true).MixDuration = 0.05f;
        状态_头3 = "null";
        Data_主属性.Data_Ske.AnimationState.SetAnimation(3, "null", true).MixDuration = 0.05f;

        // Every cooldown starts full, so each head can attack as soon as the body is idle and it
        // has a target.
        状态_头1攻击间隔 = Data_主属性.攻击_间隔上限;
        状态_头2攻击间隔 = Data_主属性.攻击_间隔上限;
        状态_头3攻击间隔 = Data_主属性.攻击_间隔上限;

        // Subscribing here routes every Spine event from all tracks through 响应_事件响应.
        Data_主属性.Data_Ske.AnimationState.Event += 响应_事件响应;

        // One manual call applies scale, height, the track 0 animation and the sort order before
        // the first rendered frame.
        Update();

        Data_主属性.状态_初始化 = true;
    }

    void Update()
    {
        // 更新_动画更新 acts on the 动画_当前动画 value that the two calls before it have just written, so
        // this call order matters.
        更新_生命值更新(); // 内部判断生命值
        更新_状态更新();

        更新_动画更新(); // 内部判断状态
        更新_层更新();
    }

    private void 更新_生命值更新()
    {
        if (Data_主属性.抗性_累计力度 > 0)
        {
            // The accumulated knock force decays toward zero at a rate scaled by game speed. For
            // example, with deltaTime 0.02 and speed 1, t is about 0.0067, so 30 drops to about
            // 29.8 this frame.
            Data_主属性.抗性_累计力度 = Mathf.Lerp(Data_主属性.抗性_累计力度, 0, Time.deltaTime / 3 * Manager_游戏管理器.GetManager.游戏属性_游戏速度);
        }

        // Track 4 plays the looping "zt2" clip, set once so it keeps running.
        if (Data_主属性.Data_Ske.AnimationState.GetCurrent(4) == null)
        {
            Data_主属性.Data_Ske.AnimationState.SetAnimation(4, "zt2", true);
        }

        if (Data_主属性.抗性_生命值 <= 0) // 如果生命值低于空值
        {
            // This is set every frame while health is zero or below. 更新_状态更新 then refuses to
            // replace "death" with "yj".
            Data_主属性.动画_当前动画 = "death";
        }
    }

    public void 更新_状态更新()
    {
        // The facing is restored to the forward direction only in these animations. During hit,
        // bhit or yj, the facing set by 事件响应_伤害 is kept.
        if (Data_主属性.动画_当前动画 == "walk" || Data_主属性.动画_当前动画 == "idle" || Data_主属性.动画_当前动画 == "attack")
        {
            Data_主属性.移动_当前方向 = Data_主属性.移动_前进方向;
        }

        if (状态_头1攻击间隔 < Data_主属性.攻击_间隔上限)
        {
            // Cooldowns advance in scaled time: global animation factor × attack animation factor
            // × game speed. Slowing either factor therefore delays attacks.
            状态_头1攻击间隔 += Time.deltaTime * Data_主属性.状态_全局动画 * Data_主属性.状态_攻击动画 * Manager_游戏管理器.GetManager.游戏属性_游戏速度;
        }
        if (状态_头2攻击间隔 < Data_主属性.攻击_间隔上限)
        {
            状态_头2攻击间隔 += Time.deltaTime * Data_主属性.状态_全局动画 * Data_主属性.状态_攻击动画 * Manager_游戏管理器.GetManager.游戏属性_游戏速度;
        }
        if (状态_头3攻击间隔 < Data_主属性.攻击_间隔上限)
        {
            状态_头3攻击间隔 += Time.deltaTime * Data_主属性.状态_全局动画 * Data_主属性.状态_攻击动画 * Manager_游戏管理器.GetManager.游戏属性_游戏速度;
        }

        if (状态_间隔 > 0)
        {
            状态_间隔 -= Time.deltaTime * Data_主属性.状态_全局动画 * Data_主属性.状态_攻击动画 * Manager_游戏管理器.GetManager.游戏属性_游戏速度;
        }

        // The current target is rechecked every frame. Because it is compared with itself, the
        // nearer-than-current test in 判断_目标判断 does not reject it.
        if (Data_主属性.判断_当前目标 != null)
        {
            if (!判断_目标判断(Data_主属性.判断_当前目标))
            {
                Data_主属性.判断_当前目标 = null;
            }
        }

        // Stun replaces any animation except death, hit and bhit. Once the stun ends, "yj" falls
        // back to "idle".
        if (Data_主属性.状态_晕厥 > 0) // 如果眩晕
        {
            if (Data_主属性.动画_当前动画 != "death" && Data_主属性.动画_当前动画 != "hit" && Data_主属性.动画_当前动画 != "bhit")
            {
                Data_主属性.动画_当前动画 = "yj"; // 设置眩晕
            }
        }
        else if (Data_主属性.动画_当前动画 == "yj")
        {
            Data_主属性.动画_当前动画 = "idle"; // 解除眩晕
        }

        // Whenever the body leaves idle, every head track is forced back to the "null" clip. Heads
        // stay on "null" until an attack or a REDY_END or HIT_END event sets them again.
        if (Data_主属性.动画_当前动画 != "idle")
        {
            if (状态_头1 != "null")
            {
                状态_头1 = "null";
                Data_主属性.Data_Ske.AnimationState.SetAnimation(1, "null", true);
            }
            if (状态_头2 != "null")
            {
                状态_头2 = "null";
                Data_主属性.Data_Ske.AnimationState.SetAnimation(2, "null", true);
            }
            if (状态_头3 != "null")
            {
                状态_头3 = "null";
                Data_主属性.Data_Ske.AnimationState.SetAnimation(3, "null", true);
            }
        }

        if (Data_主属性.动画_当前动画 == "idle")
        {
            // A head fires when four things hold: it has a target, its cooldown is full, the
            // shared stagger is zero or below, and it is not already attacking. Because each
            // firing sets 状态_间隔 to 0.25, at most one head can start in a given frame.
            if (状态_头1目标 != null && 状态_头1攻击间隔 >= Data_主属性.攻击_间隔上限 && 状态_间隔 <= 0 && 状态_头1 != "attack")
            {
                状态_间隔 = 0.25f;
                状态_头1 = "attack";

                if (状态_头1目标.判断_行 == Data_主属性.判断_行) // 目标行与头相同
                {
                    状态_头1方向 = false;
                    Data_主属性.Data_Ske.AnimationState.SetAnimation(1, "T1attack", false);
                }
                else // 目标行高于头
                {
                    状态_头1方向 = true;
                    Data_主属性.Data_Ske.AnimationState.SetAnimation(1, "T1attackFX", false);
                }

                // The cooldown restarts at a random value between -0.1 and 0.1 instead of 0. For
                // example, with a limit of 1, a reset to -0.05 needs 1.05 scaled seconds, so the
                // heads drift out of step.
                状态_头1攻击间隔 = UnityEngine.Random.Range(-0.1f, 0.1f);
            }

            if (状态_头2目标 != null && 状态_头2攻击间隔 >= Data_主属性.攻击_间隔上限 && 状态_间隔 <= 0 && 状态_头2 != "attack")
            {
                状态_间隔 = 0.25f;
                状态_头2 = "attack";
                Data_主属性.Data_Ske.AnimationState.SetAnimation(2, "T2attack", false);
                状态_头2攻击间隔 = UnityEngine.Random.Range(-0.1f, 0.1f);
            }

            if (状态_头3目标 != null && 状态_头3攻击间隔 >= Data_主属性.攻击_间隔上限 && 状态_间隔 <= 0 && 状态_头3 != "attack")
            {
                状态_间隔 = 0.25f;
                状态_头3 = "attack";

                if (状态_头3目标.判断_行 == Data_主属性.判断_行) // 目标行与头相同
                {
                    状态_头3方向 = false;
                    Data_主属性.Data_Ske.AnimationState.SetAnimation(3, "T3attack", false);
                }
                else // 目标行低于头
                {
                    状态_头3方向 = true;
                    Data_主属性.Data_Ske.AnimationState.SetAnimation(3, "T3attackFX", false);
                }

                状态_头3攻击间隔 = UnityEngine.Random.Range(-0.1f, 0.1f);
            }
        }
    }
    public void 更新_动画更新()
    {
        // A negative 移动_当前方向 mirrors the unit on X, and the size factor scales all three axes.
        Data_主属性.transform.localScale = new Vector3(Data_主属性.移动_当前方向 * Data_主属性.属性_尺寸, Data_主属性.属性_尺寸, Data_主属性.属性_尺寸);

        // The skeleton is lifted by 判断_高度 inside its parent, while the parent transform stays at
        // ground position.
        Data_主属性.Data_Ske.transform.localPosition = new Vector2(0, Data_主属性.判断_高度);


        // Track 0 is reset only when the requested animation changes. 事件响应_伤害 clears 动画_播放动画 to ""
        // so that a repeated hit or bhit still restarts.
        if (Data_主属性.动画_当前动画 != Data_主属性.动画_播放动画)
        {
            Data_主属性.动画_播放动画 = Data_主属性.动画_当前动画;

            int 随机数 = 0;

            switch (Data_主属性.动画_播放动画)
            {
                case "attack":
                    // The int overload of Random.Range excludes its upper bound. Attack, death,
                    // bhit and hit therefore get suffix 0, and cp gets 0, 1 or 2, giving clip
                    // names such as "hit0" or "cp2".
                    随机数 = UnityEngine.Random.Range(0, 1);
                    break;
                case "death":
                    随机数 = UnityEngine.Random.Range(0, 1);
                    break;
                case "bhit":
                    随机数 = UnityEngine.Random.Range(0, 1);
                    break;
                case "hit":
                    随机数 = UnityEngine.Random.Range(0, 1);
                    break;
                case "cp":
                    随机数 = UnityEngine.Random.Range(0, 3);
                    break;
            }

            bool 循环 = false;

            // Only idle, yj and jj loop. Every other clip plays once and relies on a Spine end
            // event, such as HIT_END or DEATH_END, to move on.
            if (Data_主属性.动画_播放动画 == "idle" || Data_主属性.动画_播放动画 == "yj" || Data_主属性.动画_播放动画 == "jj")
            {
                循环 = true;
            }

            var Ani = Data_主属性.Data_Ske.AnimationState.SetAnimation(0, Data_主属性.动画_播放动画 + 随机数.ToString(), 循环);

            // The plain clip has already been set on track 0. The jj_ variant then replaces it on
            // the same track, and Ani now refers to the replacement.
            if (吞噬_时间 > 0 && Data_主属性.动画_播放动画 == "hit")
            {
                Ani = Data_主属性.Data_Ske.AnimationState.SetAnimation(0, "jj_hit" + 随机数.ToString(), 循环);
            }
            if (吞噬_时间 > 0 && Data_主属性.动画_播放动画 == "bhit")
            {
                Ani = Data_主属性.Data_Ske.AnimationState.SetAnimation(0, "jj_bhit" + 随机数.ToString(), 循环);
            }

            if (Data_主属性.动画_播放动画 == "hit" || Data_主属性.动画_播放动画 == "bhit" || Data_主属性.动画_播放动画 == "yj")
            {
                // A short 0.05 s mix makes the switch into hit, bhit and yj read as immediate.
                Ani.MixDuration = 0.05f;
            }
        }

        // TimeScale applies to the whole AnimationState, so head tracks 1 to 3 share this speed. A
        // fresh random jitter is applied every frame except for jj, which uses a fixed factor of
        // 1. An animation not listed here, such as "walk", keeps the last TimeScale set.
        switch (Data_主属性.动画_播放动画)
        {
            case "idle":

                // Idle also includes the attack factor. Head attacks play on their own tracks
                // while the body is idle, so this factor slows them too.
                Data_主属性.Data_Ske.AnimationState.TimeScale = Data_主属性.状态_全局动画 * Data_主属性.状态_移动动画 * Data_主属性.状态_攻击动画 * Manager_游戏管理器.GetManager.游戏属性_游戏速度 * UnityEngine.Random.Range(0.8f, 1.2f);

                break;

            case "redy":

                Data_主属性.Data_Ske.AnimationState.TimeScale = Data_主属性.状态_全局动画 * Data_主属性.状态_移动动画 * Manager_游戏管理器.GetManager.游戏属性_游戏速度 * UnityEngine.Random.Range(0.8f, 1.2f);

                break;

            case "death":

                Data_主属性.Data_Ske.AnimationState.TimeScale = Data_主属性.状态_全局动画 * Data_主属性.状态_移动动画 * Manager_游戏管理器.GetManager.游戏属性_游戏速度 * UnityEngine.Random.Range(0.8f, 1.2f);

                break;

            case "bhit":

                Data_主属性.Data_Ske.AnimationState.TimeScale = Data_主属性.状态_全局动画 * Data_主属性.状态_移动动画 * Manager_游戏管理器.GetManager.游戏属性_游戏速度 * UnityEngine.Random.Range(0.8f, 1.2f);

                break;

            case "hit":

                Data_主属性.Data_Ske.AnimationState.TimeScale = Data_主属性.状态_全局动画 * Data_主属性.状态_移动动画 * Manager_游戏管理器.GetManager.游戏属性_游戏速度 * UnityEngine.Random.Range(0.8f, 1.2f);

                break;

            case "yj":

                Data_主属性.Data_Ske.AnimationState.TimeScale = Data_主属性.状态_全局动画 * Data_主属性.状态_移动动画 * Manager_游戏管理器.GetManager.游戏属性_游戏速度 * UnityEngine.Random.Range(0.8f, 1.2f);

                break;

            case "cp":

                Data_主属性.Data_Ske.AnimationState.TimeScale = Data_主属性.状态_全局动画 * Data_主属性.状态_移动动画 * Manager_游戏管理器.GetManager.游戏属性_游戏速度 * UnityEngine.Random.Range(0.8f, 1.2f);

                break;

            case "jj":

                Data_主属性.Data_Ske.AnimationState.TimeScale = Data_主属性.状态_全局动画 * Data_主属性.状态_移动动画 * Manager_游戏管理器.GetManager.游戏属性_游戏速度 * 1;

                break;

            case "ts":

                Data_主属性.Data_Ske.AnimationState.TimeScale = Data_主属性.状态_全局动画 * Data_主属性.状态_攻击动画 * Manager_游戏管理器.GetManager.游戏属性_游戏速度 * UnityEngine.Random.Range(0.7f, 1.1f);

                break;

            case "attack":

                Data_主属性.Data_Ske.AnimationState.TimeScale = Data_主属性.状态_全局动画 * Data_主属性.状态_攻击动画 * Manager_游戏管理器.GetManager.游戏属性_游戏速度 * UnityEngine.Random.Range(0.9f, 1.3f);

                break;
        }
    }
    public void 更新_层更新()
    {
        // Lower positions draw in front because the order is -100 × y, truncated to an int. For
        // example, y = 1.5 gives -150 and y = -0.8 gives 80.
        Data_主属性.Data_Ske.GetComponent<SortingGroup>().sortingOrder = (int)(transform.position.y * -100f);
    }

    // 根据体宽判断目标

    public void 更新_目标集判断()
    {
        // Row 0 is skipped, so heads there keep whatever targets they last had.
        if (Data_主属性.判断_行 != 0)
        {
            状态_头1目标 = null;
            状态_头2目标 = null;
            状态_头3目标 = null;

            Manager_游戏管理器 ManagerData = Manager_游戏管理器.GetManager;

            List<Data_单位主属性> 目标;
            int i;

            目标 = new List<Data_单位主属性>();
            if (ManagerData.单位集_获取(Data_主属性.判断_行) != null)
            {
                目标.AddRange(ManagerData.单位集_获取(Data_主属性.判断_行));
            }
            if (ManagerData.单位集_获取(Data_主属性.判断_行 + 1) != null)
            {
                目标.AddRange(ManagerData.单位集_获取(Data_主属性.判断_行 + 1));
            }
            if (ManagerData.单位集_获取(Data_主属性.判断_行 - 1) != null)
            {
                目标.AddRange(ManagerData.单位集_获取(Data_主属性.判断_行 - 1));
            }
            // Candidates from all three rows are checked, but the _上 test accepts only row minus
            // one and the _下 test only row plus one. Each test also requires the candidate to be
            // nearer than the head's current pick, so the loop ends with the nearest valid unit.
            // On a tie, the earlier candidate is kept because the test uses >=.
            for (i = 0; i < 目标.Count; i++)
            {
                if (目标[i] != null)
                {
                    if (判断_目标判断_上(目标[i]))
                    {
                        状态_头1目标 = 目标[i];
                    }
                    if (判断_目标判断_下(目标[i]))
                    {
                        状态_头3目标 = 目标[i];
                    }
                }
            }

            // 判断_当前目标 is not cleared first, so a unit already targeted stays unless a strictly
            // nearer unit in the same row passes.
            目标 = ManagerData.单位集_获取(Data_主属性.判断_行);
            for (i = 0; i < 目标.Count; i++)
            {
                if (目标[i] != null && 判断_目标判断(目标[i]))
                {
                    Data_主属性.判断_当前目标 = 目标[i];
                }
            }

            状态_头2目标 = Data_主属性.判断_当前目标;


            // A head with no off-row target aims at the same-row target instead, and may therefore
            // hold null.
            if (状态_头1目标 == null)
            {
                状态_头1目标 = Data_主属性.判断_当前目标;
            }
            if (状态_头3目标 == null)
            {
                状态_头3目标 = Data_主属性.判断_当前目标;
            }
        }
    }

    /// <summary>
    /// Head 1 is rescanned against row minus one alone, at the moment its off-row attack lands.
    /// </summary>
    public void 更新_目标集判断_上()
    {
        if (Data_主属性.判断_行 != 0)
        {
            状态_头1目标 = null;

            Manager_游戏管理器 ManagerData = Manager_游戏管理器.GetManager;

            List<Data_单位主属性> 目标;
            int i;

            目标 = new List<Data_单位主属性>();

            if (ManagerData.单位集_获取(Data_主属性.判断_行 - 1) != null)
            {
                目标.AddRange(ManagerData.单位集_获取(Data_主属性.判断_行 - 1));
            }
            for (i = 0; i < 目标.Count; i++)
            {
                if (目标[i] != null && 判断_目标判断_上(目标[i]))
                {
                    状态_头1目标 = 目标[i];
                }
            }
        }
    }

    /// <summary>
    /// Head 3 is rescanned against row plus one alone, at the moment its off-row attack lands.
    /// </summary>
    public void 更新_目标集判断_下()
    {
        if (Data_主属性.判断_行 != 0)
        {
            状态_头3目标 = null;

            Manager_游戏管理器 ManagerData = Manager_游戏管理器.GetManager;

            List<Data_单位主属性> 目标;
            int i;

            目标 = new List<Data_单位主属性>();
            if (ManagerData.单位集_获取(Data_主属性.判断_行 + 1) != null)
            {
                目标.AddRange(ManagerData.单位集_获取(Data_主属性.判断_行 + 1));
            }
            for (i = 0; i < 目标.Count; i++)
            {
                if (目标[i] != null && 判断_目标判断_下(目标[i]))
                {
                    状态_头3目标 = 目标[i];
                }
            }
        }
    }

    /// <summary>
    /// All three heads are pointed at the nearest same-row target. This is used when a head's
    /// attack was aimed at its own row.
    /// </summary>
    public void 更新_目标集判断_中()
    {
        if (Data_主属性.判断_行 != 0)
        {
            状态_头1目标 = null;
            状态_头2目标 = null;
            状态_头3目标 = null;

            Manager_游戏管理器 ManagerData = Manager_游戏管理器.GetManager;

            List<Data_单位主属性> 目标;
            int i;

            目标 = new List<Data_单位主属性>();
            if (ManagerData.单位集_获取(Data_主属性.判断_行) != null)
            {
                目标.AddRange(ManagerData.单位集_获取(Data_主属性.判断_行));
            }
            for (i = 0; i < 目标.Count; i++)
            {
                if (目标[i] != null && 判断_目标判断(目标[i]))
                {
                    Data_主属性.判断_当前目标 = 目标[i];
                }
            }

            状态_头1目标 = Data_主属性.判断_当前目标;
            状态_头2目标 = Data_主属性.判断_当前目标;
            状态_头3目标 = Data_主属性.判断_当前目标;
        }
    }

    private bool 判断_目标判断(Data_单位主属性 data)
    {
        // A unit is rejected if its health is at or below its corpse threshold, if it is already
        // swallowed, or if it belongs to the same faction.
        if (data.抗性_生命值 <= data.抗性_生命值_尸体)
        {
            return false;
        }
        if (data.状态_被吞噬)
        {
            return false;
        }

        if (Data_主属性.判断_阵营 == data.判断_阵营)
        {
            return false;
        }
        if (data.无法检测_真实 || data.无法检测_隐形 || data.无法检测_近战)
        {
            return false;
        }
        // Only the 地面, 低空 and 低矮 collision types can be reached. Every other type is ignored.
        if (data.判断_碰撞类型 != 单位_碰撞类型.地面 && data.判断_碰撞类型 != 单位_碰撞类型.低空 && data.判断_碰撞类型 != 单位_碰撞类型.低矮)
        {
            return false;
        }

        // A unit must not be fully behind the facing direction. When facing right, a unit whose x
        // plus its unscaled 碰撞范围 is still left of this unit is dropped. When facing left, the
        // mirror test applies.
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

        // The gap is measured from the target's scaled edge. For example, with dx 3, 碰撞范围 0.5 and
        // target size 1, the gap is 2.5; with 攻击_范围 2 and own size 1, the reach is 2, so the
        // target is rejected.
        if (Mathf.Abs(transform.position.x - data.transform.position.x) - data.判断_碰撞范围 * data.属性_尺寸 > Data_主属性.攻击_范围 * Data_主属性.属性_尺寸)
        {
            return false;
        }
        if (data.判断_行 != Data_主属性.判断_行)
        {
            return false;
        }

        // Any other unit must be strictly nearer, edge to edge, than the current target to replace
        // it.
        if (Data_主属性.判断_当前目标 != null && data != Data_主属性.判断_当前目标 && Mathf.Abs(transform.position.x - data.transform.position.x) - data.判断_碰撞范围 * data.属性_尺寸 >= Mathf.Abs(transform.position.x - Data_主属性.判断_当前目标.transform.position.x) - Data_主属性.判断_当前目标.判断_碰撞范围 * Data_主属性.判断_当前目标.属性_尺寸)
        {
            return false;
        }

        return true;
    }

    private bool 判断_目标判断_上(Data_单位主属性 data)
    {
        if (data.抗性_生命值 <= data.抗性_生命值_尸体)
        {
            return false;
        }
        if (data.状态_被吞噬)
        {
            return false;
        }

        if (Data_主属性.判断_阵营 == data.判断_阵营)
        {
            return false;
        }
        if (data.无法检测_真实 || data.无法检测_隐形 || data.无法检测_近战)
        {
            return false;
        }
        if (data.判断_碰撞类型 != 单位_碰撞类型.地面 && data.判断_碰撞类型 != 单位_碰撞类型.低空 && data.判断_碰撞类型 != 单位_碰撞类型.低矮)
        {
            return false;
        }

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

        if (Mathf.Abs(transform.position.x - data.transform.position.x) - data.判断_碰撞范围 * data.属性_尺寸 > Data_主属性.攻击_范围 * Data_主属性.属性_尺寸)
        {
            return false;
        }
        // This is the same test as 判断_目标判断, except the row must be one less than this unit's row.
        // Nearness is compared against 状态_头1目标.
        if (data.判断_行 != Data_主属性.判断_行 - 1)
        {
            return false;
        }

        if (状态_头1目标 != null && data != 状态_头1目标 && Mathf.Abs(transform.position.x - data.transform.position.x) - data.判断_碰撞范围 * data.属性_尺寸 >= Mathf.Abs(transform.position.x - 状态_头1目标.transform.position.x) - 状态_头1目标.判断_碰撞范围 * 状态_头1目标.属性_尺寸)
        {
            return false;
        }

        return true;
    }

    private bool 判断_目标判断_下(Data_单位主属性 data)
    {
        if (data.抗性_生命值 <= data.抗性_生命值_尸体)
        {
            return false;
        }
        if (data.状态_被吞噬)
        {
            return false;
        }
        if (Data_主属性.判断_阵营 == data.判断_阵营)
        {
            return false;
        }
        if (data.无法检测_真实 || data.无法检测_隐形 || data.无法检测_近战)
        {
            return false;
        }
        if (data.判断_碰撞类型 != 单位_碰撞类型.地面 && data.判断_碰撞类型 != 单位_碰撞类型.低空 && data.判断_碰撞类型 != 单位_碰撞类型.低矮)
        {
            return false;
        }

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

        if (Mathf.Abs(transform.position.x - data.transform.position.x) - data.判断_碰撞范围 * data.属性_尺寸 > Data_主属性.攻击_范围 * Data_主属性.属性_尺寸)
        {
            return false;
        }
        // This is the same test as 判断_目标判断, except the row must be one more than this unit's row.
        // Nearness is compared against 状态_头3目标.
        if (data.判断_行 != Data_主属性.判断_行 + 1)
        {
            return false;
        }

        if (状态_头3目标 != null && data != 状态_头3目标 && Mathf.Abs(transform.position.x - data.transform.position.x) - data.判断_碰撞范围 * data.属性_尺寸 >= Mathf.Abs(transform.position.x - 状态_头3目标.transform.position.x) - 状态_头3目标.判断_碰撞范围 * 状态_头3目标.属性_尺寸)
        {
            return false;
        }

        return true;
    }
    private void 响应_事件响应(TrackEntry Track, Spine.Event E)
    {
        // The dispatch is on the event's string payload, not on its name. Strings without a case
        // are ignored.
        switch (E.String)
        {
            case "DEATH_END":

                Destroy(gameObject);

                break;

            case "REDY_END":

                // The body and all three heads go back to idle together. Each head clip is set
                // only if it is not already idle, so a running loop is not restarted.
                Data_主属性.动画_当前动画 = "idle";
                if (状态_头1 != "idle")
                {
                    状态_头1 = "idle";
                    Data_主属性.Data_Ske.AnimationState.SetAnimation(1, "T1idle", true);
                }
                if (状态_头2 != "idle")
                {
                    状态_头2 = "idle";
                    Data_主属性.Data_Ske.AnimationState.SetAnimation(2, "T2idle", true);
                }
                if (状态_头3 != "idle")
                {
                    状态_头3 = "idle";
                    Data_主属性.Data_Ske.AnimationState.SetAnimation(3, "T3idle", true);
                }

                break;

            case "ATTACK_SOUND":

                // The int overload of Random.Range picks an index from 0 to Count - 1 of the clip
                // list.
                输出.输出_音效(音效_攻击[UnityEngine.Random.Range(0, 音效_攻击.Count)]);

                break;

            case "JJ_SOUND":

                输出.输出_音效(音效_咀嚼[UnityEngine.Random.Range(0, 音效_咀嚼.Count)]);

                break;

            case "TS_SOUND":

                输出.输出_音效(音效_吞噬[UnityEngine.Random.Range(0, 音效_吞噬.Count)]);

                break;

            case "HIT_END":

                Data_主属性.动画_当前动画 = "idle";
                if (状态_头1 != "idle")
                {
                    状态_头1 = "idle";
                    Data_主属性.Data_Ske.AnimationState.SetAnimation(1, "T1idle", true);
                }
                if (状态_头2 != "idle")
                {
                    状态_头2 = "idle";
                    Data_主属性.Data_Ske.AnimationState.SetAnimation(2, "T2idle", true);
                }
                if (状态_头3 != "idle")
                {
                    状态_头3 = "idle";
                    Data_主属性.Data_Ske.AnimationState.SetAnimation(3, "T3idle", true);
                }

                break;

            case "ATTACK_END_T1":

                // If the attack swallowed its target, the head plays the one-shot T1ts clip, and
                // TS_END_T1 later returns it to idle. Otherwise the head returns to idle
                // immediately.
                if (状态_头1吞噬)
                {
                    状态_头1吞噬 = false;

                    if (状态_头1 != "ts")
                    {
                        Data_主属性.Data_Ske.AnimationState.SetAnimation(1, "T1ts", false);
                    }
                }
                else
                if (状态_头1 != "idle")
                {
                    状态_头1 = "idle";
                    Data_主属性.Data_Ske.AnimationState.SetAnimation(1, "T1idle", true);
                }

                break;

            case "ATTACK_END_T2":

                if (状态_头2吞噬)
                {
                    状态_头2吞噬 = false;

                    if (状态_头2 != "ts")
                    {
                        Data_主属性.Data_Ske.AnimationState.SetAnimation(2, "T2ts", false);
                    }
                }
                else
                if (状态_头2 != "idle")
                {
                    状态_头2 = "idle";
                    Data_主属性.Data_Ske.AnimationState.SetAnimation(2, "T2idle", true);
                }

                break;

            case "ATTACK_END_T3":

                if (状态_头3吞噬)
                {
                    状态_头3吞噬 = false;

                    if (状态_头3 != "ts")
                    {
                        Data_主属性.Data_Ske.AnimationState.SetAnimation(3, "T3ts", false);
                    }
                }
                else
                if (状态_头3 != "idle")
                {
                    状态_头3 = "idle";
                    Data_主属性.Data_Ske.AnimationState.SetAnimation(3, "T3idle", true);
                }

                break;

            case "TS_END_T1":

                if (状态_头1 != "idle")
                {
                    状态_头1 = "idle";
                    Data_主属性.Data_Ske.AnimationState.SetAnimation(1, "T1idle", true);
                }

                break;

            case "TS_END_T2":

                if (状态_头2 != "idle")
                {
                    状态_头2 = "idle";
                    Data_主属性.Data_Ske.AnimationState.SetAnimation(2, "T2idle", true);
                }

                break;

            case "TS_END_T3":

                if (状态_头3 != "idle")
                {
                    状态_头3 = "idle";
                    Data_主属性.Data_Ske.AnimationState.SetAnimation(3, "T3idle", true);
                }

                break;

            case "ATTACK_T1":

                // The target is rescanned at the impact frame so it reflects current positions.
                // The row chosen is the one the attack was aimed at when it started.
                if (状态_头1方向)
                {
                    更新_目标集判断_上();
                }
                else
                {
                    更新_目标集判断_中();
                }

                if (状态_头1目标 != null)
                {
                    // A target of size 3 or less is swallowed instead of damaged. Its health is
                    // set to 0, it is flagged as swallowed and uninitialised, and this head's
                    // swallow flag is set for ATTACK_END_T1.
                    if (状态_头1目标.判断_体型 <= 3)
                    {
                        状态_头1目标.抗性_生命值 = 0;
                        状态_头1目标.状态_被吞噬 = true;
                        状态_头1目标.状态_初始化 = false;

                        状态_头1吞噬 = true;
                    }
                    else
                    {
                        // The random factor scales only force and knockback. Damage is (攻击_伤害 +
                        // 附加) × 修正; for example, (10 + 2) × 1.5 = 18.
                        float 系数 = UnityEngine.Random.Range(0.75f, 1.25f);

                        输出.输出_伤害(状态_头1目标.gameObject, gameObject, (Data_主属性.攻击_伤害 + Data_主属性.状态_附加_攻击伤害) * Data_主属性.状态_修正_攻击伤害, Data_主属性.攻击_力度 * 系数, Data_主属性.攻击_击退 * 系数, Data_主属性.移动_当前方向, 伤害_属性类型.物理, 伤害_弹药类型.近战, (Data_主属性.攻击_破甲比例 + Data_主属性.状态_附加_破甲比例) * Data_主属性.状态_修正_破甲比例, Data_主属性.攻击_防具穿透 * Data_主属性.状态_修正_防具穿透);
                    }
                }

                break;

            case "ATTACK_T2":

                // The middle head always rescans its own row before resolving the hit, with the
                // same swallow-or-damage rule as the other heads.
                更新_目标集判断_中();

                if (状态_头2目标 != null)
                {
                    if (状态_头2目标.判断_体型 <= 3)
                    {
                        状态_头2目标.抗性_生命值 = 0;
                        状态_头2目标.状态_被吞噬 = true;
                        状态_头2目标.状态_初始化 = false;

                        状态_头2吞噬 = true;
                    }
                    else
                    {
                        float 系数 = UnityEngine.Random.Range(0.75f, 1.25f);

                        输出.输出_伤害(状态_头2目标.gameObject, gameObject, (Data_主属性.攻击_伤害 + Data_主属性.状态_附加_攻击伤害) * Data_主属性.状态_修正_攻击伤害, Data_主属性.攻击_力度 * 系数, Data_主属性.攻击_击退 * 系数, Data_主属性.移动_当前方向, 伤害_属性类型.物理, 伤害_弹药类型.近战, (Data_主属性.攻击_破甲比例 + Data_主属性.状态_附加_破甲比例) * Data_主属性.状态_修正_破甲比例, Data_主属性.攻击_防具穿透 * Data_主属性.状态_修正_防具穿透);
                    }
                }

                break;

            case "ATTACK_T3":

                if (状态_头3方向)
                {
                    更新_目标集判断_下();
                }
                else
                {
                    更新_目标集判断_中();
                }

                if (状态_头3目标 != null)
                {
                    if (状态_头3目标.判断_体型 <= 3)
                    {
                        状态_头3目标.抗性_生命值 = 0;
                        状态_头3目标.状态_被吞噬 = true;
                        状态_头3目标.状态_初始化 = false;

                        状态_头3吞噬 = true;
                    }
                    else
                    {
                        float 系数 = UnityEngine.Random.Range(0.75f, 1.25f);

                        输出.输出_伤害(状态_头3目标.gameObject, gameObject, (Data_主属性.攻击_伤害 + Data_主属性.状态_附加_攻击伤害) * Data_主属性.状态_修正_攻击伤害, Data_主属性.攻击_力度 * 系数, Data_主属性.攻击_击退 * 系数, Data_主属性.移动_当前方向, 伤害_属性类型.物理, 伤害_弹药类型.近战, (Data_主属性.攻击_破甲比例 + Data_主属性.状态_附加_破甲比例) * Data_主属性.状态_修正_破甲比例, Data_主属性.攻击_防具穿透 * Data_主属性.状态_修正_防具穿透);
                    }
                }

                break;
        }
    }

    /// <summary>
    /// The argument array is read by index: 1 is the source object, 3 is force, 4 is knockback, 5
    /// is direction, 6 is damage type and 7 is ammo type. Indexes 0 and 2 are not read here. The
    /// casts throw if a slot holds a different type.
    /// </summary>
    public void 事件响应_伤害(object[] A)
    {
        GameObject 施加体;
        float 力度;
        float 击退;
        float 方向;
        伤害_属性类型 伤属性 = (伤害_属性类型)A[6];
        伤害_弹药类型 伤弹药 = (伤害_弹药类型)A[7];
        施加体 = (GameObject)A[1];
        力度 = (float)A[3];
        击退 = (float)A[4];
        方向 = (float)A[5];

        float 抗性力度 = 0;

        // Armour adds its own force resistance to the threshold only while the armour still has
        // health.
        if (Data_主属性.抗性_防具_生命值 > 0)
        {
            抗性力度 = Data_主属性.抗性_防具_力度;
        }

        Data_主属性.抗性_累计力度 += 力度;


        // The knock force accumulates across hits. Above twice the threshold, the unit plays bhit
        // with four times the knockback. For example, with a threshold of 10 and no armour, a
        // total of 25 triggers bhit and resets the total to 0.
        if (Data_主属性.抗性_累计力度 > (Data_主属性.抗性_力度 + 抗性力度) * 2)
        {
            输出.输出_击退(gameObject, 击退 * 4, 方向);
            Data_主属性.动画_播放动画 = "";
            Data_主属性.动画_当前动画 = "bhit";

            if (Data_主属性.抗性_生命值 > Data_主属性.抗性_生命值_尸体)
            {
                // The facing is set opposite to the hit's direction, but only while the unit is
                // above its corpse threshold.
                Data_主属性.移动_当前方向 = -方向;
            }

            Data_主属性.抗性_累计力度 = 0;
        }

        // Above one times the threshold, the unit plays hit with double the knockback; for
        // example, a total of 15 against a threshold of 10. The bhit check keeps a stronger
        // reaction from being downgraded, and because bhit resets the total, both branches cannot
        // fire from one call.
        if (Data_主属性.抗性_累计力度 > (Data_主属性.抗性_力度 + 抗性力度) * 1 && Data_主属性.动画_当前动画 != "bhit")
        {
            输出.输出_击退(gameObject, 击退 * 2, 方向);
            Data_主属性.动画_播放动画 = "";
            Data_主属性.动画_当前动画 = "hit";

            if (Data_主属性.抗性_生命值 > Data_主属性.抗性_生命值_尸体)
            {
                Data_主属性.移动_当前方向 = -方向;
            }

            Data_主属性.抗性_累计力度 = 0;
        }
    }
}
