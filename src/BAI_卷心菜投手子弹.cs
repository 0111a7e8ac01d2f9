/*
 * Moves a lobbed Spine projectile in an arc along its row, hits valid enemies it overlaps, then
 * plays a death animation and removes itself. Each FixedUpdate does four things: it updates height
 * and spin, refreshes the collision box, moves the bullet forward, and starts the death sequence
 * once when 抗性_生命值 reaches zero. OnTriggerStay2D spends one point of 抗性_生命值 per hit, so the value
 * works as a remaining-hit count. Landing at height zero also sets it to zero, so a miss still
 * ends in the death animation.
 */
using System.Collections.Generic;
using UnityEngine;
public class BAI_卷心菜投手子弹 : MonoBehaviour
{
    [Header("组件")]
    public Data_子弹主属性 Data_主属性;
    [Header("音效")]
    public List<AudioClip> 音效_攻击 = new List<AudioClip>();
    [Header("判断")]
    public bool 判断_落地;

    private void Start()
    {
        Data_主属性.Data_Ske.AnimationState.SetAnimation(0, "zd_idle", true);
        // Runs one step at once so the skeleton offset, sorting order and collision box are set
        // before the first physics step.
        FixedUpdate();
        Data_主属性.Data_Ske.AnimationState.Event += 响应_事件响应;
    }
    private void FixedUpdate()
    {
        Data_主属性.Data_Ske.transform.localPosition = new Vector2(0, Data_主属性.判断_高度);
        // Lower objects draw in front: at y = 1.5 the order is -150 + 100 = -50, and at y = -1 it
        // is 200.
        Data_主属性.Data_Ske.GetComponent<MeshRenderer>().sortingOrder = (int)(transform.position.y * -100) + 100;
        if (Data_主属性.抗性_生命值 > 0)
        {
            Data_主属性.Data_Ske.transform.Rotate(new Vector3(0, 0, 1) * Mathf.Sign(Data_主属性.移动_移动方向.x) * -900 * Time.deltaTime * Manager_游戏管理器.GetManager.游戏属性_游戏速度);
            // Height is moved with the old vertical speed before gravity lowers it: with 移动_Y速度
            // 20, delta 0.02 and both multipliers 1, height rises 0.4 and speed drops to 19.
            Data_主属性.判断_高度 += Data_主属性.移动_Y速度 * Time.deltaTime * Manager_游戏管理器.GetManager.游戏属性_游戏速度 * Data_主属性.移动_速度倍率;
            Data_主属性.移动_Y速度 -= 50 * Time.deltaTime * Manager_游戏管理器.GetManager.游戏属性_游戏速度 * Data_主属性.移动_速度倍率;
            if (Data_主属性.判断_高度 < 0)
            {
                Data_主属性.判断_高度 = 0;
                Data_主属性.抗性_生命值 = 0;
            }

        }
        Data_主属性.更新_碰撞箱更新();
        // Records the x from before this step's move below.
        Data_主属性.碰撞_碰撞箱上位置 = transform.position.x;
        if (Data_主属性.抗性_生命值 > 0)
        {
            transform.Translate(Data_主属性.移动_移动方向 * Data_主属性.移动_移动速度 * Time.deltaTime * Manager_游戏管理器.GetManager.游戏属性_游戏速度);
        }
        if (Data_主属性.判断_当前目标 != null)
        {
            // A stored target that died, changed row or became undetectable is dropped, and
            // toggling the collider makes Unity register the current overlaps again.
            if (!判断_目标判断(Data_主属性.判断_当前目标))
            {
                Data_主属性.判断_当前目标 = null;
                GetComponent<Collider2D>().enabled = false;
                GetComponent<Collider2D>().enabled = true;
            }
        }
        // 状态_命中 lets this branch run once, so the sound, death animation and random tilt are
        // applied a single time.
        if (Data_主属性.抗性_生命值 <= 0 && !Data_主属性.状态_命中)
        {
            Data_主属性.状态_命中 = true;
            输出.输出_音效(音效_攻击[UnityEngine.Random.Range(0, 音效_攻击.Count)]);
            Data_主属性.Data_Ske.AnimationState.SetAnimation(0, "zd_death", false);
            Data_主属性.Data_Ske.AnimationState.TimeScale = 1;

            Data_主属性.Data_Ske.transform.Rotate(new Vector3(0, 0, 1) * UnityEngine.Random.Range(0f, 360f));
        }
    }
    private void Update()
    {
    }

    void OnTriggerStay2D(Collider2D collision)
    {
        // Stay repeats every physics step during an overlap, and this check stops hits once the
        // count is spent. The height test accepts a unit whose span lies within 1 of the bullet: a
        // unit at 0 with 身高 3 is hit by bullet heights from -1 to 4.
        if ((Data_主属性.抗性_生命值 > 0))
        {
            Data_单位主属性 _data = collision.GetComponent<Data_单位主属性>();
            if (_data != null
                && (Data_主属性.判断_高度 + 1 >= _data.判断_高度)
                && (Data_主属性.判断_高度 - 1 <= _data.判断_高度 + _data.判断_身高)
                && 判断_目标判断(_data))
            {
                Data_主属性.抗性_生命值--;
                float 方向 = 1;
                if (Data_主属性.移动_移动方向.x < 0) { 方向 = -1; }
                输出.输出_伤害(_data.gameObject,
                    this.gameObject,
                    Data_主属性.攻击_伤害,
                    Data_主属性.攻击_力度,
                    Data_主属性.攻击_击退,
                    方向,
                    伤害_属性类型.物理,
                    伤害_弹药类型.投掷,
                    Data_主属性.攻击_破甲比例,
                    Data_主属性.攻击_防具穿透
                    );
                if (_data.判断_体型 <= 2)
                {
                    if (!_data.抗性_防具_头部保护 || _data.抗性_防具_生命值 <= 0)
                    {
                        // Stun chance is 40 / 判断_体型, which gives 40 for size 1 and 20 for size 2.
                        if (UnityEngine.Random.Range(0f, 100f) <= (40 / _data.判断_体型))
                        {
                            输出.输出_状态(_data, "晕厥", 3);
                        }
                    }
                }

            }
        }
    }
    /// <summary>
    /// Accepts living units of another faction in the same row that are not flagged undetectable
    /// and whose collision type is 地面, 低空, 低矮 or 飞行.
    /// </summary>
    private bool 判断_目标判断(Data_单位主属性 data)
    {
        if (!(data.抗性_生命值 > 0))
        {
            return false;
        }
        if (Data_主属性.判断_阵营 == data.判断_阵营)
        {
            return false;
        }
        if (data.无法检测_真实 || data.无法检测_隐形 || data.无法检测_远程 || data.无法检测_子弹)
        {
            return false;
        }
        if (!(data.判断_碰撞类型 == 单位_碰撞类型.地面
            || data.判断_碰撞类型 == 单位_碰撞类型.低空
            || data.判断_碰撞类型 == 单位_碰撞类型.低矮
            || data.判断_碰撞类型 == 单位_碰撞类型.飞行))
        {
            return false;
        }
        if (data.判断_行 != Data_主属性.判断_行)
        {
            return false;
        }
        return true;
    }

    private void 响应_事件响应(Spine.TrackEntry Track, Spine.Event E)
    {
        // Destroys the bullet when a Spine event with string DEATH_END arrives.
        if (E.String == "DEATH_END")
        {
            Object.Destroy(this.gameObject);
        }
    }
}
