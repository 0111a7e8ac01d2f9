using Placeholder;
using UnityEngine;

public static partial class 预制体
{
    // 养鸽僵尸面包屑：飞向目标点落地，在目标点生成僵尸鸽子
    static GameObject 建造_BAI_养鸽僵尸面包屑() => 子弹<BAI_养鸽僵尸面包屑>("BAI_养鸽僵尸面包屑",
        骨骼().Add("zd_idle", 0.5f, true).Add("zd_death", 0.3f, false, "DEATH_END", 0.3f),
        d => { d.判断_高度 = 2; d.移动_Y速度 = 10; d.移动_移动速度 = 6; },
        ("物体_僵尸鸽子", "AI_僵尸鸽子"));
}
