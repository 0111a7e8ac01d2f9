/*
 * Builds the 混混僵尸 prefab. It has three walk variants and a 1.2-second attack clip with ATTACK_REDY
 * at 0.3 before ATTACK at 0.6. Its death clip plays two sounds before DEATH_END at 1.8. The last
 * pair links the AI_不良小鬼 unit prefab under 物体_不良小鬼.
 */
using Placeholder;
using UnityEngine;

public static partial class 预制体
{
    // 混混僵尸：步行抡棍，带着一个不良小鬼；磨损图层 hp1 到 hp4 在第 1 轨
    static GameObject 建造_AI_混混僵尸() => 单位<AI_混混僵尸>("AI_混混僵尸",
        骨骼().Add("idle0", 1f, true)
              .Add("walk0", 1.2f, true)
              .Add("walk1", 1.2f, true)
              .Add("walk2", 1.2f, true)
              .Add("attack0", 1.2f, false, "ATTACK_REDY", 0.3f, "ATTACK", 0.6f, "ATTACK_END", 1.2f)
              .Add("hit0", 0.4f, false, "HIT_END", 0.4f)
              .Add("bhit0", 0.8f, false, "HIT_END", 0.8f)
              .Add("yj0", 1f, true)
              .Add("death0", 1.8f, false, "GX_SOUND", 0.5f, "DEATH_SOUND", 1.2f, "DEATH_END", 1.8f)
              .Add("hp1", 1f, true)
              .Add("hp2", 1f, true)
              .Add("hp3", 1f, true)
              .Add("hp4", 1f, true),
        d =>
        {
            d.抗性_生命值 = 600;
            d.抗性_生命值_上限 = 600;
            // At 90 health or less, the 三头大嘴花 target checks treat this unit as a corpse.
            d.抗性_生命值_尸体 = 90;
            d.抗性_力度 = 40;
            d.攻击_伤害 = 30;
            d.攻击_击退 = 0.1f;
            d.攻击_力度 = 20;
            d.攻击_范围 = 0.6f;
            d.攻击_间隔上限 = 1.5f;
            d.移动_移动速度 = 0.5f;
            d.判断_体型 = 3;
        },
        ("物体_断肢_头部", "断肢"), ("物体_灰烬死亡", "灰烬死亡"), ("物体_电击死亡", "电击死亡"), ("物体_不良小鬼", "AI_不良小鬼"));
}
