/*
 * Moves a frost projectile in a straight line with a Spine skeleton and no height. FixedUpdate
 * keeps the skeleton and sorting in place, refreshes the collision box, and moves forward while
 * 抗性_生命值 is positive. Once 抗性_生命值 reaches zero, it starts the death animation a single time.
 * OnTriggerEnter2D spends one point per hit, deals 寒冰 damage, plays the hit sound and credits the
 * owner with experience. It then decides whether to apply 冰冻, plus 脆弱 when 状态_脆弱 is set.
 */
using System.Collections.Generic;
using UnityEngine;
public class BAI_寒冰豌豆子弹 : MonoBehaviour
{
    [Header("组件")]
    public Data_子弹主属性 Data_主属性;
    [Header("音效")]
    public List<AudioClip> 音效_攻击 = new List<AudioClip>();
    public List<AudioClip> 音效_冰冻 = new List<AudioClip>();
    [Header("状态")]
    public bool 状态_脆弱;

    private void Start()
    {
        Data_主属性.Data_Ske.AnimationState.SetAnimation(0, "zd_idle", true);
        FixedUpdate();
        Data_主属性.Data_Ske.AnimationState.Event += 响应_事件响应;
    }

    private void FixedUpdate()
    {

        Data_主属性.Data_Ske.transform.localPosition = new Vector2(0, Data_主属性.判断_高度);
        Data_主属性.Data_Ske.GetComponent<MeshRenderer>().sortingOrder = (int)(transform.position.y * -100) + 100;

        Data_主属性.更新_碰撞箱更新();

        // The first call, made from Start, only sets 碰撞_初始化 and leaves 碰撞_碰撞箱上位置 unchanged. Later
        // calls record the x from before this step's move.
        if (!Data_主属性.碰撞_初始化)
        {
            Data_主属性.碰撞_初始化 = true;
        }
        else
        {
            Data_主属性.碰撞_碰撞箱上位置 = transform.position.x;
        }

        if (Data_主属性.抗性_生命值 > 0f)
        {
            transform.Translate(Data_主属性.移动_移动方向 * Data_主属性.移动_移动速度 * Time.deltaTime * Manager_游戏管理器.GetManager.游戏属性_游戏速度);
        }
        // 状态_命中 keeps this to a single time. No sound plays here because the hit sound already
        // played in the trigger handler.
        if (Data_主属性.抗性_生命值 <= 0 && !Data_主属性.状态_命中)
        {
            Data_主属性.状态_命中 = true;
            Data_主属性.Data_Ske.AnimationState.SetAnimation(0, "zd_death", false);
            Data_主属性.Data_Ske.AnimationState.TimeScale = 1;
        }
    }

    private void Update()
    {
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        // Enter fires once per new contact, and hits stop once 抗性_生命值 is spent. Unlike the lobbed
        // bullets, there is no height test.
        if ((Data_主属性.抗性_生命值 > 0))
        {
            Data_单位主属性 _data = collision.GetComponent<Data_单位主属性>();
            if (_data != null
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
                    伤害_属性类型.寒冰,
                    伤害_弹药类型.射击,
                    Data_主属性.攻击_破甲比例,
                    Data_主属性.攻击_防具穿透
                    );
                输出.输出_音效(音效_攻击[UnityEngine.Random.Range(0, 音效_攻击.Count)]);
                if (Data_主属性.判断_主人 != null)
                {
                    // The owner gains 经验_经验获取 experience for each hit that lands.
                    Data_主属性.判断_主人.经验_经验值 += Data_主属性.判断_主人.经验_经验获取;
                }
                //  对目标施加减速状态
                bool 绕过防具 = false;
                if (_data.抗性_防具_生命值 > 0
                    && _data.抗性_防具_前端保护
                    && !_data.抗性_防具_头部保护
                    )
                {//防具在前端存活
                    if (_data.移动_当前方向 > 0)
                    {//单位在移动
                        if (方向 > 0)
                        {//子弹和单位一个方向
                            绕过防具 = true;
                        }
                    }
                    else
                    {//单位没有移动
                        if (方向 < 0)
                        {//子弹朝向单位背面
                            绕过防具 = true;
                        }
                    }
                }

                if (_data.抗性_状态_免疫冰冻 == false)
                {//目标不限制免疫
                    // Live freeze-immune armour blocks the freeze unless 绕过防具 is set.
                    if (_data.抗性_防具_生命值 > 0 && _data.抗性_防具状态_免疫冰冻)
                    { //存在能免疫的防具
                        if (绕过防具)
                        { 

                            // The freeze sound plays only if the unit was not already frozen, but
                            // 冰冻 is applied again with value 10 either way.
                            if (_data.状态_冰冻 <= 0)
                            {//首次受到冰冻
                                输出.输出_音效(音效_冰冻[UnityEngine.Random.Range(0, 音效_冰冻.Count)]);
                            }
                            输出.输出_状态(_data, "冰冻", 10);
                            if(状态_脆弱){
                                输出.输出_状态(_data, "脆弱", 10);
                            }
                        }
                    }
                    else
                    {
                        if (_data.状态_冰冻 <= 0)
                        {//首次受到冰冻
                            输出.输出_音效(音效_冰冻[UnityEngine.Random.Range(0, 音效_冰冻.Count)]);
                        }
                        输出.输出_状态(_data, "冰冻", 10);
                            if(状态_脆弱){
                                输出.输出_状态(_data, "脆弱", 10);
                            }
                    }

                }


            }
        }
    }
    /// <summary>
    /// Accepts living units of another faction in the same row that are not flagged undetectable.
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
        // Only 地面 and 低空 units are hit. 低矮 and flying units are passed through.
        if (!(data.判断_碰撞类型 == 单位_碰撞类型.地面 || data.判断_碰撞类型 == 单位_碰撞类型.低空))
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
    /// Destroys the bullet when a Spine event with string DEATH_END arrives.
    /// </summary>
    private void 响应_事件响应(Spine.TrackEntry Track, Spine.Event E){
        if (E.String == "DEATH_END")
        {
            Object.Destroy(this.gameObject);
        }
    }
}
