/*
 * Builds the chlorophyll pickup: a tagged 1×1 box worth one unit.
 */
using UnityEngine;

public static partial class 预制体
{
    // 叶绿素：拾取碰撞箱，悬停即拾取
    static GameObject 建造_物体_叶绿素()
    {
        GameObject 叶绿素 = Engine.NewPrefab("叶绿素");
        叶绿素.tag = "叶绿素";
        叶绿素.AddComponent<BoxCollider2D>().size = new Vector2(1, 1);
        叶绿素.AddComponent<Data_叶绿素>().属性_叶绿素数量 = 1;
        return 叶绿素;
    }
}
