using Placeholder;
using UnityEngine;

public static partial class 预制体
{
    // 寒冰豌豆子弹：直线飞行，死亡片段结束时移除
    static GameObject 建造_BAI_寒冰豌豆子弹() => 子弹<BAI_寒冰豌豆子弹>("BAI_寒冰豌豆子弹",
        骨骼().Add("zd_idle", 0.5f, true).Add("zd_death", 0.3f, false, "DEATH_END", 0.3f), null);
}
