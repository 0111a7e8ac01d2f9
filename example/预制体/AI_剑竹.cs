/*
 * Builds the 剑竹 unit with Spine clips whose *_END events fall at each clip's end, and sets 300
 * health. The skill cap is passed as 10f so the reflected float field accepts it.
 */
using Placeholder;
using UnityEngine;

public static partial class 预制体
{
    // 剑竹：点击释放技能，技能间隔 10 秒
    static GameObject 建造_AI_剑竹() => 单位<AI_剑竹>("AI_剑竹",
        骨骼()
            .Add("redy0", 1f, false, "REDY_END", 1f)
            .Add("idle0", 1.5f, true)
            .Add("spell0", 1.2f, false, "SPELL_END", 1.2f)
            .Add("yj0", 1f, true)
            .Add("death0", 1.5f, false, "DEATH_END", 1.5f),
        d =>
        {
            d.抗性_生命值 = d.抗性_生命值_上限 = 300;
        },
        ("技能_间隔上限", 10f));
}
