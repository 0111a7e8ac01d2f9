/*
 * Builds the sun pickup worth 25 with a 1×1 box. The landing range 0 to 8 spans 布局.行Y of rows 5
 * and 1.
 */
using UnityEngine;

public static partial class 预制体
{
    // 阳光：拾取碰撞箱，悬停即拾取；天降阳光落在草坪上（第 5 行到第 1 行之间）
    static GameObject 建造_物体_阳光()
    {
        GameObject 阳光 = Engine.NewPrefab("阳光");
        阳光.tag = "阳光";
        阳光.AddComponent<BoxCollider2D>().size = new Vector2(1, 1);
        Data_阳光 数据 = 阳光.AddComponent<Data_阳光>();
        数据.属性_阳光数量 = 25;
        数据.属性_落地Y下限 = 0;
        数据.属性_落地Y上限 = 8;
        return 阳光;
    }
}
