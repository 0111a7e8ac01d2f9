/*
 * Runs one melee plant unit as a string-keyed state machine over Spine animations. 更新_状态更新 writes
 * the wanted state into Data_主属性.动画_当前动画, and 更新_动画更新 starts it on track 0 whenever it differs
 * from 动画_播放动画. Spine events then move the state on. A repeating scan picks the nearest valid
 * enemy in the same row; on the ATTACK event, small targets are swallowed and start a chewing
 * countdown, while larger ones take damage. 事件响应_伤害 accumulates impact force into hit or bhit
 * reactions. Clearing 动画_播放动画 before setting a state forces that clip to restart.
 */
using System.Collections.Generic;
using UnityEngine;
using Spine;

public class AI_大嘴花:MonoBehaviour
{
	[Header("组件")]
	public Data_单位主属性 Data_主属性;

	[Header("音效")]
	public List<AudioClip> 音效_攻击 = new List<AudioClip>();
	public List<AudioClip> 音效_咀嚼 = new List<AudioClip>();
	public List<AudioClip> 音效_吞噬 = new List<AudioClip>();

	[Header("吞噬")]
	public float 吞噬_时间;
	/// <summary>
	/// Completed digestions; from 3 on, track 1 shows zt2 instead of zt1.
	/// </summary>
	public int   吞噬_消化次数;

	void Start()
	{
		Manager_游戏管理器 游戏管理器 = Manager_游戏管理器.GetManager;
		if (游戏管理器 != null)
		{
			// The scan starts at the manager's shared 检测单位_时间点 offset. That offset is then
			// advanced by one frame time and wrapped to 0 past 检测单位_时间上限, so units spawned
			// together scan on different frames.
			InvokeRepeating("更新_目标集判断", 游戏管理器.检测单位_时间点, 游戏管理器.检测单位_时间间隔);

			游戏管理器.检测单位_时间点 += Time.deltaTime;
			if (游戏管理器.检测单位_时间点 > 游戏管理器.检测单位_时间上限) { 游戏管理器.检测单位_时间点 = 0; }
		}

		// A fresh unit outside sandbox mode plays redy first; REDY_END later switches it to idle.
		if (!Data_主属性.状态_初始化 && !Manager_UI管理器.GetManager.沙盒_沙盒模式)
		{
			Data_主属性.动画_当前动画 = "redy";
		}
		else
		{
			Data_主属性.动画_当前动画 = "idle";
		}

		Data_主属性.Data_Ske.AnimationState.Event      += 响应_事件响应;
		// Calling Update once starts the first animation and sets scale, height and sorting before
		// the first frame is drawn.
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

	private void 更新_生命值更新()
    {
		if (Data_主属性.抗性_累计力度 > 0)
		{
			// Lerp toward 0 keeps (1 - deltaTime/3) of the force each frame at game speed 1, which
			// removes roughly 28% per second.
			Data_主属性.抗性_累计力度 = Mathf.Lerp(Data_主属性.抗性_累计力度, 0, Time.deltaTime / 3 * Manager_游戏管理器.GetManager.游戏属性_游戏速度);
		}

		// Track 1 plays an overlay that switches once three digestions have been counted. It is
		// set with no mixing only when it changes, so the loop keeps running.
		if (吞噬_消化次数 < 3)
		{
			if (Data_主属性.Data_Ske.AnimationState.GetCurrent(1)?.Animation.Name != "zt1")
				Data_主属性.Data_Ske.AnimationState.SetAnimation(1, "zt1", true).MixDuration = 0;
		}
		else
		{
			if (Data_主属性.Data_Ske.AnimationState.GetCurrent(1)?.Animation.Name != "zt2")
				Data_主属性.Data_Ske.AnimationState.SetAnimation(1, "zt2", true).MixDuration = 0;
		}

		// Zero or less health forces death every frame; its DEATH_END event destroys the object.
		if (Data_主属性.抗性_生命值 <= 0) { Data_主属性.动画_当前动画 = "death"; }
	}

	public void 更新_状态更新()
    {
		if (Data_主属性.动画_当前动画 == "walk" || Data_主属性.动画_当前动画 == "idle" || Data_主属性.动画_当前动画 == "attack")
		{
			// Facing returns to the forward direction in these states, undoing the turn that
			// 事件响应_伤害 applies on a hit.
			Data_主属性.移动_当前方向 = Data_主属性.移动_前进方向;
		}

		if (Data_主属性.攻击_间隔 < Data_主属性.攻击_间隔上限) { Data_主属性.攻击_间隔 += Time.deltaTime * Data_主属性.状态_全局动画 * Data_主属性.状态_攻击动画 * Manager_游戏管理器.GetManager.游戏属性_游戏速度; }
		if (Data_主属性.判断_当前目标 != null && !判断_目标判断(Data_主属性.判断_当前目标)) { Data_主属性.判断_当前目标 = null; }
		// Stun overrides every state except death, hit and bhit; when stun ends, only yj falls
		// back to idle.
		if (Data_主属性.状态_晕厥 > 0) { if (Data_主属性.动画_当前动画 != "death" && Data_主属性.动画_当前动画 != "hit" && Data_主属性.动画_当前动画 != "bhit") { Data_主属性.动画_当前动画 = "yj"; } }
		else                         { if (Data_主属性.动画_当前动画 == "yj") { Data_主属性.动画_当前动画 = "idle"; } }

		switch (Data_主属性.动画_当前动画)
        {
			case "idle":
			case "cp":
				if (Data_主属性.判断_当前目标 != null)
				{
					if (Data_主属性.攻击_间隔 >= Data_主属性.攻击_间隔上限)
					{
						if (Data_主属性.动画_当前动画 != "attack")
						{
							Data_主属性.动画_播放动画 = "";
							Data_主属性.动画_当前动画 = "attack";
							// The cooldown restarts at a random value in [-0.1, 0.1], which
							// spreads attack timing between units.
							Data_主属性.攻击_间隔 = UnityEngine.Random.Range(-0.1f, 0.1f);
						}
					}
				}
				break;
			case "attack":
                if (Data_主属性.状态_无法攻击) { Data_主属性.动画_播放动画 = "";  Data_主属性.动画_当前动画 = "idle"; }
				break;
			case "jj":
				float 咀嚼倍率 = 1;
				// With 状态_Buff_叶绿素 active, chewing runs six times faster: 25 seconds of 吞噬_时间 at
				// unit speeds finishes in about 4.2 seconds.
				if (Data_主属性.状态_Buff_叶绿素 > 0) { 咀嚼倍率 = 6; }

				if (吞噬_时间 > 0) { 吞噬_时间 -= Time.deltaTime * Data_主属性.状态_全局动画 * Data_主属性.状态_攻击动画 * Manager_游戏管理器.GetManager.游戏属性_游戏速度 * 咀嚼倍率; }
				// Reaching zero moves to ts and counts one digestion; TS_END then returns to idle.
				if (吞噬_时间 <= 0 && Data_主属性.动画_当前动画 != "ts") {
					Data_主属性.动画_播放动画 = "";
					Data_主属性.动画_当前动画 = "ts";
					吞噬_消化次数 ++;
                }
				break;
        }
	}

	public void 更新_动画更新()
	{
		Spine.TrackEntry TE;
		// A negative 移动_当前方向 mirrors the unit horizontally; all axes are scaled by 属性_尺寸.
		Data_主属性.transform.localScale = new Vector3(Data_主属性.移动_当前方向 * Data_主属性.属性_尺寸, 1 * Data_主属性.属性_尺寸, 1 * Data_主属性.属性_尺寸);
		Data_主属性.Data_Ske.transform.localPosition = new Vector2(0, Data_主属性.判断_高度);

		int   随机数 = 0;
		// A clip starts only when the wanted state differs from the one playing, so looping states
		// are not restarted every frame.
		if (Data_主属性.动画_当前动画 != Data_主属性.动画_播放动画)
		{
			Data_主属性.动画_播放动画 = Data_主属性.动画_当前动画;
			随机数 = 0;

			switch(Data_主属性.动画_播放动画)
            {
				// Integer Range(0, 1) always returns 0, so these states play the clip with suffix
				// 0, such as attack0; cp picks cp0, cp1 or cp2.
				case "attack":      随机数 = UnityEngine.Random.Range(0, 1); break;
				case "death":       随机数 = UnityEngine.Random.Range(0, 1); break;
				case "bhit":        随机数 = UnityEngine.Random.Range(0, 1); break;
				case "hit":         随机数 = UnityEngine.Random.Range(0, 1); break;
				case "cp":          随机数 = UnityEngine.Random.Range(0, 3);break;
			}

			bool Loop = false;
			// Only idle, yj and jj loop; every other state ends with an event that sets the next
			// state.
			if (Data_主属性.动画_播放动画 == "idle" || Data_主属性.动画_播放动画 == "yj" || Data_主属性.动画_播放动画 == "jj") { Loop = true; }
			TE = Data_主属性.Data_Ske.AnimationState.SetAnimation(0, Data_主属性.动画_播放动画 + 随机数, Loop);
			// While something is being chewed, hit and bhit are replaced by jj_hit and jj_bhit
			// with the same suffix.
			if (吞噬_时间 > 0 && Data_主属性.动画_播放动画 == "hit") { TE = Data_主属性.Data_Ske.AnimationState.SetAnimation(0, "jj_hit" + 随机数, Loop); }
			if (吞噬_时间 > 0 && Data_主属性.动画_播放动画 == "bhit") { TE = Data_主属性.Data_Ske.AnimationState.SetAnimation(0, "jj_bhit" + 随机数, Loop); }
			if (Data_主属性.动画_播放动画 == "hit" || Data_主属性.动画_播放动画 == "bhit" || Data_主属性.动画_播放动画 == "yj") {  TE.MixDuration = 0.05f; }
		}

		switch (Data_主属性.动画_播放动画)
        {
			// Playback speed is recomputed every frame, and the random factor is drawn anew each
			// frame, not once per clip.
			case "attack":      Data_主属性.Data_Ske.AnimationState.TimeScale = Data_主属性.状态_全局动画 * Data_主属性.状态_攻击动画 * Manager_游戏管理器.GetManager.游戏属性_游戏速度 * UnityEngine.Random.Range(0.9f, 1.3f); break;
			case "idle":        Data_主属性.Data_Ske.AnimationState.TimeScale = Data_主属性.状态_全局动画 * Data_主属性.状态_移动动画 * Manager_游戏管理器.GetManager.游戏属性_游戏速度 * UnityEngine.Random.Range(0.8f, 1.2f); break;
			case "ts":          Data_主属性.Data_Ske.AnimationState.TimeScale = Data_主属性.状态_全局动画 * Data_主属性.状态_攻击动画 * Manager_游戏管理器.GetManager.游戏属性_游戏速度 * UnityEngine.Random.Range(0.7f, 1.1f); break;
			case "death":       Data_主属性.Data_Ske.AnimationState.TimeScale = Data_主属性.状态_全局动画 * Data_主属性.状态_移动动画 * Manager_游戏管理器.GetManager.游戏属性_游戏速度 * UnityEngine.Random.Range(0.8f, 1.2f); break;
			case "hit":         Data_主属性.Data_Ske.AnimationState.TimeScale = Data_主属性.状态_全局动画 * Data_主属性.状态_移动动画 * Manager_游戏管理器.GetManager.游戏属性_游戏速度 * UnityEngine.Random.Range(0.8f, 1.2f); break;
			case "bhit":        Data_主属性.Data_Ske.AnimationState.TimeScale = Data_主属性.状态_全局动画 * Data_主属性.状态_移动动画 * Manager_游戏管理器.GetManager.游戏属性_游戏速度 * UnityEngine.Random.Range(0.8f, 1.2f); break;
			case "jj":          Data_主属性.Data_Ske.AnimationState.TimeScale = Data_主属性.状态_全局动画 * Data_主属性.状态_移动动画 * Manager_游戏管理器.GetManager.游戏属性_游戏速度 * 1; break;
			case "yj":          Data_主属性.Data_Ske.AnimationState.TimeScale = Data_主属性.状态_全局动画 * Data_主属性.状态_移动动画 * Manager_游戏管理器.GetManager.游戏属性_游戏速度 * UnityEngine.Random.Range(0.8f, 1.2f); break;
			case "redy":        Data_主属性.Data_Ske.AnimationState.TimeScale = Data_主属性.状态_全局动画 * Data_主属性.状态_移动动画 * Manager_游戏管理器.GetManager.游戏属性_游戏速度 * UnityEngine.Random.Range(0.8f, 1.2f); break;
			case "cp":          Data_主属性.Data_Ske.AnimationState.TimeScale = Data_主属性.状态_全局动画 * Data_主属性.状态_移动动画 * Manager_游戏管理器.GetManager.游戏属性_游戏速度 * UnityEngine.Random.Range(0.8f, 1.2f); break;
		}
	}

	public void 更新_层更新()
    {
		// Units lower on screen draw in front: y = 2.5 gives sorting order -250, and y = -1 gives
		// 100.
		Data_主属性.Data_Ske.GetComponent<UnityEngine.Rendering.SortingGroup>().sortingOrder = (int)(transform.position.y * -100);
	}

	public void 更新_目标集判断()
	{
		if (Data_主属性.判断_行 != 0)
		{
			// A unit in row 0 never scans.
			List<Data_单位主属性> 临时_目标集 = Manager_游戏管理器.GetManager.单位集_获取(Data_主属性.判断_行);

			for (int u = 0; u < 临时_目标集.Count; u++)
			{
				if (临时_目标集[u] != null)
				{
					// Once a target is set, 判断_目标判断 accepts only strictly closer candidates, so
					// the loop ends on the nearest valid unit.
					if (判断_目标判断(临时_目标集[u]))
					{
						Data_主属性.判断_当前目标 = 临时_目标集[u];
					}
				}
			}
		}
	}

	/// <summary>
	/// Rejects targets that are dead, swallowed, friendly, undetectable, off the ground, low-air or
	/// low layers, behind this unit, out of reach, in another row, or not nearer than the current
	/// target.
	/// </summary>
	private bool 判断_目标判断(Data_单位主属性 data)
    {
		if (data.抗性_生命值 <= data.抗性_生命值_尸体)                        { return false; }
		if (data.状态_被吞噬)                                               { return false; }
		if (Data_主属性.判断_阵营 == data.判断_阵营)                          { return false; }
		if (data.无法检测_真实 || data.无法检测_隐形 || data.无法检测_近战)     { return false; }
		if (data.判断_碰撞类型 != 单位_碰撞类型.地面 && data.判断_碰撞类型 != 单位_碰撞类型.低空 && data.判断_碰撞类型 != 单位_碰撞类型.低矮) { return false; }
		if (Data_主属性.移动_当前方向 > 0)
		{
			// A target whose far edge lies behind this unit's x, in the facing direction, is
			// rejected; this check uses 判断_碰撞范围 unscaled.
			if (data.transform.position.x + data.判断_碰撞范围 < transform.position.x) { return false; }
		}
		else
		{
			if (data.transform.position.x - data.判断_碰撞范围 > transform.position.x) { return false; }
		}

		// Reach is measured edge to edge: at x 0 and 3, with 判断_碰撞范围 0.5 and size 1, the gap is
		// 2.5, which passes only if 攻击_范围 × 属性_尺寸 is at least 2.5.
		if (Mathf.Abs(transform.position.x - data.transform.position.x) - (data.判断_碰撞范围 * data.属性_尺寸) > Data_主属性.攻击_范围 * Data_主属性.属性_尺寸) { return false; }

		if (data.判断_行 != Data_主属性.判断_行) { return false; }

		if (Data_主属性.判断_当前目标 != null && data != Data_主属性.判断_当前目标)
		{
			if(Mathf.Abs(transform.position.x - data.transform.position.x) - (data.判断_碰撞范围 * data.属性_尺寸) >= Mathf.Abs(transform.position.x - Data_主属性.判断_当前目标.transform.position.x) - (Data_主属性.判断_当前目标.判断_碰撞范围 * Data_主属性.判断_当前目标.属性_尺寸)) { return false; }
		}

		return true;
	}

	private void 响应_事件响应(TrackEntry Track, Spine.Event E)
	{
		string 事件 = E.String;

		switch (事件)
		{
			case "DEATH_END": Destroy(gameObject); break;
			case "REDY_END":  Data_主属性.动画_当前动画 = "idle"; break;

			case "ATTACK_SOUND": 输出.输出_音效(音效_攻击[UnityEngine.Random.Range(0, 音效_攻击.Count)]); break;
			case "JJ_SOUND":     输出.输出_音效(音效_咀嚼[UnityEngine.Random.Range(0, 音效_咀嚼.Count)]); break;
			case "TS_SOUND":     输出.输出_音效(音效_吞噬[UnityEngine.Random.Range(0, 音效_吞噬.Count)]); break;

			case "IDLE_END":

				// Range(0, 10) yields 0 to 9, so each idle cycle has a 1 in 10 chance to play cp.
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

			// Both HIT_END and ATTACK_END resume chewing while swallowed time remains.
			case "HIT_END":
				if (吞噬_时间 > 0)
				{
					Data_主属性.动画_当前动画 = "jj";
				}
				else
				{
					Data_主属性.动画_当前动画 = "idle";
				}
				break;
			case "ATTACK_END":

				if (吞噬_时间 > 0)
				{
					Data_主属性.动画_当前动画 = "jj";
				}
				else
				{
					Data_主属性.动画_当前动画 = "idle";
				}
				break;
			case "TS_END":
				Data_主属性.动画_当前动画 = "idle";
				break;
			case "ATTACK":

				// The target is rescanned at the hit frame, because it may have moved or died
				// since the attack began.
				更新_目标集判断();
				if (Data_主属性.判断_当前目标 != null)
				{
					// Targets with 判断_体型 up to 3 are swallowed whole, and chewing time follows
					// size: below 0.5 gives 0.1 s, below 1 gives 12.5 s, otherwise 25 s.
					if (Data_主属性.判断_当前目标.判断_体型 <= 3)
					{
						Data_主属性.判断_当前目标.抗性_生命值  = 0;
						Data_主属性.判断_当前目标.状态_被吞噬  = true;
						Data_主属性.判断_当前目标.状态_初始化 = false;

						if (Data_主属性.判断_当前目标.判断_体型 < 0.5f) { 吞噬_时间 = 0.1f; }
						else if (Data_主属性.判断_当前目标.判断_体型 < 1f) { 吞噬_时间 = 12.5f; }
						else { 吞噬_时间 = 25f; }
					}
					else
					{
						// Larger targets take melee physical damage; force and knockback share one
						// random factor in [0.75, 1.25].
						float 浮动力 = UnityEngine.Random.Range(0.75f, 1.25f);
						输出.输出_伤害(Data_主属性.判断_当前目标.gameObject, gameObject, (Data_主属性.攻击_伤害 + Data_主属性.状态_附加_攻击伤害) * Data_主属性.状态_修正_攻击伤害, Data_主属性.攻击_力度 * 浮动力, Data_主属性.攻击_击退 * 浮动力, Data_主属性.移动_当前方向, 伤害_属性类型.物理, 伤害_弹药类型.近战, (Data_主属性.攻击_破甲比例 + Data_主属性.状态_附加_破甲比例) * Data_主属性.状态_修正_破甲比例, Data_主属性.攻击_防具穿透 * Data_主属性.状态_修正_防具穿透);
					}
				}
				break;
		}
	}

	/// <summary>
	/// Arguments are cast from the array by position: A[1] source, A[3] force, A[4] knockback and
	/// A[5] direction; a wrong type throws on the cast.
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

		float 抗性力度 = 0;
		// Armor force adds to the threshold only while 抗性_防具_生命值 is above zero.
		if (Data_主属性.抗性_防具_生命值 > 0) { 抗性力度 = Data_主属性.抗性_防具_力度; }
		Data_主属性.抗性_累计力度 += 力度;

		// With threshold 10 and no armor, an accumulated force of 25 gives bhit with four-fold
		// knockback, and 15 gives hit with two-fold. Either resets the accumulator and turns a
		// living unit to face the source.
		if (Data_主属性.抗性_累计力度 > (Data_主属性.抗性_力度 + 抗性力度) * 2)
		{
			输出.输出_击退(gameObject, 击退 * 4, 方向);

			Data_主属性.动画_播放动画 = "";
			Data_主属性.动画_当前动画 = "bhit";
			if (Data_主属性.抗性_生命值 > Data_主属性.抗性_生命值_尸体) { Data_主属性.移动_当前方向 = -方向; }
			Data_主属性.抗性_累计力度 = 0;
		}

		// The bhit check keeps a hit from replacing a heavy reaction set in the same call.
		if (Data_主属性.抗性_累计力度 > Data_主属性.抗性_力度 + 抗性力度 && Data_主属性.动画_当前动画 != "bhit")
		{
			输出.输出_击退(gameObject, 击退 * 2, 方向);

			Data_主属性.动画_播放动画 = "";
			Data_主属性.动画_当前动画 = "hit";
			if (Data_主属性.抗性_生命值 > Data_主属性.抗性_生命值_尸体) { Data_主属性.移动_当前方向 = -方向; }
			Data_主属性.抗性_累计力度 = 0;
		}
	}
}
