/*
 * Drives one melee enemy unit on a Spine skeleton, keeping all its state in a shared Data_单位主属性
 * record and steering behaviour through the string 动画_当前动画. Each frame Update decays stagger
 * force, reacts to death and stun, and starts an attack once a target is held and the cooldown is
 * full. It then pushes the chosen animation, facing, height and sort order to the skeleton. A
 * repeating timer scans the unit's row for a target, while Spine events inside the animations
 * return states to idle, destroy the object and deal the actual area hits. Incoming hits arrive
 * through 事件响应_伤害, which builds up force and switches to hit or bhit once thresholds are crossed.
 */
using Spine;
using Spine.Unity;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Rendering;

public class AI_巨剑芹 : MonoBehaviour
{

    /// <summary>
    /// Shared attribute record for this unit; every method here reads and writes its fields rather
    /// than keeping state of its own.
    /// </summary>
    [Header("组件")]
    public Data_单位主属性 Data_主属性;

    #region 音效
    [Header("音效")]
    public List<AudioClip> 音效_攻击 = new List<AudioClip>();
    /// <summary>
    /// Picked from by the ATTACK_Q event.
    /// </summary>
    public List<AudioClip> 音效_轻攻击 = new List<AudioClip>();
    /// <summary>
    /// Picked from by the ATTACK_Z event.
    /// </summary>
    public List<AudioClip> 音效_重攻击 = new List<AudioClip>();
    #endregion


    #region 基础
    private void Start()
    {
        Manager_游戏管理器 游戏管理器 = Manager_游戏管理器.GetManager;
        if (游戏管理器 != null)
        {
            // The first scan is delayed by the manager's shared time point, which is then advanced
            // by one frame's delta and wrapped to zero past its cap, so units spawned together
            // start their repeating scans at different offsets instead of on the same frame.
            InvokeRepeating("更新_目标集判断", 游戏管理器.检测单位_时间点, 游戏管理器.检测单位_时间间隔);
            游戏管理器.检测单位_时间点 = 游戏管理器.检测单位_时间点 + Time.deltaTime;
            if (游戏管理器.检测单位_时间点 > 游戏管理器.检测单位_时间上限)
            {
                游戏管理器.检测单位_时间点 = 0f;
            }
        }


        // A fresh unit outside sandbox mode plays its entry animation first; the REDY_END event
        // then moves it to idle.
        if (Data_主属性.状态_初始化 == false && Manager_UI管理器.GetManager.沙盒_沙盒模式 == false)
        {
            Data_主属性.动画_当前动画 = "redy";
        }
        else
        {
            Data_主属性.动画_当前动画 = "idle";
        }

        // Subscribed before the forced Update below starts the first animation, so no event from
        // that animation is missed.
        Data_主属性.Data_Ske.AnimationState.Event += 响应_事件响应;


        // Runs one frame of logic at once, so the start animation, facing and sort order are set
        // without waiting for the first Update.
        Update();

        Data_主属性.状态_初始化 = true;
    }
    private void Update()
    {
        // Order matters: death is set before the state switch reads the animation, and the
        // animation update runs after the state update so a new state is played on the same frame.
        更新_生命值更新();
        更新_状态更新();
        更新_动画更新();
        更新_层更新();
    }
    #endregion

    #region 功能

    /// <summary>
    /// 更新属性
    /// </summary>
    void 更新_生命值更新()
    {
        if (Data_主属性.抗性_累计力度 > 0f)
        {
            // Lerp toward zero removes a fixed share of the remaining force each frame; at 60 fps
            // and game speed 1 the factor is about 0.0167 / 3 ≈ 0.0056, so roughly 0.56% goes per
            // frame and the decay slows as it nears zero.
            Data_主属性.抗性_累计力度 = Mathf.Lerp(Data_主属性.抗性_累计力度, 0, Time.deltaTime / 3f * Manager_游戏管理器.GetManager.游戏属性_游戏速度);
        }
        if (Data_主属性.抗性_生命值 <= 0f)
        {
            // Reasserted every frame while health is at or below zero, so death overrides states
            // set elsewhere; the stun branch leaves death alone.
            Data_主属性.动画_当前动画 = "death";
        }
    }

    /// <summary>
    /// 更新状态
    /// </summary>
    public void 更新_状态更新()
    {
        if (Data_主属性.动画_当前动画 == "idle")
        {
            // Only in idle does facing snap back to the advance direction; other states keep the
            // facing set by hits.
            Data_主属性.移动_当前方向 = Data_主属性.移动_前进方向;
        }

        if (Data_主属性.攻击_间隔 < Data_主属性.攻击_间隔上限)
        {
            // The cooldown fills in scaled time: global animation speed, attack animation speed
            // and game speed all multiply it, so a slowed unit also attacks less often; it stops
            // growing once it reaches the cap.
            Data_主属性.攻击_间隔 = Data_主属性.攻击_间隔 + Time.deltaTime * Data_主属性.状态_全局动画 * Data_主属性.状态_攻击动画 * Manager_游戏管理器.GetManager.游戏属性_游戏速度;
        }

        //更新单位目标索敌
        if (Data_主属性.判断_当前目标 != null)
        {
            // A kept target is dropped as soon as it no longer passes the check, for example after
            // leaving reach or dying; the repeating scan may pick a new one later.
            if (判断_目标判断(Data_主属性.判断_当前目标) == false)
            {
                Data_主属性.判断_当前目标 = null;
            }
        }

        // Stun overrides every state except death, hit and bhit, so a hit reaction finishes before
        // the stun animation takes over.
        if (Data_主属性.状态_晕厥 > 0)
        {
            if (Data_主属性.动画_当前动画 != "death")
            {
                if (Data_主属性.动画_当前动画 != "hit")
                {
                    if (Data_主属性.动画_当前动画 != "bhit")
                    {
                        Data_主属性.动画_当前动画 = "yj";
                    }
                }
            }
        }
        else
        {
            // When stun runs out, only the stun state returns to idle; other states are left as
            // they are.
            if (Data_主属性.动画_当前动画 == "yj")
            {
                Data_主属性.动画_当前动画 = "idle";
            }
        }

        // Attacks start only from idle or cp; the other states change through events, hits or the
        // stun timer.
        switch (Data_主属性.动画_当前动画)
        {
            case "idle":
                //索敌改变为攻击
                if (Data_主属性.判断_当前目标 != null)
                {
                    if (Data_主属性.攻击_间隔 >= Data_主属性.攻击_间隔上限)
                    {
                        if (Data_主属性.动画_当前动画 != "attack")
                        {
                            // Clearing the played name forces 更新_动画更新 to call SetAnimation even if
                            // the names already matched; resetting the cooldown to 0 starts the
                            // next wait.
                            Data_主属性.动画_播放动画 = "";
                            Data_主属性.动画_当前动画 = "attack";
                            Data_主属性.攻击_间隔 = 0;
                        }
                    }
                }
                break;
            case "cp":
                //索敌改变为攻击

                if (Data_主属性.判断_当前目标 != null)
                {
                    if (Data_主属性.攻击_间隔 >= Data_主属性.攻击_间隔上限)
                    {
                        if (Data_主属性.动画_当前动画 != "attack")
                        {
                            Data_主属性.动画_播放动画 = "";
                            Data_主属性.动画_当前动画 = "attack";
                            Data_主属性.攻击_间隔 = 0;
                        }
                    }
                }
                break;
            case "attack":
                // An attack is cancelled back to idle while the unit is flagged as unable to
                // attack, with a forced restart of the idle animation.
                if (Data_主属性.状态_无法攻击 == true)
                {
                    Data_主属性.动画_播放动画 = "";
                    Data_主属性.动画_当前动画 = "idle";
                }
                break;
            case "death":

                break;
        }
    }

    /// <summary>
    /// 更新动画
    /// </summary>
    public void 更新_动画更新()
    {
        //方向
        Data_主属性.transform.localScale = new Vector3(Data_主属性.移动_当前方向 * Data_主属性.属性_尺寸, Data_主属性.属性_尺寸, Data_主属性.属性_尺寸);
        //高度
        Data_主属性.Data_Ske.transform.localPosition = new Vector2(0, Data_主属性.判断_高度);

        //动画
        if (Data_主属性.动画_当前动画 != Data_主属性.动画_播放动画)
        {
            // The played name only changes when it differs from the wanted state, so SetAnimation
            // runs once per state change instead of every frame.
            Data_主属性.动画_播放动画 = Data_主属性.动画_当前动画;
            int animationId = 0;
            switch (Data_主属性.动画_播放动画)
            {
                case "attack":
                    // With integer bounds Random.Range excludes the maximum, so each of these
                    // picks 0 and the clip name becomes, for example, attack0; states without a
                    // case, such as idle, also use index 0.
                    animationId = UnityEngine.Random.Range(0, 1);
                    break;
                case "death":
                    animationId = UnityEngine.Random.Range(0, 1);
                    break;
                case "bhit":
                    animationId = UnityEngine.Random.Range(0, 1);
                    break;
                case "hit":
                    animationId = UnityEngine.Random.Range(0, 1);
                    break;
                case "cp":
                    animationId = UnityEngine.Random.Range(0, 1);
                    break;
            }



            // Only idle and yj loop; every other state plays once and relies on its Spine end
            // event to move on.
            bool 循环 = false;
            if (Data_主属性.动画_播放动画 == "idle")
            {
                循环 = true;
            }
            if (Data_主属性.动画_播放动画 == "yj")
            {
                循环 = true;
            }
            // Track 0 holds the single body animation, so each call replaces whatever was playing
            // there.
            TrackEntry trackEntry = Data_主属性.Data_Ske.AnimationState.SetAnimation(0, Data_主属性.动画_播放动画 + animationId.ToString(), 循环);
            if (Data_主属性.动画_播放动画 == "hit")
            {
                // Short 0.05 second crossfades for hit, bhit, yj, attack and spell make these
                // states snap in; other states keep the skeleton's default mix.
                trackEntry.MixDuration = 0.05f;
            }
            else if (Data_主属性.动画_播放动画 == "bhit")
            {
                trackEntry.MixDuration = 0.05f;
            }
            else if (Data_主属性.动画_播放动画 == "yj")
            {
                trackEntry.MixDuration = 0.05f;
            }
            else if (Data_主属性.动画_播放动画 == "attack")
            {
                trackEntry.MixDuration = 0.05f;
            }
            else if (Data_主属性.动画_播放动画 == "spell")
            {
                trackEntry.MixDuration = 0.05f;
            }
        }

        // Time scale is recomputed every frame from global animation speed, movement or attack
        // animation speed and game speed, times a fresh random factor between 0.8 and 1.2, so
        // playback jitters slightly; spell has no case and keeps its last scale.
        switch (Data_主属性.动画_播放动画)
        {
            case "idle":
                Data_主属性.Data_Ske.AnimationState.TimeScale = Data_主属性.状态_全局动画 * Data_主属性.状态_移动动画 * Manager_游戏管理器.GetManager.游戏属性_游戏速度 * UnityEngine.Random.Range(0.8f, 1.2f);
                break;
            case "redy":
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
            case "death":
                Data_主属性.Data_Ske.AnimationState.TimeScale = Data_主属性.状态_全局动画 * Data_主属性.状态_移动动画 * Manager_游戏管理器.GetManager.游戏属性_游戏速度 * UnityEngine.Random.Range(0.8f, 1.2f);
                break;
            case "attack":
                // Only attack uses the attack animation speed, matching the factor used for the
                // cooldown in 更新_状态更新.
                Data_主属性.Data_Ske.AnimationState.TimeScale = Data_主属性.状态_全局动画 * Data_主属性.状态_攻击动画 * Manager_游戏管理器.GetManager.游戏属性_游戏速度 * UnityEngine.Random.Range(0.8f, 1.2f);
                break;
        }

    }

    /// <summary>
    /// 更新层优先级
    /// </summary>
    public void 更新_层更新()
    {
        // Higher units get lower sorting orders so lower units are drawn in front; y = 1.5 gives
        // -150 and y = -2 gives 200, with the cast truncating toward zero.
        Data_主属性.Data_Ske.GetComponent<SortingGroup>().sortingOrder = (int)(transform.position.y * -100);
    }

    /// <summary>
    /// 更新目标集前置判断
    /// </summary>
    public void 更新_目标集判断()
    {
        // Called by InvokeRepeating from Start rather than every frame; no scan happens during
        // spell, and a row of 0 is skipped.
        if (Data_主属性.动画_当前动画 != "spell")
        {
            //首先检索索引单位
            if (Data_主属性.判断_行 != 0)
            {
                List<Data_单位主属性> 目标集 = Manager_游戏管理器.GetManager.单位集_获取(Data_主属性.判断_行);
                for (int i = 0; i < 目标集.Count; i++)
                {
                    if (目标集[i] != null)
                    {
                        // Every passing unit overwrites the target, so the last valid unit in the
                        // row list wins rather than the nearest.
                        if (判断_目标判断(目标集[i]) == true)
                        {
                            Data_主属性.判断_当前目标 = 目标集[i];
                        }
                    }
                }
            }
        }
    }



    #endregion
    #region 判断
    /// <summary>
    /// Target test used by the scan and the per-frame check. A target counts while its health is
    /// above its own corpse threshold, unlike the area tests below that stop at zero health.
    /// </summary>
    private bool 判断_目标判断(Data_单位主属性 data)
    {
        if (data.抗性_生命值 <= data.抗性_生命值_尸体) { return false; }
        // Same camp, any of the three detection blocks, or a collision type other than ground, low
        // air and low each exclude the unit.
        if (Data_主属性.判断_阵营 == data.判断_阵营) { return false; }
        if (data.无法检测_真实 == true) { return false; }
        if (data.无法检测_隐形 == true) { return false; }
        if (data.无法检测_近战 == true) { return false; }
        if (data.判断_碰撞类型 != 单位_碰撞类型.地面)
        {
            if (data.判断_碰撞类型 != 单位_碰撞类型.低空)
            {
                if (data.判断_碰撞类型 != 单位_碰撞类型.低矮)
                {
                    return false;
                }
            }
        }
        // Facing right (direction > 0) rejects a target whose right edge, x plus its unscaled
        // 碰撞范围, lies left of this unit; facing left mirrors this, so only units in front or
        // overlapping pass.
        if (Data_主属性.移动_当前方向 > 0)
        {
            if (data.transform.position.x + data.判断_碰撞范围 < transform.position.x - 0)
            {
                return false;
            }
        }
        else
        {
            if (data.transform.position.x - data.判断_碰撞范围 > transform.position.x + 0)
            {
                return false;
            }
        }


        // Reach is measured to the target's scaled edge: with a gap of 3, target 碰撞范围 0.5 and size
        // 1, own 攻击范围 2 and size 1, 3 - 0.5 = 2.5 > 2, so it is out of range.
        if (Mathf.Abs(transform.position.x - data.transform.position.x) - data.判断_碰撞范围 * data.属性_尺寸 > Data_主属性.攻击_范围 * Data_主属性.属性_尺寸)
        {
            return false;
        }

        // Row equality is checked last, so a kept target that is in another row is dropped.
        if (data.判断_行 != Data_主属性.判断_行) { return false; }

        return true;
    }
    /// <summary>
    /// Hit test for ATTACK and ATTACK_Q: the same rules as 判断_目标判断, except that any unit with
    /// health above zero counts.
    /// </summary>
    private bool 判断_目标判断_范围(Data_单位主属性 data)
    {
        if (data.抗性_生命值 <= 0) { return false; }
        if (Data_主属性.判断_阵营 == data.判断_阵营) { return false; }
        if (data.无法检测_真实 == true) { return false; }
        if (data.无法检测_隐形 == true) { return false; }
        if (data.无法检测_近战 == true) { return false; }
        if (data.判断_碰撞类型 != 单位_碰撞类型.地面)
        {
            if (data.判断_碰撞类型 != 单位_碰撞类型.低空)
            {
                if (data.判断_碰撞类型 != 单位_碰撞类型.低矮)
                {
                    return false;
                }
            }
        }
        if (Data_主属性.移动_当前方向 > 0)
        {
            if (data.transform.position.x + data.判断_碰撞范围 < transform.position.x - 0)
            {
                return false;
            }
        }
        else
        {
            if (data.transform.position.x - data.判断_碰撞范围 > transform.position.x + 0)
            {
                return false;
            }
        }


        if (Mathf.Abs(transform.position.x - data.transform.position.x) - data.判断_碰撞范围 * data.属性_尺寸 > Data_主属性.攻击_范围 * Data_主属性.属性_尺寸)
        {
            return false;
        }

        if (data.判断_行 != Data_主属性.判断_行) { return false; }

        return true;
    }
    /// <summary>
    /// Hit test for ATTACK_Z_REDY that reverses the facing check: facing right, only targets whose
    /// right edge is at or left of this unit's x pass, so it hits units behind it.
    /// </summary>
    private bool 判断_目标判断_范围_后(Data_单位主属性 data)
    {
        if (data.抗性_生命值 <= 0) { return false; }
        if (Data_主属性.判断_阵营 == data.判断_阵营) { return false; }
        if (data.无法检测_真实 == true) { return false; }
        if (data.无法检测_隐形 == true) { return false; }
        if (data.无法检测_近战 == true) { return false; }
        if (data.判断_碰撞类型 != 单位_碰撞类型.地面)
        {
            if (data.判断_碰撞类型 != 单位_碰撞类型.低空)
            {
                if (data.判断_碰撞类型 != 单位_碰撞类型.低矮)
                {
                    return false;
                }
            }
        }
        if (Data_主属性.移动_当前方向 > 0)
        {
            // For example own x 5, target x 4.2, 碰撞范围 0.5: 4.7 is not greater than 5, so the
            // target is behind and passes this step.
            if (data.transform.position.x + data.判断_碰撞范围 > transform.position.x - 0)
            {
                return false;
            }
        }
        else
        {
            if (data.transform.position.x - data.判断_碰撞范围 < transform.position.x + 0)
            {
                return false;
            }
        }


        if (Mathf.Abs(transform.position.x - data.transform.position.x) - data.判断_碰撞范围 * data.属性_尺寸 > Data_主属性.攻击_范围 * Data_主属性.属性_尺寸)
        {
            return false;
        }

        if (data.判断_行 != Data_主属性.判断_行) { return false; }

        return true;
    }
    /// <summary>
    /// Hit test for ATTACK_Z: front-facing like 判断_目标判断_范围, but with twice the attack reach.
    /// </summary>
    private bool 判断_目标判断_大范围(Data_单位主属性 data)
    {
        if (data.抗性_生命值 <= 0) { return false; }
        if (Data_主属性.判断_阵营 == data.判断_阵营) { return false; }
        if (data.无法检测_真实 == true) { return false; }
        if (data.无法检测_隐形 == true) { return false; }
        if (data.无法检测_近战 == true) { return false; }
        if (data.判断_碰撞类型 != 单位_碰撞类型.地面)
        {
            if (data.判断_碰撞类型 != 单位_碰撞类型.低空)
            {
                if (data.判断_碰撞类型 != 单位_碰撞类型.低矮)
                {
                    return false;
                }
            }
        }
        if (Data_主属性.移动_当前方向 > 0)
        {
            if (data.transform.position.x + data.判断_碰撞范围 < transform.position.x - 0)
            {
                return false;
            }
        }
        else
        {
            if (data.transform.position.x - data.判断_碰撞范围 > transform.position.x + 0)
            {
                return false;
            }
        }


        // Doubled reach: with 攻击范围 2 and size 1, a target edge up to 4 units away still passes.
        if (Mathf.Abs(transform.position.x - data.transform.position.x) - data.判断_碰撞范围 * data.属性_尺寸 > Data_主属性.攻击_范围 * 2 * Data_主属性.属性_尺寸)
        {
            return false;
        }

        if (data.判断_行 != Data_主属性.判断_行) { return false; }

        return true;
    }
    #endregion
    #region 触发
    /// <summary>
    /// Switches on the event's string value, so the Spine events must carry these strings. Hit
    /// events damage every valid unit in the row at the moment the event fires, not only the
    /// current target.
    /// </summary>
    private void 响应_事件响应(Spine.TrackEntry Track, Spine.Event E)
    {
        switch (E.String)
        {
            case "DEATH_END":
                // The object is removed only when the death animation reports its end.
                Destroy(gameObject);
                break;
            case "REDY_END":
                Data_主属性.动画_当前动画 = "idle";
                break;
            case "IDLE_END":
                // Integer Random.Range(0, 10) yields 0 to 9, so each idle cycle has a 1 in 10
                // chance of switching to cp, with a forced restart.
                if (UnityEngine.Random.Range(0, 10) == 1)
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
                // A hit brings the cooldown up to at least one below its cap, so the unit can
                // strike back sooner; with a cap of 3 and a cooldown of 0.5 it jumps to 2, while a
                // cooldown already above 2 is kept.
                if (Data_主属性.攻击_间隔 < Data_主属性.攻击_间隔上限 - 1f)
                {
                    Data_主属性.攻击_间隔 = Data_主属性.攻击_间隔上限 - 1f;
                }
                Data_主属性.动画_当前动画 = "idle";
                break;
            case "SPELL_END":
                Data_主属性.动画_当前动画 = "idle";
                break;
            case "ATTACK_END":
                Data_主属性.动画_当前动画 = "idle";
                break;
            case "ATTACK":
                // The row list is copied into a new list and the copy is iterated, so changes to
                // the manager's list during damage calls do not affect the loop; a null row yields
                // an empty copy.
                输出.输出_音效(音效_攻击[UnityEngine.Random.Range(0, 音效_攻击.Count)]);
                Manager_镜头管理器.GetManager.震动(0.1f);
                Manager_游戏管理器 游戏管理器 = Manager_游戏管理器.GetManager;
                List<Data_单位主属性> 索敌单位 = new List<Data_单位主属性>();
                if (游戏管理器.单位集_获取(Data_主属性.判断_行) != null)
                {
                    索敌单位.AddRange(游戏管理器.单位集_获取(Data_主属性.判断_行));
                }
                for (int i = 0; i < 索敌单位.Count; i++)
                {
                    if (索敌单位[i] != null)
                    {
                        if (判断_目标判断_范围(索敌单位[i]) == true)
                        {
                            float 攻击随机乘数 = UnityEngine.Random.Range(0.75f, 1.25f);
                            // Damage is (攻击_伤害 + bonus) times modifier and is not randomised; only
                            // force and knockback get a per-target factor between 0.75 and 1.25.
                            输出.输出_伤害(索敌单位[i].gameObject, this.gameObject, (Data_主属性.攻击_伤害 + Data_主属性.状态_附加_攻击伤害) * Data_主属性.状态_修正_攻击伤害, Data_主属性.攻击_力度 * 攻击随机乘数, Data_主属性.攻击_击退 * 攻击随机乘数, Data_主属性.移动_当前方向, 伤害_属性类型.物理, 伤害_弹药类型.爆炸, (Data_主属性.攻击_破甲比例 + Data_主属性.状态_附加_破甲比例) * Data_主属性.状态_修正_破甲比例, Data_主属性.攻击_防具穿透 * Data_主属性.状态_修正_防具穿透);
                            // Launch values are set on the target after damage: 3 along this
                            // unit's facing and 1 upward.
                            索敌单位[i].部件_击飞X = Data_主属性.移动_当前方向 * 3;
                            索敌单位[i].部件_击飞Y = 1;
                        }
                    }
                }
                break;

            // Light hit: same targets as ATTACK but half damage, force and knockback, a weaker
            // shake, and no launch values set.
            case "ATTACK_Q":
                输出.输出_音效(音效_轻攻击[UnityEngine.Random.Range(0, 音效_轻攻击.Count)]);
                Manager_镜头管理器.GetManager.震动(0.05f);
                Manager_游戏管理器 游戏管理器_轻 = Manager_游戏管理器.GetManager;
                List<Data_单位主属性> 索敌单位_轻 = new List<Data_单位主属性>();
                if (游戏管理器_轻.单位集_获取(Data_主属性.判断_行) != null)
                {
                    索敌单位_轻.AddRange(游戏管理器_轻.单位集_获取(Data_主属性.判断_行));
                }
                for (int i = 0; i < 索敌单位_轻.Count; i++)
                {
                    if (索敌单位_轻[i] != null)
                    {
                        if (判断_目标判断_范围(索敌单位_轻[i]) == true)
                        {
                            float 攻击随机乘数 = UnityEngine.Random.Range(0.75f, 1.25f);
                            输出.输出_伤害(索敌单位_轻[i].gameObject, this.gameObject, (Data_主属性.攻击_伤害 + Data_主属性.状态_附加_攻击伤害) * Data_主属性.状态_修正_攻击伤害 * 0.5f, Data_主属性.攻击_力度 * 攻击随机乘数 * 0.5f, Data_主属性.攻击_击退 * 攻击随机乘数 * 0.5f, Data_主属性.移动_当前方向, 伤害_属性类型.物理, 伤害_弹药类型.爆炸, (Data_主属性.攻击_破甲比例 + Data_主属性.状态_附加_破甲比例) * Data_主属性.状态_修正_破甲比例, Data_主属性.攻击_防具穿透 * Data_主属性.状态_修正_防具穿透);
                        }
                    }
                }
                break;
            // Backward hit: uses the rear test, passes the negated facing as the damage direction
            // and launches by -3 times facing, so targets behind are pushed further back.
            case "ATTACK_Z_REDY":
                输出.输出_音效(音效_攻击[UnityEngine.Random.Range(0, 音效_攻击.Count)]);
                Manager_镜头管理器.GetManager.震动(0.1f);
                Manager_游戏管理器 游戏管理器_后 = Manager_游戏管理器.GetManager;
                List<Data_单位主属性> 索敌单位_后 = new List<Data_单位主属性>();
                if (游戏管理器_后.单位集_获取(Data_主属性.判断_行) != null)
                {
                    索敌单位_后.AddRange(游戏管理器_后.单位集_获取(Data_主属性.判断_行));
                }
                for (int i = 0; i < 索敌单位_后.Count; i++)
                {
                    if (索敌单位_后[i] != null)
                    {
                        if (判断_目标判断_范围_后(索敌单位_后[i]) == true)
                        {
                            float 攻击随机乘数 = UnityEngine.Random.Range(0.75f, 1.25f);
                            输出.输出_伤害(索敌单位_后[i].gameObject, this.gameObject, (Data_主属性.攻击_伤害 + Data_主属性.状态_附加_攻击伤害) * Data_主属性.状态_修正_攻击伤害, Data_主属性.攻击_力度 * 攻击随机乘数, Data_主属性.攻击_击退 * 攻击随机乘数, -Data_主属性.移动_当前方向, 伤害_属性类型.物理, 伤害_弹药类型.爆炸, (Data_主属性.攻击_破甲比例 + Data_主属性.状态_附加_破甲比例) * Data_主属性.状态_修正_破甲比例, Data_主属性.攻击_防具穿透 * Data_主属性.状态_修正_防具穿透);
                            索敌单位_后[i].部件_击飞X = Data_主属性.移动_当前方向 * -3;
                            索敌单位_后[i].部件_击飞Y = 1;
                        }
                    }
                }
                break;
            // Heavy hit: double reach, four times damage and force, eight times knockback, a
            // launch of 8 along facing and 3 up, and the strongest shake.
            case "ATTACK_Z":
                输出.输出_音效(音效_重攻击[UnityEngine.Random.Range(0, 音效_重攻击.Count)]);
                Manager_镜头管理器.GetManager.震动(0.3f);
                Manager_游戏管理器 游戏管理器_重 = Manager_游戏管理器.GetManager;
                List<Data_单位主属性> 索敌单位_重 = new List<Data_单位主属性>();
                if (游戏管理器_重.单位集_获取(Data_主属性.判断_行) != null)
                {
                    索敌单位_重.AddRange(游戏管理器_重.单位集_获取(Data_主属性.判断_行));
                }
                for (int i = 0; i < 索敌单位_重.Count; i++)
                {
                    if (索敌单位_重[i] != null)
                    {
                        if (判断_目标判断_大范围(索敌单位_重[i]) == true)
                        {
                            float 攻击随机乘数 = UnityEngine.Random.Range(0.75f, 1.25f);
                            输出.输出_伤害(索敌单位_重[i].gameObject, this.gameObject, (Data_主属性.攻击_伤害 + Data_主属性.状态_附加_攻击伤害) * Data_主属性.状态_修正_攻击伤害 * 4, Data_主属性.攻击_力度 * 攻击随机乘数 * 4f, Data_主属性.攻击_击退 * 攻击随机乘数 * 8f, Data_主属性.移动_当前方向, 伤害_属性类型.物理, 伤害_弹药类型.爆炸, (Data_主属性.攻击_破甲比例 + Data_主属性.状态_附加_破甲比例) * Data_主属性.状态_修正_破甲比例, Data_主属性.攻击_防具穿透 * Data_主属性.状态_修正_防具穿透);
                            索敌单位_重[i].部件_击飞X = Data_主属性.移动_当前方向 * 8;
                            索敌单位_重[i].部件_击飞Y = 3;
                        }
                    }
                }
                break;
        }
    }

    /// <summary>
    /// 事件响应 伤害
    /// </summary>
    public void 事件响应_伤害(object[] A)
    {
        GameObject 来源 = (GameObject)A[1];
        float 伤害 = (float)A[2];
        float 力度 = (float)A[3];
        float 击退 = (float)A[4];
        float 方向 = (float)A[5];
        伤害_属性类型 属性 = (伤害_属性类型)A[6];
        伤害_弹药类型 弹药 = (伤害_弹药类型)A[7];

        float 防具力度 = 0;
        // Armor force only raises the threshold while armor still has health.
        if (Data_主属性.抗性_防具_生命值 > 0)
        {
            防具力度 = Data_主属性.抗性_防具_力度;
        }

        Data_主属性.抗性_累计力度 = Data_主属性.抗性_累计力度 + 力度;
        // With 抗性_力度 10 and active armor force 5, accumulated force over 30 triggers bhit with
        // four times knockback, and over 15 triggers hit with twice knockback. The bigger check
        // runs first and resets the total to 0, so with non-negative thresholds the hit check then
        // fails and a heavy stagger is not downgraded.
        if (Data_主属性.抗性_累计力度 > (Data_主属性.抗性_力度 + 防具力度) * 2f)
        {
            输出.输出_击退(this.gameObject, 击退 * 4f, 方向);
            Data_主属性.动画_播放动画 = "";
            Data_主属性.动画_当前动画 = "bhit";
            if (Data_主属性.抗性_生命值 > Data_主属性.抗性_生命值_尸体)
            {
                // The unit turns toward the attacker, opposite the hit direction, unless it is at
                // or below its corpse health.
                Data_主属性.移动_当前方向 = -方向;
            }
            Data_主属性.抗性_累计力度 = 0;
        }
        if (Data_主属性.抗性_累计力度 > Data_主属性.抗性_力度 + 防具力度)
        {
            // While bhit is the state, force above the single threshold does not start a hit and
            // stays in the total.
            if (Data_主属性.动画_当前动画 != "bhit")
            {
                输出.输出_击退(this.gameObject, 击退 * 2f, 方向);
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

    #endregion
}
