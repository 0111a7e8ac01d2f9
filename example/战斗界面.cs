using UnityEngine;

/*
战斗界面：战斗场景里格子、卡牌与割草机的摆放。
*/
public static class 战斗界面
{
    public static void 建造卡牌(Manager_UI管理器 UI)
    {
    }

    public static void 建造格子(int 行, int 列)
    {
        GameObject 格子 = new GameObject("格子_" + 行 + "_" + 列);
        格子.tag = "地图格子";
        格子.transform.position = new Vector3(布局.列X(列), 布局.行Y(行), 0);
        格子.AddComponent<BoxCollider2D>().size = new Vector2(2, 2);
        格子.AddComponent<Data_地图格子>();
    }

    public static void 设置割草机(GameObject 割草机, int 行)
    {
    }
}
