/*
 * Moves a projectile in a straight line during each physics step while 抗性_生命值 is positive, and
 * removes it once that value reaches zero. Each trigger contact with a unit that passes 判断_目标判断
 * costs one point of 生命值, sends physical shot damage through 输出.输出_伤害 and plays a random clip, so
 * 生命值 acts as a hit count. 状态_命中 makes the removal run only once.
 */
using Spine.Unity;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;
using Spine;

public class BAI_不良小鬼子弹 : MonoBehaviour
{
    [Header("组件")]
    public Data_子弹主属性 Data_主属性;

    [Header("音效")]
    public List<AudioClip> 音效_攻击 = new List<AudioClip>();

    private void Start()
    {
        // 改变动画
        Data_主属性.Data_Ske.AnimationState.SetAnimation(0, "zd_idle", true);
        // Running FixedUpdate once from Start places the model and sets the sorting order before
        // the first frame.
        FixedUpdate();
        Data_主属性.Data_Ske.AnimationState.Event += 响应_事件响应;
    }
    void FixedUpdate()
    {
        // 改变模型位置
        Data_主属性.Data_Ske.transform.localPosition = new Vector2(0, Data_主属性.判断_高度);
        // The sorting order is -100 times y, plus 100. For example, y = 2 gives -100, so lower
        // objects draw in front.
        Data_主属性.Data_Ske.GetComponent<MeshRenderer>().sortingOrder = (int)(transform.position.y * -100) + 100;
        // 碰撞箱修正
        Data_主属性.更新_碰撞箱更新();
        // The first step only marks the collision data as set up; from the second step on,
        // 碰撞_碰撞箱上位置 follows the current x.
        if (Data_主属性.碰撞_初始化 == false)
        {
            Data_主属性.碰撞_初始化 = true;
        }
        else
        {
            Data_主属性.碰撞_碰撞箱上位置 = transform.position.x;
        }
        // 移动控制 
        // 存活时向指定方向移动
        if (Data_主属性.抗性_生命值 > 0)
        {
            // Movement is scaled by frame time and game speed and applied in world space, so the
            // object's own rotation or scale never bends its path.
            this.transform.Translate(Data_主属性.移动_移动方向 * Data_主属性.移动_移动速度 * Time.deltaTime * Manager_游戏管理器.GetManager.游戏属性_游戏速度, Space.World);
        }
        // 死亡后移除
        if (Data_主属性.抗性_生命值 <= 0 && Data_主属性.状态_命中 == false)
        {
            Data_主属性.状态_命中 = true;
            Destroy(gameObject);
        }
    }
    private void Update()
    {

    }
    // 碰撞及伤害判断
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (Data_主属性.抗性_生命值 > 0)
        {
            Data_单位主属性 data = collision.GetComponent<Data_单位主属性>();
            if (data != null)
            {
                if (判断_目标判断(data))
                {
                    Data_主属性.抗性_生命值 -= 1;
                    // The knockback direction is -1 only when moving left; a zero x counts as
                    // moving right.
                    float 方向 = 1;
                    if (Data_主属性.移动_移动方向.x < 0)
                    {
                        方向 = -1;
                    }
                    输出.输出_伤害(data.gameObject, gameObject, Data_主属性.攻击_伤害, Data_主属性.攻击_力度, Data_主属性.攻击_击退, 方向, 伤害_属性类型.物理, 伤害_弹药类型.射击, Data_主属性.攻击_破甲比例, Data_主属性.攻击_防具穿透);
                    输出.输出_音效(音效_攻击[UnityEngine.Random.Range(0, 音效_攻击.Count)]);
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
        // Hits only ground and low-flying units; every other collision type passes through.
        if ((data.判断_碰撞类型 != 单位_碰撞类型.地面) && (data.判断_碰撞类型 != 单位_碰撞类型.低空)) { return false; }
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
