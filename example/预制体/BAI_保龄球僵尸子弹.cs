using Placeholder;
using UnityEngine;

public static partial class 预制体
{
    // 保龄球僵尸子弹：地面滚动，用尽时碎成四块断肢
    static GameObject 建造_BAI_保龄球僵尸子弹() => 子弹<BAI_保龄球僵尸子弹>("BAI_保龄球僵尸子弹",
        骨骼().Add("zd_idle", 0.5f, true), d => d.移动_移动速度 = 9,
        ("物体_碎片1", "断肢"), ("物体_碎片2", "断肢"), ("物体_碎片3", "断肢"), ("物体_碎片4", "断肢"));
}
