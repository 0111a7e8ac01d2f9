/*
 * Holds one bullet's data: owner, target, side, row, height, health, damage figures and movement.
 * 更新_碰撞箱更新 stretches the BoxCollider2D back along x over twice the distance from 碰撞_碰撞箱上位置 to the
 * current x. It keeps the box's height and y offset.
 */
using Spine.Unity;
using DragonBones;
using UnityEngine;

/*
子弹主属性，每个子弹的数据
*/
public class Data_子弹主属性 : MonoBehaviour
{
    // 组件
    [Header("组件")]
    public SkeletonAnimation Data_Ske;              // Spine骨骼动画（子物体）
    public UnityArmatureComponent Data_Arm;         // 龙骨动画（子物体）
    public BoxCollider2D Data_Col;                  // 碰撞箱

    // 判断
    [Header("判断")]
    public Data_单位主属性 判断_主人;                 // 发射者
    public Data_单位主属性 判断_当前目标;             // 当前目标
    public int 判断_阵营;                            // 阵营
    public int 判断_行;                              // 所在行
    public float 判断_高度;                          // 离地高度

    // 抗性
    [Header("抗性")]
    public float 抗性_生命值;                        // 生命值
    public float 抗性_生命值_上限;                   // 生命值上限

    // 攻击
    [Header("攻击")]
    public float 攻击_伤害;                          // 伤害
    public float 攻击_击退;                          // 击退
    public float 攻击_力度;                          // 力度
    public float 攻击_破甲比例;                      // 破甲比例
    public float 攻击_防具穿透;                      // 防具穿透

    // 状态
    [Header("状态")]
    public bool 状态_命中;                           // 已命中

    // 碰撞
    [Header("碰撞")]
    public bool 碰撞_初始化;                         // 碰撞箱已初始化
    public float 碰撞_碰撞箱上位置;                  // 上一帧X位置
    public float 碰撞_碰撞箱厚度;                    // 碰撞箱厚度

    // 移动
    [Header("移动")]
    public Vector2 移动_移动方向;                    // 移动方向
    public Vector2 移动_目标点;                      // 目标点
    public float 移动_Y速度;                         // Y速度
    public float 移动_前进方向;                      // 前进方向
    public float 移动_移动速度;                      // 移动速度
    public float 移动_速度倍率 = 1;                  // 速度倍率

    /*
    方法
    */

    // 碰撞箱随移动拉伸（每个FixedUpdate）：从当前位置向后拉到 碰撞_碰撞箱上位置，宽为移动距离的两倍加厚度
    public void 更新_碰撞箱更新()
    {
        // Example with unit scale: x 5, 碰撞_碰撞箱上位置 4 and 厚度 0.2 give 距离 2, size.x 2.2 and offset.x
        // −1, so the box spans x 2.9 to 5.1.
        float 距离 = Mathf.Abs(transform.position.x - 碰撞_碰撞箱上位置) * 2;
        Data_Col.size = new Vector2(距离 + 碰撞_碰撞箱厚度, Data_Col.size.y);
        // The offset is never positive, so the box always grows toward local −x; this method reads
        // 碰撞_碰撞箱上位置 but does not set it.
        Data_Col.offset = new Vector2(-距离 / 2, Data_Col.offset.y);
    }
}
