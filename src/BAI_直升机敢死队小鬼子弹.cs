/*
 * Drives a projectile that moves in a straight line while its height changes at the constant rate
 * 移动_Y速度, with no gravity. It dies once its height goes below zero. While the projectile is alive,
 * any overlapping unit that passes both the height check and 判断_目标判断 takes energy shot damage and
 * costs one point of 抗性_生命值. On death it plays a sound and the "zd_death" animation, and the
 * "DEATH_END" event then destroys it.
 */
using Spine.Unity;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;
using Spine;

public class BAI_直升机敢死队小鬼子弹 : MonoBehaviour
{
    [Header("组件")]
    public Data_子弹主属性 Data_主属性;

    [Header("音效")]
    public List<AudioClip> 音效_攻击 = new List<AudioClip>();

    [Header("判断")]
    public bool 判断_落地;
    private void Start()
    {
        // 改变动画
        Data_主属性.Data_Ske.AnimationState.SetAnimation(0, "zd_idle", true);
        FixedUpdate();
        Data_主属性.Data_Ske.AnimationState.Event += 响应_事件响应;
    }
    void FixedUpdate()
    {
        // 改变模型位置
        Data_主属性.Data_Ske.transform.localPosition = new Vector2(0, Data_主属性.判断_高度);
        // 改变显示层数
        Data_主属性.Data_Ske.GetComponent<MeshRenderer>().sortingOrder = (int)(transform.position.y * -100) + 100;
        if (Data_主属性.抗性_生命值 > 0)
        {
            // The dying step does not add height, so the height is clamped to exactly 0 at that
            // point.
            if (Data_主属性.判断_高度 < 0)
            {
                Data_主属性.判断_高度 = 0;
                Data_主属性.抗性_生命值 = 0;
            }
            else
            {
                Data_主属性.判断_高度 += Data_主属性.移动_Y速度 * Time.deltaTime * Manager_游戏管理器.GetManager.游戏属性_游戏速度;
            }
            
        }
        // 碰撞修正
        Data_主属性.更新_碰撞箱更新();
        // This runs on every step, including the first, unlike the shots that skip the first step.
        Data_主属性.碰撞_碰撞箱上位置 = transform.position.x;
        // 移动控制 
        // 存活时向指定方向移动
        if (Data_主属性.抗性_生命值 > 0)
        {
            this.transform.Translate(Data_主属性.移动_移动方向 * Data_主属性.移动_移动速度 * Time.deltaTime * Manager_游戏管理器.GetManager.游戏属性_游戏速度, Space.World);
        }
        // 目标检查
        if (Data_主属性.判断_当前目标 != null)
        {
            // When the current target stops being valid, it is cleared, and the collider is turned
            // off and on so the physics engine rebuilds its trigger contacts.
            if (判断_目标判断(Data_主属性.判断_当前目标) == false)
            {
                Data_主属性.判断_当前目标 = null;
                this.transform.GetComponent<Collider2D>().enabled = false;
                this.transform.GetComponent<Collider2D>().enabled = true;
            }
        }
        // 死亡后移除
        if (Data_主属性.抗性_生命值 <= 0 && Data_主属性.状态_命中 == false)
        {
            输出.输出_音效(音效_攻击[UnityEngine.Random.Range(0, 音效_攻击.Count)]);
            Data_主属性.状态_命中 = true;
            Data_主属性.Data_Ske.AnimationState.SetAnimation(0, "zd_death", false);
            // TimeScale is reset to 1 so the death animation plays at normal speed and reaches
            // "DEATH_END".
            Data_主属性.Data_Ske.AnimationState.TimeScale = 1;
        }
    }
    private void LateUpdate()
    {

    }
    private void Update()
    {

    }
    // 碰撞及伤害判断
    private void OnTriggerStay2D(Collider2D collision)
    {
        if (Data_主属性.抗性_生命值 > 0)
        {
            Data_单位主属性 data = collision.GetComponent<Data_单位主属性>();
            if (data != null)
            {
                // A hit needs the projectile's height to be within 0.5 of the unit's span from
                // 判断_高度 to 判断_高度 + 判断_身高. For example, a unit at 0 with 身高 2 is hit by a
                // projectile at height 2.4 but not at height 3, because 3 - 0.5 = 2.5 is above 2.
                if ((Data_主属性.判断_高度 + 0.5f >= data.判断_高度) && (Data_主属性.判断_高度 - 0.5f <= data.判断_高度 + data.判断_身高) && 判断_目标判断(data))
                {
                    // OnTriggerStay runs on every physics step while the overlap lasts, so with
                    // more than one point of 生命值 the same unit can be hit again on each step.
                    Data_主属性.抗性_生命值 -= 1;
                    float 方向 = 1;
                    if (Data_主属性.移动_移动方向.x < 0)
                    {
                        方向 = -1;
                    }
                    输出.输出_伤害(data.gameObject, gameObject, Data_主属性.攻击_伤害, Data_主属性.攻击_力度, Data_主属性.攻击_击退, 方向, 伤害_属性类型.能量, 伤害_弹药类型.射击, Data_主属性.攻击_破甲比例, Data_主属性.攻击_防具穿透);
                }
            }
        }
    }
    // 目标检测判断
    bool 判断_目标判断(Data_单位主属性 data)
    {
        if (data.抗性_生命值 <= 0) { return false; }
        if (Data_主属性.判断_阵营 == data.判断_阵营) { return false; }
        if (data.无法检测_真实 || data.无法检测_隐形 || data.无法检测_远程 || data.无法检测_子弹) { return false; }
        // Can hit ground, flying, low-flying and low units.
        if ((data.判断_碰撞类型 != 单位_碰撞类型.地面) && (data.判断_碰撞类型 != 单位_碰撞类型.飞行) && (data.判断_碰撞类型 != 单位_碰撞类型.低空) && (data.判断_碰撞类型 != 单位_碰撞类型.低矮)) { return false; }
        if (data.判断_行 != Data_主属性.判断_行) { return false; }
        return true;
    }
    // 响应事件响应
    void 响应_事件响应(TrackEntry Track, Spine.Event E)
    {
        if (E.String == "DEATH_END")
        {
            Destroy(gameObject);
        }
    }
}
