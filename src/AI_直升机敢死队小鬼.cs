/*
 * Drives one Spine-animated flying unit through the shared Data_主属性 record. Update runs the
 * health, state, animation and sorting steps in that order each frame. A repeating invoke set up
 * in Start scans the unit's row for a target. Spine events call back into 响应_事件响应, which fires the
 * bullet on "ATTACK" and returns to idle on the end events. 更新_状态更新 moves the string 动画_当前动画
 * between states, and 更新_动画更新 plays a clip only when that string differs from 动画_播放动画. 事件响应_伤害
 * adds up incoming force and switches to hit or bhit once a threshold is passed.
 */
using System.Collections.Generic;
using UnityEngine;
using Spine;
using Spine.Unity;

public class AI_直升机敢死队小鬼 : MonoBehaviour {

    // =================================== 组件 ==============================================

    [Header("组件")]
    public Data_单位主属性 Data_主属性;

    // =================================== 属性 ==============================================

    [Header("属性")]
    public float 属性_降落速度;

    // =================================== 物体 ==============================================

    [Header("物体")]
    public GameObject 物体_死亡;
    public List<GameObject> 物体_碎片 = new List<GameObject>();
    public GameObject 物体_子弹;

    // =================================== 音效 ==============================================

    [Header("音效")]
    public List<AudioClip> 音效_攻击 = new List<AudioClip>();
    public List<AudioClip> 音效_死亡 = new List<AudioClip>();

    // =================================== 开始 ==============================================

    void Start() {

        var manager = Manager_游戏管理器.GetManager;

        if (manager != null) {

            // The first scan delay is the manager's shared 检测单位_时间点. Each starting unit pushes it
            // forward by one frame time and wraps it to 0 past 检测单位_时间上限, so units started on
            // different frames scan at staggered offsets.
            InvokeRepeating("更新_目标集判断", manager.检测单位_时间点, manager.检测单位_时间间隔);

            manager.检测单位_时间点 = manager.检测单位_时间点 + Time.deltaTime;

            if (manager.检测单位_时间点 > manager.检测单位_时间上限) {

                manager.检测单位_时间点 = 0;

            }

        }

        Data_主属性.动画_当前动画 = "idle";

        // Track 1 carries the attack overlay ("attack0" from idle); setting the looping "null"
        // clip there is how the code ends it, with a 0.05 s mix.
        Data_主属性.Data_Ske.AnimationState.SetAnimation(1, "null", true).MixDuration = 0.05f;

        Data_主属性.Data_Ske.AnimationState.Event += new Spine.AnimationState.TrackEntryEventDelegate(响应_事件响应);

        //----更新------
        Update();

        // Update runs once here so scale, height, clip and sort order are applied before the first
        // frame, and only then is 状态_初始化 set.
        Data_主属性.状态_初始化 = true;

    }

    // =================================== 更新 ==============================================

    void Update() {

        //-----------------------
        更新_生命值更新();
        // Destroy in the health step only takes effect after this frame, so the state, animation
        // and layer steps still run once for a unit that just died.
        更新_状态更新();
        更新_动画更新();
        更新_层更新();

    }

    // ==================== 生命值更新 ====================

    public void 更新_生命值更新() {

        // Track 2 loops hp1 above half of 抗性_生命值_上限 and hp2 at or below half. 抗性_生命值_状态 remembers
        // which is playing, so SetAnimation runs only on a change. Example: with 上限 100, health 50
        // gives 50 <= 50, so hp2.
        if (Data_主属性.抗性_生命值_状态 != 1 && Data_主属性.抗性_生命值 > Data_主属性.抗性_生命值_上限 * 0.5f) {

            Data_主属性.抗性_生命值_状态 = 1;

            Data_主属性.Data_Ske.AnimationState.SetAnimation(2, "hp1", true);

        }

        if (Data_主属性.抗性_生命值_状态 != 2 && Data_主属性.抗性_生命值 <= Data_主属性.抗性_生命值_上限 * 0.5f) {

            Data_主属性.抗性_生命值_状态 = 2;

            Data_主属性.Data_Ske.AnimationState.SetAnimation(2, "hp2", true);

        }

        if (Data_主属性.抗性_生命值 <= 0) {

            // 音效_死亡 needs at least one clip; with an empty list the index lookup throws.
            输出.输出_音效(音效_死亡[Random.Range(0, 音效_死亡.Count)]);

            Instantiate(物体_死亡, transform.position + new Vector3(0, Data_主属性.判断_高度), Quaternion.identity);

            Destroy(gameObject);

            for (int i = 0; i < 物体_碎片.Count; i++) {

                // Fragments scatter by the int Random.Range(-2, 2), which gives -2 to 1, times
                // 属性_尺寸. Their image starts at the current height plus 0.5 to 2.5 scaled units,
                // and they fall to the unit's ground y with its facing, size and pending knock
                // velocity.
                var 碎片 = Instantiate(物体_碎片[i], transform.position + new Vector3(Random.Range(-2, 2), 0) * Data_主属性.属性_尺寸, Quaternion.identity);
                var data = 碎片.GetComponent<Data_断肢主属性>();

                data.图像.transform.localPosition = new Vector2(0, Data_主属性.判断_高度 + Random.Range(0.5f, 2.5f) * Data_主属性.属性_尺寸);
                data.Y落点 = transform.position.y;
                data.尺寸 = Data_主属性.属性_尺寸;
                data.图像.localScale = new Vector3(Data_主属性.移动_当前方向 * data.尺寸, data.尺寸, data.尺寸);
                data.X速度 = Data_主属性.部件_击飞X;
                data.Y速度 = Data_主属性.部件_击飞Y;

            }

        }

        // Knock values are cleared every frame, so they reach fragments only if death happens in
        // the frame they were set.
        Data_主属性.部件_击飞X = 0;
        Data_主属性.部件_击飞Y = 0;

    }

    // ==================== 状态更新 ====================

    public void 更新_状态更新() {

        //---- 设置方向 -----

        if (Data_主属性.动画_当前动画 == "idle" || Data_主属性.动画_当前动画 == "walk" || Data_主属性.动画_当前动画 == "attack") {

            // Facing follows 移动_前进方向 only in idle, walk and attack. Other states keep the facing
            // they had, such as the reversed one set by 事件响应_伤害.
            Data_主属性.移动_当前方向 = Data_主属性.移动_前进方向;

        }

        //---- 准备攻击 ----

        if (Data_主属性.状态_晕厥 <= 0 && Data_主属性.攻击_间隔 < Data_主属性.攻击_间隔上限) {

            // The attack timer charges only while 状态_晕厥 <= 0, scaled by the global,
            // attack-animation and game-speed factors. Idle fires once it reaches 攻击_间隔上限.
            Data_主属性.攻击_间隔 = Data_主属性.攻击_间隔 + Time.deltaTime * Data_主属性.状态_全局动画 * Data_主属性.状态_攻击动画 * Manager_游戏管理器.GetManager.游戏属性_游戏速度;

        }

        var 瞄准骨骼 = Data_主属性.Data_Ske.Skeleton.FindBone("wq");
        var 武器骨骼 = Data_主属性.Data_Ske.Skeleton.FindBone("武器");

        // With no target the aim bone points 2 scaled units forward and 1 down. With a target it
        // points from the 武器 bone, raised by the unit's height, to a quarter of the target's
        // scaled 判断_身高 above the target's height.
        Vector3 瞄准向量 = new Vector3(2 * Data_主属性.属性_尺寸 * Data_主属性.移动_当前方向, -1);

        if (Data_主属性.判断_当前目标 != null) {

            瞄准向量 = (Data_主属性.判断_当前目标.transform.position + new Vector3(0, Data_主属性.判断_当前目标.判断_高度 + Data_主属性.判断_当前目标.判断_身高 * 0.25f * Data_主属性.判断_当前目标.属性_尺寸)) - (transform.position + new Vector3(武器骨骼.X, 武器骨骼.Y + Data_主属性.判断_高度));

        }

        // X is multiplied by facing because the whole skeleton is mirrored through a negative x
        // scale in 更新_动画更新.
        瞄准骨骼.X = 瞄准向量.x * Data_主属性.移动_当前方向;
        瞄准骨骼.Y = 瞄准向量.y;

        //---- 目标重置 ----

        if (Data_主属性.判断_当前目标 != null && 判断_目标判断(Data_主属性.判断_当前目标) == false) {

            // Once 判断_目标判断 rejects the current target it is dropped, and the idle state then
            // switches to walk.
            Data_主属性.判断_当前目标 = null;

        }

        //------------------

        if (Data_主属性.状态_短路 > 0) {

            // While 状态_短路 > 0 the state is forced to yj unless death, hit or bhit is playing. When
            // it ends, yj falls back to idle.
            if (Data_主属性.动画_当前动画 != "death" && Data_主属性.动画_当前动画 != "hit" && Data_主属性.动画_当前动画 != "bhit") {

                Data_主属性.动画_当前动画 = "yj";

            }

        } else {

            if (Data_主属性.动画_当前动画 == "yj") {

                Data_主属性.动画_当前动画 = "idle";

            }

        }

        //---- 确认碰撞类型 ---- 

        if (Data_主属性.判断_高度 > 3) {

            // Collision type comes from height bands: above 3 is 无, 2 to 3 is 飞行, between 0 and 2
            // is 低空, and 0 is 地面. The normal cruising height of 3 therefore gives 飞行.
            Data_主属性.判断_碰撞类型 = 单位_碰撞类型.无;

        } else if (Data_主属性.判断_高度 >= 2) {

            Data_主属性.判断_碰撞类型 = 单位_碰撞类型.飞行;

        } else if (Data_主属性.判断_高度 > 0) {

            Data_主属性.判断_碰撞类型 = 单位_碰撞类型.低空;

        } else {

            Data_主属性.判断_碰撞类型 = 单位_碰撞类型.地面;

        }

        //--------

        if ((Data_主属性.状态_全局动画 * Data_主属性.状态_移动动画 <= 0) || Data_主属性.动画_当前动画 == "yj") {

            // If the global times movement factor is zero or less, or the state is yj, the unit
            // drops. The state becomes ds (yj is kept), fall speed grows by 10 per scaled second
            // up to 12, and height is floored at 0. Example: starting at 4, after 0.5 s at game
            // speed 1 the fall speed is 9.
            if (Data_主属性.动画_当前动画 != "yj") {

                Data_主属性.动画_当前动画 = "ds";

            }

            if (属性_降落速度 < 12) {

                属性_降落速度 = 属性_降落速度 + Time.deltaTime * Manager_游戏管理器.GetManager.游戏属性_游戏速度 * 10;

                if (属性_降落速度 > 12) {

                    属性_降落速度 = 12;

                }

            }

            Data_主属性.判断_高度 = Data_主属性.判断_高度 - Time.deltaTime * Manager_游戏管理器.GetManager.游戏属性_游戏速度 * 属性_降落速度;

            if (Data_主属性.判断_高度 < 0) {

                Data_主属性.判断_高度 = 0;

            }

        } else {

            // Outside a fall, the speed is reset so the next fall starts slowly again.
            属性_降落速度 = 4;

        }

        //---- 移动状态获取 -----
        Data_主属性.移动_当前速度 = 0;

        // Speed is zeroed every frame, and only walk sets it again.
        switch (Data_主属性.动画_当前动画) {

            //---- ds ----

            case "ds":

                //----
                if ((Data_主属性.状态_全局动画 * Data_主属性.状态_移动动画 <= 0) || Data_主属性.动画_当前动画 == "yj") {
                    // ds lasts while the fall conditions hold and turns into idle once they clear.
                    break;
                } 

                Data_主属性.动画_当前动画 = "idle";
                break;

            //---- idle ----

            case "idle":

                //---- 切换 ----

                if (Data_主属性.判断_当前目标 != null) {

                    //---- 攻击 ----

                    if (Data_主属性.攻击_间隔 >= Data_主属性.攻击_间隔上限) {

                        // The attack plays on track 1 over the looping body clip. Resetting the
                        // timer to a value within ±0.1 makes repeat shots drift apart, and the
                        // clip's ATTACK event spawns the bullet.
                        Data_主属性.Data_Ske.AnimationState.SetAnimation(1, "attack0", false).MixDuration = 0.05f;

                        Data_主属性.攻击_间隔 = Random.Range(-0.1f, 0.1f);

                    }

                } else {

                    // Clearing 动画_播放动画 makes 更新_动画更新 set the clip again on the next pass.
                    Data_主属性.动画_播放动画 = "";
                    Data_主属性.动画_当前动画 = "walk";

                }


                //------ 浮空复位 ------

                if (Data_主属性.判断_高度 > 3 && Data_主属性.状态_全局动画 * Data_主属性.状态_移动动画 > 0) {
                    // Height eases toward 3 from either side at 6 scaled units per second and is
                    // clamped so it never overshoots. walk does the same.
                    Data_主属性.判断_高度 -= Time.deltaTime * Manager_游戏管理器.GetManager.游戏属性_游戏速度 * 6;

                    if (Data_主属性.判断_高度 < 3) {

                        Data_主属性.判断_高度 = 3;

                    }
                }

                if (Data_主属性.判断_高度 < 3 && Data_主属性.状态_全局动画 * Data_主属性.状态_移动动画 > 0) {
                    Data_主属性.判断_高度 += Time.deltaTime * Manager_游戏管理器.GetManager.游戏属性_游戏速度 * 6;

                    if (Data_主属性.判断_高度 > 3) {

                        Data_主属性.判断_高度 = 3;

                    }
                }

                //---------

                break;

            //---- walk ----

            case "walk":

                //---- 切换 ----

                if (Data_主属性.判断_当前目标 != null) {

                    // A target stops walking; attacks are started only from idle.
                    Data_主属性.动画_播放动画 = "";
                    Data_主属性.动画_当前动画 = "idle";

                    break;

                }

                //------ 浮空复位 ------

                if (Data_主属性.判断_高度 > 3 && Data_主属性.状态_全局动画 * Data_主属性.状态_移动动画 > 0) {
                    Data_主属性.判断_高度 -= Time.deltaTime * Manager_游戏管理器.GetManager.游戏属性_游戏速度 * 6;

                    if (Data_主属性.判断_高度 < 3) {

                        Data_主属性.判断_高度 = 3;

                    }
                }

                if (Data_主属性.判断_高度 < 3 && Data_主属性.状态_全局动画 * Data_主属性.状态_移动动画 > 0) {
                    Data_主属性.判断_高度 += Time.deltaTime * Manager_游戏管理器.GetManager.游戏属性_游戏速度 * 6;

                    if (Data_主属性.判断_高度 > 3) {

                        Data_主属性.判断_高度 = 3;

                    }
                }

                //----

                Data_主属性.移动_当前速度 = Data_主属性.移动_移动速度 * Data_主属性.属性_尺寸 * Data_主属性.状态_全局动画 * Data_主属性.状态_移动动画;

                // The move is along world x only, in 移动_前进方向, at a speed scaled by size, animation
                // factors and game speed.
                transform.Translate(new Vector3(Data_主属性.移动_前进方向, 0, 0) * Data_主属性.移动_当前速度 * Time.deltaTime * Manager_游戏管理器.GetManager.游戏属性_游戏速度, Space.World);

                break;


            //---- 攻击 ----

            case "attack":

                //---- 攻击阶段 ----

                if (Data_主属性.状态_无法攻击) {

                    // In attack, the only exit handled here is 状态_无法攻击.
                    Data_主属性.动画_播放动画 = "";
                    Data_主属性.动画_当前动画 = "idle";

                    break;

                }

                break;

            //---- 死亡 ----

            case "death":

                if (Data_主属性.判断_高度 > 0 && Data_主属性.状态_全局动画 * Data_主属性.状态_移动动画 > 0) {
                    // A dying unit descends at 10 scaled units per second until it reaches the
                    // ground.
                    Data_主属性.判断_高度 -= Time.deltaTime * Manager_游戏管理器.GetManager.游戏属性_游戏速度 * 10;

                    if (Data_主属性.判断_高度 < 0) {

                        Data_主属性.判断_高度 = 0;

                    }
                }

                break;

            //---- yj ----

            case "yj":

                // yj does nothing here; its exit is handled by the 状态_短路 check above.
                break;

        }

    }

    // ==================== 动画更新 ====================

    public void 更新_动画更新() {

        // A negative x scale mirrors the unit so it faces left.
        Data_主属性.transform.localScale = new Vector3(Data_主属性.移动_当前方向 * Data_主属性.属性_尺寸, Data_主属性.属性_尺寸, Data_主属性.属性_尺寸);

        //---- 高度 ----

        Data_主属性.Data_Ske.transform.localPosition = new Vector2(0, Data_主属性.判断_高度);

        //---- 动画 ----

        if (Data_主属性.动画_当前动画 != Data_主属性.动画_播放动画) {

            Data_主属性.动画_播放动画 = Data_主属性.动画_当前动画;

            int 动画index = 0;

            switch (Data_主属性.动画_播放动画) {

                case "walk":

                    // Random.Range with ints excludes the upper bound, so (0, 1) always yields 0
                    // and clip names end in "0", such as "walk0".
                    动画index = Random.Range(0, 1);

                    break;

                case "attack":

                    动画index = Random.Range(0, 1);

                    break;

                case "death":

                    动画index = Random.Range(0, 1);

                    break;

                case "bhit":

                    动画index = Random.Range(0, 1);

                    break;

                case "hit":

                    动画index = Random.Range(0, 1);

                    break;

            }

            bool cycle = false;

            // Only idle, walk, yj and fly loop. Other clips play once and rely on their end events
            // to return to idle.
            if (Data_主属性.动画_播放动画 == "idle" || Data_主属性.动画_播放动画 == "walk" || Data_主属性.动画_播放动画 == "yj" || Data_主属性.动画_播放动画 == "fly") {

                cycle = true;

            }

            if (Data_主属性.动画_播放动画 != "idle" && Data_主属性.动画_播放动画 != "walk") {

                // Any state other than idle or walk clears track 1, so an attack overlay cannot
                // carry on into hit or death.
                Data_主属性.Data_Ske.AnimationState.SetAnimation(1, "null", true).MixDuration = 0.05f;

            }

            var state = Data_主属性.Data_Ske.AnimationState.SetAnimation(0, Data_主属性.动画_播放动画 + 动画index.ToString(), cycle);

            if (Data_主属性.动画_播放动画 == "hit" || Data_主属性.动画_播放动画 == "bhit" || Data_主属性.动画_播放动画 == "yj") {

                // Hit states and yj use a 0.05 s mix, so the reaction shows almost at once.
                state.MixDuration = 0.05f;

            }

        }

        // TimeScale is recomputed every frame with random jitter. attack uses 状态_攻击动画 and the
        // other states use 状态_移动动画. ds has no case here, so it keeps the previous scale.
        switch (Data_主属性.动画_播放动画) {

            //---- idle ----

            case "idle":

                Data_主属性.Data_Ske.AnimationState.TimeScale = Data_主属性.状态_全局动画 * Data_主属性.状态_移动动画 * Manager_游戏管理器.GetManager.游戏属性_游戏速度 * Random.Range(0.8f, 1.2f);

                break;

            //---- walk ----

            case "walk":

                Data_主属性.Data_Ske.AnimationState.TimeScale = Data_主属性.状态_全局动画 * Data_主属性.状态_移动动画 * Manager_游戏管理器.GetManager.游戏属性_游戏速度 * Random.Range(1.1f, 1.5f);

                break;

            //---- 攻击 ----

            case "attack":

                Data_主属性.Data_Ske.AnimationState.TimeScale = Data_主属性.状态_全局动画 * Data_主属性.状态_攻击动画 * Manager_游戏管理器.GetManager.游戏属性_游戏速度 * Random.Range(1f, 1.4f);

                break;

            //---- 受击 ----

            case "bhit":

                Data_主属性.Data_Ske.AnimationState.TimeScale = Data_主属性.状态_全局动画 * Data_主属性.状态_移动动画 * Manager_游戏管理器.GetManager.游戏属性_游戏速度 * Random.Range(0.8f, 1.2f);

                break;

            //---- 受击 ----

            case "hit":

                Data_主属性.Data_Ske.AnimationState.TimeScale = Data_主属性.状态_全局动画 * Data_主属性.状态_移动动画 * Manager_游戏管理器.GetManager.游戏属性_游戏速度 * Random.Range(0.8f, 1.2f);

                break;

            //---- yj ----

            case "yj":

                Data_主属性.Data_Ske.AnimationState.TimeScale = Data_主属性.状态_全局动画 * Data_主属性.状态_移动动画 * Manager_游戏管理器.GetManager.游戏属性_游戏速度 * Random.Range(0.8f, 1.2f);

                break;

            //---- 死亡 ----

            case "death":

                Data_主属性.Data_Ske.AnimationState.TimeScale = Data_主属性.状态_全局动画 * Data_主属性.状态_移动动画 * Manager_游戏管理器.GetManager.游戏属性_游戏速度 * Random.Range(0.8f, 1.2f);

                break;

        }

    }

    // ==================== 层更新 ==================== 

    public void 更新_层更新() {

        // Sort order is -100 times y, so units lower on screen draw in front. Example: y 1.25
        // gives -125, and the int cast truncates toward zero.
        Data_主属性.Data_Ske.GetComponent<UnityEngine.Rendering.SortingGroup>().sortingOrder = (int)(transform.position.y * -100);


    }

    // ================================ 功能 ==============================================

    public void 更新_目标集判断() {

        // A row value of 0 skips scanning.
        if (Data_主属性.判断_行 != 0) {

            var list = Manager_游戏管理器.GetManager.单位集_获取(Data_主属性.判断_行);

            for (int i = 0; i < list.Count; i++) {

                if (list[i] != null) {

                    if (判断_目标判断(list[i])) {

                        // Each accepted unit is strictly nearer than the current target, because
                        // of the last check in 判断_目标判断. The loop therefore ends on the nearest
                        // passing unit, and on a tie the earlier one is kept.
                        Data_主属性.判断_当前目标 = list[i];

                    }
                    
                }

            }

        }

    }

    private bool 判断_目标判断(Data_单位主属性 data) {

        if (data.抗性_生命值 <= 0) {

            return false;

        }

        if (Data_主属性.判断_阵营 == data.判断_阵营) {

            // Units of the same 判断_阵营 are never targets.
            return false;

        }

        //---- 检测 ----

        if (data.无法检测_真实 || data.无法检测_隐形 || data.无法检测_近战) {

            return false;

        }

        //---- 碰撞类型 ----

        if (data.判断_碰撞类型 != 单位_碰撞类型.地面 && data.判断_碰撞类型 != 单位_碰撞类型.飞行 && data.判断_碰撞类型 != 单位_碰撞类型.低空 && data.判断_碰撞类型 != 单位_碰撞类型.低矮) {

            // Only 地面, 飞行, 低空 and 低矮 units can be targeted, so one at 无 height is skipped.
            return false;

        }

 

        //---- 方向 ----

        if (Data_主属性.移动_当前方向 > 0) {

            //---- 右 ----

            if (data.transform.position.x + data.判断_碰撞范围 < transform.position.x + 2) {

                // Facing right, the target's edge (x plus unscaled 判断_碰撞范围) must be at least 2
                // past the unit. Example: unit at 0 with radius 1, a target at 1.5 gives 2.5,
                // which passes, while one at 0.5 gives 1.5, which is rejected.
                return false;

            }

        } else {

            //---- 左 ----

            if (data.transform.position.x - data.判断_碰撞范围 > transform.position.x - 2) {

                // Facing left, the same 2-unit rule applies, mirrored.
                return false;

            }

        }

        //---- 范围 ----

        if (Mathf.Abs(transform.position.x - data.transform.position.x) - data.判断_碰撞范围 * data.属性_尺寸 > Data_主属性.攻击_范围 * Data_主属性.属性_尺寸 || data.判断_行 != Data_主属性.判断_行) {

            // Edge distance, meaning x distance minus the target's scaled radius, must be within
            // 攻击_范围 times own size, and the rows must match. Example: distance 10, radius 1, size
            // 1 and range 8 give 9 > 8, so it is rejected.
            return false;

        }

        //---- 如果已经有目标 且 目标和上一目标远 则不取代 -----

        if (Data_主属性.判断_当前目标 != null && data != Data_主属性.判断_当前目标 && Mathf.Abs(transform.position.x - data.transform.position.x) - data.判断_碰撞范围 * data.属性_尺寸 >= Mathf.Abs(transform.position.x - Data_主属性.判断_当前目标.transform.position.x) - Data_主属性.判断_当前目标.判断_碰撞范围 * Data_主属性.判断_当前目标.属性_尺寸) {

            // A different candidate replaces the current target only if its edge distance is
            // strictly smaller.
            return false;

        }

        //----

        return true;

    }

    // ============================================ 响应 ============================================

    private void 响应_事件响应(TrackEntry Track, Spine.Event E) {

        switch (E.String) {

            case "DEATH_END":

                // DEATH_END removes the unit.
                Destroy(gameObject);

                break;

            case "HIT_END":

                Data_主属性.动画_当前动画 = "idle";

                break;

            case "ATTACK_END":

                Data_主属性.动画_当前动画 = "idle";
                // ATTACK_END returns to idle and clears the attack overlay on track 1.
                Data_主属性.Data_Ske.AnimationState.SetAnimation(1, "null", true).MixDuration = 0.05f;

                break;


            case "ATTACK":

                //---- 寻找目标 ----

                更新_目标集判断();

                // The target is rescanned before firing. The sound plays even if no target is
                // found, but a bullet spawns only with one.
                输出.输出_音效(音效_攻击[Random.Range(0, 音效_攻击.Count)]);

                //----- 造成伤害 -----

                if (Data_主属性.判断_当前目标 != null) {

                    var 开火骨骼 = Data_主属性.Data_Ske.Skeleton.FindBone("开火");

                    //----

                    Vector3 子弹位置 = transform.position + new Vector3(开火骨骼.WorldX * Data_主属性.移动_当前方向 * Data_主属性.属性_尺寸, 开火骨骼.WorldY * Data_主属性.属性_尺寸);

                    // The bullet is placed on the unit's ground line, and its visual height,
                    // meaning the mirrored and scaled muzzle offset plus the unit's height, goes
                    // into 判断_高度.
                    float 子弹高度 = 子弹位置.y - transform.position.y + Data_主属性.判断_高度;

                    子弹位置 = new Vector3(子弹位置.x, transform.position.y);

                    //----

                    Data_子弹主属性 subBullet = Instantiate(物体_子弹, 子弹位置, Quaternion.identity).GetComponent<Data_子弹主属性>();

                    subBullet.判断_阵营 = Data_主属性.判断_阵营;

                    //----

                    输出.输出_阵营_子弹(subBullet, subBullet.判断_阵营);

                    //----

                    subBullet.攻击_伤害 = (Data_主属性.攻击_伤害 + Data_主属性.状态_附加_攻击伤害) * Data_主属性.状态_修正_攻击伤害;

                    // One random factor from 0.75 to 1.25 is shared by knockback and force; damage
                    // is not randomized.
                    var 攻击随机乘数 = Random.Range(0.75f, 1.25f);

                    subBullet.攻击_击退 = Data_主属性.攻击_击退 * 攻击随机乘数;
                    subBullet.攻击_力度 = Data_主属性.攻击_力度 * 攻击随机乘数;

                    //----

                    subBullet.攻击_破甲比例 = (Data_主属性.攻击_破甲比例 + Data_主属性.状态_附加_破甲比例) * Data_主属性.状态_修正_破甲比例;
                    subBullet.攻击_防具穿透 = Data_主属性.攻击_防具穿透 * Data_主属性.状态_修正_防具穿透;

                    //-----

                    subBullet.判断_行 = Data_主属性.判断_行;

                    // The bullet gets 1 health and 1 maximum health.
                    subBullet.抗性_生命值 = 1;
                    subBullet.抗性_生命值_上限 = 1;

                    subBullet.移动_移动方向 = new Vector2(Data_主属性.移动_当前方向, 0);

                    subBullet.判断_高度 = 子弹高度;

                    subBullet.移动_移动速度 = 12;
                    // The vertical speed is chosen so the bullet meets the target's aim height
                    // after covering the x gap at 12 units per second. Example: aim 1, bullet
                    // height 4 and gap 6 give a time of 0.5, so (1-4)/0.5 = -6.
                    subBullet.移动_Y速度 = (Data_主属性.判断_当前目标.判断_高度 + Data_主属性.判断_当前目标.判断_身高 * 0.25f * Data_主属性.判断_当前目标.属性_尺寸 - subBullet.判断_高度) / (Mathf.Abs(transform.position.x - Data_主属性.判断_当前目标.transform.position.x) / subBullet.移动_移动速度);
                    // The bullet sprite's up axis is turned along its velocity.
                    subBullet.Data_Ske.transform.up = new Vector3(subBullet.移动_移动方向.x * subBullet.移动_移动速度, subBullet.移动_Y速度).normalized;

                    subBullet.移动_前进方向 = Data_主属性.移动_当前方向;

                    subBullet.碰撞_碰撞箱上位置 = transform.position.x;
                    // The collision box update runs after its anchor x is set to the shooter's
                    // position.
                    subBullet.更新_碰撞箱更新();

                    subBullet.transform.localScale = new Vector3(1, 1, 1);

                }

                break;





        }

    }

    // ============================================ 事件响应 ====================================================

    public void 事件响应_伤害(object[] A) {

        // A is positional: 1 is the source, 2 damage, 3 force, 4 knockback, 5 direction, 6 and 7
        // the enums. The float slots must hold boxed floats or the casts throw.
        GameObject 来源 = (GameObject)A[1];
        float 伤害 = (float)A[2];
        float 力度 = (float)A[3];
        float 击退 = (float)A[4];
        float 方向 = (float)A[5];

        伤害_属性类型 属性类型 = (伤害_属性类型)A[6];
        伤害_弹药类型 弹药类型 = (伤害_弹药类型)A[7];

        //---------

        float 防具力度 = 0;

        if (Data_主属性.抗性_防具_生命值 > 0) {

            // Armour force counts only while armour health remains.
            防具力度 = Data_主属性.抗性_防具_力度;

        }

        //---- 受击 ----

        Data_主属性.抗性_累计力度 += 力度;

        //---------

        if (Data_主属性.动画_当前动画 != "ty") {

            // Force above twice the resistance gives bhit with knockback ×4, and above once gives
            // hit with ×2. Example: resistance 10 and no armour give bhit at 25 and hit at 15. The
            // accumulator resets after either, and in "ty" force only accumulates.
            if (Data_主属性.抗性_累计力度 > (Data_主属性.抗性_力度 + 防具力度) * 2) {

                输出.输出_击退(this.gameObject, 击退 * 4, 方向);

                //----

                Data_主属性.动画_播放动画 = "";
                Data_主属性.动画_当前动画 = "bhit";

                //----

                if (Data_主属性.抗性_生命值 > Data_主属性.抗性_生命值_尸体) {

                    // The unit turns to face against the hit direction only while health is above
                    // 抗性_生命值_尸体.
                    Data_主属性.移动_当前方向 = -方向;

                }

                //----

                Data_主属性.抗性_累计力度 = 0;

            } 

            // The != "bhit" check stops a hit from overriding a bhit in progress.
            if (Data_主属性.抗性_累计力度 > Data_主属性.抗性_力度 + 防具力度 && Data_主属性.动画_当前动画 != "bhit") {

                输出.输出_击退(this.gameObject, 击退 * 2, 方向);

                //----

                Data_主属性.动画_播放动画 = "";
                Data_主属性.动画_当前动画 = "hit";

                //----

                if (Data_主属性.抗性_生命值 > Data_主属性.抗性_生命值_尸体) {

                    Data_主属性.移动_当前方向 = -方向;

                }

                //----

                Data_主属性.抗性_累计力度 = 0;

            }

        }
    }

}
