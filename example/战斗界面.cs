/*
 * Supplies the battle-scene building blocks used by 场景.建造_战斗: one card per table entry, a 2×2
 * trigger cell at each grid position, and the mower's side and direction.
 */
using UnityEngine;

/*
战斗界面：战斗场景里格子、卡牌与割草机的摆放。
*/
public static class 战斗界面
{
    // 卡牌：单位预制体名（被动卡牌为卡牌名）、阳光消耗、冷却时间
    static readonly (string 名字, int 阳光, float 冷却)[] 卡牌表 =
    {
        ("AI_窝瓜", 50, 30), ("AI_菜问", 100, 7.5f), ("AI_巨剑芹", 175, 7.5f), ("AI_鬼针草", 125, 7.5f),
        ("AI_大嘴花", 150, 7.5f), ("AI_三头大嘴花", 300, 20), ("AI_黄油大炮", 200, 30), ("AI_剑竹", 125, 10),
        ("绿化带", 0, 0), ("晋升", 0, 0),
    };

    // 选择卡牌框里每种植物一张卡牌，外加被动卡牌绿化带与晋升
    public static void 建造卡牌(Manager_UI管理器 UI)
    {
        // Cards are created in table order, which is the order 卡牌框 reads them back.
        foreach (var (名字, 阳光, 冷却) in 卡牌表)
        {
            GameObject 物体 = new GameObject("卡牌_" + 名字);
            物体.transform.SetParent(UI.UI_选择卡牌框, false);
            Data_UI_卡牌 卡牌 = 物体.AddComponent<Data_UI_卡牌>();
            // Dropping the prefix turns "AI_菜问" into "菜问", the name Program uses to find the card.
            卡牌.属性_单位名字 = 名字.Replace("AI_", "");
            // Passive entries have no builder method, so their unit stays null.
            卡牌.属性_单位 = 预制体.存在(名字) ? 预制体.取(名字) : null;
            卡牌.属性_阳光消耗 = 阳光;
            卡牌.属性_冷却时间 = 冷却;
        }
        // Resources 文件夹里的黄油大炮瞄准器
        Resources.Add("MZ_瞄准器_黄油大炮", 预制体.取("MZ_瞄准器_黄油大炮"));
    }

    public static void 建造格子(int 行, int 列)
    {
        GameObject 格子 = new GameObject("格子_" + 行 + "_" + 列);
        格子.tag = "地图格子";
        格子.transform.position = new Vector3(布局.列X(列), 布局.行Y(行), 0);
        // A 2×2 box matches the 2-unit cell spacing, so cells tile without gaps or overlap.
        格子.AddComponent<BoxCollider2D>().size = new Vector2(2, 2);
        Data_地图格子 数据 = 格子.AddComponent<Data_地图格子>();
        数据.属性_行 = 行;
        数据.图像_高亮 = new GameObject("高亮").AddComponent<SpriteRenderer>();
        数据.图像_高亮.transform.SetParent(格子.transform, false);
        数据.图像_高亮.enabled = false;
    }

    public static void 设置割草机(GameObject 割草机)
    {
        // 割草机守在行首，属于植物一方，启动后向右开过整行
        AI_割草机 AI = 割草机.GetComponent<AI_割草机>();
        AI.判断_阵营 = 1;
        AI.移动_前进方向 = 1;
    }
}
