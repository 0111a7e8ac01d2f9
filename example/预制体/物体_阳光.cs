using UnityEngine;

public static partial class 预制体
{
    // 阳光：拾取碰撞箱，悬停即拾取
    static GameObject 建造_物体_阳光()
    {
        GameObject 阳光 = Engine.NewPrefab("阳光");
        阳光.tag = "阳光";
        阳光.AddComponent<BoxCollider2D>().size = new Vector2(1, 1);
        阳光.AddComponent<Data_阳光>();
        return 阳光;
    }
}
