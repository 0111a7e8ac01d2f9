using Placeholder;
using UnityEngine;

public static partial class 预制体
{
    // 卷心菜投手子弹（旧）：龙骨抛射，死亡片段的 DEATH 帧事件时移除
    static GameObject 建造_BAI_卷心菜投手子弹_旧() => 子弹<BAI_卷心菜投手子弹_旧>("BAI_卷心菜投手子弹_旧",
        龙骨().Add("zd_stand", 0.5f, true).Add("zd_death", 0.3f, false, "DEATH", 0.3f),
        d => { d.判断_高度 = 2; d.移动_Y速度 = 10; d.移动_移动速度 = 6; });
}
