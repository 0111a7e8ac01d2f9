/*
 * Builds the single-headed 大嘴花 prefab. Besides the intro, idle and hit clips, it has three cp
 * variants and a looping jj clip with a sound at 0.3. It also has jj_ hit variants and a ts clip,
 * and its attack fires ATTACK_SOUND at 0.4 before ATTACK at 0.5.
 */
using Placeholder;
using UnityEngine;

public static partial class 预制体
{
    // 大嘴花：咬前方一格内最近的地面目标；体型 3 以内整个吞下后咀嚼，否则咬伤
    static GameObject 建造_AI_大嘴花() => 单位<AI_大嘴花>("AI_大嘴花",
        骨骼()
            .Add("redy0", 1f, false, "REDY_END", 1f)
            .Add("idle0", 1.5f, true, "IDLE_END", 1.5f)
            .Add("cp0", 1.5f, false, "CP_END", 1.5f)
            .Add("cp1", 1.5f, false, "CP_END", 1.5f)
            .Add("cp2", 1.5f, false, "CP_END", 1.5f)
            .Add("attack0", 1f, false, "ATTACK_SOUND", 0.4f, "ATTACK", 0.5f, "ATTACK_END", 1f)
            .Add("jj0", 1f, true, "JJ_SOUND", 0.3f)
            .Add("ts0", 1f, false, "TS_SOUND", 0.4f, "TS_END", 1f)
            .Add("hit0", 0.4f, false, "HIT_END", 0.4f)
            .Add("bhit0", 0.8f, false, "HIT_END", 0.8f)
            .Add("jj_hit0", 0.4f, false, "HIT_END", 0.4f)
            .Add("jj_bhit0", 0.8f, false, "HIT_END", 0.8f)
            .Add("yj0", 1f, true)
            .Add("death0", 1.5f, false, "DEATH_END", 1.5f)
            .Add("zt1", 1f, true)
            .Add("zt2", 1f, true),
        d =>
        {
            d.抗性_生命值 = d.抗性_生命值_上限 = 300;
            d.抗性_力度 = 40;
            d.攻击_伤害 = 40;
            d.攻击_力度 = 30;
            d.攻击_击退 = 0.5f;
            d.攻击_范围 = 1.5f;
            // A cooldown cap of 1, half of the three-headed plant's 2.
            d.攻击_间隔上限 = 1;
            d.判断_体型 = 2;
            d.判断_碰撞范围 = 0.5f;
        });
}
