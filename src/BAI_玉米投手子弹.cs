/*
 * Moves a lobbed Spine projectile that arcs under gravity, spins and damages valid enemies it
 * overlaps. It is destroyed in the same step that 抗性_生命值 reaches zero. Each FixedUpdate updates
 * height, refreshes the collision box, records the previous x and moves forward. Landing at height
 * zero sets 抗性_生命值 to zero, so a miss also ends the bullet. OnTriggerStay2D spends one point per
 * hit and deals 物理 投掷 damage with no status effect.
 */
using System.Collections.Generic;
using UnityEngine;
using Spine.Unity;
using DragonBones;
public class BAI_玉米投手子弹 : MonoBehaviour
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
        FixedUpdate();
        Data_主属性.Data_Ske.AnimationState.Event += 响应_事件响应;
    }
    private void FixedUpdate()
    {
        Data_主属性.Data_Ske.transform.localPosition = new Vector2(0, Data_主属性.判断_高度);
        // Lower objects draw in front: at y = 2 the order is -200 + 100 = -100.
        Data_主属性.Data_Ske.GetComponent<MeshRenderer>().sortingOrder = (int)(transform.position.y * -100) + 100;
        if (Data_主属性.抗性_生命值 > 0)
        {
            Data_主属性.Data_Ske.transform.Rotate(new Vector3(0, 0, 1) * Mathf.Sign(Data_主属性.移动_移动方向.x) * -900 * Time.deltaTime * Manager_游戏管理器.GetManager.游戏属性_游戏速度);
            Data_主属性.判断_高度 += Data_主属性.移动_Y速度 * Time.deltaTime * Manager_游戏管理器.GetManager.游戏属性_游戏速度 * Data_主属性.移动_速度倍率;
            // 移动_Y速度 falls by 50 per second, scaled by game speed and 移动_速度倍率. An upward start
            // turns negative, so height rises, then falls until it passes 0.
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
            // A stored target that is no longer valid is dropped, and toggling the collider makes
            // Unity register current overlaps again.
            if (!判断_目标判断(Data_主属性.判断_当前目标))
            {
                Data_主属性.判断_当前目标 = null;
                GetComponent<Collider2D>().enabled = false;
                GetComponent<Collider2D>().enabled = true;
            }
        }
        if (Data_主属性.抗性_生命值 <= 0 && !Data_主属性.状态_命中)
        {
            // Plays a random hit sound and destroys the object in the same step, so no death
            // animation is shown.
            输出.输出_音效(音效_攻击[UnityEngine.Random.Range(0, 音效_攻击.Count)]);
            Destroy(this.gameObject);
        }
    }
    private void Update()
    {
    }

    void OnTriggerStay2D(Collider2D collision)
    {
        if ((Data_主属性.抗性_生命值 > 0))
        {
            Data_单位主属性 _data = collision.GetComponent<Data_单位主属性>();
            // Accepts a unit whose span from 判断_高度 to 判断_高度 + 判断_身高 lies within 1 of the bullet's
            // height.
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
