/*
 * Builds the limb prefab, whose 图像 points at an empty child transform.
 */
using UnityEngine;

public static partial class 预制体
{
    // 断肢：根物体带 Data_断肢主属性，图像为子物体
    static GameObject 建造_断肢()
    {
        GameObject 根 = Engine.NewPrefab("断肢");
        Data_断肢主属性 断肢 = 根.AddComponent<Data_断肢主属性>();
        断肢.图像 = Engine.NewPrefab("图像", 根.transform).transform;
        return 根;
    }
}
