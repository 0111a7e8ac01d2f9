using Placeholder;
using UnityEngine;

public static partial class 预制体
{
    // 玉米投手子弹：抛射，用尽即移除（没有死亡片段）
    static GameObject 建造_BAI_玉米投手子弹() => 子弹<BAI_玉米投手子弹>("BAI_玉米投手子弹",
        骨骼().Add("zd_idle", 0.5f, true),
        d => { d.判断_高度 = 2; d.移动_Y速度 = 10; d.移动_移动速度 = 6; });
}
