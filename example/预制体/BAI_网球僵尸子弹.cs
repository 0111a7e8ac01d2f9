using Placeholder;
using UnityEngine;

public static partial class 预制体
{
    // 网球僵尸子弹：龙骨，直线飞行，死亡片段的 DEATH 帧事件时移除
    static GameObject 建造_BAI_网球僵尸子弹() => 子弹<BAI_网球僵尸子弹>("BAI_网球僵尸子弹",
        龙骨().Add("zd_stand", 0.5f, true).Add("zd_death", 0.3f, false, "DEATH", 0.3f), null);
}
