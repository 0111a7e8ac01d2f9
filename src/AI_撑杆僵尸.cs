/*
 * Runs one unit's per-frame behaviour from the shared Data_单位主属性 record, with Update stepping
 * health, state, animation and sort order in that order. The string 动画_当前动画 drives a state
 * machine, and 更新_动画更新 turns it into Spine clip names. Spine events from those clips (attack hit,
 * jump start and end, death) feed back into the state through 响应_事件响应. While 状态_撑杆 is true the
 * unit runs at triple speed; finding a target switches it to "ty", which carries it forward by up
 * to 5 × 属性_尺寸 and then clears 状态_撑杆 so it walks and attacks normally. Targets come from a
 * periodic scan of the manager's per-row unit list, and incoming hits arrive through 事件响应_伤害.
 */
using System.Collections.Generic;
using UnityEngine;
using Spine.Unity;
using Spine;
using Event = Spine.Event;

public class AI_撑杆僵尸 : MonoBehaviour
{
    [Header("组件")]
    public Data_单位主属性 Data_主属性;

    [Header("跳跃")]
    public bool 跳跃_跳跃状态;
    /// <summary>
    /// Forward distance still owed for the jump. TYWALK_REDY sets it to 5 × 属性_尺寸, the "ty" state
    /// uses it up frame by frame, and TYWALK_END applies whatever is left in one step.
    /// </summary>
    public float 跳跃_跳跃距离;

    [Header("物体")]
    public GameObject 物体_断肢_胳膊;
    public GameObject 物体_断肢_头部;
    public GameObject 物体_灰烬死亡;
    public GameObject 物体_电击死亡;

    [Header("音效")]
    public List<AudioClip> 音效_攻击 = new List<AudioClip>();
    public List<AudioClip> 音效_断肢 = new List<AudioClip>();
    public List<AudioClip> 音效_倒地 = new List<AudioClip>();
    public List<AudioClip> 音效_跳跃 = new List<AudioClip>();
    public List<AudioClip> 音效_电击死亡 = new List<AudioClip>();

    [Header("状态")]
    public bool 状态_撑杆 = true;

    void Start()
    {
        Manager_游戏管理器 管理器 = Manager_游戏管理器.GetManager;

        if (管理器 != null)
        {
            // Staggers scans across units. The first scan waits for the manager's 检测单位_时间点, and
            // each spawn moves that point one frame later, wrapping to 0 once it passes 检测单位_时间上限.
            InvokeRepeating("更新_目标集判断", 管理器.检测单位_时间点, 管理器.检测单位_时间间隔);
            管理器.检测单位_时间点 += Time.deltaTime;
            if (管理器.检测单位_时间点 > 管理器.检测单位_时间上限)
            {
                管理器.检测单位_时间点 = 0;
            }
        }

        // The first state step then sees "idle", and because 状态_撑杆 starts true it goes straight to
        // "run".
        Data_主属性.动画_当前动画 = "idle";

        Data_主属性.Data_Ske.AnimationState.Event += 响应_事件响应;

        // Runs one frame while 状态_初始化 is still false. If health already sits below a threshold,
        // the hp1/hp2 switch then happens without limb objects or sounds.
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
        // Accumulated impact decays toward 0. At 60 fps and game speed 1 the Lerp factor is 1/60/3
        // ≈ 0.0056, so about 0.56% is removed per frame.
        if (Data_主属性.抗性_累计力度 > 0)
        {
            Data_主属性.抗性_累计力度 = Mathf.Lerp(Data_主属性.抗性_累计力度, 0f, Time.deltaTime / 3f * Manager_游戏管理器.GetManager.游戏属性_游戏速度);
        }

        // The first threshold is halfway between max and corpse health. For example, with 上限 270
        // and 尸体 90, (270−90)×0.5+90 = 180. Moving from status 0 to 1 loops "hp1" on track 1, over
        // the track-0 motion.
        if (Data_主属性.抗性_生命值_状态 == 0 && Data_主属性.抗性_生命值 <= (Data_主属性.抗性_生命值_上限 - Data_主属性.抗性_生命值_尸体) * 0.5f + Data_主属性.抗性_生命值_尸体)
        {
            Data_主属性.抗性_生命值_状态 = 1;
            Data_主属性.Data_Ske.AnimationState.SetAnimation(1, "hp1", true);

            if (Data_主属性.状态_初始化)
            {
                输出.输出_音效(音效_断肢[Random.Range(0, 音效_断肢.Count)]);

                // The arm piece starts 0.3 of 判断_身高 above 判断_高度 and faces the current direction.
                // It gets the feet's y as its landing line and this frame's knockback velocities.
                GameObject 断肢物体 = Instantiate(物体_断肢_胳膊, transform.position, Quaternion.identity);
                Data_断肢主属性 数据 = 断肢物体.GetComponent<Data_断肢主属性>();
                数据.图像.transform.localPosition = new Vector2(0, Data_主属性.判断_高度 + Data_主属性.判断_身高 * 0.3f);
                数据.Y落点 = transform.position.y;
                数据.尺寸 = Data_主属性.属性_尺寸;
                数据.图像.localScale = new Vector3(Data_主属性.移动_当前方向 * 数据.尺寸, 数据.尺寸, 数据.尺寸);
                数据.X速度 = Data_主属性.部件_击飞X;
                数据.Y速度 = Data_主属性.部件_击飞Y;
            }
        }

        // These checks run in sequence, so one large hit can cross both thresholds in a single
        // frame, spawning the arm and then the head. Reaching corpse health also drops 状态_撑杆 and
        // zeroes armor health.
        if (Data_主属性.抗性_生命值_状态 == 1 && Data_主属性.抗性_生命值 <= Data_主属性.抗性_生命值_尸体)
        {
            状态_撑杆 = false;

            Data_主属性.抗性_生命值_状态 = 2;
            Data_主属性.Data_Ske.AnimationState.SetAnimation(1, "hp2", true);

            Data_主属性.抗性_防具_生命值 = 0;

            // Electric death is checked before ash. Either one replaces the unit with an effect
            // object and destroys it at once.
            if (Data_主属性.抗性_电击死亡)
            {
                输出.输出_音效(音效_电击死亡[Random.Range(0, 音效_电击死亡.Count)]);

                GameObject 物体 = Instantiate(物体_电击死亡, transform.position + new Vector3(0, Data_主属性.判断_高度), Quaternion.identity);
                物体.transform.localScale = new Vector3(Data_主属性.移动_当前方向 * Data_主属性.属性_尺寸, Data_主属性.属性_尺寸, Data_主属性.属性_尺寸);
                物体.GetComponent<Data_灰烬动画主属性>().属性_落地Y = transform.position.y;
                Destroy(gameObject);
            }
            else if (Data_主属性.抗性_灰烬死亡)
            {
                GameObject 物体 = Instantiate(物体_灰烬死亡, transform.position + new Vector3(0, Data_主属性.判断_高度), Quaternion.identity);
                物体.transform.localScale = new Vector3(Data_主属性.移动_当前方向 * Data_主属性.属性_尺寸, Data_主属性.属性_尺寸, Data_主属性.属性_尺寸);
                物体.GetComponent<Data_灰烬动画主属性>().属性_落地Y = transform.position.y;
                Destroy(gameObject);
            }
            else
            {
                // Without a special death the head piece is thrown from 0.75 of the height, and
                // the unit stays as a draining corpse.
                if (Data_主属性.状态_初始化)
                {
                    输出.输出_音效(音效_断肢[Random.Range(0, 音效_断肢.Count)]);

                    GameObject 断肢物体 = Instantiate(物体_断肢_头部, transform.position, Quaternion.identity);
                    Data_断肢主属性 数据 = 断肢物体.GetComponent<Data_断肢主属性>();
                    数据.图像.transform.localPosition = new Vector2(0, Data_主属性.判断_高度 + Data_主属性.判断_身高 * 0.75f);
                    数据.Y落点 = transform.position.y;
                    数据.尺寸 = Data_主属性.属性_尺寸;
                    数据.图像.localScale = new Vector3(Data_主属性.移动_当前方向 * 数据.尺寸, 数据.尺寸, 数据.尺寸);
                    数据.X速度 = Data_主属性.部件_击飞X;
                    数据.Y速度 = Data_主属性.部件_击飞Y;
                }
            }
        }

        if (Data_主属性.抗性_生命值 <= Data_主属性.抗性_生命值_尸体)
        {
            // The corpse drains at 0.25 × 尸体 per second × game speed. At speed 1, going from 尸体 to
            // 0 takes 4 seconds, after which "death" is forced.
            Data_主属性.抗性_生命值 -= Data_主属性.抗性_生命值_尸体 * Time.deltaTime * Manager_游戏管理器.GetManager.游戏属性_游戏速度 * 0.25f;
        }

        if (Data_主属性.抗性_生命值 <= 0)
        {
            Data_主属性.动画_当前动画 = "death";
        }

        // The death-kind flags and knockback velocities are cleared every frame, so they only
        // affect a threshold crossed in the frame they were set.
        Data_主属性.抗性_电击死亡 = false;
        Data_主属性.抗性_灰烬死亡 = false;

        Data_主属性.部件_击飞X = 0;
        Data_主属性.部件_击飞Y = 0;
    }

    public void 更新_状态更新()
    {
        // Facing follows 移动_前进方向 only in these states. During hit, bhit and the rest, the facing
        // set by 事件响应_伤害 stays.
        if (Data_主属性.动画_当前动画 == "walk" || Data_主属性.动画_当前动画 == "idle" || Data_主属性.动画_当前动画 == "attack")
        {
            Data_主属性.移动_当前方向 = Data_主属性.移动_前进方向;
        }

        // The attack cooldown charges while the unit is not stunned, scaled by the animation
        // multipliers and game speed. It can pass 攻击_间隔上限 on its last step.
        if (Data_主属性.状态_晕厥 <= 0 && Data_主属性.攻击_间隔 < Data_主属性.攻击_间隔上限)
        {
            Data_主属性.攻击_间隔 += Time.deltaTime * Data_主属性.状态_全局动画 * Data_主属性.状态_攻击动画 * Manager_游戏管理器.GetManager.游戏属性_游戏速度;
        }

        if (Data_主属性.判断_当前目标 != null)
        {
            if (判断_目标判断(Data_主属性.判断_当前目标) == false)
            {
                Data_主属性.判断_当前目标 = null;
            }
        }

        if (Data_主属性.状态_晕厥 > 0)
        {
            // Stun overrides other states with "yj", except death, the hit reactions and "ty".
            // When stun ends, "yj" falls back to idle.
            if (Data_主属性.动画_当前动画 != "death" && Data_主属性.动画_当前动画 != "hit" && Data_主属性.动画_当前动画 != "bhit" && Data_主属性.动画_当前动画 != "cg_hit" && Data_主属性.动画_当前动画 != "cg_bhit" && Data_主属性.动画_当前动画 != "ty")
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

        // Only walk, run and ty set a speed, so every other state reports 0.
        Data_主属性.移动_当前速度 = 0;

        switch (Data_主属性.动画_当前动画)
        {
            case "idle":
                if (状态_撑杆)
                {
                    // Clearing 动画_播放动画 makes 更新_动画更新 restart the clip even when the name is
                    // unchanged.
                    Data_主属性.动画_播放动画 = "";
                    Data_主属性.动画_当前动画 = "run";
                }
                else
                {
                    if (Data_主属性.判断_当前目标 != null)
                    {
                        if (Data_主属性.攻击_间隔 >= Data_主属性.攻击_间隔上限)
                        {
                            Data_主属性.动画_播放动画 = "";
                            Data_主属性.动画_当前动画 = "attack";
                            // The cooldown restarts at a random offset of ±0.1, so units with
                            // equal stats drift apart in attack timing.
                            Data_主属性.攻击_间隔 = Random.Range(-0.1f, 0.1f);
                        }
                    }
                    else
                    {
                        Data_主属性.动画_播放动画 = "";
                        Data_主属性.动画_当前动画 = "walk";
                    }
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
                    Data_主属性.移动_当前速度 = Data_主属性.移动_移动速度 * Data_主属性.属性_尺寸 * Data_主属性.状态_全局动画 * Data_主属性.状态_移动动画;
                    transform.Translate(new Vector3(Data_主属性.移动_前进方向, 0, 0) * Data_主属性.移动_当前速度 * Time.deltaTime * Manager_游戏管理器.GetManager.游戏属性_游戏速度, Space.World);
                }
                break;
            case "run":
                if (Data_主属性.判断_当前目标 != null)
                {
                    Data_主属性.动画_播放动画 = "";
                    Data_主属性.动画_当前动画 = "ty";
                }
                else
                {
                    // Running uses three times the walking speed.
                    Data_主属性.移动_当前速度 = Data_主属性.移动_移动速度 * 3 * Data_主属性.属性_尺寸 * Data_主属性.状态_全局动画 * Data_主属性.状态_移动动画;
                    transform.Translate(new Vector3(Data_主属性.移动_前进方向, 0, 0) * Data_主属性.移动_当前速度 * Time.deltaTime * Manager_游戏管理器.GetManager.游戏属性_游戏速度, Space.World);
                }
                break;
            case "ty":
                // Moves at 5 × size per second, scaled, and is clamped to the remaining distance.
                // At size 1, 60 fps and speed 1 that is about 0.083 per frame, totalling 5 over
                // roughly 60 frames.
                if (跳跃_跳跃状态 && 跳跃_跳跃距离 > 0)
                {
                    float 速度 = 5 * Data_主属性.属性_尺寸 * Data_主属性.状态_全局动画 * Data_主属性.状态_移动动画;
                    float 移动 = 速度 * Time.deltaTime * Manager_游戏管理器.GetManager.游戏属性_游戏速度;
                    if (移动 > 跳跃_跳跃距离)
                    {
                        移动 = 跳跃_跳跃距离;
                    }
                    跳跃_跳跃距离 -= 移动;
                    Data_主属性.移动_当前速度 = 速度;
                    transform.Translate(new Vector3(Data_主属性.移动_前进方向, 0, 0) * 移动, Space.World);
                }
                break;
            case "attack":
                // An attack in progress is abandoned to idle when 状态_无法攻击 is set.
                if (Data_主属性.状态_无法攻击)
                {
                    Data_主属性.动画_播放动画 = "";
                    Data_主属性.动画_当前动画 = "idle";
                }
                break;
        }
    }

    public void 更新_动画更新()
    {
        // A negative 移动_当前方向 mirrors the whole unit horizontally.
        Data_主属性.transform.localScale = new Vector3(Data_主属性.移动_当前方向 * Data_主属性.属性_尺寸, Data_主属性.属性_尺寸, Data_主属性.属性_尺寸);
        Data_主属性.Data_Ske.transform.localPosition = new Vector2(0, Data_主属性.判断_高度);

        // SetAnimation is called only when the requested state differs from the one playing.
        // Integer Random.Range excludes its max, so 样式 is 0 and clip names come out as "walk0",
        // "attack0" and so on.
        if (Data_主属性.动画_当前动画 != Data_主属性.动画_播放动画)
        {
            Data_主属性.动画_播放动画 = Data_主属性.动画_当前动画;

            int 样式 = 0;

            switch (Data_主属性.动画_播放动画)
            {
                case "walk":
                    样式 = Random.Range(0, 1);
                    break;
                case "attack":
                    样式 = Random.Range(0, 1);
                    break;
                case "death":
                    样式 = Random.Range(0, 1);
                    break;
                case "bhit":
                    样式 = Random.Range(0, 1);
                    break;
                case "hit":
                    样式 = Random.Range(0, 1);
                    break;
            }

            bool 循环 = false;

            // Only these states loop. The others leave through clip events such as HIT_END,
            // ATTACK_END or DEATH_END.
            if (Data_主属性.动画_播放动画 == "idle" || Data_主属性.动画_播放动画 == "walk" || Data_主属性.动画_播放动画 == "run" || Data_主属性.动画_播放动画 == "yj")
            {
                循环 = true;
            }

            TrackEntry 条目 = Data_主属性.Data_Ske.AnimationState.SetAnimation(0, Data_主属性.动画_播放动画 + 样式, 循环);

            // While 状态_撑杆 holds, hit, bhit, idle and yj are immediately replaced on track 0 by
            // their cg_ variants. 条目 then refers to the replacement.
            if (状态_撑杆)
            {
                if (Data_主属性.动画_播放动画 == "hit")
                {
                    条目 = Data_主属性.Data_Ske.AnimationState.SetAnimation(0, "cg_hit" + 样式, 循环);
                }

                if (Data_主属性.动画_播放动画 == "bhit")
                {
                    条目 = Data_主属性.Data_Ske.AnimationState.SetAnimation(0, "cg_bhit" + 样式, 循环);
                }

                if (Data_主属性.动画_播放动画 == "idle")
                {
                    条目 = Data_主属性.Data_Ske.AnimationState.SetAnimation(0, "cg_idle" + 样式, 循环);
                }

                if (Data_主属性.动画_播放动画 == "yj")
                {
                    条目 = Data_主属性.Data_Ske.AnimationState.SetAnimation(0, "cg_yj" + 样式, 循环);
                }
            }

            if (Data_主属性.动画_播放动画 == "hit" || Data_主属性.动画_播放动画 == "bhit" || Data_主属性.动画_播放动画 == "yj")
            {
                // Hit reactions and stun cut in with a 0.05 s crossfade.
                条目.MixDuration = 0.05f;
            }
        }

        switch (Data_主属性.动画_播放动画)
        {
            case "idle":
                // TimeScale is re-randomised every frame within the range of the current state.
                // Only attack uses the attack multiplier and the faster 1–1.4 range.
                Data_主属性.Data_Ske.AnimationState.TimeScale = Data_主属性.状态_全局动画 * Data_主属性.状态_移动动画 * Manager_游戏管理器.GetManager.游戏属性_游戏速度 * Random.Range(0.8f, 1.2f);
                break;
            case "walk":
                Data_主属性.Data_Ske.AnimationState.TimeScale = Data_主属性.状态_全局动画 * Data_主属性.状态_移动动画 * Manager_游戏管理器.GetManager.游戏属性_游戏速度 * Random.Range(0.9f, 1.3f);
                break;
            case "run":
                Data_主属性.Data_Ske.AnimationState.TimeScale = Data_主属性.状态_全局动画 * Data_主属性.状态_移动动画 * Manager_游戏管理器.GetManager.游戏属性_游戏速度 * Random.Range(0.8f, 1.2f);
                break;
            case "ty":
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
                Data_主属性.Data_Ske.AnimationState.TimeScale = Data_主属性.状态_全局动画 * Data_主属性.状态_攻击动画 * Manager_游戏管理器.GetManager.游戏属性_游戏速度 * Random.Range(1f, 1.4f);
                break;
        }
    }

    public void 更新_层更新()
    {
        // Lower units draw in front. For example, y = −1.5 gives order 150 and y = 2 gives −200.
        Data_主属性.Data_Ske.GetComponent<UnityEngine.Rendering.SortingGroup>().sortingOrder = (int)(transform.position.y * -100);
    }

    public void 更新_目标集判断()
    {
        // Row 0 skips scanning. Each qualifying unit becomes the current target, and later
        // candidates must be strictly closer than it, so the loop ends on the nearest one (the
        // first, on ties).
        if (Data_主属性.判断_行 != 0)
        {
            List<Data_单位主属性> 单位集 = Manager_游戏管理器.GetManager.单位集_获取(Data_主属性.判断_行);

            for (int i = 0; i < 单位集.Count; i++)
            {
                if (单位集[i] != null)
                {
                    if (判断_目标判断(单位集[i]))
                    {
                        Data_主属性.判断_当前目标 = 单位集[i];
                    }
                }
            }
        }
    }

    /// <summary>
    /// Rejects dead units, same-faction units and undetectable units, then applies type, facing,
    /// range, row and nearness filters in that order.
    /// </summary>
    bool 判断_目标判断(Data_单位主属性 data)
    {
        if (data.抗性_生命值 <= 0)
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

        // After losing 状态_撑杆, 低空 units also become valid targets.
        if (状态_撑杆 == false)
        {
            if (data.判断_碰撞类型 != 单位_碰撞类型.低空 && data.判断_碰撞类型 != 单位_碰撞类型.低矮 && data.判断_碰撞类型 != 单位_碰撞类型.地面)
            {
                return false;
            }
        }
        else
        {
            if (data.判断_碰撞类型 != 单位_碰撞类型.低矮 && data.判断_碰撞类型 != 单位_碰撞类型.地面)
            {
                return false;
            }
        }

        // Rejects a unit whose unscaled 碰撞范围 edge lies wholly behind this unit along its facing.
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

        if (状态_撑杆)
        {
            // The gap is measured to the target's scaled edge. For example, with 攻击_范围 1, size 1,
            // distance 2 and target radius 0.5, the gap is 1.5: it passes with the 1.5× reach and
            // fails without it.
            if (Mathf.Abs(transform.position.x - data.transform.position.x) - data.判断_碰撞范围 * data.属性_尺寸 > Data_主属性.攻击_范围 * 1.5f * Data_主属性.属性_尺寸)
            {
                return false;
            }
        }
        else
        {
            if (Mathf.Abs(transform.position.x - data.transform.position.x) - data.判断_碰撞范围 * data.属性_尺寸 > Data_主属性.攻击_范围 * Data_主属性.属性_尺寸)
            {
                return false;
            }
        }

        if (data.判断_行 != Data_主属性.判断_行)
        {
            return false;
        }

        if (Data_主属性.判断_当前目标 != null)
        {
            if (data != Data_主属性.判断_当前目标)
            {
                // A competing unit must be strictly closer than the current target, so an equal
                // gap keeps the current one.
                if (Mathf.Abs(transform.position.x - data.transform.position.x) - data.判断_碰撞范围 * data.属性_尺寸 >= Mathf.Abs(transform.position.x - Data_主属性.判断_当前目标.transform.position.x) - Data_主属性.判断_当前目标.判断_碰撞范围 * Data_主属性.判断_当前目标.属性_尺寸)
                {
                    return false;
                }
            }
        }

        return true;
    }

    void 响应_事件响应(TrackEntry Track, Event E)
    {
        // Dispatches on the event's string payload from the Spine clips.
        switch (E.String)
        {
            case "DEATH_END":
                {
                    Destroy(gameObject);
                    break;
                }
            case "DEATH_SOUND":
                {
                    输出.输出_音效(音效_倒地[Random.Range(0, 音效_倒地.Count)]);
                    break;
                }
            case "HIT_END":
                {
                    Data_主属性.动画_当前动画 = "idle";
                    break;
                }
            case "TY_END":
                {
                    // Landing from "ty" ends 状态_撑杆 for good, so idle then leads to walk or attack.
                    Data_主属性.动画_当前动画 = "idle";
                    状态_撑杆 = false;
                    break;
                }
            case "TYWALK_REDY":
                {
                    输出.输出_音效(音效_跳跃[Random.Range(0, 音效_跳跃.Count)]);

                    // Starts the forward carry that the "ty" state performs.
                    跳跃_跳跃状态 = true;
                    跳跃_跳跃距离 = 5 * Data_主属性.属性_尺寸;

                    break;
                }
            case "TYWALK_END":
                {
                    跳跃_跳跃状态 = false;

                    if (跳跃_跳跃距离 > 0)
                    {
                        // Any distance not yet covered is added at once, along 移动_当前方向 rather than
                        // 移动_前进方向.
                        transform.position += new Vector3(Data_主属性.移动_当前方向 * 跳跃_跳跃距离, 0);
                    }
                    break;
                }
            case "ATTACK_END":
                {
                    Data_主属性.动画_当前动画 = "idle";
                    break;
                }
            case "ATTACK":
                {
                    // Corpses deal no damage. The target is rescanned first so the hit lands on
                    // the nearest unit that currently qualifies.
                    if (Data_主属性.抗性_生命值 > Data_主属性.抗性_生命值_尸体)
                    {
                        更新_目标集判断();

                        if (Data_主属性.判断_当前目标 != null)
                        {
                            // Force and knockback share one multiplier between 0.75 and 1.25,
                            // while damage itself is not randomised.
                            float 攻击随机乘数 = Random.Range(0.75f, 1.25f);

                            输出.输出_伤害(Data_主属性.判断_当前目标.gameObject, gameObject, (Data_主属性.攻击_伤害 + Data_主属性.状态_附加_攻击伤害) * Data_主属性.状态_修正_攻击伤害, Data_主属性.攻击_力度 * 攻击随机乘数, Data_主属性.攻击_击退 * 攻击随机乘数, Data_主属性.移动_当前方向, 伤害_属性类型.物理, 伤害_弹药类型.近战, (Data_主属性.攻击_破甲比例 + Data_主属性.状态_附加_破甲比例) * Data_主属性.状态_修正_破甲比例, (Data_主属性.攻击_防具穿透) * Data_主属性.状态_修正_防具穿透);
                            输出.输出_音效(音效_攻击[Random.Range(0, 音效_攻击.Count)]);
                        }
                    }
                    break;
                }
        }
    }

    /// <summary>
    /// Expects A[1] to A[7] to unbox to these exact types, otherwise the cast throws; A[0] is not
    /// read. Damage, element and ammo type are unpacked but only force, knockback and direction are
    /// used here.
    /// </summary>
    public void 事件响应_伤害(object[] A)
    {
        GameObject 来源 = (GameObject)A[1];
        float 伤害 = (float)A[2];
        float 力度 = (float)A[3];
        float 击退 = (float)A[4];
        float 方向 = (float)A[5];
        伤害_属性类型 属性 = (伤害_属性类型)A[6];
        伤害_弹药类型 弹药类型 = (伤害_弹药类型)A[7];

        float 防具力度 = 0;

        // Armor force adds to the stagger resistance only while armor health remains.
        if (Data_主属性.抗性_防具_生命值 > 0)
        {
            防具力度 = Data_主属性.抗性_防具_力度;
        }

        Data_主属性.抗性_累计力度 += 力度;

        // During "ty" force still accumulates, but the unit cannot be staggered.
        if (Data_主属性.动画_当前动画 != "ty")
        {
            // With 抗性_力度 10 and no armor, an accumulated 25 gives bhit with 4× knockback and 15
            // gives hit with 2×. Resetting to 0 after bhit keeps the second check from also
            // firing.
            if (Data_主属性.抗性_累计力度 > (Data_主属性.抗性_力度 + 防具力度) * 2)
            {
                输出.输出_击退(gameObject, 击退 * 4, 方向);
                Data_主属性.动画_播放动画 = "";
                Data_主属性.动画_当前动画 = "bhit";
                if (Data_主属性.抗性_生命值 > Data_主属性.抗性_生命值_尸体)
                {
                    // A living unit turns to face the source. Corpses keep their facing.
                    Data_主属性.移动_当前方向 = -方向;
                }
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
                    {
                        Data_主属性.移动_当前方向 = -方向;
                    }
                    Data_主属性.抗性_累计力度 = 0;
                }
            }
        }
    }
}
