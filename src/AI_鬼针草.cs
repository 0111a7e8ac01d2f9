/*
 * Drives a stationary DragonBones unit that shoots bullets only at flying or low-altitude enemies
 * ahead of it in its own row. Start staggers a repeating target scan, picks the opening animation
 * and hooks frame events. Each frame, Update runs the health, state, animation and sort-order
 * steps in that order. The string pair 动画_当前动画 (wanted) and 动画_播放动画 (playing) on the shared
 * Data_单位主属性 carries the state machine: code sets the wanted name, and 更新_动画更新 starts that clip
 * once the two differ. Frame events end states and fire the bullet, and 事件响应_伤害 turns incoming
 * force into a hit or bhit reaction.
 */
using System.Collections.Generic;
using UnityEngine;


using UnityEngine.Rendering;


using DragonBones;

public class AI_鬼针草 : MonoBehaviour
{
    /// <summary>
    /// Shared unit data: every step reads and writes animation names, cooldown, facing and
    /// resistances here rather than in fields of this class.
    /// </summary>
    [Header("组件")]
    public Data_单位主属性 Data_主属性;

    /// <summary>
    /// Indexed with Random.Range(0, Count) on each ATTACK event, so it must hold at least one clip.
    /// </summary>
    [Header("音效")]
    public List<AudioClip> 音效_攻击 = new List<AudioClip>();

    /// <summary>
    /// Prefab cloned on each ATTACK event; it must carry a Data_子弹主属性 component, which is
    /// configured right after cloning.
    /// </summary>
    [Header("物体")]
    public GameObject 物体_子弹;

    void Start()
    {
        Manager_游戏管理器 Manager = Manager_游戏管理器.GetManager;
        if (Manager != null)
        {
            // The first call waits the manager's shared 检测单位_时间点 and then repeats every 检测单位_时间间隔.
            // Each unit bumps that shared point by one frame time, wrapping it to 0 above
            // 检测单位_时间上限, so units spawned together scan at different moments.
            InvokeRepeating("更新_目标集判断", Manager.检测单位_时间点, Manager.检测单位_时间间隔);
            Manager.检测单位_时间点 += Time.deltaTime;
            if (Manager.检测单位_时间点 > Manager.检测单位_时间上限)
                Manager.检测单位_时间点 = 0;
        }

        // Only a unit not yet initialized, outside sandbox mode, opens with redy; a unit that
        // already ran Start, or any unit in sandbox mode, starts in stand.
        if (Data_主属性.状态_初始化 == false && Manager_UI管理器.GetManager.沙盒_沙盒模式 == false)
        {
            Data_主属性.动画_当前动画 = "redy";

            Manager_UI管理器 Manager_UI = Manager_UI管理器.GetManager;
            if (Manager_UI != null)
            if (Manager_UI.被动技能_晋升)
            {
                // With the 晋升 passive, experience gain rises 30% once, on the first Start only;
                // for example, 10 becomes 13.
                Data_主属性.经验_经验获取 *= 1.3f;
            }
        }
        else
            Data_主属性.动画_当前动画 = "stand";

        // DragonBones frame events drive 响应_事件响应, which ends states and fires bullets.
        Data_主属性.Data_Arm.AddEventListener("frameEvent", 响应_事件响应);

        // One Update runs now so scale, position, sort order and the first clip are set at once.
        // 状态_初始化 is set afterwards, so later Starts skip redy.
        Update();
        Data_主属性.状态_初始化 = true;
    }

    void Update()
    {
        // Order matters: a death set here is seen by the state step, and the animation step then
        // plays whatever the state step chose in the same frame.
        更新_生命值更新();
        更新_状态更新();
        更新_动画更新();
        更新_层更新();
    }

    void 更新_生命值更新()
    {
        // Death only sets the animation; the object is destroyed when the DEATH frame event fires.
        if (Data_主属性.抗性_生命值 <= 0)
            Data_主属性.动画_当前动画 = "death";
    }

    public void 更新_状态更新()
    {
        if (Data_主属性.动画_当前动画 == "walk" || Data_主属性.动画_当前动画 == "idle" || Data_主属性.动画_当前动画 == "stand" || Data_主属性.动画_当前动画 == "attack")
        {
            // In these states the unit turns back to its forward direction, undoing a facing flip
            // caused by a hit.
            Data_主属性.移动_当前方向 = Data_主属性.移动_前进方向;
        }

        if (Data_主属性.攻击_间隔 < Data_主属性.攻击_间隔上限)
        {
            // Cooldown grows by frame time scaled by the global and attack animation speeds and
            // the game speed, so a slowed unit also reloads slower; for example, 0.02 × 1 × 0.5 ×
            // 1 adds 0.01.
            Data_主属性.攻击_间隔 +=
                Time.deltaTime * Data_主属性.状态_全局动画 * Data_主属性.状态_攻击动画 * Manager_游戏管理器.GetManager.游戏属性_游戏速度;
        }

        if (Data_主属性.判断_当前目标 != null)
        {
            // A held target is rechecked every frame, because between scans it can die, leave
            // reach or become undetectable.
            if (判断_目标判断(Data_主属性.判断_当前目标) == false)
            {
                Data_主属性.判断_当前目标 = null;
            }
        }

        if (Data_主属性.状态_晕厥 > 0)
        {
			// Stun does not override death or a hit reaction; once stun ends, yj falls back to
			// stand.
			if (Data_主属性.动画_当前动画 != "death" && Data_主属性.动画_当前动画 != "hit" && Data_主属性.动画_当前动画 != "bhit")
			Data_主属性.动画_当前动画 = "yj";
        }
        else if (Data_主属性.动画_当前动画 == "yj")
        {
            Data_主属性.动画_当前动画 = "stand";
        }

        switch (Data_主属性.动画_当前动画)
        {
            case "stand":
                // Attack starts only from stand, with a live target and a full cooldown. Clearing
                // 动画_播放动画 makes the animation step start the clip anew.
                if (Data_主属性.判断_当前目标 != null)
                    if (Data_主属性.攻击_间隔 >= Data_主属性.攻击_间隔上限)
                        if (Data_主属性.动画_当前动画 != "attack")
                        {
                            Data_主属性.动画_播放动画 = "";
                            Data_主属性.动画_当前动画 = "attack";
                            break;
                        }
                break;

                case "attack":
                // If attacking is blocked mid-animation, the unit drops back to stand before the
                // ATTACK event, so no bullet spawns and the cooldown stays full.
                if (Data_主属性.状态_无法攻击)
                {
                    Data_主属性.动画_播放动画 = "";
                    Data_主属性.动画_当前动画 = "stand";
                }
                break;

                case "death":
                break;
        }
    }

    public void 更新_动画更新()
    {

        // The sign of 移动_当前方向 mirrors the whole unit horizontally; for example, -1 with size 1.5
        // gives scale (-1.5, 1.5, 1.5).
        Data_主属性.transform.localScale = new Vector3(Data_主属性.移动_当前方向 * Data_主属性.属性_尺寸, Data_主属性.属性_尺寸, Data_主属性.属性_尺寸);
        Data_主属性.Data_Arm.transform.localPosition = new Vector2(0, Data_主属性.判断_高度);

        // A new clip starts only when the wanted name differs from the playing one. The integer
        // Random.Range(0,1) excludes 1, so the suffix is 0 and attack plays as attack0.
        if (Data_主属性.动画_当前动画 != Data_主属性.动画_播放动画)
        {
            Data_主属性.动画_播放动画 = Data_主属性.动画_当前动画;
            int 动作随机 = 0;
            switch (Data_主属性.动画_播放动画)
            {
                case "attack":
                    动作随机 = Random.Range(0,1);
                    break;
            }
            // Fading out the same layer and group replaces the previous clip instead of layering
            // on top of it.
            Data_主属性.Data_Arm.animation.FadeIn(Data_主属性.动画_播放动画 + 动作随机.ToString(), -1f, -1, 0, null, AnimationFadeOutMode.SameLayerAndGroup);
        }

        // Speed is set again every frame with a fresh 0.8–1.2 jitter. Attack uses the attack speed
        // factor, and every other state uses the movement factor.
        switch (Data_主属性.动画_播放动画)
        {
            case "stand":
                Data_主属性.Data_Arm.animation.timeScale =
                    Data_主属性.状态_全局动画 * Data_主属性.状态_移动动画 * Manager_游戏管理器.GetManager.游戏属性_游戏速度 * Random.Range(0.8f,1.2f);
                break;
            case "redy":
                Data_主属性.Data_Arm.animation.timeScale =
                    Data_主属性.状态_全局动画 * Data_主属性.状态_移动动画 * Manager_游戏管理器.GetManager.游戏属性_游戏速度 * Random.Range(0.8f,1.2f);
                break;
            case "bhit":
                Data_主属性.Data_Arm.animation.timeScale =
                    Data_主属性.状态_全局动画 * Data_主属性.状态_移动动画 * Manager_游戏管理器.GetManager.游戏属性_游戏速度 * Random.Range(0.8f,1.2f);
                break;
            case "hit":
                Data_主属性.Data_Arm.animation.timeScale =
                    Data_主属性.状态_全局动画 * Data_主属性.状态_移动动画 * Manager_游戏管理器.GetManager.游戏属性_游戏速度 * Random.Range(0.8f,1.2f);
                break;
            case "yj":
                Data_主属性.Data_Arm.animation.timeScale =
                    Data_主属性.状态_全局动画 * Data_主属性.状态_移动动画 * Manager_游戏管理器.GetManager.游戏属性_游戏速度 * Random.Range(0.8f,1.2f);
                break;
            case "death":
                Data_主属性.Data_Arm.animation.timeScale =
                    Data_主属性.状态_全局动画 * Data_主属性.状态_移动动画 * Manager_游戏管理器.GetManager.游戏属性_游戏速度 * Random.Range(0.8f,1.2f);
                break;
            case "attack":
                Data_主属性.Data_Arm.animation.timeScale =
                    Data_主属性.状态_全局动画 * Data_主属性.状态_攻击动画 * Manager_游戏管理器.GetManager.游戏属性_游戏速度 * Random.Range(0.8f,1.2f);
                break;
        }
    }

    public void 更新_层更新()
    {
        // Lower units draw in front: y = 1.234 gives order -123, and y = -0.5 gives 50.
        Data_主属性.Data_Arm.GetComponent<SortingGroup>().sortingOrder = (int)(transform.position.y * -100);
    }

    public void 更新_目标集判断()
    {
        // Scans run only with a full cooldown and a nonzero row. The first valid unit in the
        // manager's list for that row wins and replaces any held target.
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
    /// A target qualifies when it is alive, of another faction, detectable, flying or low-altitude,
    /// ahead of the facing (equal x counts), within reach and in the same row.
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

        // Reach is the x gap minus the target's scaled collision radius, compared with the scaled
        // attack range. For example, a gap of 5 minus radius 0.5 × size 2 leaves 4, which a range
        // of 2 × size 2 = 4 just reaches.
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

    void 响应_事件响应(string type, EventObject 事件)
    {
        switch (事件.name)
        {
            case "DEATH":
                Destroy(this.gameObject);
                break;
            case "REDY_END":
                Data_主属性.动画_当前动画 = "stand";
                break;
            case "HIT_END":
                Data_主属性.动画_当前动画 = "stand";
                break;
            case "ATTACK_END":
                Data_主属性.动画_当前动画 = "stand";
                break;
            case "ATTACK":
                // The cooldown restarts at a random value within ±0.1, so identical units drift
                // out of step.
                Data_主属性.攻击_间隔 = Random.Range(-0.1f,0.1f);

                输出.输出_音效(音效_攻击[Random.Range(0, 音效_攻击.Count)]);

                // The bullet spawns 0.75 units ahead in the facing direction and inherits the
                // unit's faction and owner.
                GameObject 新物体 = Instantiate(物体_子弹, this.transform.position + new Vector3(Data_主属性.移动_当前方向 * 0.75f, 0, 0), Quaternion.identity);
                Data_子弹主属性 新data = 新物体.GetComponent<Data_子弹主属性>();
                新data.判断_阵营 = Data_主属性.判断_阵营;
                新data.判断_主人 = Data_主属性;
                	输出.输出_阵营_子弹(新data, 新data.判断_阵营);
                // Damage is (base + additive) × multiplier; for example, (10 + 2) × 1.5 = 18.
                新data.攻击_伤害 = (Data_主属性.攻击_伤害 + Data_主属性.状态_附加_攻击伤害) * Data_主属性.状态_修正_攻击伤害;
                // One random factor in 0.5–3 scales both knockback and force, so the two vary
                // together.
                float 独立随机 = Random.Range(0.5f, 3);
                新data.攻击_击退 = Data_主属性.攻击_击退 * 独立随机;
                新data.攻击_力度 = Data_主属性.攻击_力度 * 独立随机;
                新data.攻击_破甲比例 = (Data_主属性.攻击_破甲比例 + Data_主属性.状态_附加_破甲比例) * Data_主属性.状态_修正_破甲比例;
                新data.攻击_防具穿透 = Data_主属性.攻击_防具穿透 * Data_主属性.状态_修正_防具穿透;
                新data.判断_行 = Data_主属性.判断_行;
                // The bullet gets one hit point and flies horizontally at speed 12 and height
                // 0.35, with the spawn x as 碰撞箱上位置.
                新data.抗性_生命值 = 1;
                新data.抗性_生命值_上限 = 1;
                新data.移动_移动方向 = new Vector2(Data_主属性.移动_当前方向, 0);
                新data.移动_移动速度 = 12f;
                新data.判断_高度 = 0.35f;
                新data.碰撞_碰撞箱上位置 = 新物体.transform.position.x;
                新物体.transform.localScale = new Vector3(Data_主属性.移动_当前方向, 1, 1);
                break;
        }
    }

    public void 事件响应_伤害(object[] A)
    {
        // Slots 1–7 are read by fixed position and cast, so callers must keep that order and those
        // types; slot 0 is not read.
        GameObject 来源 = (GameObject)A[1];
        float 伤害 = (float)A[2];
        float 力度 = (float)A[3];
        float 击退 = (float)A[4];
        float 方向 = (float)A[5];
        伤害_属性类型 属性类型 = (伤害_属性类型)A[6];
        伤害_弹药类型 弹药类型 = (伤害_弹药类型)A[7];

        // While the armor has hit points, its force rating is subtracted first. For example, 25 −
        // 3 = 22 against resistance 10 exceeds both 10 and 20.
        if (Data_主属性.抗性_防具_生命值 > 0)
            力度 -= Data_主属性.抗性_防具_力度;

		if (力度 > Data_主属性.抗性_力度)
			if (Data_主属性.动画_当前动画 != "bhit")
			{
				Data_主属性.动画_播放动画 = "";
				Data_主属性.动画_当前动画 = "hit";
				Data_主属性.移动_当前方向 = -方向;
			}

		// Checked after the hit test, so force above twice the resistance overrides hit with bhit
		// and faces the source unless at corpse health or below.
		if (力度 > Data_主属性.抗性_力度 * 2)
		{
			Data_主属性.动画_播放动画 = "";
			Data_主属性.动画_当前动画 = "bhit";
			if (Data_主属性.抗性_生命值 > Data_主属性.抗性_生命值_尸体)
				Data_主属性.移动_当前方向 = -方向;
		}
    }
}
