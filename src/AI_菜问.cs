/*
 * Drives one melee unit's behaviour by turning shared unit data into Spine animations, attacks and
 * hit reactions. Each frame, Update decays stagger, picks the next animation state, applies it to
 * the skeleton and sets draw order, while a repeating timer looks for the nearest valid enemy in
 * the same row. Animation events keyframed in the skeleton then end states and deliver hits: a
 * normal attack, or a stronger finishing move when the target's remaining life is within this
 * unit's base damage. All state lives on Data_主属性, which other scripts also read and change, for
 * example through the damage callback at the end.
 */
using Spine;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Rendering;

public class AI_菜问 : MonoBehaviour
{
    /// <summary>
    /// Shared data component holding life, animation names, target, timers and multipliers; every
    /// method here reads and writes it instead of keeping its own fields.
    /// </summary>
    [Header("组件")]
    public Data_单位主属性 Data_主属性;

    [Header("音效")]
    public List<AudioClip> 音效_攻击 = new List<AudioClip>();
    public List<AudioClip> 音效_上勾拳 = new List<AudioClip>();

    //生命周期

    private void Start()
    {
        // Target scans are spread out across units: each new unit starts its repeating scan at the
        // manager's shared offset, which then grows by one frame time and wraps to 0 once it
        // passes the cap.
        Manager_游戏管理器 游戏管理器 = Manager_游戏管理器.GetManager;
        if (游戏管理器 != null)
        {
            InvokeRepeating("更新_目标集判断", 游戏管理器.检测单位_时间点, 游戏管理器.检测单位_时间间隔);
            游戏管理器.检测单位_时间点 += Time.deltaTime;
            if (游戏管理器.检测单位_时间点 > 游戏管理器.检测单位_时间上限)
            {
                游戏管理器.检测单位_时间点 = 0;
            }
        }
        // The first start outside sandbox mode plays the "redy" entry animation, which switches to
        // idle on its REDY_END event; otherwise the unit starts idle.
        if (!Data_主属性.状态_初始化 && Manager_UI管理器.GetManager.沙盒_沙盒模式 == false)
        {
            Data_主属性.动画_当前动画 = "redy";
        }
        else
        {
            Data_主属性.动画_当前动画 = "idle";
        }
        // Spine events from the skeleton drive most state changes and all damage, so this
        // subscription is needed for attacks to land and for dying units to be removed.
        Data_主属性.Data_Ske.AnimationState.Event += 响应_事件响应;
        // Runs one frame's pass right away so the chosen start animation is set on the skeleton at
        // once.
        Update();
        Data_主属性.状态_初始化 = true;
    }

    void Update()
    {
        // Order matters: life and stagger first, then state choice, then the animation pass that
        // applies that choice, then sorting.
        更新_生命值更新();
        更新_状态更新();
        更新_动画更新();
        更新_层更新();
    }

    //功能

    private void 更新_生命值更新()
    {
        if (Data_主属性.抗性_累计力度 > 0)
        {
            // Stagger fades toward 0 by a fraction of itself each frame: at 60 fps and speed 1, t
            // is about 0.0056, so roughly 0.56% is removed per frame.
            Data_主属性.抗性_累计力度 = Mathf.Lerp(Data_主属性.抗性_累计力度, 0, (Time.deltaTime / 3f) * Manager_游戏管理器.GetManager.游戏属性_游戏速度);
        }
        // Set every frame while life is at or below 0, so no later state choice replaces death.
        if (Data_主属性.抗性_生命值 <= 0)
        {
            Data_主属性.动画_当前动画 = "death";
        }
    }

    public void 更新_状态更新()
    {
        if (Data_主属性.动画_当前动画 == "idle")
        {
            Data_主属性.移动_当前方向 = Data_主属性.移动_前进方向;
        }
        if (Data_主属性.攻击_间隔 < Data_主属性.攻击_间隔上限)
        {
            // The attack cooldown grows with time scaled by the global and attack animation
            // multipliers and game speed; starting an attack or spell resets it to 0.
            Data_主属性.攻击_间隔 += Time.deltaTime * Data_主属性.状态_全局动画 * Data_主属性.状态_攻击动画 * Manager_游戏管理器.GetManager.游戏属性_游戏速度;
        }

        // Drops a target that no longer passes the checks (dead, out of range, changed row, etc.),
        // so the switch below waits for the next scan.
        if (Data_主属性.判断_当前目标 != null && 判断_目标判断(Data_主属性.判断_当前目标) == false)
        {
            Data_主属性.判断_当前目标 = null;
        }

        // Stun forces the looping "yj" state unless the unit is dying or in a hit reaction; once
        // stun reaches 0, yj goes back to idle.
        if (Data_主属性.状态_晕厥 > 0)
        {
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
        switch (Data_主属性.动画_当前动画)
        {
            case "idle":
                if (Data_主属性.判断_当前目标 != null && Data_主属性.攻击_间隔 >= Data_主属性.攻击_间隔上限)
                {
                    // Finisher choice: if the target's life above its corpse level is at most base
                    // damage, "spell" plays instead of "attack". Example: life 30, corpse level
                    // 10, damage 25 gives 20 ≤ 25, so spell.
                    if (Data_主属性.判断_当前目标.抗性_生命值 - Data_主属性.判断_当前目标.抗性_生命值_尸体 <= Data_主属性.攻击_伤害)
                    {
                        if (Data_主属性.动画_当前动画 != "spell")
                        {
                            if (Data_主属性.判断_当前目标.transform.position.x > transform.position.x)
                            {
                                Data_主属性.移动_当前方向 = 1;
                            }
                            else
                            {
                                Data_主属性.移动_当前方向 = -1;
                            }

                            // Clearing the playing name makes the animation pass restart the clip
                            // even if the name is unchanged.
                            Data_主属性.动画_播放动画 = "";
                            Data_主属性.动画_当前动画 = "spell";
                            Data_主属性.攻击_间隔 = 0;
                        }
                    }
                    else
                    {
                        if (Data_主属性.动画_当前动画 != "attack")
                        {
                            if (Data_主属性.判断_当前目标.transform.position.x > transform.position.x)
                            {
                                Data_主属性.移动_当前方向 = 1;
                            }
                            else
                            {
                                Data_主属性.移动_当前方向 = -1;
                            }

                            Data_主属性.动画_播放动画 = "";
                            Data_主属性.动画_当前动画 = "attack";
                            Data_主属性.攻击_间隔 = 0;
                        }
                    }
                }
                break;
            // The "cp" idle variant uses the same attack choice as idle, so an enemy can interrupt
            // it.
            case "cp":
                if (Data_主属性.判断_当前目标 != null && Data_主属性.攻击_间隔 >= Data_主属性.攻击_间隔上限)
                {
                    if (Data_主属性.判断_当前目标.抗性_生命值 - Data_主属性.判断_当前目标.抗性_生命值_尸体 <= Data_主属性.攻击_伤害)
                    {
                        if (Data_主属性.动画_当前动画 != "spell")
                        {
                            if (Data_主属性.判断_当前目标.transform.position.x > transform.position.x)
                            {
                                Data_主属性.移动_当前方向 = 1;
                            }
                            else
                            {
                                Data_主属性.移动_当前方向 = -1;
                            }

                            Data_主属性.动画_播放动画 = "";
                            Data_主属性.动画_当前动画 = "spell";
                            Data_主属性.攻击_间隔 = 0;
                        }
                    }
                    else
                    {
                        if (Data_主属性.动画_当前动画 != "attack")
                        {
                            if (Data_主属性.判断_当前目标.transform.position.x > transform.position.x)
                            {
                                Data_主属性.移动_当前方向 = 1;
                            }
                            else
                            {
                                Data_主属性.移动_当前方向 = -1;
                            }

                            Data_主属性.动画_播放动画 = "";
                            Data_主属性.动画_当前动画 = "attack";
                            Data_主属性.攻击_间隔 = 0;
                        }
                    }
                }
                break;
            case "attack":
                // An attack in progress is cut back to idle when attacking is blocked.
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
        // The sign of the x scale mirrors the skeleton to face the current direction, 1 or -1.
        Data_主属性.transform.localScale = new Vector3(Data_主属性.移动_当前方向 * Data_主属性.属性_尺寸, Data_主属性.属性_尺寸, Data_主属性.属性_尺寸);
        Data_主属性.Data_Ske.transform.localPosition = new Vector2(0, Data_主属性.判断_高度);
        // The skeleton is only told to change when the requested state differs from the playing
        // one, which is why callers clear 动画_播放动画 to force a restart.
        if (Data_主属性.动画_当前动画 != Data_主属性.动画_播放动画)
        {
            Data_主属性.动画_播放动画 = Data_主属性.动画_当前动画;

            int 动画序号 = 0;
            switch (Data_主属性.动画_播放动画)
            {
                case "attack":
                    // The integer Random.Range excludes its upper bound, so this gives 0 and the
                    // clip is "attack0"; only "cp" chooses between cp0 and cp1. Names not listed
                    // also get suffix 0.
                    动画序号 = Random.Range(0, 1);
                    break;
                case "death":
                    动画序号 = Random.Range(0, 1);
                    break;
                case "bhit":
                    动画序号 = Random.Range(0, 1);
                    break;
                case "hit":
                    动画序号 = Random.Range(0, 1);
                    break;
                case "cp":
                    动画序号 = Random.Range(0, 2);
                    break;
            }
            bool 循环 = false;
            // Only idle and stun loop; every other clip plays once and relies on its *_END event
            // to move the state on.
            if (Data_主属性.动画_播放动画 == "idle" || Data_主属性.动画_播放动画 == "yj")
            {
                循环 = true;
            }
            TrackEntry TE = Data_主属性.Data_Ske.AnimationState.SetAnimation(0, Data_主属性.动画_播放动画 + 动画序号, 循环);

            if (Data_主属性.动画_播放动画 == "hit" || Data_主属性.动画_播放动画 == "bhit" || Data_主属性.动画_播放动画 == "yj" || Data_主属性.动画_播放动画 == "attack" || Data_主属性.动画_播放动画 == "spell")
            {
                // A short blend makes hits, stun and attacks start almost at once instead of
                // fading in.
                TE.MixDuration = 0.05f;
            }
        }
        // Playback speed is recomputed every frame with fresh jitter; attack and spell use the
        // attack multiplier and a faster 1.2 to 1.4 range, while the rest use the move multiplier
        // with 0.8 to 1.2.
        switch (Data_主属性.动画_播放动画)
        {
            case "idle":
                Data_主属性.Data_Ske.AnimationState.TimeScale = Data_主属性.状态_全局动画 * Data_主属性.状态_移动动画 * Manager_游戏管理器.GetManager.游戏属性_游戏速度 * Random.Range(0.8f, 1.2f);
                break;
            case "redy":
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
            case "cp":
                Data_主属性.Data_Ske.AnimationState.TimeScale = Data_主属性.状态_全局动画 * Data_主属性.状态_移动动画 * Manager_游戏管理器.GetManager.游戏属性_游戏速度 * Random.Range(0.8f, 1.2f);
                break;
            case "death":
                Data_主属性.Data_Ske.AnimationState.TimeScale = Data_主属性.状态_全局动画 * Data_主属性.状态_移动动画 * Manager_游戏管理器.GetManager.游戏属性_游戏速度 * Random.Range(0.8f, 1.2f);
                break;
            case "attack":
                Data_主属性.Data_Ske.AnimationState.TimeScale = Data_主属性.状态_全局动画 * Data_主属性.状态_攻击动画 * Manager_游戏管理器.GetManager.游戏属性_游戏速度 * Random.Range(1.2f, 1.4f);
                break;
            case "spell":
                Data_主属性.Data_Ske.AnimationState.TimeScale = Data_主属性.状态_全局动画 * Data_主属性.状态_攻击动画 * Manager_游戏管理器.GetManager.游戏属性_游戏速度 * Random.Range(1.2f, 1.4f);
                break;
        }
    }

    public void 更新_层更新()
    {
        // Lower units draw in front: y = 1.5 gives order -150 and y = -2 gives 200.
        Data_主属性.Data_Ske.GetComponent<SortingGroup>().sortingOrder = (int)(transform.position.y * -100);
    }

    public void 更新_目标集判断()
    {
        // Skipped while the finisher plays, so its target is not swapped before the SPELL event,
        // and when the row is 0.
        if (Data_主属性.动画_当前动画 != "spell" && Data_主属性.判断_行 != 0)
        {
            List<Data_单位主属性> 目标集 = Manager_游戏管理器.GetManager.单位集_获取(Data_主属性.判断_行);
            for (int i = 0; i < 目标集.Count; i++)
            {
                if (目标集[i] != null)
                {
                    // Each accepted unit becomes the current target, and later ones must be
                    // strictly nearer than it, so after the loop the nearest valid unit in the row
                    // is kept.
                    if (判断_目标判断(目标集[i]) == true)
                    {
                        Data_主属性.判断_当前目标 = 目标集[i];
                    }
                }
            }
        }
    }

    /// <summary>
    /// Accepts a unit only if it is alive above its corpse level, on another side, detectable,
    /// ground, low-air or low, within reach, in the same row, and not farther than the current
    /// target.
    /// </summary>
    private bool 判断_目标判断(Data_单位主属性 data)
    {
        if (data.抗性_生命值 <= data.抗性_生命值_尸体)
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
        // Reach is measured from the target's scaled edge: distance 3, radius 0.5 and size 2 leave
        // a gap of 2; range 1.5 at size 1 allows 1.5, so that target is rejected.
        if (Mathf.Abs(transform.position.x - data.transform.position.x) - data.判断_碰撞范围 * data.属性_尺寸 > Data_主属性.攻击_范围 * Data_主属性.属性_尺寸)
        {
            return false;
        }
        if (data.判断_行 != Data_主属性.判断_行)
        {
            return false;
        }
        if (Data_主属性.判断_当前目标 != null)
        {
            if (data != Data_主属性.判断_当前目标)
            {
                // Ties are rejected, so an equally near candidate does not replace the current
                // target.
                if (Mathf.Abs(transform.position.x - data.transform.position.x) - data.判断_碰撞范围 * data.属性_尺寸 >= Mathf.Abs(transform.position.x - Data_主属性.判断_当前目标.transform.position.x) - Data_主属性.判断_当前目标.判断_碰撞范围 * Data_主属性.判断_当前目标.属性_尺寸)
                {
                    return false;
                }
            }
        }

        return true;
    }

    //事件

    private void 响应_事件响应(TrackEntry Track, Spine.Event E)
    {
        // Event names come from keyframes in the skeleton data; *_END events close one-shot states
        // and ATTACK and SPELL are the hit frames.
        switch (E.String)
        {
            case "DEATH_END":
                Destroy(gameObject);
                break;
            case "REDY_END":
                Data_主属性.动画_当前动画 = "idle";
                break;
            case "IDLE_END":
                // Each idle cycle end has a 1 in 10 chance (a value of exactly 1 from 0 to 9) of
                // playing an idle variant.
                if (Random.Range(0, 10) == 1)
                {
                    Data_主属性.动画_播放动画 = "";
                    Data_主属性.动画_当前动画 = "cp";
                }
                break;
            case "CP_END":
                Data_主属性.动画_播放动画 = "";
                Data_主属性.动画_当前动画 = "idle";
                break;
            case "HIT_END":
                Data_主属性.动画_当前动画 = "idle";
                break;
            case "SPELL_END":
                Data_主属性.动画_当前动画 = "idle";
                break;
            case "ATTACK_END":
                Data_主属性.动画_当前动画 = "idle";
                break;
            case "ATTACK":
                // Rescans at the hit frame so the blow goes to the nearest valid target at that
                // moment; if that target is now within finishing range, the finisher starts
                // instead of dealing damage.
                更新_目标集判断();
                if (Data_主属性.判断_当前目标 != null)
                {
                    if (Data_主属性.判断_当前目标.抗性_生命值 - Data_主属性.判断_当前目标.抗性_生命值_尸体 <= Data_主属性.攻击_伤害)
                    {
                        if (Data_主属性.动画_当前动画 != "spell")
                        {
                            if (Data_主属性.判断_当前目标.transform.position.x > transform.position.x)
                            {
                                Data_主属性.移动_当前方向 = 1;
                            }
                            else
                            {
                                Data_主属性.移动_当前方向 = -1;
                            }

                            Data_主属性.动画_播放动画 = "";
                            Data_主属性.动画_当前动画 = "spell";
                            Data_主属性.攻击_间隔 = 0;
                        }
                    }
                    else
                    {
                        // The random factor from 0.75 to 1.25 scales force and knockback only;
                        // damage uses the fixed formula.
                        float 攻击随机乘数 = Random.Range(0.75f, 1.25f);
                        float 击退倍率 = 1f;

                        // Knockback is removed when the target's edge is beyond 75% of reach:
                        // range 2 at size 1 gives 1.5, so an edge gap of 1.6 deals damage without
                        // pushing.
                        if (Mathf.Abs(transform.position.x - Data_主属性.判断_当前目标.transform.position.x) - Data_主属性.判断_当前目标.判断_碰撞范围 * Data_主属性.判断_当前目标.属性_尺寸 > Data_主属性.攻击_范围 * Data_主属性.属性_尺寸 * 0.75f)
                        {
                            击退倍率 = 0;
                        }

                        输出.输出_音效(音效_攻击[Random.Range(0, 音效_攻击.Count)]);
                        输出.输出_伤害(Data_主属性.判断_当前目标.gameObject, gameObject, (Data_主属性.攻击_伤害 + Data_主属性.状态_附加_攻击伤害) * Data_主属性.状态_修正_攻击伤害, Data_主属性.攻击_力度 * 攻击随机乘数, Data_主属性.攻击_击退 * 攻击随机乘数 * 击退倍率, Data_主属性.移动_当前方向, 伤害_属性类型.物理, 伤害_弹药类型.近战, (Data_主属性.攻击_破甲比例 + Data_主属性.状态_附加_破甲比例) * Data_主属性.状态_修正_破甲比例, Data_主属性.攻击_防具穿透 * Data_主属性.状态_修正_防具穿透);
                    }
                }
                break;
            case "SPELL":
                if (Data_主属性.判断_当前目标 != null)
                {
                    float 攻击随机乘数 = Random.Range(0.75f, 1.25f);

                    输出.输出_音效(音效_上勾拳[Random.Range(0, 音效_上勾拳.Count)]);
                    // The finisher multiplies force and knockback by 6, then sets the target's
                    // life to 0 and launches it 16 units along the facing direction and 8 up,
                    // whatever the damage result.
                    输出.输出_伤害(Data_主属性.判断_当前目标.gameObject, gameObject, (Data_主属性.攻击_伤害 + Data_主属性.状态_附加_攻击伤害) * Data_主属性.状态_修正_攻击伤害, Data_主属性.攻击_力度 * 攻击随机乘数 * 6, Data_主属性.攻击_击退 * 攻击随机乘数 * 6, Data_主属性.移动_当前方向, 伤害_属性类型.物理, 伤害_弹药类型.近战, (Data_主属性.攻击_破甲比例 + Data_主属性.状态_附加_破甲比例) * Data_主属性.状态_修正_破甲比例, Data_主属性.攻击_防具穿透 * Data_主属性.状态_修正_防具穿透);
                    Data_主属性.判断_当前目标.抗性_生命值 = 0;
                    Data_主属性.判断_当前目标.部件_击飞X = Data_主属性.移动_当前方向 * 16;
                    Data_主属性.判断_当前目标.部件_击飞Y = 8;
                }
                break;
        }
    }

    //事件响应

    public void 事件响应_伤害(object[] A)
    {
        // Arguments arrive by position in the array: index 1 is the source, 2 to 5 are damage,
        // force, knockback and direction, 6 and 7 are the damage kinds; index 0 is not read here.
        GameObject 来源 = (GameObject)A[1];
        float 伤害 = (float)A[2];
        float 力度 = (float)A[3];
        float 击退 = (float)A[4];
        float 方向 = (float)A[5];
        伤害_属性类型 属性类型 = (伤害_属性类型)A[6];
        伤害_弹药类型 弹药类型 = (伤害_弹药类型)A[7];

        // Armor adds to stagger resistance only while the armor still has life.
        float 防具力度 = 0;
        if (Data_主属性.抗性_防具_生命值 > 0)
        {
            防具力度 = Data_主属性.抗性_防具_力度;
        }
        //功能
        Data_主属性.抗性_累计力度 += 力度;
        // Stagger has two levels: above twice the resistance gives "bhit" with 4× knockback, above
        // once gives "hit" with 2×. Example: resistance 10, no armor; 25 gives bhit and 15 gives
        // hit.
        if (Data_主属性.抗性_累计力度 > (Data_主属性.抗性_力度 + 防具力度) * 2)
        {
            输出.输出_击退(gameObject, 击退 * 4, 方向);
            Data_主属性.动画_播放动画 = "";
            Data_主属性.动画_当前动画 = "bhit";
            if (Data_主属性.抗性_生命值 > Data_主属性.抗性_生命值_尸体)
            {
                // A living unit turns to face where the hit came from; a unit at or below corpse
                // level keeps its facing.
                Data_主属性.移动_当前方向 = -方向;
            }
            Data_主属性.抗性_累计力度 = 0;
        }
        if (Data_主属性.抗性_累计力度 > Data_主属性.抗性_力度 + 防具力度)
        {
            // Because bhit resets the stagger total to 0, the check above already fails after it;
            // this guard also keeps a light hit from replacing a heavy one still in progress.
            if (Data_主属性.动画_当前动画 != "bhit")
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
}
