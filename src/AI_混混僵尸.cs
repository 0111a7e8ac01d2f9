/*
 * Runs one melee unit per frame: it decays accumulated impact force, picks a health-stage overlay
 * and a death outcome, drives an idle/walk/attack state machine, syncs Spine animations, and sets
 * draw order from height on screen. Targets are found by 更新_目标集判断, which runs on a repeating timer
 * from Start and again on each ATTACK event. 判断_目标判断 decides which unit counts as the current
 * target. The Spine event handler plays sounds, ends the hit and attack states, applies melee
 * damage and destroys the object when the death animation ends. 事件响应_伤害 turns incoming force into
 * knockback and the hit or bhit states.
 */
using UnityEngine;
using Spine;
using Spine.Unity;

using System.Collections.Generic;

public class AI_混混僵尸 : MonoBehaviour
{ 
    [Header("组件")]
    public Data_单位主属性 Data_主属性;

    [Header("物体")]
    public GameObject 物体_断肢_头部;
    public GameObject 物体_灰烬死亡;
    public GameObject 物体_电击死亡;
    public GameObject 物体_不良小鬼;

    [Header("音效")]
    public List<AudioClip> 音效_抡棍子 = new();
    public List<AudioClip> 音效_攻击 = new();
    public List<AudioClip> 音效_断肢 = new();
    public List<AudioClip> 音效_跪下 = new();
    public List<AudioClip> 音效_倒地 = new();
    public List<AudioClip> 音效_电击死亡 = new();

    void Start()
    {
        Manager_游戏管理器 manager = Manager_游戏管理器.GetManager;
        if (manager != null)
        {
            // The repeating scan starts at the manager's shared time point. The manager then
            // advances that point by one frame's deltaTime and wraps it to 0 past 检测单位_时间上限, so
            // units created one after another start their scans at different offsets within the
            // same interval.
            InvokeRepeating("更新_目标集判断", manager.检测单位_时间点, manager.检测单位_时间间隔);
            manager.检测单位_时间点 += Time.deltaTime;
            if (manager.检测单位_时间点 > manager.检测单位_时间上限)
            {
                manager.检测单位_时间点 = 0;
            }
        }

        Data_主属性.动画_当前动画 = "idle";

        if (!Data_主属性.状态_初始化)
        {
            // Spawns the companion unit three units behind, opposite to the forward direction. It
            // copies side, row and direction, then has it follow this unit. The 状态_初始化 guard
            // limits this to the first Start of an uninitialised unit.
            GameObject 小鬼 = Instantiate(物体_不良小鬼, transform.position + new Vector3(-Data_主属性.移动_前进方向 * 3, 0, 0), Quaternion.identity);
            Data_单位主属性 小鬼data = 小鬼.GetComponent<Data_单位主属性>();
            AI_不良小鬼 小鬼AI = 小鬼.GetComponent<AI_不良小鬼>();
            小鬼data.移动_前进方向 = Data_主属性.移动_前进方向;
            小鬼data.判断_阵营 = Data_主属性.判断_阵营;
            小鬼data.判断_行 = Data_主属性.判断_行;
            小鬼AI.Data_跟随目标 = Data_主属性;
            小鬼AI.状态_跟随 = true;
        }

        Data_主属性.Data_Ske.AnimationState.Event += 响应_事件响应;
        // Running Update once here applies scale, animation and sorting before the first rendered
        // frame. Because 状态_初始化 is still false at this point, a unit that starts at or below
        // corpse health skips the severed-head branch.
        Update();
        Data_主属性.状态_初始化 = true;
    }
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
            // Each frame it moves a fraction (deltaTime/3 × game speed) of the way toward 0, which
            // is exponential decay. At 60 fps and speed 1 this removes about 0.56% per frame.
            Data_主属性.抗性_累计力度 = Mathf.Lerp(Data_主属性.抗性_累计力度, 0, (Time.deltaTime / 3) * Manager_游戏管理器.GetManager.游戏属性_游戏速度);
        }
        if (Data_主属性.抗性_生命值_状态 < 4)
        {
            switch (Data_主属性.抗性_生命值_状态)
            {
                default:
                    // Track 1 carries the health-stage overlay and is only reset when the stage
                    // changes. Above 66% of max health it uses hp1, from 33% to 66% hp2, and above
                    // 0 up to 33% hp3. For example, with max 300, a health of 150 gives hp2.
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
                    break;
            }
        }
        // The expression reduces to the corpse threshold 抗性_生命值_尸体, because the first term is
        // multiplied by 0. Stage 4 is entered once, so the death effect below fires on one frame
        // only.
        if (Data_主属性.抗性_生命值_状态 != 4 && Data_主属性.抗性_生命值 <= (Data_主属性.抗性_生命值_上限 - Data_主属性.抗性_生命值_尸体) * 0 + Data_主属性.抗性_生命值_尸体)
        {
            Data_主属性.抗性_生命值_状态 = 4;
            Data_主属性.Data_Ske.AnimationState.SetAnimation(1, "hp4", true);
            Data_主属性.抗性_防具_生命值 = 0;

            // Electric death takes priority over ash death, and both replace the unit with an
            // effect object and destroy it. Otherwise an initialised unit drops a head piece at
            // 75% of its height and keeps its corpse, which uses the launch speeds recorded this
            // frame.
            if (Data_主属性.抗性_电击死亡)
            {
                输出.输出_音效(音效_电击死亡[Random.Range(0, 音效_电击死亡.Count)]);
                GameObject 死亡特效 = Instantiate(物体_电击死亡, transform.position + new Vector3(0, Data_主属性.判断_高度, 0), Quaternion.identity);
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
                输出.输出_音效(音效_断肢[Random.Range(0, 音效_断肢.Count)]);
                GameObject 断肢物体 = Instantiate(物体_断肢_头部, transform.position, Quaternion.identity);
                Data_断肢主属性 断肢 = 断肢物体.GetComponent<Data_断肢主属性>();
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
            // Below the corpse threshold, health drains by 25% of that threshold per second,
            // scaled by game speed. With a threshold of 50 it loses 12.5 per second and reaches 0
            // after about 4 seconds, which switches the state to death.
            Data_主属性.抗性_生命值 -= Data_主属性.抗性_生命值_尸体 * Time.deltaTime * Manager_游戏管理器.GetManager.游戏属性_游戏速度 * 0.25f;
        }

        if (Data_主属性.抗性_生命值 <= 0)
        {
            Data_主属性.动画_当前动画 = "death";
        }

        // These flags and launch speeds are cleared at the end of every health update. They only
        // affect the outcome if they are set before the call in which health first crosses the
        // corpse threshold.
        Data_主属性.抗性_电击死亡 = false;
        Data_主属性.抗性_灰烬死亡 = false;
        Data_主属性.部件_击飞X = 0;
        Data_主属性.部件_击飞Y = 0;
    }
    public void 更新_状态更新()
    {
        if (Data_主属性.动画_当前动画 == "walk" || Data_主属性.动画_当前动画 == "idle" || Data_主属性.动画_当前动画 == "attack")
        {
            // In these three states the unit always faces its forward direction. In hit, bhit, yj
            // and death it keeps the facing set by knockback.
            Data_主属性.移动_当前方向 = Data_主属性.移动_前进方向;
        }

        if (Data_主属性.状态_晕厥 <= 0 && Data_主属性.攻击_间隔 < Data_主属性.攻击_间隔上限)
        {
            // The attack cooldown only charges while the unit is not stunned. It charges faster
            // with the global and attack animation multipliers and with game speed.
            Data_主属性.攻击_间隔 += Time.deltaTime * Data_主属性.状态_全局动画 * Data_主属性.状态_攻击动画 * Manager_游戏管理器.GetManager.游戏属性_游戏速度;
        }

        // The current target is checked again every frame. 判断_目标判断 returns true for the current
        // target itself while it stays valid and in range, and otherwise the target is dropped.
        if (Data_主属性.判断_当前目标 != null && !判断_目标判断(Data_主属性.判断_当前目标))
        {
            Data_主属性.判断_当前目标 = null;
        }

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

        // Speed is zeroed each frame and only the walk branch sets it again, so every other state
        // stands still.
        Data_主属性.移动_当前速度 = 0;
        switch (Data_主属性.动画_当前动画)
        {
            case "idle":
                {
                    if (Data_主属性.判断_当前目标 != null)
                    {
                        if (Data_主属性.攻击_间隔 >= Data_主属性.攻击_间隔上限)
                        {
                            // Clearing 动画_播放动画 makes it differ from 动画_当前动画, which forces 更新_动画更新
                            // to restart the clip even when the name is the same.
                            Data_主属性.动画_播放动画 = "";
                            Data_主属性.动画_当前动画 = "attack";
                            // The cooldown restarts at a random value between -0.1 and 0.1 rather
                            // than 0, so nearby units drift out of step.
                            Data_主属性.攻击_间隔 = Random.Range(-0.1f, 0.1f);
                        }
                    }
                    else
                    {
                        Data_主属性.动画_播放动画 = "";
                        Data_主属性.动画_当前动画 = "walk";
                    }
                    break;
                }
            case "walk":
                {
                    if (Data_主属性.判断_当前目标 != null)
                    {
                        Data_主属性.动画_播放动画 = "";
                        Data_主属性.动画_当前动画 = "idle";
                    }
                    else
                    {
                        Data_主属性.移动_当前速度 = Data_主属性.移动_移动速度 * Data_主属性.属性_尺寸 * Data_主属性.状态_全局动画 * Data_主属性.状态_移动动画;
                        transform.Translate(new Vector3(Data_主属性.移动_前进方向, 0, 0) * Data_主属性.移动_当前速度 * Time.deltaTime * Manager_游戏管理器.GetManager.游戏属性_游戏速度);
                    }
                    break;
                }
            case "attack":
                {
                    if (Data_主属性.状态_无法攻击)
                    {
                        Data_主属性.动画_播放动画 = "";
                        Data_主属性.动画_当前动画 = "idle";
                    }
                    break;
                }
            case "death":
                {
                    break;
                }
        }
    }
    public void 更新_动画更新()
    {
        // The negative x scale when 移动_当前方向 is -1 mirrors the whole unit. The skeleton is raised
        // by 判断_高度 so the unit can appear airborne while its transform stays on the ground line.
        Data_主属性.transform.localScale = new Vector3(Data_主属性.移动_当前方向 * Data_主属性.属性_尺寸, Data_主属性.属性_尺寸, Data_主属性.属性_尺寸);
        Data_主属性.Data_Ske.transform.localPosition = new Vector2(0, Data_主属性.判断_高度);

        if (Data_主属性.动画_当前动画 != Data_主属性.动画_播放动画)
        {
            Data_主属性.动画_播放动画 = Data_主属性.动画_当前动画;
            int ani = 0;
            switch (Data_主属性.动画_播放动画)
            {
                case "walk":
                    {
                        // The clip name is the state plus a number suffix. The int overload of
                        // Random.Range excludes its maximum, so walk picks walk0 to walk2 and
                        // every other state uses suffix 0.
                        ani = Random.Range(0, 3);
                        break;
                    }
                case "attack":
                    {
                        ani = Random.Range(0, 1);
                        break;
                    }
                case "death":
                    {
                        ani = Random.Range(0, 1);
                        break;
                    }
                case "bhit":
                    {
                        ani = Random.Range(0, 1);
                        break;
                    }
                case "hit":
                    {
                        ani = Random.Range(0, 1);
                        break;
                    }
            }

            bool Loop = false;
            // Idle, walk and the stun loop repeat. Attack, hit, bhit and death play once and rely
            // on their END events or on further state changes.
            if (Data_主属性.动画_播放动画 == "idle" || Data_主属性.动画_播放动画 == "walk" || Data_主属性.动画_播放动画 == "yj")
            {
                Loop = true;
            }

            TrackEntry Anim = Data_主属性.Data_Ske.AnimationState.SetAnimation(0, Data_主属性.动画_播放动画 + ani.ToString(), Loop);

            if (Data_主属性.动画_播放动画 == "hit" || Data_主属性.动画_播放动画 == "bhit" || Data_主属性.动画_播放动画 == "yj")
            {
                // A short 0.05 s mix makes the hit and stun reactions snap in rather than blend
                // slowly.
                Anim.MixDuration = 0.05f;
            }
        }

        switch (Data_主属性.动画_播放动画)
        {
            case "idle":
                {
                    // The playback speed is set again every frame with a fresh random 0.8–1.2
                    // factor. Attack uses the attack multiplier and every other state uses the
                    // movement multiplier.
                    Data_主属性.Data_Ske.AnimationState.TimeScale = Data_主属性.状态_全局动画 * Data_主属性.状态_移动动画 * Manager_游戏管理器.GetManager.游戏属性_游戏速度 * Random.Range(0.8f, 1.2f);
                    break;
                }
            case "walk":
                {
                    Data_主属性.Data_Ske.AnimationState.TimeScale = Data_主属性.状态_全局动画 * Data_主属性.状态_移动动画 * Manager_游戏管理器.GetManager.游戏属性_游戏速度 * Random.Range(0.8f, 1.2f);
                    break;
                }
            case "bhit":
                {
                    Data_主属性.Data_Ske.AnimationState.TimeScale = Data_主属性.状态_全局动画 * Data_主属性.状态_移动动画 * Manager_游戏管理器.GetManager.游戏属性_游戏速度 * Random.Range(0.8f, 1.2f);
                    break;
                }
            case "hit":
                {
                    Data_主属性.Data_Ske.AnimationState.TimeScale = Data_主属性.状态_全局动画 * Data_主属性.状态_移动动画 * Manager_游戏管理器.GetManager.游戏属性_游戏速度 * Random.Range(0.8f, 1.2f);
                    break;
                }
            case "yj":
                {
                    Data_主属性.Data_Ske.AnimationState.TimeScale = Data_主属性.状态_全局动画 * Data_主属性.状态_移动动画 * Manager_游戏管理器.GetManager.游戏属性_游戏速度 * Random.Range(0.8f, 1.2f);
                    break;
                }
            case "death":
                {
                    Data_主属性.Data_Ske.AnimationState.TimeScale = Data_主属性.状态_全局动画 * Data_主属性.状态_移动动画 * Manager_游戏管理器.GetManager.游戏属性_游戏速度 * Random.Range(0.8f, 1.2f);
                    break;
                }
            case "attack":
                {
                    Data_主属性.Data_Ske.AnimationState.TimeScale = Data_主属性.状态_全局动画 * Data_主属性.状态_攻击动画 * Manager_游戏管理器.GetManager.游戏属性_游戏速度 * Random.Range(0.8f, 1.2f);
                    break;
                }
        }
    }
    public void 更新_层更新()
    {
        // Lower positions on screen get higher sorting orders and draw in front. For example, y =
        // 1.5 gives -150 and y = -2 gives 200.
        Data_主属性.Data_Ske.GetComponent<UnityEngine.Rendering.SortingGroup>().sortingOrder = (int)(transform.position.y * -100);
    }
    public void 更新_目标集判断()
    {
        // Row 0 is treated as no row, so no scan happens.
        if (Data_主属性.判断_行 != 0)
        {
            List<Data_单位主属性> Data_全局目标 = Manager_游戏管理器.GetManager.单位集_获取(Data_主属性.判断_行);
            for (int i = 0; i < Data_全局目标.Count; i++)
            {
                if (Data_全局目标[i] != null)
                {
                    // Each candidate that passes replaces the current target. For a unit other
                    // than the current one, 判断_目标判断 only passes if it is strictly closer, so the
                    // loop ends on the nearest valid unit in range.
                    if (判断_目标判断(Data_全局目标[i]))
                    {
                        Data_主属性.判断_当前目标 = Data_全局目标[i];
                    }
                }
            }
        }
    }
    private bool 判断_目标判断(Data_单位主属性 data)
    {
        // The target must be alive, on another side, have every no-detect flag false, and be
        // ground, low-air or low.
        if (data.抗性_生命值 > 0
         && Data_主属性.判断_阵营 != data.判断_阵营
         && !data.无法检测_真实
         && !data.无法检测_隐形
         && !data.无法检测_近战
         && (data.判断_碰撞类型 == 单位_碰撞类型.地面 || data.判断_碰撞类型 == 单位_碰撞类型.低空 || data.判断_碰撞类型 == 单位_碰撞类型.低矮))
        {
            // Rejects units wholly behind the facing direction, using the collision range without
            // the size scale.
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

            // Range is measured to the target's scaled collision edge. For example, with itself at
            // x = 0, a target at x = 2 with range 0.5 and size 1 is 1.5 away, which fails against
            // an attack range of 1 at size 1.
            if ((Mathf.Abs(transform.position.x - data.transform.position.x) - data.判断_碰撞范围 * data.属性_尺寸 <= Data_主属性.攻击_范围 * Data_主属性.属性_尺寸) && data.判断_行 == Data_主属性.判断_行)
            {
                if (Data_主属性.判断_当前目标 != null)
                {
                    if (data != Data_主属性.判断_当前目标)
                    {
                        if (Mathf.Abs(transform.position.x - data.transform.position.x) - data.判断_碰撞范围 * data.属性_尺寸 < Mathf.Abs(transform.position.x - Data_主属性.判断_当前目标.transform.position.x) - Data_主属性.判断_当前目标.判断_碰撞范围 * Data_主属性.判断_当前目标.属性_尺寸)
                        {
                            return true;
                        }
                    }
                    else
                    {
                        return true;
                    }
                }
                else
                {
                    return true;
                }
            }
        }
        return false;
    }
    void 响应_事件响应(TrackEntry Track, Spine.Event E)
    {
        // The switch matches the string payload of each Spine event, not the event name.
        switch (E.String)
        {
            case "DEATH_SOUND":
                {
                    输出.输出_音效(音效_倒地[Random.Range(0, 音效_倒地.Count)]);
                    break;
                }
            case "GX_SOUND":
                {
                    输出.输出_音效(音效_跪下[Random.Range(0, 音效_跪下.Count)]);
                    break;
                }
            case "DEATH_END":
                {
                    // The object is removed when the death clip signals its end, after its sounds
                    // have played.
                    Destroy(gameObject);
                    break;
                }
            case "HIT_END":
                {
                    Data_主属性.动画_当前动画 = "idle";
                    break;
                }
            case "ATTACK_END":
                {
                    Data_主属性.动画_当前动画 = "idle";
                    break;
                }
            case "ATTACK_REDY":
                {
                    输出.输出_音效(音效_抡棍子[Random.Range(0, 音效_抡棍子.Count)]);
                    break;
                }
            case "ATTACK":
                {
                    // A corpse whose attack clip is still running deals no damage. The target is
                    // refreshed right before the hit, so the blow lands on the nearest valid unit
                    // at that moment.
                    if (Data_主属性.抗性_生命值 > Data_主属性.抗性_生命值_尸体)
                    {
                        更新_目标集判断();

                        if (Data_主属性.判断_当前目标 != null)
                        {
                            float 攻击随机乘数 = Random.Range(0.75f, 1.25f);
                            // The random multiplier scales force and knockback only. Damage is
                            // (base + bonus) × modifier, and the armor-break ratio and armor
                            // penetration use their own bonus and modifier terms.
                            输出.输出_伤害(Data_主属性.判断_当前目标.gameObject, gameObject, (Data_主属性.攻击_伤害 + Data_主属性.状态_附加_攻击伤害) * Data_主属性.状态_修正_攻击伤害, Data_主属性.攻击_力度 * 攻击随机乘数, Data_主属性.攻击_击退 * 攻击随机乘数, Data_主属性.移动_当前方向, 伤害_属性类型.物理, 伤害_弹药类型.近战, (Data_主属性.攻击_破甲比例 + Data_主属性.状态_附加_破甲比例) * Data_主属性.状态_修正_破甲比例, Data_主属性.攻击_防具穿透 * Data_主属性.状态_修正_防具穿透);
                            输出.输出_音效(音效_攻击[Random.Range(0, 音效_攻击.Count)]);
                        }
                    }
                    break;
                }
        }
    }
    public void 事件响应_吸取铁制品()
    {
        // Clears the iron tag and removes armor without showing it fall off. Armor force then no
        // longer adds to the knockback thresholds.
        Data_主属性.判断_标签_铁制品 = false;
        Data_主属性.抗性_防具_掉落显示 = false;
        Data_主属性.抗性_防具_生命值 = 0;
    }
    public void 事件响应_伤害(object[] A)
    {
        // Argument slots 1 to 7 are read by position and cast directly, so the sender must keep
        // this order and these types. Slot 0 is not read here.
        GameObject 来源 = (GameObject)A[1];
        float 伤害 = (float)A[2];
        float 力度 = (float)A[3];
        float 击退 = (float)A[4];
        float 方向 = (float)A[5];
        伤害_属性类型 属性类型 = (伤害_属性类型)A[6];
        伤害_弹药类型 弹药类型 = (伤害_弹药类型)A[7];

        float 防具力度 = 0;
        // Armor adds its force resistance only while armor health is above 0.
        if (Data_主属性.抗性_防具_生命值 > 0)
        {
            防具力度 = Data_主属性.抗性_防具_力度;
        }

        Data_主属性.抗性_累计力度 += 力度;
        // Force above twice the threshold gives bhit with 4× knockback. Force above the threshold
        // alone gives hit with 2× knockback. For example, with resistance 10 and armor 5, the
        // threshold is 15, so 20 gives hit and 31 gives bhit. Each case resets the accumulator, so
        // one blow never triggers both.
        if (Data_主属性.抗性_累计力度 > (Data_主属性.抗性_力度 + 防具力度) * 2)
        {
            输出.输出_击退(this.gameObject, 击退 * 4, 方向);
            Data_主属性.动画_播放动画 = "";
            Data_主属性.动画_当前动画 = "bhit";

            if (Data_主属性.抗性_生命值 > Data_主属性.抗性_生命值_尸体)
            {
                // A living unit turns to face the source, the opposite of the incoming direction.
                // A corpse keeps its facing.
                Data_主属性.移动_当前方向 = -方向;
            }

            Data_主属性.抗性_累计力度 = 0;
        }
        if (Data_主属性.抗性_累计力度 > Data_主属性.抗性_力度 + 防具力度)
        {
            // An ongoing bhit is not downgraded to hit by a weaker follow-up blow.
            if (Data_主属性.动画_当前动画 != "bhit")
            {
                输出.输出_击退(this.gameObject, 击退 * 2, 方向);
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
