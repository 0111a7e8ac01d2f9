using Placeholder;
using UnityEngine;

public static partial class 预制体
{
    // 不良小鬼子弹：直线飞行，用尽即移除
    static GameObject 建造_BAI_不良小鬼子弹() => 子弹<BAI_不良小鬼子弹>("BAI_不良小鬼子弹",
        骨骼().Add("zd_idle", 0.5f, true), d => d.移动_移动速度 = 16);
}
