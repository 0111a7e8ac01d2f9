/*
 * Drives a rolling projectile that moves straight and spins while 抗性_生命值 is positive. Each trigger
 * contact with a valid target costs one point of 生命值, deals physical shot damage and sets the
 * target's 部件_击飞 values. When 生命值 reaches zero, 状态_命中 makes the object spawn four fragment objects
 * once and then destroy itself.
 */
using Spine.Unity;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;
using Spine;

public class BAI_保龄球僵尸子弹 : MonoBehaviour
{
    [Header("组件")]
    public Data_子弹主属性 Data_主属性;

    [Header("音效")]
    public List<AudioClip> 音效_攻击 = new List<AudioClip>();

    [Header("物体")]
    public GameObject 物体_碎片1;
    public GameObject 物体_碎片2;
    public GameObject 物体_碎片3;
    public GameObject 物体_碎片4;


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
        Data_主属性.Data_Ske.transform.localPosition = new Vector2(0, 0.5f + Data_主属性.判断_高度);
        Data_主属性.Data_Ske.GetComponent<MeshRenderer>().sortingOrder = (int)(transform.position.y * -100) + 100;
        // 碰撞箱修正
        Data_主属性.更新_碰撞箱更新();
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
            this.transform.Translate(Data_主属性.移动_移动方向 * Data_主属性.移动_移动速度 * Time.deltaTime * Manager_游戏管理器.GetManager.游戏属性_游戏速度, Space.World);
            // The spin is 400 degrees per second, scaled by game speed. Moving right spins
            // clockwise, and moving left spins counter-clockwise; Mathf.Sign treats an x of 0 as
            // positive.
            Data_主属性.Data_Ske.transform.Rotate(new Vector3(0, 0, 1) * Mathf.Sign(Data_主属性.移动_移动方向.x) * -400 * Time.deltaTime * Manager_游戏管理器.GetManager.游戏属性_游戏速度, Space.World);
        }
        // 死亡后移除
        if (Data_主属性.抗性_生命值 <= 0 && Data_主属性.状态_命中 == false)
        {
            Data_主属性.状态_命中 = true;
            // The four fragments form a 2×2 grid around the object's position, at x = ±0.5 and
            // heights 1 and 0, each multiplied by localScale.y. Every fragment is given the
            // current y as its landing height and the object's scale as its size. For example, a
            // scale of 2 puts the upper-left fragment at (-1, 2).
            Data_断肢主属性 断肢1 = Instantiate(物体_碎片1, transform.position, Quaternion.identity).GetComponent<Data_断肢主属性>();
            断肢1.图像.transform.localPosition = new Vector2(-0.5f * transform.localScale.y, 1f * transform.localScale.y);
            断肢1.Y落点 = transform.position.y;
            断肢1.尺寸 = transform.localScale.y;
            断肢1.图像.localScale = transform.localScale;
            Data_断肢主属性 断肢2 = Instantiate(物体_碎片2, transform.position, Quaternion.identity).GetComponent<Data_断肢主属性>();
            断肢2.图像.transform.localPosition = new Vector2( 0.5f * transform.localScale.y, 1f * transform.localScale.y);
            断肢2.Y落点 = transform.position.y;
            断肢2.尺寸 = transform.localScale.y;
            断肢2.图像.localScale = transform.localScale;
            Data_断肢主属性 断肢3 = Instantiate(物体_碎片3, transform.position, Quaternion.identity).GetComponent<Data_断肢主属性>();
            断肢3.图像.transform.localPosition = new Vector2(-0.5f * transform.localScale.y, 0f * transform.localScale.y);
            断肢3.Y落点 = transform.position.y;
            断肢3.尺寸 = transform.localScale.y;
            断肢3.图像.localScale = transform.localScale;
            Data_断肢主属性 断肢4 = Instantiate(物体_碎片4, transform.position, Quaternion.identity).GetComponent<Data_断肢主属性>();
            断肢4.图像.transform.localPosition = new Vector2( 0.5f * transform.localScale.y, 0f * transform.localScale.y);
            断肢4.Y落点 = transform.position.y;
            断肢4.尺寸 = transform.localScale.y;
            断肢4.图像.localScale = transform.localScale;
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
                    // Each hit lowers 生命值 by one, so a value of 3 lets the object pass through
                    // three units before it breaks.
                    Data_主属性.抗性_生命值 -= 1;
                    float 方向 = 1;
                    if (Data_主属性.移动_移动方向.x < 0)
                    {
                        方向 = -1;
                    }
                    输出.输出_伤害(data.gameObject, gameObject, Data_主属性.攻击_伤害, Data_主属性.攻击_力度, Data_主属性.攻击_击退, 方向, 伤害_属性类型.物理, 伤害_弹药类型.射击, Data_主属性.攻击_破甲比例, Data_主属性.攻击_防具穿透);
                    输出.输出_音效(音效_攻击[UnityEngine.Random.Range(0, 音效_攻击.Count)]);
                    // These launch values are set after the damage call. The x value is four times
                    // the x of the travel direction, so a direction of (1, 0) gives 4, and the y
                    // value is always 1.
                    data.部件_击飞X = Data_主属性.移动_移动方向.x * 4;
                    data.部件_击飞Y = 1;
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
        // Unlike the other shots, low (低矮) units are hit here while low-flying ones are not.
        if ((data.判断_碰撞类型 != 单位_碰撞类型.地面) && (data.判断_碰撞类型 != 单位_碰撞类型.低矮)) { return false; }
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
