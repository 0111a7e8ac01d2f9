/*
 * Builds the 菜问 prefab. It has a quick attack clip with ATTACK at 0.25 and a spell clip with SPELL
 * at 0.45. Two cp clips join a looping idle that fires IDLE_END at the end of each cycle.
 */
using Placeholder;
using UnityEngine;

public static partial class 预制体
{
    // 菜问：近身快拳，残血的目标用上勾拳打飞；待机偶尔换两种小动作（cp0、cp1）
    static GameObject 建造_AI_菜问() => 单位<AI_菜问>("AI_菜问",
        骨骼().Add("redy0", 0.6f, false, "REDY_END", 0.6f)
              .Add("idle0", 1.2f, true, "IDLE_END", 1.2f)
              .Add("cp0", 1f, false, "CP_END", 1f)
              .Add("cp1", 1f, false, "CP_END", 1f)
              .Add("attack0", 0.6f, false, "ATTACK", 0.25f, "ATTACK_END", 0.6f)
              .Add("spell0", 1f, false, "SPELL", 0.45f, "SPELL_END", 1f)
              .Add("hit0", 0.4f, false, "HIT_END", 0.4f)
              .Add("bhit0", 0.8f, false, "HIT_END", 0.8f)
              .Add("yj0", 1f, true)
              .Add("death0", 1f, false, "DEATH_END", 1f),
        d =>
        {
            d.抗性_生命值 = d.抗性_生命值_上限 = 300;
            d.抗性_力度 = 20;
            d.攻击_伤害 = 20;
            d.攻击_力度 = 10;
            d.攻击_击退 = 0.1f;
            d.攻击_范围 = 1.5f;
            // The cooldown cap of 0.6 equals the length of the attack clip.
            d.攻击_间隔上限 = 0.6f;
            d.判断_体型 = 2;
            d.判断_身高 = 1.5f;
        });
}
