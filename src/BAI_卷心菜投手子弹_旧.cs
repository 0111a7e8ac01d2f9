/*
 * Moves a lobbed DragonBones projectile that arcs, spins and moves forward each FixedUpdate,
 * stretching its BoxCollider back over the distance covered. Once 抗性_生命值 reaches zero, it plays
 * the hit sound and death animation a single time. OnTriggerEnter2D spends one point of 抗性_生命值 per
 * hit and can stun small units without head armour. A frame event named DEATH destroys the object.
 */
using System.Collections.Generic;
using UnityEngine;
using DragonBones;
public class BAI_卷心菜投手子弹_旧 : MonoBehaviour
{
    [Header("组件")]
    public Data_子弹主属性 Data_主属性;
    [Header("音效")]
    public List<AudioClip> 音效_攻击 = new List<AudioClip>();
    [Header("判断")]
    public bool 判断_落地 = false;

    private void Start()
    {
        Data_主属性.Data_Arm.animation.Play("zd_stand");
        FixedUpdate();
        Data_主属性.Data_Arm.AddEventListener("frameEvent", 响应_事件响应);
    }
    private void FixedUpdate()
    {
        Data_主属性.Data_Arm.transform.localPosition = new Vector2(0, Data_主属性.判断_高度);
        Data_主属性.Data_Arm.GetComponent<UnityEngine.Rendering.SortingGroup>().sortingOrder = (int)(transform.position.y * -100) + 100;
        if (Data_主属性.抗性_生命值 > 0)
        {
            Data_主属性.Data_Arm.transform.Rotate(new Vector3(0, 0, 1) * Mathf.Sign(Data_主属性.移动_移动方向.x) * -600 * Time.deltaTime * Manager_游戏管理器.GetManager.游戏属性_游戏速度);
            transform.Translate(Data_主属性.移动_移动方向 * Data_主属性.移动_移动速度 * Time.deltaTime * Manager_游戏管理器.GetManager.游戏属性_游戏速度);
            Data_主属性.判断_高度 += Data_主属性.移动_Y速度 * Time.deltaTime * Manager_游戏管理器.GetManager.游戏属性_游戏速度 * Data_主属性.移动_速度倍率;
            Data_主属性.移动_Y速度 -= 50 * Time.deltaTime * Manager_游戏管理器.GetManager.游戏属性_游戏速度 * Data_主属性.移动_速度倍率;
            if (Data_主属性.判断_高度 < 0)
            {
                Data_主属性.判断_高度 = 0;
                // Ground contact kills the bullet only if 判断_落地 was set on an earlier step. If one
                // step takes height from above 1 to below 0, the height is clamped here and 判断_落地
                // is set below; the next step's downward move then kills the bullet.
                if (判断_落地)
                {
                    Data_主属性.抗性_生命值 = 0;
                }
            }
            if (判断_落地 == false)
            {
                // Below height 1 the bullet counts as landed. Toggling the collider makes
                // OnTriggerEnter2D fire again for units it already overlaps.
                if (Data_主属性.判断_高度 <= 1)
                {
                    判断_落地 = true;
                    GetComponent<Collider2D>().enabled = false;
                    GetComponent<Collider2D>().enabled = true;
                }
            }
        }
        // Sweep box example: moving 0.3 since the last step gives 距离 0.6, a width of 0.6 +
        // 碰撞_碰撞箱厚度, and an offset of -0.3.
        float 距离 = Mathf.Abs(transform.position.x - Data_主属性.碰撞_碰撞箱上位置) * 2;
        Data_主属性.Data_Col.size = new Vector2(距离 + Data_主属性.碰撞_碰撞箱厚度, Data_主属性.Data_Col.size.y);
        Data_主属性.Data_Col.offset = new Vector2(-距离 / 2, Data_主属性.Data_Col.offset.y);
        // Stored after the resize so the next step measures only its own travel.
        Data_主属性.碰撞_碰撞箱上位置 = transform.position.x;
        if (Data_主属性.判断_当前目标 != null)
        {
            if (!判断_目标判断(Data_主属性.判断_当前目标))
            {
                Data_主属性.判断_当前目标 = null;
                GetComponent<Collider2D>().enabled = false;
                GetComponent<Collider2D>().enabled = true;
            }
        }
        // 状态_命中 keeps the sound, death animation and random tilt to a single time.
        if (Data_主属性.抗性_生命值 <= 0 && !Data_主属性.状态_命中)
        {
            输出.输出_音效(音效_攻击[Random.Range(0, 音效_攻击.Count)]);
            Data_主属性.状态_命中 = true;
            Data_主属性.Data_Arm.animation.Play("zd_death");
            Data_主属性.Data_Arm.animation.timeScale = 1;

            Data_主属性.Data_Arm.transform.Rotate(new Vector3(0, 0, 1) * Random.Range(0f, 360f));
        }
    }
    private void Update()
    {
    }

    /// <summary>
    /// Enter fires once per new contact, so a unit that already overlaps is hit again only after
    /// the collider toggles in FixedUpdate.
    /// </summary>
    void OnTriggerEnter2D(Collider2D collision)
    {
        if ((Data_主属性.抗性_生命值 > 0))
        {
            Data_单位主属性 _data = collision.GetComponent<Data_单位主属性>();
            // Window of ±0.5 around the unit's span 判断_高度..判断_高度+判断_身高.
            if (_data != null
                && (Data_主属性.判断_高度 + 0.5f >= _data.判断_高度)
                && (Data_主属性.判断_高度 - 0.5f <= _data.判断_高度 + _data.判断_身高)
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
                        // Stun chance is 50 / 判断_体型, which gives 50 for size 1 and 25 for size 2,
                        // applied with duration value 4.
                        if (UnityEngine.Random.Range(0f, 100f) <= (50 / _data.判断_体型))
                        {
                            输出.输出_状态(_data, "晕厥", 4);
                        }
                    }
                }

            }
        }
    }
    /// <summary>
    /// Accepts living units of another faction in the same row that are not flagged undetectable
    /// and whose collision type is 地面, 低空 or 低矮.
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
        if (!(data.判断_碰撞类型 == 单位_碰撞类型.地面 || data.判断_碰撞类型 == 单位_碰撞类型.低空 || data.判断_碰撞类型 == 单位_碰撞类型.低矮))
        {
            return false;
        }
        if (data.判断_行 != Data_主属性.判断_行)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Destroys the object when the DragonBones frame event named DEATH arrives.
    /// </summary>
    private void 响应_事件响应(string type, EventObject 事件)
    {
        if (事件.name == "DEATH")
        {
            Object.Destroy(this.gameObject);
        }
    }
}
