/*
 * Flies straight along its row at a fixed height, drawn by a DragonBones armature. Each physics
 * step places and orders the armature, spins and moves it while 抗性_生命值 stays above zero, and
 * stretches the box back over the distance just covered. OnTriggerEnter2D spends one point per
 * valid enemy, dealing physical damage with a sound. At zero, the step starts the death clip once,
 * and that clip's DEATH frame event destroys the ball.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;
using DragonBones;
using Spine;

public class BAI_网球僵尸子弹 : MonoBehaviour
{
    [Header("组件")]
    public Data_子弹主属性 Data_主属性;

    [Header("音效")]
    public List<AudioClip> 音效_攻击 = new List<AudioClip>();

    private void Start()
    {
        // 改变动画
        Data_主属性.Data_Arm.animation.Play("zd_stand", -1);
        // Running one step now places and sizes the ball before its first frame is drawn.
        FixedUpdate();
        Data_主属性.Data_Arm.AddEventListener("frameEvent", 响应_事件响应);
    }
    void FixedUpdate()
    {
        // 改变模型位置
        Data_主属性.Data_Arm.transform.localPosition = new Vector2(0, Data_主属性.判断_高度);
        // 改变显示层数
        Data_主属性.Data_Arm.GetComponent<UnityEngine.Rendering.SortingGroup>().sortingOrder = (int)(transform.position.y * -100) + 100;
        // 转动
        if (Data_主属性.抗性_生命值 > 0)
        {
            Data_主属性.Data_Arm.transform.Rotate(new Vector3(0, 0, 1) * Mathf.Sign(Data_主属性.移动_移动方向.x) * -600 * Time.deltaTime * Manager_游戏管理器.GetManager.游戏属性_游戏速度, Space.World);
            // Moving in world space keeps the path along 移动_移动方向 whatever this object's rotation
            // is.
            this.transform.Translate(Data_主属性.移动_移动方向 * Data_主属性.移动_移动速度 * Time.deltaTime * Manager_游戏管理器.GetManager.游戏属性_游戏速度, Space.World);
        }
        // 碰撞箱修正
        float 距离 = Mathf.Abs(transform.position.x - Data_主属性.碰撞_碰撞箱上位置) * 2;
        // Moving 0.2 since the last step gives 距离 0.4, width 0.4 plus 碰撞_碰撞箱厚度 and offset -0.2, so
        // the box reaches back over the path just travelled.
        Data_主属性.Data_Col.size = new Vector2(距离 + Data_主属性.碰撞_碰撞箱厚度, Data_主属性.Data_Col.size.y);
        Data_主属性.Data_Col.offset = new Vector2(-距离 / 2, Data_主属性.Data_Col.offset.y);
        // Store this tick's x for the next stretch.
        Data_主属性.碰撞_碰撞箱上位置 = transform.position.x;
        if (Data_主属性.抗性_生命值 <= 0 && Data_主属性.状态_命中 == false)
        {
            // Setting 状态_命中 makes this branch run once, so the death clip is not restarted every
            // step.
            Data_主属性.状态_命中 = true;
            Data_主属性.Data_Arm.animation.Play("zd_death", -1);
            Data_主属性.Data_Arm.animation.timeScale = 1f;
            // A random spin gives each break a different look.
            Data_主属性.Data_Arm.transform.Rotate(new Vector3(0, 0, 1) * UnityEngine.Random.Range(0f, 360f));
        }
    }
    private void Update()
    {
    }
    /// <summary>
    /// Enter fires once per overlap, so each overlapping unit is hit once, and 抗性_生命值 caps how many
    /// units one ball hits.
    /// </summary>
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
                    float 方向 = 1;
                    if (Data_主属性.移动_移动方向.x < 0)
                    {
                        方向 = -1;
                    }
                    输出.输出_伤害(data.gameObject, gameObject, Data_主属性.攻击_伤害, Data_主属性.攻击_力度, Data_主属性.攻击_击退, 方向, 伤害_属性类型.物理, 伤害_弹药类型.射击, Data_主属性.攻击_破甲比例, Data_主属性.攻击_防具穿透);
                    // 音效_攻击 needs at least one clip.
                    输出.输出_音效(音效_攻击[UnityEngine.Random.Range(0, 音效_攻击.Count)]);
                }
            }
        }
    }
    private bool 判断_目标判断(Data_单位主属性 data)
    {
        if (data.抗性_生命值 <= 0) { return false; }
        if (Data_主属性.判断_阵营 == data.判断_阵营) { return false; }
        if (data.无法检测_真实 || data.无法检测_隐形 || data.无法检测_远程 || data.无法检测_子弹) { return false; }
        // 低矮 and 飞行 units are passed through.
        if ((data.判断_碰撞类型 != 单位_碰撞类型.地面) && (data.判断_碰撞类型 != 单位_碰撞类型.低空)) { return false; }
        if (data.判断_行 != Data_主属性.判断_行) { return false; }
        return true;
    }
    private void 响应_事件响应(string type, EventObject 事件)
    {
        // The DragonBones frame event named DEATH removes the ball once the death animation
        // reaches it.
        if (事件.name == "DEATH")
        {
            Destroy(gameObject);
        }
    }
}
