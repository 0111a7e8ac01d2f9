/*
 * Registers the three-headed plant's prefab: a skeleton whose clip events AI_三头大嘴花 switches on,
 * plus a stat block. Body clips on track 0 are named by state plus a digit, so "death" plays
 * "death0". The T1/T2/T3 clips drive the heads. Each head attack fires ATTACK_Tn at 0.5, when the
 * bite is resolved. It then fires ATTACK_END_Tn at 1, which starts the Tnts swallow clip only if
 * that bite swallowed something.
 */
using Placeholder;
using UnityEngine;

public static partial class 预制体
{
    // 三头大嘴花：身体在轨道 0，三个头在轨道 1-3（上一行、本行、下一行），轨道 4 为状态层
    static GameObject 建造_AI_三头大嘴花() => 单位<AI_三头大嘴花>("AI_三头大嘴花",
        骨骼()
            .Add("redy0", 1f, false, "REDY_END", 1f)
            .Add("idle0", 1.5f, true)
            .Add("hit0", 0.4f, false, "HIT_END", 0.4f)
            .Add("bhit0", 0.8f, false, "HIT_END", 0.8f)
            .Add("yj0", 1f, true)
            .Add("death0", 1.5f, false, "DEATH_END", 1.5f)
            .Add("zt2", 1f, true)
            .Add("null", 1f, true)
            .Add("T1idle", 1.5f, true).Add("T2idle", 1.5f, true).Add("T3idle", 1.5f, true)
            .Add("T1attack", 1f, false, "ATTACK_SOUND", 0.4f, "ATTACK_T1", 0.5f, "ATTACK_END_T1", 1f)
            .Add("T1attackFX", 1f, false, "ATTACK_SOUND", 0.4f, "ATTACK_T1", 0.5f, "ATTACK_END_T1", 1f)
            .Add("T2attack", 1f, false, "ATTACK_SOUND", 0.4f, "ATTACK_T2", 0.5f, "ATTACK_END_T2", 1f)
            .Add("T3attack", 1f, false, "ATTACK_SOUND", 0.4f, "ATTACK_T3", 0.5f, "ATTACK_END_T3", 1f)
            .Add("T3attackFX", 1f, false, "ATTACK_SOUND", 0.4f, "ATTACK_T3", 0.5f, "ATTACK_END_T3", 1f)
            .Add("T1ts", 1.5f, false, "JJ_SOUND", 0.3f, "TS_SOUND", 1f, "TS_END_T1", 1.5f)
            .Add("T2ts", 1.5f, false, "JJ_SOUND", 0.3f, "TS_SOUND", 1f, "TS_END_T2", 1.5f)
            .Add("T3ts", 1.5f, false, "JJ_SOUND", 0.3f, "TS_SOUND", 1f, "TS_END_T3", 1.5f),
        d =>
        {
            d.抗性_生命值 = d.抗性_生命值_上限 = 500;
            // With no armour health, accumulated force above 50 plays "hit" and force above 100
            // plays "bhit".
            d.抗性_力度 = 50;
            d.攻击_伤害 = 40;
            d.攻击_力度 = 30;
            d.攻击_击退 = 0.5f;
            d.攻击_范围 = 1.5f;
            // Each head refills its own cooldown up to 2 before it may bite again.
            d.攻击_间隔上限 = 2;
            d.判断_体型 = 3;
            d.判断_碰撞范围 = 0.6f;
        });
}
