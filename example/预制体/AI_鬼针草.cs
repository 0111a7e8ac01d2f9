/*
 * Builds the 鬼针草 prefab on 龙骨 rather than 骨骼. Its idle clip is stand0, and its death clip fires
 * DEATH rather than DEATH_END.
 */
using Placeholder;
using UnityEngine;

public static partial class 预制体
{
    // 鬼针草（龙骨）：朝前方整行射针，只打飞行与低空的敌人
    static GameObject 建造_AI_鬼针草() => 单位<AI_鬼针草>("AI_鬼针草",
        龙骨().Add("redy0", 0.6f, false, "REDY_END", 0.6f)
              .Add("stand0", 1f, true)
              .Add("attack0", 0.6f, false, "ATTACK", 0.3f, "ATTACK_END", 0.6f)
              .Add("hit0", 0.4f, false, "HIT_END", 0.4f)
              .Add("bhit0", 0.8f, false, "HIT_END", 0.8f)
              .Add("yj0", 1f, true)
              .Add("death0", 1f, false, "DEATH", 1f),
        d =>
        {
            d.抗性_生命值 = d.抗性_生命值_上限 = 300;
            d.抗性_力度 = 20;
            d.攻击_伤害 = 20;
            d.攻击_力度 = 5;
            d.攻击_击退 = 0.05f;
            // Range 18, and 经验_经验获取 is set only on this unit among the prefabs here.
            d.攻击_范围 = 18;
            d.攻击_间隔上限 = 1.5f;
            d.判断_体型 = 2;
            d.判断_身高 = 1.5f;
            d.经验_经验获取 = 1;
        },
        ("物体_子弹", "鬼针草子弹"));
}
