using Placeholder;
using UnityEngine;

public static partial class 预制体
{
    // 卷心菜投手子弹：抛射，落地或命中后播放死亡片段
    static GameObject 建造_BAI_卷心菜投手子弹() => 子弹<BAI_卷心菜投手子弹>("BAI_卷心菜投手子弹",
        骨骼().Add("zd_idle", 0.5f, true).Add("zd_death", 0.3f, false, "DEATH_END", 0.3f),
        d => { d.判断_高度 = 2; d.移动_Y速度 = 10; d.移动_移动速度 = 6; });
}
