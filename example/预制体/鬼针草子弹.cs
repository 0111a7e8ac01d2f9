using UnityEngine;
using UnityEngine.Rendering;

public static partial class 预制体
{
    // 鬼针草子弹：只有子弹数据与碰撞箱（没有子弹脚本），数值都由鬼针草发射时给出
    static GameObject 建造_鬼针草子弹()
    {
        GameObject 根 = Engine.NewPrefab("鬼针草子弹");
        根.tag = "子弹";
        Data_子弹主属性 主属性 = 根.AddComponent<Data_子弹主属性>();
        主属性.Data_Col = 根.AddComponent<BoxCollider2D>();
        主属性.Data_Col.size = new Vector2(0.3f, 0.3f);
        GameObject 骨骼 = Engine.NewPrefab("骨骼", 根.transform);
        主属性.Data_Arm = 骨骼.AddComponent<DragonBones.UnityArmatureComponent>();
        主属性.Data_Arm.armatureData = 龙骨();
        骨骼.AddComponent<SortingGroup>();
        return 根;
    }
}
