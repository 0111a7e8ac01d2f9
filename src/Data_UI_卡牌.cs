/*
 * Holds one card's data and cooldown and routes a click by where the card sits. During selection a
 * click moves it between the selection and carried frames; in battle it becomes the selected card
 * when affordable and ready.
 */
using UnityEngine;

/*
UI卡牌
*/
public class Data_UI_卡牌 : MonoBehaviour
{
    [Header("属性")]
    public string 属性_单位名字;                     // 单位名字
    public bool 属性_携带卡牌框;                     // 在携带卡牌框中
    public bool 属性_战斗卡牌框;                     // 在战斗卡牌框中
    public GameObject 属性_单位;                     // 种下的单位预制体（被动卡牌没有）
    public int 属性_阳光消耗;                        // 阳光消耗
    public float 属性_冷却时间;                      // 冷却时间

    [Header("状态")]
    public float 状态_冷却;                          // 剩余冷却，0 为可用

    /*
    生命周期
    */

    // 冷却随游戏时间流逝
    void Update()
    {
        if (状态_冷却 > 0)
        {
            // Cooldown stops at zero and does not fall while game speed is 0.
            状态_冷却 = Mathf.Max(0, 状态_冷却 - Time.deltaTime * Manager_游戏管理器.GetManager.游戏属性_游戏速度);
        }
    }

    /*
    方法
    */

    // 点击卡牌：选卡时在选择卡牌框与携带卡牌框之间移动；战斗中阳光够且冷却好则选中
    public void 事件_点击()
    {
        Manager_UI管理器 UI = Manager_UI管理器.GetManager;
        if (属性_战斗卡牌框)
        {
            // A passive card has no unit, so it is never selected however much sun there is.
            if (属性_单位 != null && UI.属性_阳光 >= 属性_阳光消耗 && 状态_冷却 <= 0)
            {
                UI.卡牌_选中卡牌 = this;
            }
        }
        else if (属性_携带卡牌框)
        {
            // Frame and flag change together, so two clicks return a card to where it started.
            transform.SetParent(UI.UI_选择卡牌框, false);
            属性_携带卡牌框 = false;
        }
        else
        {
            transform.SetParent(UI.UI_携带卡牌框, false);
            属性_携带卡牌框 = true;
        }
    }
}
