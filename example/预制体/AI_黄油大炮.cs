/*
 * Builds the butter cannon prefab. The tz0 clip fires TZ at 0.9 and TZ_END at 1.5, and the attack
 * clip fires ATTACK at 0.4. pd1 and pd2 loop. Its bullet link points at the BAI_玉米投手子弹 prefab.
 */
using Placeholder;
using UnityEngine;

public static partial class 预制体
{
    // 黄油大炮：自动填装，只在玩家瞄准下令时开炮；炮弹为吊射的玉米投手子弹（黄油）
    static GameObject 建造_AI_黄油大炮() => 单位<AI_黄油大炮>("AI_黄油大炮",
        骨骼()
            .Add("redy0", 1f, false, "REDY_END", 1f)
            .Add("idle0", 1.5f, true)
            .Add("tz0", 1.5f, false, "TZ", 0.9f, "TZ_END", 1.5f)
            .Add("attack0", 1f, false, "ATTACK", 0.4f, "ATTACK_END", 1f)
            .Add("hit0", 0.4f, false, "HIT_END", 0.4f)
            .Add("bhit0", 0.8f, false, "HIT_END", 0.8f)
            .Add("yj0", 1f, true)
            .Add("death0", 1.5f, false, "DEATH_END", 1.5f)
            .Add("pd1", 1f, true)
            .Add("pd2", 1f, true),
        d =>
        {
            d.抗性_生命值 = d.抗性_生命值_上限 = 300;
            d.抗性_力度 = 40;
            d.攻击_伤害 = 80;
            d.攻击_力度 = 30;
            d.攻击_击退 = 1;
            d.攻击_范围 = 20;
            // A cooldown cap of 8, the longest among the prefabs here.
            d.攻击_间隔上限 = 8;
            d.判断_体型 = 3;
            d.判断_碰撞范围 = 0.6f;
        },
        ("物体_子弹", "BAI_玉米投手子弹"));
}
