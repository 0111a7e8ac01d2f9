using Placeholder;
using UnityEngine;

public static partial class 预制体
{
    // 鬼针草子弹：龙骨，直线飞行的针，数值都由鬼针草发射时给出；死亡片段的 DEATH 帧事件时移除
    static GameObject 建造_鬼针草子弹() => 子弹<BAI_鬼针草子弹>("鬼针草子弹",
        龙骨().Add("zd_stand", 0.5f, true).Add("zd_death", 0.3f, false, "DEATH", 0.3f), null);
}
