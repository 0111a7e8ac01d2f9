using Placeholder;
using UnityEngine;

public static partial class 预制体
{
    // 直升机敢死队小鬼子弹：斜向飞向目标，落地或命中后播放死亡片段
    static GameObject 建造_BAI_直升机敢死队小鬼子弹() => 子弹<BAI_直升机敢死队小鬼子弹>("BAI_直升机敢死队小鬼子弹",
        骨骼().Add("zd_idle", 0.5f, true).Add("zd_death", 0.3f, false, "DEATH_END", 0.3f),
        d => d.移动_移动速度 = 12);
}
