/*
 * Drives one flying enemy unit: it cruises forward at height 2.5 with no target, stops and drops
 * to the ground when a valid enemy is in its row, then attacks. Each frame, Update runs four steps
 * in order: health and death, state and height, Spine animation, then sort order. A repeating,
 * staggered call to 更新_目标集判断 picks the nearest valid target in the unit's row. Spine animation
 * events drive the actual hit, the wing and death sounds, and removal of the object. All per-unit
 * state lives on the shared Data_单位主属性 component, so other scripts can read or change it, for
 * example its stun, health and speed multipliers.
 */
using System.Collections.Generic;
using UnityEngine;
using Spine;
using Spine.Unity;
using UnityEngine.Rendering;
using UnityEngine.UI;
public class AI_僵尸鸽子 : MonoBehaviour
{
    [Header("组件")]
    public Data_单位主属性 Data_主属性;

    [Header("属性")]
    public float 属性_降落速度;

    [Header("物体")]
    public GameObject 物体_死亡;
    public GameObject 物体_灰烬死亡;
    public GameObject 物体_电击死亡;

    [Header("音效")]
    public List<AudioClip> 音效_攻击 = new List<AudioClip>();
    public List<AudioClip> 音效_死亡 = new List<AudioClip>();
    public List<AudioClip> 音效_翅膀 = new List<AudioClip>();
    public List<AudioClip> 音效_电击死亡 = new List<AudioClip>();

    void Start()
    {
        Manager_游戏管理器 Manager = Manager_游戏管理器.GetManager;
        if (Manager != null)
        {
            // Each new unit starts its repeating target scan at the manager's current offset, then
            // pushes that shared offset forward by one frame's delta. The offset wraps to 0 past
            // the upper limit. This spreads scans of many units across different frames instead of
            // running them all on one tick.
            InvokeRepeating("更新_目标集判断", Manager.检测单位_时间点, Manager.检测单位_时间间隔);
            Manager.检测单位_时间点 += Time.deltaTime;
            if (Manager.检测单位_时间点 > Manager.检测单位_时间上限)
            {
                Manager.检测单位_时间点 = 0;
            }
        }


        Data_主属性.动画_当前动画 = "fly";
        Data_主属性.Data_Ske.AnimationState.Event += 响应_事件响应;
        // Calls Update once before 状态_初始化 is set, so height, scale, the first Spine animation and
        // sort order are applied before the unit counts as initialised.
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
    #region 更新方法
    public void 更新_生命值更新()
    {
        // 抗性_生命值_状态 moves from 0 to 1 the first time health is 0 or below. Death sounds and
        // effects are therefore spawned once, while the "death" animation is reasserted every
        // frame after that.
        if (Data_主属性.抗性_生命值 <= 0)
        {
            if (Data_主属性.抗性_生命值_状态 == 0)
            {
                Data_主属性.抗性_生命值_状态 = 1;

                if (Data_主属性.抗性_电击死亡)
                {
                    输出.输出_音效(音效_电击死亡[UnityEngine.Random.Range(0, 音效_电击死亡.Count)]);
                    GameObject 死亡特效 = Instantiate(物体_电击死亡, transform.position + new Vector3(0, Data_主属性.判断_高度, 0), Quaternion.identity);
                    死亡特效.transform.localScale = new Vector3(Data_主属性.移动_当前方向 * Data_主属性.属性_尺寸, Data_主属性.属性_尺寸, Data_主属性.属性_尺寸);
                    死亡特效.GetComponent<Data_灰烬动画主属性>().属性_落地Y = transform.position.y;
                    // Destroy is deferred by Unity until the end of the frame, so execution
                    // continues and the generic death object below is still spawned for electric
                    // and ash deaths.
                    Destroy(gameObject);
                }
                else if (Data_主属性.抗性_灰烬死亡)
                {
                    GameObject 死亡特效 = Instantiate(物体_灰烬死亡, transform.position + new Vector3(0, Data_主属性.判断_高度, 0), Quaternion.identity);
                    死亡特效.transform.localScale = new Vector3(Data_主属性.移动_当前方向 * Data_主属性.属性_尺寸, Data_主属性.属性_尺寸, Data_主属性.属性_尺寸);
                    死亡特效.GetComponent<Data_灰烬动画主属性>().属性_落地Y = transform.position.y;
                    Destroy(gameObject);
                }
                else
                {
                    输出.输出_音效(音效_死亡[UnityEngine.Random.Range(0, 音效_死亡.Count)]);
                }
                // The death object is raised to the unit's current height plus half its body
                // height, all scaled by size, and mirrored to the unit's facing direction.
                GameObject 死亡物体 = Instantiate(物体_死亡, transform.position + new Vector3(0, (Data_主属性.判断_高度 + Data_主属性.判断_身高 * 0.5f) * Data_主属性.属性_尺寸, 0), Quaternion.identity);
                死亡物体.transform.localScale = new Vector3(Data_主属性.属性_尺寸 * Data_主属性.移动_当前方向, Data_主属性.属性_尺寸, Data_主属性.属性_尺寸);
            }
            Data_主属性.动画_当前动画 = "death";
        }
    }
    public void 更新_状态更新()
    {
        if (Data_主属性.动画_当前动画 == "fly" || Data_主属性.动画_当前动画 == "idle" || Data_主属性.动画_当前动画 == "attack")
        {

            // Facing follows the forward direction only in fly, idle and attack. During death,
            // stun or hit animations the unit keeps whatever facing it had.
            Data_主属性.移动_当前方向 = Data_主属性.移动_前进方向;
        }

        if (Data_主属性.状态_晕厥 <= 0)
        {
            // The attack timer charges only while not stunned, scaled by the global, attack and
            // game-speed multipliers. With all of these at 1, an interval limit of 2 takes 2
            // seconds to fill.
            if (Data_主属性.攻击_间隔 < Data_主属性.攻击_间隔上限)
            {
                Data_主属性.攻击_间隔 += Time.deltaTime * Data_主属性.状态_全局动画 * Data_主属性.状态_攻击动画 * Manager_游戏管理器.GetManager.游戏属性_游戏速度;
            }
        }

        // A target that no longer passes the check is dropped here. New targets are only assigned
        // by the scan, so this is the only place a stale target is cleared.
        if (Data_主属性.判断_当前目标 != null)
        {
            if (判断_目标判断(Data_主属性.判断_当前目标) == false)
            {
                Data_主属性.判断_当前目标 = null;
            }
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
        // Height bands: above 3 has no collision type, 2 to 3 is 飞行, above 0 and below 2 is 低空,
        // and exactly 0 is 地面. Cruising at 2.5 therefore makes the unit a 飞行 unit.
        if (Data_主属性.判断_高度 > 3)
        {
            Data_主属性.判断_碰撞类型 = 单位_碰撞类型.无;
        }
        else
        {
            if (Data_主属性.判断_高度 >= 2)
            {
                Data_主属性.判断_碰撞类型 = 单位_碰撞类型.飞行;
            }
            else if (Data_主属性.判断_高度 > 0)
            {
                Data_主属性.判断_碰撞类型 = 单位_碰撞类型.低空;
            }
            else
            {
                Data_主属性.判断_碰撞类型 = 单位_碰撞类型.地面;
            }
        }

        // When movement is frozen (multiplier product at or below 0) or the unit is stunned, it
        // falls. Fall speed starts at 4 and gains 10 per second up to the cap of 12; at game speed
        // 1 it reaches 12 after 0.8 s. Once movement resumes, the speed resets to 4.
        if (Data_主属性.状态_全局动画 * Data_主属性.状态_移动动画 <= 0 || Data_主属性.动画_当前动画 == "yj")
        {
            if (属性_降落速度 < 12)
            {
                属性_降落速度 += Time.deltaTime * Manager_游戏管理器.GetManager.游戏属性_游戏速度 * 10;
                if(属性_降落速度 > 12)
                {
                    属性_降落速度 = 12;
                }
            }
            Data_主属性.判断_高度 -= Time.deltaTime * Manager_游戏管理器.GetManager.游戏属性_游戏速度 * 属性_降落速度;
            if (Data_主属性.判断_高度 < 0)
            {
                Data_主属性.判断_高度 = 0;
            }
        }
        else
        {
            属性_降落速度 = 4;
        }

        // Speed is zeroed each frame and only the fly case sets it, so every other state holds the
        // unit in place horizontally.
        Data_主属性.移动_当前速度 = 0;
        switch (Data_主属性.动画_当前动画)
        {
            case "yj":
                break;
            case "idle":
                if (Data_主属性.判断_当前目标 != null)
                {
                    // An attack starts only from idle, on the ground, with a target and a full
                    // timer. Resetting the timer to a value between -0.1 and 0.1 slightly
                    // desynchronises units that attack together.
                    if (Data_主属性.攻击_间隔 >= Data_主属性.攻击_间隔上限 && Data_主属性.判断_高度 <= 0)
                    {
                        // Clearing 动画_播放动画 makes 更新_动画更新 call SetAnimation again, even if the name
                        // matches.
                        Data_主属性.动画_播放动画 = "";
                        Data_主属性.动画_当前动画 = "attack";
                        Data_主属性.攻击_间隔 = UnityEngine.Random.Range(-0.1f, 0.1f);
                    }
                }
                else
                {
                    Data_主属性.动画_播放动画 = "";
                    Data_主属性.动画_当前动画 = "fly";
                }
                break;
            case "fly":
                // With a target, the unit descends at 10 per second and then switches to idle. The
                // break inside this branch skips the horizontal move below, so the unit stops
                // moving forward while it descends.
                if (Data_主属性.判断_当前目标 != null)
                {
                    if (Data_主属性.判断_高度 > 0)
                    {
                        if (Data_主属性.状态_全局动画 * Data_主属性.状态_移动动画 > 0)
                        {
                            Data_主属性.判断_高度 -= Time.deltaTime * Manager_游戏管理器.GetManager.游戏属性_游戏速度 * 10;
                            if (Data_主属性.判断_高度 < 0)
                            {
                                Data_主属性.判断_高度 = 0;
                            }
                        }
                    }
                    else
                    {
                        Data_主属性.动画_播放动画 = "";
                        Data_主属性.动画_当前动画 = "idle";
                    }

                    break;
                }
                else
                {
                    // Without a target, height is pulled toward 2.5 from either side at 10 per
                    // second and clamped so it never overshoots. This happens only while movement
                    // is not frozen.
                    if (Data_主属性.判断_高度 > 2.5f)
                    {
                        if (Data_主属性.状态_全局动画 * Data_主属性.状态_移动动画 > 0)
                        {
                            Data_主属性.判断_高度 -= Time.deltaTime * Manager_游戏管理器.GetManager.游戏属性_游戏速度 * 10;
                            if (Data_主属性.判断_高度 < 2.5f)
                            {
                                Data_主属性.判断_高度 = 2.5f;
                            }
                        }
                    }
                    if (Data_主属性.判断_高度 < 2.5f)
                    {
                        if (Data_主属性.状态_全局动画 * Data_主属性.状态_移动动画 > 0)
                        {
                            Data_主属性.判断_高度 += Time.deltaTime * Manager_游戏管理器.GetManager.游戏属性_游戏速度 * 10;
                            if (Data_主属性.判断_高度 > 2.5f)
                            {
                                Data_主属性.判断_高度 = 2.5f;
                            }
                        }
                    }
                }

                Data_主属性.移动_当前速度 = Data_主属性.移动_移动速度 * Data_主属性.属性_尺寸 * Data_主属性.状态_全局动画 * Data_主属性.状态_移动动画;

                // Translation uses the forward direction, not the current facing, and is scaled by
                // size, the movement multipliers and game speed.
                transform.Translate(new Vector3(Data_主属性.移动_前进方向, 0, 0) * Data_主属性.移动_当前速度 * Time.deltaTime * Manager_游戏管理器.GetManager.游戏属性_游戏速度);
                break;
            case "attack":

                if (Data_主属性.状态_无法攻击)
                {
                    Data_主属性.动画_播放动画 = "";
                    Data_主属性.动画_当前动画 = "idle";
                }
                break;
            case "death":
                // A dying unit keeps descending to the ground at 10 per second, but only while its
                // movement multipliers are positive.
                if (Data_主属性.判断_高度 > 0)
                {
                    if(Data_主属性.状态_全局动画 * Data_主属性.状态_移动动画 > 0)
                    {
                        Data_主属性.判断_高度 -= Time.deltaTime * Manager_游戏管理器.GetManager.游戏属性_游戏速度 * 10;
                        if (Data_主属性.判断_高度 < 0)
                        {
                            Data_主属性.判断_高度 = 0;
                        }
                    }
                }
                break;
        }
    }
    public void 更新_动画更新()
    {
        // The root is mirrored on x by the facing sign, and the skeleton is offset upward by the
        // height, so height is purely visual and does not change transform.position.
        Data_主属性.transform.localScale = new Vector3(Data_主属性.移动_当前方向 * Data_主属性.属性_尺寸, Data_主属性.属性_尺寸, Data_主属性.属性_尺寸);
        Data_主属性.Data_Ske.transform.localPosition = new Vector2(0, Data_主属性.判断_高度);
        if (Data_主属性.动画_当前动画 != Data_主属性.动画_播放动画)
        {
            Data_主属性.动画_播放动画 = Data_主属性.动画_当前动画;

            int 动作随机 = 0;
            switch (Data_主属性.动画_播放动画)
            {
                case "walk":
                    // UnityEngine.Random.Range with int arguments excludes the maximum, so
                    // Range(0, 1) is always 0 and every Spine animation name requested ends in
                    // "0", for example "attack0".
                    动作随机 = UnityEngine.Random.Range(0, 1);
                    break;
                case "attack":
                    动作随机 = UnityEngine.Random.Range(0, 1);
                    break;
                case "death":
                    动作随机 = UnityEngine.Random.Range(0, 1);
                    break;
                case "bhit":
                    动作随机 = UnityEngine.Random.Range(0, 1);
                    break;
                case "hit":
                    动作随机 = UnityEngine.Random.Range(0, 1);
                    break;
            }

            bool 循环 = false;
            // Only idle, walk, yj and fly loop. The others are one-shot and must end through their
            // Spine events (HIT_END, ATTACK_END, DEATH_END) to change state.
            if (Data_主属性.动画_播放动画 == "idle" || Data_主属性.动画_播放动画 == "walk" || Data_主属性.动画_播放动画 == "yj" || Data_主属性.动画_播放动画 == "fly")
            {
                循环 = true;
            }
            var 条目 = Data_主属性.Data_Ske.AnimationState.SetAnimation(0, Data_主属性.动画_播放动画 + 动作随机.ToString(), 循环);
            if (Data_主属性.动画_播放动画 == "hit" || Data_主属性.动画_播放动画 == "bhit" || Data_主属性.动画_播放动画 == "yj")
            {
                条目.MixDuration = 0.05f;
            }
        }

        switch (Data_主属性.动画_播放动画)
        {
            case "idle":
                // TimeScale is recomputed every frame with a fresh random factor, so playback
                // speed jitters within the range instead of staying fixed per clip.
                Data_主属性.Data_Ske.AnimationState.TimeScale = Data_主属性.状态_全局动画 * Data_主属性.状态_移动动画 * Manager_游戏管理器.GetManager.游戏属性_游戏速度 * UnityEngine.Random.Range(0.8f, 1.2f);
                break;
            case "fly":
                Data_主属性.Data_Ske.AnimationState.TimeScale = Data_主属性.状态_全局动画 * Data_主属性.状态_移动动画 * Manager_游戏管理器.GetManager.游戏属性_游戏速度 * UnityEngine.Random.Range(1.1f, 1.5f);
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
            case "death":
                Data_主属性.Data_Ske.AnimationState.TimeScale = Data_主属性.状态_全局动画 * Data_主属性.状态_移动动画 * Manager_游戏管理器.GetManager.游戏属性_游戏速度 * UnityEngine.Random.Range(0.8f, 1.2f);
                break;
            case "attack":
                Data_主属性.Data_Ske.AnimationState.TimeScale = Data_主属性.状态_全局动画 * Data_主属性.状态_攻击动画 * Manager_游戏管理器.GetManager.游戏属性_游戏速度 * UnityEngine.Random.Range(1, 1.4f);
                break;
        }
    }
    public void 更新_层更新()
    {
        // Sort order is y times -100, truncated to an int. At y = 1.25 the order is -125, so units
        // lower on screen draw in front of higher ones.
        Data_主属性.Data_Ske.GetComponent<SortingGroup>().sortingOrder = (int)(transform.position.y * -100);
    }


    public void 更新_目标集判断()
    {
        // A row of 0 skips the scan entirely. Each candidate that passes the check replaces the
        // current target, and the check rejects any candidate that is not strictly closer. The
        // loop therefore ends holding the nearest valid unit, or the previous target if that one
        // is still nearest.
        if (Data_主属性.判断_行 != 0)
        {
            List<Data_单位主属性> 目标集 = Manager_游戏管理器.GetManager.单位集_获取(Data_主属性.判断_行);
            for (int i = 0; i < 目标集.Count; i++)
            {
                if (目标集[i] != null && 判断_目标判断(目标集[i]) == true)
                {
                    Data_主属性.判断_当前目标 = 目标集[i];
                }
            }
        }
    }
    #endregion
    #region 判断方法
    /// <summary>
    /// Accepts a unit only if it is alive, in another faction, detectable, at ground, low-air or
    /// low height class, not behind the facing direction, within attack range, and in the same row.
    /// When a current target already exists, a different candidate must also be strictly closer.
    /// </summary>
    private bool 判断_目标判断(Data_单位主属性 data)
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
        // Reach is the x gap minus the target's scaled collision radius, compared with the attack
        // range times own size. For example, at x 0 with range 1 and size 1, a target at x 1.5
        // with radius 0.6 and size 1 gives 1.5 - 0.6 = 0.9, which is within range.
        if (Mathf.Abs(transform.position.x - data.transform.position.x) - (data.判断_碰撞范围 * data.属性_尺寸) > Data_主属性.攻击_范围 * Data_主属性.属性_尺寸)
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
                if (Mathf.Abs(transform.position.x - data.transform.position.x) - (data.判断_碰撞范围 * data.属性_尺寸) >= Mathf.Abs(transform.position.x - Data_主属性.判断_当前目标.transform.position.x) - Data_主属性.判断_当前目标.判断_碰撞范围 * Data_主属性.判断_当前目标.属性_尺寸)
                {
                    return false;
                }
            }
        }
        return true;
    }
    private void 响应_事件响应(TrackEntry Track, Spine.Event E)
    {
        switch (E.String)
        {
            case "DEATH_END":
                Destroy(gameObject);
                break;
            case "CB":
                输出.输出_音效(音效_翅膀[UnityEngine.Random.Range(0, 音效_翅膀.Count)]);
                break;
            case "HIT_END":
                Data_主属性.动画_当前动画 = "idle";
                break;
            case "ATTACK_END":
                Data_主属性.动画_当前动画 = "idle";
                break;
            case "ATTACK":
                // The hit lands only while health is above the corpse threshold. Targets are
                // rescanned right at the hit frame, so the damage goes to whoever is nearest and
                // valid at that moment.
                if (Data_主属性.抗性_生命值 > Data_主属性.抗性_生命值_尸体)
                {
                    更新_目标集判断();
                    if (Data_主属性.判断_当前目标 != null)
                    {
                        // One random factor between 0.75 and 1.25 scales both force and knockback.
                        // Damage is (base + added) times the modifier, for example (10 + 2) × 1.5
                        // = 18, and armour break and penetration are combined the same way.
                        float 独立随机 = UnityEngine.Random.Range(0.75f,1.25f);
                        输出.输出_伤害(Data_主属性.判断_当前目标.gameObject, gameObject, (Data_主属性.攻击_伤害 + Data_主属性.状态_附加_攻击伤害) * Data_主属性.状态_修正_攻击伤害, Data_主属性.攻击_力度 * 独立随机, Data_主属性.攻击_击退 * 独立随机, Data_主属性.移动_当前方向, 伤害_属性类型.物理, 伤害_弹药类型.近战,(Data_主属性.攻击_破甲比例 + Data_主属性.状态_附加_破甲比例)*Data_主属性.状态_修正_破甲比例,Data_主属性.攻击_防具穿透 * Data_主属性.状态_修正_防具穿透);
                        输出.输出_音效(音效_攻击[UnityEngine.Random.Range(0, 音效_攻击.Count)]);
                    }
                }
                break;
        }
    }
    #endregion
}
