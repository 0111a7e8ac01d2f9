/*
 * Builds the 巨剑芹 prefab. Its 2.4-second attack clip carries five events, spaced 0.5 apart starting
 * at 0.4, which the unit's script handles in turn.
 */
using Placeholder;
using UnityEngine;

public static partial class 预制体
{
    // 巨剑芹：一套连招在一个攻击片段里：轻斩（ATTACK_Q）、斩（ATTACK）、回身扫后方（ATTACK_Z_REDY）、重劈（ATTACK_Z，两倍距离）
    static GameObject 建造_AI_巨剑芹() => 单位<AI_巨剑芹>("AI_巨剑芹",
        骨骼().Add("redy0", 0.8f, false, "REDY_END", 0.8f)
              .Add("idle0", 1.5f, true, "IDLE_END", 1.5f)
              .Add("cp0", 1.5f, false, "CP_END", 1.5f)
              .Add("attack0", 2.4f, false, "ATTACK_Q", 0.4f, "ATTACK", 0.9f, "ATTACK_Z_REDY", 1.4f, "ATTACK_Z", 1.9f, "ATTACK_END", 2.4f)
              .Add("hit0", 0.4f, false, "HIT_END", 0.4f)
              .Add("bhit0", 0.8f, false, "HIT_END", 0.8f)
              .Add("yj0", 1f, true)
              .Add("death0", 1.2f, false, "DEATH_END", 1.2f),
        d =>
        {
            // At 800, this is the highest starting health among the prefabs here.
            d.抗性_生命值 = d.抗性_生命值_上限 = 800;
            d.抗性_力度 = 60;
            d.攻击_伤害 = 40;
            d.攻击_力度 = 20;
            d.攻击_击退 = 0.2f;
            d.攻击_范围 = 2;
            d.攻击_间隔上限 = 3;
            d.判断_体型 = 3;
            d.判断_身高 = 2.5f;
            d.判断_碰撞范围 = 0.5f;
        });
}
