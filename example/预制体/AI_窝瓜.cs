/*
 * Builds the squash prefab. Its attack clip fires ATTACK only 0.05 seconds in and ATTACK_END at
 * 0.6.
 */
using Placeholder;
using UnityEngine;

public static partial class 预制体
{
    // 窝瓜：蓄力后跳到目标头上，落地砸一下（范围伤害与晕厥），随后死亡片段结束即消失
    static GameObject 建造_AI_窝瓜() => 单位<AI_窝瓜>("AI_窝瓜",
        骨骼().Add("redy0", 0.8f, false, "REDY_END", 0.8f)
              .Add("idle0", 1f, true)
              .Add("attack_redy0", 0.6f, false, "ATTACK_REDY", 0.6f)
              .Add("jump0", 0.8f, false)
              .Add("attack0", 0.6f, false, "ATTACK", 0.05f, "ATTACK_END", 0.6f)
              .Add("death0", 1f, false, "DEATH_END", 1f),
        d =>
        {
            d.抗性_生命值 = d.抗性_生命值_上限 = 300;
            // Damage 1800 is far above any other unit here, where the next highest is 80.
            d.攻击_伤害 = 1800;
            d.攻击_力度 = 200;
            d.攻击_击退 = 0.3f;
            d.攻击_范围 = 2.5f;
            d.判断_体型 = 2;
            d.判断_身高 = 1.5f;
        });
}
