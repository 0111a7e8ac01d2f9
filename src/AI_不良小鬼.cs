/*
 * Drives one Spine-animated unit in a row-based battle, with each part run from Unity callbacks.
 * Each frame, Update runs in a fixed order: health stages, then direction and an animation-state
 * machine over idle, walk, attack and yj, then Spine playback, then sort order. A repeating invoke
 * picks an attack target from the manager's row list, and movement only runs while walking. Spine
 * events spawn bullets, play sounds and end hit, attack and death. 事件响应_伤害 builds up force from
 * hits and forces hit or bhit with knockback. Per-unit state lives in Data_主属性, which the other
 * methods both read and write.
 */
using Spine;
using Spine.Unity;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Rendering;

public class AI_不良小鬼 : MonoBehaviour
{
    [Header("组件")]
    public Data_单位主属性 Data_主属性;

    /// <summary>
    /// Optional unit this one walks behind; it is re-chosen while walking if null or at or below
    /// its corpse health, and dropped when this unit gets within 1 unit of it.
    /// </summary>
    public Data_单位主属性 Data_跟随目标;

    [Header("状态")]
    public bool 状态_跟随 = false;

    [Header("物体")]
    public GameObject 物体_断肢_胳膊;
    public GameObject 物体_断肢_头部;
    public GameObject 物体_断肢_帽子;
    public GameObject 物体_灰烬死亡;
    public GameObject 物体_电击死亡;
    /// <summary>
    /// Spawned on each ATTACK event, placed 0.5 × 属性_尺寸 ahead, and destroyed after 0.75 seconds.
    /// </summary>
    public GameObject 物体_子弹;

    void Start()
    {
        // 检测单位
        Manager_游戏管理器 管理器 = Manager_游戏管理器.GetManager;
        if (管理器 != null)
        {
            // The first scan is delayed by the manager's shared 检测单位_时间点 and repeats every
            // 检测单位_时间间隔. Each new unit pushes that start time forward by one frame's deltaTime and
            // wraps it to 0 past 检测单位_时间上限, so scans of many units are spread out.
            InvokeRepeating("更新_目标集判断", 管理器.检测单位_时间点, 管理器.检测单位_时间间隔);
            管理器.检测单位_时间点 += Time.deltaTime;

            if (管理器.检测单位_时间点 > 管理器.检测单位_时间上限)
            {
                管理器.检测单位_时间点 = 0f;
            }
        }

        // 动画
        Data_主属性.动画_当前动画 = "idle";
        // Spine events from every track reach 响应_事件响应 and drive death removal, sounds, the return
        // to idle and bullet spawning.
        Data_主属性.Data_Ske.AnimationState.Event += this.响应_事件响应;

        // Runs one full frame of logic so the health stage, scale, direction and first animation
        // are set before rendering. 状态_初始化 is still false here, so a unit that spawns below a
        // stage threshold changes its animation but drops no parts and plays no sound.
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

    /// <summary>
    /// Health goes through stages 0 to 3 in sequence, each set once and never reversed. With 上限 100
    /// and 尸体 20, stage 1 starts at 84 or below (80 × 0.8 + 20), stage 2 at 60 or below, and stage
    /// 3 at 20 or below. The checks are separate ifs, so one big hit can pass several stages in the
    /// same frame.
    /// </summary>
    public void 更新_生命值更新()
    {
        if (Data_主属性.抗性_累计力度 > 0f)
        {
            // Accumulated force decays toward zero exponentially. At 60 fps and game speed 1, t ≈
            // 0.0167 / 3 ≈ 0.0056, so about 0.56% is removed per frame.
            Data_主属性.抗性_累计力度 = Mathf.Lerp(Data_主属性.抗性_累计力度, 0f, Time.deltaTime / 3f * Manager_游戏管理器.GetManager.游戏属性_游戏速度);
        }

        if (Data_主属性.抗性_生命值_状态 == 0)
        {
            if (Data_主属性.抗性_生命值 <= (Data_主属性.抗性_生命值_上限 - Data_主属性.抗性_生命值_尸体) * 0.8f + Data_主属性.抗性_生命值_尸体)
            {
                Data_主属性.抗性_生命值_状态 = 1;
                // Track 2 overlays the stage-1 look while track 0 keeps the main animation.
                Data_主属性.Data_Ske.AnimationState.SetAnimation(2, "mzhp2", true);

                if (Data_主属性.状态_初始化)
                {
                    输出.输出_音效(音效_断肢[Random.Range(0, 音效_断肢.Count)]);
                    Data_断肢主属性 断肢 = Instantiate(物体_断肢_帽子, transform.position, Quaternion.identity).GetComponent<Data_断肢主属性>();
                    // The hat appears at 80% of body height above the current 判断_高度, and 断肢.Y落点
                    // records the ground line it lands on.
                    断肢.图像.transform.localPosition = new Vector2(0f, Data_主属性.判断_高度 + Data_主属性.判断_身高 * 0.8f);
                    断肢.Y落点 = transform.position.y;

                    断肢.尺寸 = Data_主属性.属性_尺寸;
                    断肢.图像.localScale = new Vector3(Data_主属性.移动_当前方向 * 断肢.尺寸, 断肢.尺寸, 断肢.尺寸);
                }
            }
        }

        if (Data_主属性.抗性_生命值_状态 == 1)
        {
            if (Data_主属性.抗性_生命值 <= (Data_主属性.抗性_生命值_上限 - Data_主属性.抗性_生命值_尸体) * 0.5f + Data_主属性.抗性_生命值_尸体)
            {
                Data_主属性.抗性_生命值_状态 = 2;
                Data_主属性.Data_Ske.AnimationState.SetAnimation(1, "hp1", true);

                if (Data_主属性.状态_初始化)
                {
                    输出.输出_音效(音效_断肢[Random.Range(0, 音效_断肢.Count)]);
                    Data_断肢主属性 断肢 = Instantiate(物体_断肢_胳膊, transform.position, Quaternion.identity).GetComponent<Data_断肢主属性>();
                    断肢.图像.transform.localPosition = new Vector2(0f, Data_主属性.判断_高度 + Data_主属性.判断_身高 * 0.25f);
                    断肢.Y落点 = transform.position.y;

                    断肢.尺寸 = Data_主属性.属性_尺寸;
                    断肢.图像.localScale = new Vector3(Data_主属性.移动_当前方向 * 断肢.尺寸, 断肢.尺寸, 断肢.尺寸);
                    断肢.X速度 = Data_主属性.部件_击飞X;
                    断肢.Y速度 = Data_主属性.部件_击飞Y;
                }
            }
        }

        if (Data_主属性.抗性_生命值_状态 == 2)
        {
            if (Data_主属性.抗性_生命值 <= (Data_主属性.抗性_生命值_上限 - Data_主属性.抗性_生命值_尸体) * 0f + Data_主属性.抗性_生命值_尸体)
            {
                Data_主属性.抗性_生命值_状态 = 3;
                Data_主属性.Data_Ske.AnimationState.SetAnimation(1, "hp2", true);
                // At corpse level the armor health is zeroed, so 事件响应_伤害 stops adding 抗性_防具_力度.
                Data_主属性.抗性_防具_生命值 = 0f;

                // These flags are cleared at the end of every call, so an electric or ash death
                // happens only if the flag was set since the previous frame and the stage-3
                // threshold is crossed now. Unlike the part drops, these branches do not check
                // 状态_初始化.
                if (Data_主属性.抗性_电击死亡)
                {
                    输出.输出_音效(音效_电击死亡[Random.Range(0, 音效_电击死亡.Count)]);

                    GameObject 死亡特效 = Instantiate(物体_电击死亡, transform.position + new Vector3(0f, Data_主属性.判断_高度, 0f), Quaternion.identity);
                    死亡特效.transform.localScale = new Vector3(Data_主属性.移动_当前方向 * Data_主属性.属性_尺寸, Data_主属性.属性_尺寸, Data_主属性.属性_尺寸);
                    死亡特效.GetComponent<Data_灰烬动画主属性>().属性_落地Y = transform.position.y;
                    Destroy(this.gameObject);
                }
                else if (Data_主属性.抗性_灰烬死亡)
                {
                    GameObject 死亡特效 = Instantiate(物体_灰烬死亡, transform.position + new Vector3(0f, Data_主属性.判断_高度, 0f), Quaternion.identity);
                    死亡特效.transform.localScale = new Vector3(Data_主属性.移动_当前方向 * Data_主属性.属性_尺寸, Data_主属性.属性_尺寸, Data_主属性.属性_尺寸);
                    死亡特效.GetComponent<Data_灰烬动画主属性>().属性_落地Y = transform.position.y;
                    Destroy(this.gameObject);
                }
                else
                {
                    if (Data_主属性.状态_初始化)
                    {
                        输出.输出_音效(音效_断肢[Random.Range(0, 音效_断肢.Count)]);
                        Data_断肢主属性 断肢 = Instantiate(物体_断肢_头部, transform.position, Quaternion.identity).GetComponent<Data_断肢主属性>();
                        断肢.图像.transform.localPosition = new Vector2(0f, Data_主属性.判断_高度 + Data_主属性.判断_身高 * 0.5f);
                        断肢.Y落点 = transform.position.y;

                        断肢.尺寸 = Data_主属性.属性_尺寸;
                        断肢.图像.localScale = new Vector3(Data_主属性.移动_当前方向 * 断肢.尺寸, 断肢.尺寸, 断肢.尺寸);
                        断肢.X速度 = Data_主属性.部件_击飞X;
                        断肢.Y速度 = Data_主属性.部件_击飞Y;
                    }
                }
            }
        }

        if (Data_主属性.抗性_生命值 <= Data_主属性.抗性_生命值_尸体)
        {
            // A corpse drains 尸体 × 0.25 per second at game speed 1, so from exactly 尸体 it reaches
            // 0 in 4 seconds. At that point the death animation is chosen.
            Data_主属性.抗性_生命值 -= Data_主属性.抗性_生命值_尸体 * Time.deltaTime * Manager_游戏管理器.GetManager.游戏属性_游戏速度 * 0.25f;
        }

        if (Data_主属性.抗性_生命值 <= 0f)
        {
            Data_主属性.动画_当前动画 = "death";
        }

        Data_主属性.抗性_电击死亡 = false;
        Data_主属性.抗性_灰烬死亡 = false;
        Data_主属性.部件_击飞X = 0f;
        Data_主属性.部件_击飞Y = 0f;
    }

    /// <summary>
    /// Sets the facing, advances the attack cooldown, clears an invalid target, applies stun, and
    /// then steps the animation state. Only the walk state sets 移动_当前速度, so every other state
    /// leaves it at the 0 set below.
    /// </summary>
    public void 更新_状态更新()
    {
        // 方向
        if (Data_跟随目标 == null)
        {
            // Facing changes only while walking or idle, so hit, attack, death and yj keep their
            // direction. Without a follow target, a follower turns back against 移动_前进方向.
            if (状态_跟随)
            {
                if (Data_主属性.动画_当前动画 == "walk" || Data_主属性.动画_当前动画 == "idle")
                {
                    Data_主属性.移动_当前方向 = -Data_主属性.移动_前进方向;
                }
            }
            else
            {
                if (Data_主属性.动画_当前动画 == "walk" || Data_主属性.动画_当前动画 == "idle")
                {
                    Data_主属性.移动_当前方向 = Data_主属性.移动_前进方向;
                }
            }
        }
        else
        {
            // When the follow target drops to corpse health, the unit turns back until walk picks
            // a new one.
            if (Data_跟随目标.抗性_生命值 <= Data_跟随目标.抗性_生命值_尸体)
            {
                if (Data_主属性.动画_当前动画 == "walk" || Data_主属性.动画_当前动画 == "idle")
                {
                    Data_主属性.移动_当前方向 = -Data_主属性.移动_前进方向;
                }
            }
            else
            {
                if (Data_主属性.动画_当前动画 == "walk" || Data_主属性.动画_当前动画 == "idle")
                {
                    Data_主属性.移动_当前方向 = Data_主属性.移动_前进方向;
                }
            }
        }

        // 间隔
        if (Data_主属性.状态_晕厥 <= 0f && Data_主属性.攻击_间隔 < Data_主属性.攻击_间隔上限)
        {
            // The cooldown stops rising while stunned and stops at its cap, and it is scaled by
            // animation speed modifiers and game speed.
            Data_主属性.攻击_间隔 += Time.deltaTime * Data_主属性.状态_全局动画 * Data_主属性.状态_攻击动画 * Manager_游戏管理器.GetManager.游戏属性_游戏速度;
        }

        // 移除目标
        if (Data_主属性.判断_当前目标 != null)
        {
            // This check uses the current facing, so after a hit turns the unit around, a target
            // behind it is dropped.
            if (!判断_目标判断(Data_主属性.判断_当前目标))
            {
                Data_主属性.判断_当前目标 = null;
            }
        }

        // 晕厥
        if (Data_主属性.状态_晕厥 > 0f)
        {
            // Stun replaces any state except death, hit and bhit, so those animations finish
            // first. When the stun ends, yj goes back to idle.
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

        // 动画
        Data_主属性.移动_当前速度 = 0f;

        switch (Data_主属性.动画_当前动画)
        {
            case "idle":
                // With a target and a ready cooldown the unit attacks. Otherwise a follower walks
                // and a non-follower stays idle. Without a target, it always walks.
                if (Data_主属性.判断_当前目标 != null)
                {
                    // 攻击
                    if (Data_主属性.攻击_间隔 >= Data_主属性.攻击_间隔上限)
                    {
                        // Clearing 动画_播放动画 makes 更新_动画更新 restart the animation even if the name
                        // did not change.
                        Data_主属性.动画_播放动画 = "";
                        Data_主属性.动画_当前动画 = "attack";
                        // The reset value is random in [-0.1, 0.1], so units that attack together
                        // drift apart slightly in timing.
                        Data_主属性.攻击_间隔 = Random.Range(-0.1f, 0.1f);
                    }
                    else if (状态_跟随)
                    {
                        // 切换
                        Data_主属性.动画_播放动画 = "";
                        Data_主属性.动画_当前动画 = "walk";
                    }
                }
                else
                {
                    // 切换
                    Data_主属性.动画_播放动画 = "";
                    Data_主属性.动画_当前动画 = "walk";
                }
                break;
            case "walk":
                {
                    // 跟随 - 丢失
                    if (状态_跟随 && Data_跟随目标 == null)
                    {
                        // Row 0 means no row, so no search is done.
                        if (Data_主属性.判断_行 != 0)
                        {
                            List<Data_单位主属性> 检测单位 = Manager_游戏管理器.GetManager.单位集_获取(Data_主属性.判断_行);

                            for (int i = 0; i < 检测单位.Count; i++)
                            {
                                // The first matching 混混僵尸 in the row list wins. The unit then
                                // faces 移动_前进方向, heading toward it.
                                if (检测单位[i] != null && 判断_目标判断_混混僵尸(检测单位[i]))
                                {
                                    Data_跟随目标 = 检测单位[i];
                                    Data_主属性.移动_当前方向 = Data_主属性.移动_前进方向;
                                    break;
                                }
                            }
                        }
                    }

                    // 跟随 - 尸体
                    if (状态_跟随 && Data_跟随目标 != null && Data_跟随目标.抗性_生命值 <= Data_跟随目标.抗性_生命值_尸体)
                    {
                        if (Data_主属性.判断_行 != 0)
                        {
                            List<Data_单位主属性> 检测单位 = Manager_游戏管理器.GetManager.单位集_获取(Data_主属性.判断_行);

                            for (int i = 0; i < 检测单位.Count; i++)
                            {
                                if (检测单位[i] != null && 判断_目标判断_混混僵尸(检测单位[i]))
                                {
                                    Data_跟随目标 = 检测单位[i];

                                    Data_主属性.移动_当前方向 = Data_主属性.移动_前进方向;
                                    break;
                                }
                            }
                        }
                    }

                    if (Data_主属性.判断_当前目标 != null)
                    {
                        // A ready cooldown switches to idle first, and idle starts the attack on
                        // the next frame.
                        if (Data_主属性.攻击_间隔 >= Data_主属性.攻击_间隔上限)
                        {
                            // 切换
                            Data_主属性.动画_播放动画 = "";
                            Data_主属性.动画_当前动画 = "idle";
                        }
                        else if (状态_跟随)
                        {
                            // 移动
                            float 移动系数 = 1f;

                            // The follower keeps 1 to 3 units behind a live target. Heading right
                            // with the target at x = 10, the unit moves while x < 7, stops between
                            // 7 and 9, and drops the target past 9 so a new one is searched.
                            if (状态_跟随 && Data_跟随目标 != null && Data_跟随目标.抗性_生命值 > Data_跟随目标.抗性_生命值_尸体)
                            {
                                if (Data_主属性.移动_当前方向 > 0f)
                                {
                                    if (transform.position.x >= Data_跟随目标.transform.position.x - 3f)
                                    {
                                        if (transform.position.x > Data_跟随目标.transform.position.x - 1f)
                                        {
                                            Data_跟随目标 = null;
                                        }
                                        else
                                        {
                                            移动系数 = 0f;
                                        }
                                    }
                                }
                                else
                                {
                                    if (transform.position.x <= Data_跟随目标.transform.position.x + 3f)
                                    {
                                        if (transform.position.x < Data_跟随目标.transform.position.x + 1f)
                                        {
                                            Data_跟随目标 = null;
                                        }
                                        else
                                        {
                                            移动系数 = 0f;
                                        }
                                    }
                                }
                            }

                            // The step is speed × size × global and move modifiers × 移动系数, along
                            // the facing in world space, scaled by deltaTime and game speed.
                            Data_主属性.移动_当前速度 = Data_主属性.移动_移动速度 * Data_主属性.属性_尺寸 * Data_主属性.状态_全局动画 * Data_主属性.状态_移动动画 * 移动系数;
                            transform.Translate(new Vector3(Data_主属性.移动_当前方向, 0f, 0f) * Data_主属性.移动_当前速度 * Time.deltaTime * Manager_游戏管理器.GetManager.游戏属性_游戏速度, Space.World);
                        }
                        else
                        {
                            // 切换
                            Data_主属性.动画_播放动画 = "";
                            // A non-follower with a target in range stands idle until the cooldown
                            // is ready.
                            Data_主属性.动画_当前动画 = "idle";
                        }
                    }
                    else
                    {
                        // 移动
                        float 移动系数 = 1f;

                        // Same 1-to-3-unit spacing as above, but reaching exactly x = target − 3
                        // does not stop the unit here.
                        if (状态_跟随 && Data_跟随目标 != null && Data_跟随目标.抗性_生命值 > Data_跟随目标.抗性_生命值_尸体)
                        {
                            if (Data_主属性.移动_当前方向 > 0f)
                            {
                                if (transform.position.x > Data_跟随目标.transform.position.x - 3f)
                                {
                                    if (transform.position.x > Data_跟随目标.transform.position.x - 1f)
                                    {
                                        Data_跟随目标 = null;
                                    }
                                    else
                                    {
                                        移动系数 = 0f;
                                    }
                                }
                            }
                            else
                            {
                                if (transform.position.x < Data_跟随目标.transform.position.x + 3f)
                                {
                                    if (transform.position.x < Data_跟随目标.transform.position.x + 1f)
                                    {
                                        Data_跟随目标 = null;
                                    }
                                    else
                                    {
                                        移动系数 = 0f;
                                    }
                                }
                            }
                        }

                        Data_主属性.移动_当前速度 = Data_主属性.移动_移动速度 * Data_主属性.属性_尺寸 * Data_主属性.状态_全局动画 * Data_主属性.状态_移动动画 * 移动系数;
                        transform.Translate(new Vector3(Data_主属性.移动_当前方向, 0f, 0f) * Data_主属性.移动_当前速度 * Time.deltaTime * Manager_游戏管理器.GetManager.游戏属性_游戏速度, Space.World);
                    }
                }
                break;
            case "attack":
                // 打断
                if (Data_主属性.状态_无法攻击)
                {
                    Data_主属性.动画_播放动画 = "";
                    Data_主属性.动画_当前动画 = "idle";
                }
                break;
        }
    }

    /// <summary>
    /// A negative 移动_当前方向 flips the whole unit along x through a negative scale.
    /// </summary>
    public void 更新_动画更新()
    {
        // 动画更新
        Data_主属性.transform.localScale = new Vector3(Data_主属性.移动_当前方向 * Data_主属性.属性_尺寸, Data_主属性.属性_尺寸, Data_主属性.属性_尺寸);
        Data_主属性.Data_Ske.transform.localPosition = new Vector2(0f, Data_主属性.判断_高度);

        // 播放动画
        if (Data_主属性.动画_当前动画 != Data_主属性.动画_播放动画)
        {
            Data_主属性.动画_播放动画 = Data_主属性.动画_当前动画;

            // The animation played is the name with a number added. The int overload of
            // Random.Range leaves out the max, so walk picks walk0, walk1 or walk2, and every
            // other name gets 0, for example idle0 or yj0.
            int index = 0;
            switch (Data_主属性.动画_播放动画)
            {
                case "walk":
                    index = Random.Range(0, 3);
                    break;
                case "attack":
                    index = Random.Range(0, 1);
                    break;
                case "death":
                    index = Random.Range(0, 1);
                    break;
                case "bhit":
                    index = Random.Range(0, 1);
                    break;
                case "hit":
                    index = Random.Range(0, 1);
                    break;
            }
            bool 循环 = false;
            // Only idle, walk and yj loop. The others rely on their Spine events, such as HIT_END
            // or ATTACK_END, or on a health change, to move on.
            if (Data_主属性.动画_播放动画 == "idle" || Data_主属性.动画_播放动画 == "walk" || Data_主属性.动画_播放动画 == "yj")
            {
                循环 = true;
            }

            TrackEntry trackEntry = Data_主属性.Data_Ske.AnimationState.SetAnimation(0, Data_主属性.动画_播放动画 + index, 循环);

            if (Data_主属性.动画_播放动画 == "hit" || Data_主属性.动画_播放动画 == "bhit" || Data_主属性.动画_播放动画 == "yj")
            {
                // A short mix makes hit, bhit and stun reactions cut in almost at once.
                trackEntry.MixDuration = 0.05f;
            }
        }

        // TimeScale is set again every frame with a new random factor from 0.8 to 1.2, so playback
        // speed jitters all the time. Attack uses the attack modifier instead of the move
        // modifier.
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
        }
    }

    public void 更新_层更新()
    {
        // Lower y gives a higher sort order, so units nearer the bottom draw on top. For example,
        // y = 1.234 gives −123, and the int cast cuts the value toward zero.
        Data_主属性.Data_Ske.GetComponent<SortingGroup>().sortingOrder = (int)(transform.position.y * -100f);
    }

    /// <summary>
    /// Scans only when the attack cooldown is ready, so the target stays fixed between attacks. The
    /// first valid unit in the row list is kept. If no unit matches, the old target is not cleared
    /// here; 更新_状态更新 does that.
    /// </summary>
    public void 更新_目标集判断()
    {
        if (Data_主属性.攻击_间隔 >= Data_主属性.攻击_间隔上限)
        {
            if (Data_主属性.判断_行 != 0)
            {
                List<Data_单位主属性> 检测单位 = Manager_游戏管理器.GetManager.单位集_获取(Data_主属性.判断_行);

                for (int i = 0; i < 检测单位.Count; i++)
                {
                    if (检测单位[i] != null && 判断_目标判断(检测单位[i]))
                    {
                        Data_主属性.判断_当前目标 = 检测单位[i];
                        break;
                    }
                }
            }
        }
    }

    private bool 判断_目标判断(Data_单位主属性 data)
    {
        // The negated comparison also rejects NaN health.
        if (!(data.抗性_生命值 > 0f))
        {
            return false;
        }
        if (Data_主属性.判断_阵营 == data.判断_阵营)
        {
            return false;
        }
        if (data.无法检测_真实 || data.无法检测_隐形 || data.无法检测_远程)
        {
            return false;
        }
        // Only collision type 0, 低空 and 低矮 can be targeted.
        if (data.判断_碰撞类型 != 0 && data.判断_碰撞类型 != 单位_碰撞类型.低空 && data.判断_碰撞类型 != 单位_碰撞类型.低矮)
        {
            return false;
        }
        // The target must be ahead of the facing or at the same x.
        if (Data_主属性.移动_当前方向 > 0f)
        {
            if (!(data.transform.position.x >= transform.position.x))
            {
                return false;
            }
        }
        else if (!(data.transform.position.x <= transform.position.x))
        {
            return false;
        }
        // Reach is the horizontal gap minus the target's scaled collision range. With a gap of 5,
        // 判断_碰撞范围 1 and size 1, the reach is 4, which is in range when 攻击_范围 × 属性_尺寸 is at least
        // 4.
        if (!(Mathf.Abs(transform.position.x - data.transform.position.x) - data.判断_碰撞范围 * data.属性_尺寸 <= Data_主属性.攻击_范围 * Data_主属性.属性_尺寸) || data.判断_行 != Data_主属性.判断_行)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Accepts only a live 混混僵尸 of the same faction in the same row. Unlike 判断_目标判断, it ignores
    /// 无法检测_远程 and range.
    /// </summary>
    private bool 判断_目标判断_混混僵尸(Data_单位主属性 data)
    {
        if (!(data.抗性_生命值 > data.抗性_生命值_尸体))
        {
            return false;
        }
        if (Data_主属性.判断_阵营 != data.判断_阵营)
        {
            return false;
        }
        if (data.属性_名字 != "混混僵尸")
        {
            return false;
        }
        if (data.无法检测_真实 || data.无法检测_隐形)
        {
            return false;
        }
        if (data.判断_碰撞类型 != 0 && data.判断_碰撞类型 != 单位_碰撞类型.低空 && data.判断_碰撞类型 != 单位_碰撞类型.低矮)
        {
            return false;
        }
        // The candidate must be at least 3 units behind the current facing. A follower with no
        // target faces against 前进方向, so this looks along 移动_前进方向.
        if (Data_主属性.移动_当前方向 > 0f)
        {
            if (!(transform.position.x >= data.transform.position.x + 3f))
            {
                return false;
            }
        }
        else if (!(transform.position.x <= data.transform.position.x - 3f))
        {
            return false;
        }
        if (data.判断_行 != Data_主属性.判断_行)
        {
            return false;
        }
        return true;
    }

    // 事件响应
    private void 响应_事件响应(TrackEntry Track, Spine.Event E)
    {

        // Events are matched by their string payload, not by their name.
        switch (E.String)
        {
            case "DEATH_END":
                Destroy(this.gameObject);
                break;
            case "DEATH_SOUND":
                输出.输出_音效(音效_倒地[Random.Range(0, 音效_倒地.Count)]);
                break;
            case "HIT_END":
                Data_主属性.动画_当前动画 = "idle";
                break;
            case "ATTACK_END":
                Data_主属性.动画_当前动画 = "idle";
                break;
            case "ATTACK":
                // A unit at corpse health or below fires no bullet, even if the attack animation
                // reaches this event.
                if (Data_主属性.抗性_生命值 > Data_主属性.抗性_生命值_尸体)
                {
                    输出.输出_音效(音效_攻击[Random.Range(0, 音效_攻击.Count)]);
                    GameObject 子弹 = Instantiate(物体_子弹, transform.position + new Vector3(Data_主属性.移动_当前方向 * 0.5f * Data_主属性.属性_尺寸, 0f, 0f), Quaternion.identity);
                    Destroy(子弹, 0.75f);
                    Data_子弹主属性 子弹data = 子弹.GetComponent<Data_子弹主属性>();

                    子弹data.判断_阵营 = Data_主属性.判断_阵营;

                    子弹data.判断_主人 = Data_主属性;

                    输出.输出_阵营_子弹(子弹data, 子弹data.判断_阵营);

                    // Flat bonuses are added before the multiplier is applied. Knockback and force
                    // share one random factor from 0.75 to 1.25, while damage is not randomized.
                    子弹data.攻击_伤害 = (Data_主属性.攻击_伤害 + Data_主属性.状态_附加_攻击伤害) * Data_主属性.状态_修正_攻击伤害;
                    float 攻击随机乘数 = UnityEngine.Random.Range(0.75f, 1.25f);
                    子弹data.攻击_击退 = Data_主属性.攻击_击退 * 攻击随机乘数;
                    子弹data.攻击_力度 = Data_主属性.攻击_力度 * 攻击随机乘数;
                    子弹data.攻击_破甲比例 = (Data_主属性.攻击_破甲比例 + Data_主属性.状态_附加_破甲比例) * Data_主属性.状态_修正_破甲比例;
                    子弹data.攻击_防具穿透 = Data_主属性.攻击_防具穿透 * Data_主属性.状态_修正_防具穿透;


                    子弹data.判断_行 = Data_主属性.判断_行;

                    子弹data.抗性_生命值 = 1f;
                    子弹data.抗性_生命值_上限 = 1f;

                    子弹data.移动_移动方向 = new Vector2(Data_主属性.移动_当前方向, 0f);
                    子弹data.移动_移动速度 = 16f;
                    子弹data.移动_前进方向 = Data_主属性.移动_当前方向;

                    // The bullet flies one scaled unit above the shooter's height.
                    子弹data.判断_高度 = Data_主属性.判断_高度 + 1f * Data_主属性.属性_尺寸;

                    子弹data.碰撞_碰撞箱上位置 = transform.position.x;
                    // All position and height fields are set before the hitbox update.
                    子弹data.更新_碰撞箱更新();

                    子弹data.transform.localScale = new Vector3(Data_主属性.移动_当前方向, 1f, 1f) * Data_主属性.属性_尺寸;

                }
                break;
        }
    }

    // 事件响应_伤害
    public void 事件响应_伤害(object[] A)
    {
        GameObject 来源 = (GameObject)A[1];
        float 伤害 = (float)A[2];
        float 力度 = (float)A[3];
        float 击退 = (float)A[4];
        float 方向 = (float)A[5];
        伤害_属性类型 伤害属性类型 = (伤害_属性类型)A[6];
        伤害_弹药类型 伤害弹药类型 = (伤害_弹药类型)A[7];

        float 防具力度 = 0f;

        // Armor force adds to the threshold only while armor health remains.
        if (Data_主属性.抗性_防具_生命值 > 0f)
        {
            防具力度 = Data_主属性.抗性_防具_力度;
        }

        Data_主属性.抗性_累计力度 += 力度;

        // Force above twice the threshold causes bhit with 4× knockback and resets the total, so
        // the hit check below cannot also fire. With 抗性_力度 10 and no armor, a total of 25 gives
        // bhit and a total of 15 gives hit.
        if (Data_主属性.抗性_累计力度 > (Data_主属性.抗性_力度 + 防具力度) * 2f)
        {
            输出.输出_击退(gameObject, 击退 * 4f, 方向);
            Data_主属性.动画_播放动画 = "";
            Data_主属性.动画_当前动画 = "bhit";

            if (Data_主属性.抗性_生命值 > Data_主属性.抗性_生命值_尸体)
            {
                // A unit that is still alive turns to face the source of the hit.
                Data_主属性.移动_当前方向 = -方向;
            }

            Data_主属性.抗性_累计力度 = 0f;
        }

        if (Data_主属性.抗性_累计力度 > Data_主属性.抗性_力度 + 防具力度 && Data_主属性.动画_当前动画 != "bhit")
        {
            输出.输出_击退(gameObject, 击退 * 2f, 方向);
            Data_主属性.动画_播放动画 = "";
            Data_主属性.动画_当前动画 = "hit";

            if (Data_主属性.抗性_生命值 > Data_主属性.抗性_生命值_尸体)
            {
                Data_主属性.移动_当前方向 = -方向;
            }

            Data_主属性.抗性_累计力度 = 0f;
        }
    }

    /// <summary>
    /// Clips are picked with Random.Range(0, Count), so each list must hold at least one clip
    /// whenever it is used.
    /// </summary>
    [Header("音效")]
    public List<AudioClip> 音效_攻击 = new List<AudioClip>();
    public List<AudioClip> 音效_断肢 = new List<AudioClip>();
    public List<AudioClip> 音效_倒地 = new List<AudioClip>();
    public List<AudioClip> 音效_电击死亡 = new List<AudioClip>();
}
