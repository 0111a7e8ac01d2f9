/*
 * Builds the butter-cannon aimer, which 战斗界面.建造卡牌 registers in Resources, with a hidden sprite
 * child for the cell marker.
 */
using UnityEngine;

public static partial class 预制体
{
    // 黄油大炮瞄准器：根物体跟随鼠标，子物体是落在格子上的格子瞄准器图像（开始时不显示）
    static GameObject 建造_MZ_瞄准器_黄油大炮()
    {
        GameObject 根 = Engine.NewPrefab("MZ_瞄准器_黄油大炮");
        Data_瞄准器 瞄准器 = 根.AddComponent<Data_瞄准器>();
        瞄准器.图像_格子瞄准器 = Engine.NewPrefab("格子瞄准器", 根.transform).AddComponent<SpriteRenderer>();
        瞄准器.图像_格子瞄准器.enabled = false;
        return 根;
    }
}
