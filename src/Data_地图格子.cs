/*
 * In each frame where something calls 事件_触碰 before LateUpdate, LateUpdate turns the highlight on
 * and clears 状态_触碰, so the cell stays lit only while those calls keep coming. 事件_点击 spawns the
 * selected card's 属性_单位 prefab on the cell and gives it this row and the chosen side and facing.
 * It then spends the card's 属性_阳光消耗, starts its cooldown and clears the selection.
 */
using UnityEngine;

/*
地图格子
*/
public class Data_地图格子 : MonoBehaviour
{
    [Header("属性")]
    public int 属性_行;                              // 所在行
    public Renderer 图像_高亮;                       // 鼠标触碰时的高亮

    [Header("状态")]
    public bool 状态_触碰;                           // 本帧被鼠标触碰

    /*
    生命周期
    */

    // 所有 Update 之后：本帧被触碰则亮，否则灭
    void LateUpdate()
    {
        图像_高亮.enabled = 状态_触碰;
        状态_触碰 = false;
    }

    /*
    方法
    */

    // 鼠标触碰
    public void 事件_触碰()
    {
        状态_触碰 = true;
    }

    // 鼠标点击：把选中卡牌的单位种在格子上
    public void 事件_点击()
    {
        Manager_UI管理器 UI = Manager_UI管理器.GetManager;
        Data_UI_卡牌 卡牌 = UI.卡牌_选中卡牌;
        if (卡牌 == null || UI.属性_阳光 < 卡牌.属性_阳光消耗) { return; }

        // 阵营与方向：玩家一方向右，沙盒模式按沙盒开关
        int 阵营 = 1;
        float 方向 = 1;
        if (UI.沙盒_沙盒模式)
        {
            if (UI.沙盒_选项框_阵营2.isOn) { 阵营 = 2; }
            if (UI.沙盒_选项框_方向左.isOn) { 方向 = -1; }
        }

        // 格子上已有同阵营的单位则不种
        float 半宽 = GetComponent<BoxCollider2D>().size.x / 2;
        foreach (Data_单位主属性 D in Manager_游戏管理器.GetManager.单位集_获取(属性_行))
        {
            // Only a same-side unit whose x is within half this collider's width of the cell
            // centre blocks planting; a unit of the other side can share the cell.
            if (D != null && D.判断_阵营 == 阵营 && Mathf.Abs(D.transform.position.x - transform.position.x) < 半宽) { return; }
        }

        GameObject 物体 = Instantiate(卡牌.属性_单位, transform.position, Quaternion.identity);
        Data_单位主属性 单位 = 物体.GetComponent<Data_单位主属性>();
        单位.判断_行 = 属性_行;
        单位.判断_阵营 = 阵营;
        单位.移动_当前方向 = 方向;
        单位.移动_前进方向 = 方向;

        // 沙盒：填了的输入框改写生命值、防具生命值、攻击力、经验值
        if (UI.沙盒_沙盒模式)
        {
            float 值;
            // A parsed 生命值 sets both the current value and the maximum; empty or non-numeric text
            // keeps the prefab's value.
            if (float.TryParse(UI.沙盒_输入框_生命值.text, out 值)) { 单位.抗性_生命值 = 值; 单位.抗性_生命值_上限 = 值; }
            if (float.TryParse(UI.沙盒_输入框_防具生命值.text, out 值)) { 单位.抗性_防具_生命值 = 值; }
            if (float.TryParse(UI.沙盒_输入框_攻击力.text, out 值)) { 单位.攻击_伤害 = 值; }
            if (float.TryParse(UI.沙盒_输入框_经验值.text, out 值)) { 单位.经验_经验值 = 值; }
        }

        UI.属性_阳光 -= 卡牌.属性_阳光消耗;
        卡牌.状态_冷却 = 卡牌.属性_冷却时间;
        输出.输出_音效(UI.音效_种植[Random.Range(0, UI.音效_种植.Count)]);
        UI.卡牌_上一张使用卡牌 = 卡牌;
        UI.卡牌_选中卡牌 = null;
    }
}
