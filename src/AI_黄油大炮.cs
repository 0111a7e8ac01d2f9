/*
 * Drives a Spine-animated cannon that lobs shells at a point handed to it from outside, not at a
 * target it picks itself. Start staggers a repeating target scan, chooses redy or idle and
 * subscribes to Spine events. Each frame, Update decays accumulated force, runs the state machine,
 * plays the wanted clip on track 0 and sets the sort order. 状态_炮弹 tracks whether a shell is
 * loaded: an empty cannon with a full cooldown enters tz, whose TZ event reloads it, and 事件响应_炮击
 * forces attack, whose ATTACK event fires and empties it. Incoming force adds to a decaying total
 * that triggers hit or bhit.
 */
using System.Collections.Generic;
using UnityEngine;


using UnityEngine.Rendering;


using Spine.Unity;
using Spine;

public class AI_黄油大炮 : MonoBehaviour
{
    [Header("组件")]
    public Data_单位主属性 Data_主属性;

    [Header("音效")]
    public List<AudioClip> 音效_攻击 = new List<AudioClip>();
    public List<AudioClip> 音效_填装 = new List<AudioClip>();

    [Header("物体")]
    public GameObject 物体_子弹;

    /// <summary>
    /// World point the next shell flies to; set by 事件响应_炮击 and read when the ATTACK event fires.
    /// </summary>
    [Header("位置")]
    public Vector3 位置_攻击位置;

    /// <summary>
    /// True while a shell is loaded. It picks the pd1 or pd2 overlay and decides whether idle moves
    /// on to reloading.
    /// </summary>
    [Header("状态")]
    public bool 状态_炮弹 = true;

    void Start()
    {
        Manager_游戏管理器 Manager = Manager_游戏管理器.GetManager;
        if (Manager != null)
        {
            // Same staggered scheduling: the first call is delayed by the manager's shared time
            // point, which each unit then advances and wraps.
            InvokeRepeating("更新_目标集判断", Manager.检测单位_时间点, Manager.检测单位_时间间隔);
            Manager.检测单位_时间点 += Time.deltaTime;
            if (Manager.检测单位_时间点 > Manager.检测单位_时间上限)
                Manager.检测单位_时间点 = 0;
        }

        // Only a fresh unit outside sandbox mode plays redy; otherwise it starts idle.
        if (Data_主属性.状态_初始化 == false && Manager_UI管理器.GetManager.沙盒_沙盒模式 == false)
        {
            Data_主属性.动画_当前动画 = "redy";
        }
        else
            Data_主属性.动画_当前动画 = "idle";

        // The switch uses each Spine event's String payload, not its name, to pick the case.
        Data_主属性.Data_Ske.AnimationState.Event += 响应_事件响应;


        // One Update runs now so scale, position, overlay and the first clip apply at once. 状态_初始化
        // is set afterwards, so later Starts skip redy.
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

    void 更新_生命值更新()
    {
        if (Data_主属性.抗性_累计力度 > 0)
        {
            // Each frame, accumulated force loses the fraction dt/3 × game speed of itself. For
            // example, 30 at dt 0.02 loses about 0.2, so only hits that land close together stack
            // up.
            Data_主属性.抗性_累计力度 = Mathf.Lerp(Data_主属性.抗性_累计力度, 0, Time.deltaTime / 3 * Manager_游戏管理器.GetManager.游戏属性_游戏速度);
        }

        if (Data_主属性.抗性_生命值 <= 0)
            Data_主属性.动画_当前动画 = "death";

        // Track 2 shows the loaded or empty shell overlay, looping, on top of the body clip on
        // track 0, and it is reassigned every frame.
        if (状态_炮弹)
        {
            Data_主属性.Data_Ske.AnimationState.SetAnimation(2, "pd1", true);
        }
        else
        {
            Data_主属性.Data_Ske.AnimationState.SetAnimation(2, "pd2", true);
        }
    }

    public void 更新_状态更新()
    {
        // Only idle and attack snap the facing back to forward.
        if (Data_主属性.动画_当前动画 == "idle" || Data_主属性.动画_当前动画 == "attack")
        {
            Data_主属性.移动_当前方向 = Data_主属性.移动_前进方向;
        }

        if (Data_主属性.攻击_间隔 < Data_主属性.攻击_间隔上限)
        {
            Data_主属性.攻击_间隔 +=
                Time.deltaTime * Data_主属性.状态_全局动画 * Data_主属性.状态_攻击动画 * Manager_游戏管理器.GetManager.游戏属性_游戏速度;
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
			if (Data_主属性.动画_当前动画 != "death" && Data_主属性.动画_当前动画 != "hit" && Data_主属性.动画_当前动画 != "bhit")
			Data_主属性.动画_当前动画 = "yj";
        }
        else if (Data_主属性.动画_当前动画 == "yj")
        {
            Data_主属性.动画_当前动画 = "idle";
        }

        switch (Data_主属性.动画_当前动画)
        {
            case "idle":
                    // An empty cannon with a full cooldown starts reloading (tz). Firing is not
                    // started here but by 事件响应_炮击.
                    if (状态_炮弹 == false && Data_主属性.攻击_间隔 >= Data_主属性.攻击_间隔上限 )
                        {
                            Data_主属性.动画_播放动画 = "";
                            Data_主属性.动画_当前动画 = "tz";
                            break;
                        }
                break;
            // tz and cp wait for their _END events to return to idle.
            case "tz":
                break;
            case "cp":
                break;
            case "attack":
                // If attacking becomes blocked before the ATTACK event, the cannon returns to idle
                // still loaded.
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
        // Mirrors the unit by its facing and lifts the skeleton to 判断_高度.
        Data_主属性.transform.localScale = new Vector3(Data_主属性.移动_当前方向 * Data_主属性.属性_尺寸, Data_主属性.属性_尺寸, Data_主属性.属性_尺寸);
        Data_主属性.Data_Ske.transform.localPosition = new Vector2(0, Data_主属性.判断_高度);

        // The integer Random.Range(0,1) excludes 1, so every suffix is 0 and clips play as, for
        // example, attack0 or idle0.
        if (Data_主属性.动画_当前动画 != Data_主属性.动画_播放动画)
        {
            Data_主属性.动画_播放动画 = Data_主属性.动画_当前动画;
            int 动作随机 = 0;
            switch (Data_主属性.动画_播放动画)
            {
                case "attack":
                    动作随机 = Random.Range(0,1);
                    break;
                case "death":
                    动作随机 = Random.Range(0,1);
                    break;
                    case "bhit":
                    动作随机 = Random.Range(0,1);
                    break;
                case "hit":
                    动作随机 = Random.Range(0,1);
                    break;
                    case "cp":
                    动作随机 = Random.Range(0,1);
                    break;
            }
            // Only idle and yj loop; the other clips run once and rely on their _END events to
            // move on.
            bool 状态_循环 = false;
            switch (Data_主属性.动画_播放动画)
            {
                case "idle":
                    状态_循环 = true;
                    break;
                case "yj":
                    状态_循环 = true;
                    break;
            }
            // Setting track 0 replaces its current clip. Hit, bhit and yj get a 0.05 s mix, so the
            // reaction shows almost at once.
            TrackEntry 条目 = Data_主属性.Data_Ske.AnimationState.SetAnimation(0, Data_主属性.动画_播放动画 + 动作随机.ToString(), 状态_循环);
            switch (Data_主属性.动画_播放动画)
            {
                case "hit":
                    条目.MixDuration = 0.05f;
                    break;
                case "bhit":
                    条目.MixDuration = 0.05f;
                    break;
                case "yj":
                    条目.MixDuration = 0.05f;
                    break;
            }
        }

        // AnimationState.TimeScale applies to all tracks, including the overlay on track 2. Both
        // tz and attack follow the attack speed factor, so slowed reloads take longer.
        switch (Data_主属性.动画_播放动画)
        {
            case "idle":
                Data_主属性.Data_Ske.AnimationState.TimeScale =
                    Data_主属性.状态_全局动画 * Data_主属性.状态_移动动画 * Manager_游戏管理器.GetManager.游戏属性_游戏速度 * Random.Range(0.8f,1.2f);
                break;
            case "redy":
                Data_主属性.Data_Ske.AnimationState.TimeScale =
                    Data_主属性.状态_全局动画 * Data_主属性.状态_移动动画 * Manager_游戏管理器.GetManager.游戏属性_游戏速度 * Random.Range(0.8f,1.2f);
                break;
            case "bhit":
                Data_主属性.Data_Ske.AnimationState.TimeScale =
                    Data_主属性.状态_全局动画 * Data_主属性.状态_移动动画 * Manager_游戏管理器.GetManager.游戏属性_游戏速度 * Random.Range(0.8f,1.2f);
                break;
            case "hit":
                Data_主属性.Data_Ske.AnimationState.TimeScale =
                    Data_主属性.状态_全局动画 * Data_主属性.状态_移动动画 * Manager_游戏管理器.GetManager.游戏属性_游戏速度 * Random.Range(0.8f,1.2f);
                break;
            case "yj":
                Data_主属性.Data_Ske.AnimationState.TimeScale =
                    Data_主属性.状态_全局动画 * Data_主属性.状态_移动动画 * Manager_游戏管理器.GetManager.游戏属性_游戏速度 * Random.Range(0.8f,1.2f);
                break;
            case "cp":
                Data_主属性.Data_Ske.AnimationState.TimeScale =
                    Data_主属性.状态_全局动画 * Data_主属性.状态_移动动画 * Manager_游戏管理器.GetManager.游戏属性_游戏速度 * Random.Range(0.8f,1.2f);
                break;
            case "death":
                Data_主属性.Data_Ske.AnimationState.TimeScale =
                    Data_主属性.状态_全局动画 * Data_主属性.状态_移动动画 * Manager_游戏管理器.GetManager.游戏属性_游戏速度 * Random.Range(0.8f,1.2f);
                break;
            case "tz":
                Data_主属性.Data_Ske.AnimationState.TimeScale =
                    Data_主属性.状态_全局动画 * Data_主属性.状态_攻击动画 * Manager_游戏管理器.GetManager.游戏属性_游戏速度 * Random.Range(0.8f,1.2f);
                break;
            case "attack":
                Data_主属性.Data_Ske.AnimationState.TimeScale =
                    Data_主属性.状态_全局动画 * Data_主属性.状态_攻击动画 * Manager_游戏管理器.GetManager.游戏属性_游戏速度 * Random.Range(0.8f,1.2f);
                break;
        }
    }

    public void 更新_层更新()
    {
        // Same y-based sort order as other units: y = 2 gives -200.
        Data_主属性.Data_Ske.GetComponent<SortingGroup>().sortingOrder = (int)(transform.position.y * -100);
    }

    public void 更新_目标集判断()
    {
        // Scans only with a full cooldown and a nonzero row. The scan fills 判断_当前目标, which this
        // class rechecks each frame but does not fire on.
        if (Data_主属性.攻击_间隔 >= Data_主属性.攻击_间隔上限)
            if (Data_主属性.判断_行 != 0)
            {
                List<Data_单位主属性> 目标集 = Manager_游戏管理器.GetManager.单位集_获取(Data_主属性.判断_行);
                for (int 位置 = 0; 位置 < 目标集.Count; 位置++)
                {
                    if (目标集[位置] != null)
                    {
                        if (判断_目标判断(目标集[位置]))
                        {
                            Data_主属性.判断_当前目标 = 目标集[位置];
                            break;
                        }
                    }
                }
            }
    }

    /// <summary>
    /// Same rules: the target must be alive, hostile, detectable, flying or low-altitude, ahead,
    /// within reach and in the same row.
    /// </summary>
    bool 判断_目标判断(Data_单位主属性 data)
    {
        if (data.抗性_生命值 <= 0)
            return false;

        if (Data_主属性.判断_阵营 == data.判断_阵营)
            return false;
            
        if (data.无法检测_真实 || data.无法检测_隐形 || data.无法检测_远程)
            return false;

        if (data.判断_碰撞类型 != 单位_碰撞类型.飞行 && data.判断_碰撞类型 != 单位_碰撞类型.低空)
            return false;

        if (Data_主属性.移动_当前方向 > 0)
        {
            if (data.transform.position.x >= transform.position.x)
            {

            }
            else
                return false;
        }
        else
            if (data.transform.position.x <= transform.position.x)
            {

            }
            else
                return false;

        // For example, a gap of 8 minus radius 1 × size 1 leaves 7, which is more than range 6 ×
        // size 1, so the target is out of reach.
        if (Mathf.Abs(transform.position.x - data.transform.position.x) - data.判断_碰撞范围 * data.属性_尺寸 <= Data_主属性.攻击_范围 * Data_主属性.属性_尺寸)
            if (data.判断_行 == Data_主属性.判断_行)
            {

            }
            else
                return false;
        else
            return false;

        return true;
    }

    void 响应_事件响应(TrackEntry Track, Spine.Event E)
    {
        switch (E.String)
        {
            case "DEATH_END":
                Destroy(this.gameObject);
                break;
            case "REDY_END":
                Data_主属性.动画_当前动画 = "idle";
                break;
            case "CP_END":
                // Clearing 动画_播放动画 makes the idle clip start anew on the next animation step.
                Data_主属性.动画_播放动画 = "";
                Data_主属性.动画_当前动画 = "idle";
                break;
            case "HIT_END":
                Data_主属性.动画_当前动画 = "idle";
                break;
            case "ATTACK_END":
                Data_主属性.动画_当前动画 = "idle";
                break;
            case "TZ":
                // The TZ event marks the shell as loaded partway through the clip; TZ_END only
                // returns to idle.
                状态_炮弹 = true;
                break;
            case "TZ_END":
                Data_主属性.动画_当前动画 = "idle";
                break;

            case "ATTACK":
                // The cooldown restarts at exactly 0 and the cannon is now empty, so it must
                // finish tz before it can fire again.
                Data_主属性.攻击_间隔 = 0;

                状态_炮弹 = false;

                输出.输出_音效(音效_攻击[Random.Range(0, 音效_攻击.Count)]);

                // The shell spawns one scaled unit behind the facing direction; for example,
                // facing 1 with size 1.2 gives x − 1.2.
                GameObject 新物体 = Instantiate(物体_子弹, this.transform.position + new Vector3(Data_主属性.移动_当前方向 * -1 * Data_主属性.属性_尺寸, 0, 0), Quaternion.identity);
                Data_子弹主属性 新data = 新物体.GetComponent<Data_子弹主属性>();
                新data.判断_阵营 = Data_主属性.判断_阵营;
                	输出.输出_阵营_子弹(新data, 新data.判断_阵营);
                // Damage is (base + additive) × multiplier, and one random factor in 0.75–1.25
                // scales knockback and force together.
                新data.攻击_伤害 = (Data_主属性.攻击_伤害 + Data_主属性.状态_附加_攻击伤害) * Data_主属性.状态_修正_攻击伤害;
                float 独立随机 = Random.Range(0.75f, 1.25f);
                新data.攻击_击退 = Data_主属性.攻击_击退 * 独立随机;
                新data.攻击_力度 = Data_主属性.攻击_力度 * 独立随机;
                新data.攻击_破甲比例 = (Data_主属性.攻击_破甲比例 + Data_主属性.状态_附加_破甲比例) * Data_主属性.状态_修正_破甲比例;
                新data.攻击_防具穿透 = Data_主属性.攻击_防具穿透 * Data_主属性.状态_修正_防具穿透;
                新data.判断_行 = Data_主属性.判断_行;
                新data.抗性_生命值 = 1;
                新data.抗性_生命值_上限 = 1;
                // The shell heads along the unit vector from its spawn point toward the target
                // point.
                新data.移动_移动方向 = (Vector2)(位置_攻击位置 - 新物体.transform.position).normalized;
                新data.判断_高度 = 4;
                新data.移动_速度倍率 = 1;
                新data.移动_Y速度 = 25 - 新data.判断_高度 ;
                // The shell is in the air for 1 s (4 + 21 - 25 = 0), so its speed is the whole
                // distance to the target point, e.g. 10 units away gives 10.
                新data.移动_移动速度 =  Vector2.Distance(新物体.transform.position,位置_攻击位置);
                // The forward direction and target point are stored on the shell, and its scale is
                // mirrored to match the facing.
                新data.移动_前进方向 = Data_主属性.移动_当前方向;
                新data.移动_目标点 = 位置_攻击位置;
                新物体.transform.localScale = new Vector3(Data_主属性.移动_当前方向 ,1, 1);
                break;
        }
    }

    public void 事件响应_炮击(Vector3 位置)
    {
        // Called from outside: stores the aim point and forces the attack clip to restart by
        // clearing 动画_播放动画. It checks neither the loaded flag nor the cooldown.
        位置_攻击位置 = 位置;
           Data_主属性.动画_播放动画 = "";
        Data_主属性.动画_当前动画 = "attack";
    }

    public void 事件响应_伤害(object[] A)
    {
        // Slots 1–7 are cast by position, so callers must keep that order and those types; force,
        // knockback and direction drive the reaction.
        GameObject 来源 = (GameObject)A[1];
        float 伤害 = (float)A[2];
        float 力度 = (float)A[3];
        float 击退 = (float)A[4];
        float 方向 = (float)A[5];
        伤害_属性类型 属性类型 = (伤害_属性类型)A[6];
        伤害_弹药类型 弹药类型 = (伤害_弹药类型)A[7];

		// Live armor raises the threshold by its force rating instead of lowering the incoming
		// force.
		float 防具力度 = 0;
        if (Data_主属性.抗性_防具_生命值 > 0)
            防具力度 = Data_主属性.抗性_防具_力度;

        	// Force adds to a total that 更新_生命值更新 decays, so several small hits can stack into a
        	// reaction.
        	Data_主属性.抗性_累计力度 += 力度;
		// Above twice the threshold, the cannon takes knockback × 4, plays bhit and faces the
		// source unless at corpse health. The total then resets, so the check below sees 0 and
		// does not also fire. For example, with threshold 10, a single hit of 25 gives bhit.
		if (Data_主属性.抗性_累计力度 > (Data_主属性.抗性_力度 + 防具力度) * 2)
		{
			输出.输出_击退(this.gameObject, 击退 * 4, 方向);
				Data_主属性.动画_播放动画 = "";
				Data_主属性.动画_当前动画 = "bhit";
				if (Data_主属性.抗性_生命值 > Data_主属性.抗性_生命值_尸体)
				Data_主属性.移动_当前方向 = -方向;

				Data_主属性.抗性_累计力度 = 0;
		}

		// Above the threshold alone, the cannon takes knockback × 2 and plays hit, unless it is
		// already in bhit. For example, two hits of 6 reach 12, which is more than 10, and trigger
		// it.
		if (Data_主属性.抗性_累计力度 > (Data_主属性.抗性_力度 + 防具力度) * 1)
			if (Data_主属性.动画_当前动画 != "bhit")
			{
				输出.输出_击退(this.gameObject, 击退 * 2, 方向);
				Data_主属性.动画_播放动画 = "";
				Data_主属性.动画_当前动画 = "hit";
				if (Data_主属性.抗性_生命值 > Data_主属性.抗性_生命值_尸体)
				Data_主属性.移动_当前方向 = -方向;
					// The reset sits outside the health check, so the total clears whether or not
					// the facing changed.
					Data_主属性.抗性_累计力度 = 0;
			}
    }
}
