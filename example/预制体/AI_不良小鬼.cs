/*
 * Builds the 不良小鬼 unit prefab from a skeleton clip list, a stat block and extra named links. Each
 * clip takes a name, a length and a loop flag, then pairs of event name and time. ATTACK fires at
 * 0.4 inside the 0.8 attack clip.
 */
using Placeholder;
using UnityEngine;

public static partial class 预制体
{
    // 不良小鬼：跟在混混僵尸身后，射出不良小鬼子弹；帽子在第 2 轨（mzhp2），胳膊与头在第 1 轨（hp1、hp2）
    static GameObject 建造_AI_不良小鬼() => 单位<AI_不良小鬼>("AI_不良小鬼",
        骨骼().Add("idle0", 1f, true)
              .Add("walk0", 1f, true)
              .Add("walk1", 1f, true)
              .Add("walk2", 1f, true)
              .Add("attack0", 0.8f, false, "ATTACK", 0.4f, "ATTACK_END", 0.8f)
              .Add("hit0", 0.4f, false, "HIT_END", 0.4f)
              .Add("bhit0", 0.8f, false, "HIT_END", 0.8f)
              .Add("yj0", 1f, true)
              .Add("death0", 1f, false, "DEATH_SOUND", 0.6f, "DEATH_END", 1f)
              .Add("mzhp2", 1f, true)
              .Add("hp1", 1f, true)
              .Add("hp2", 1f, true),
        d =>
        {
            d.抗性_生命值 = 150;
            d.抗性_生命值_上限 = 150;
            // At 40 health or less, the 三头大嘴花 target checks treat this unit as a corpse and skip
            // it.
            d.抗性_生命值_尸体 = 40;
            d.抗性_力度 = 15;
            d.攻击_伤害 = 10;
            d.攻击_击退 = 0.05f;
            d.攻击_力度 = 5;
            // Range 5 is ten times the 0.5 reach of the walking zombies set up here.
            d.攻击_范围 = 5f;
            d.攻击_间隔上限 = 2f;
            d.移动_移动速度 = 0.6f;
            d.判断_身高 = 1.2f;
            d.判断_体型 = 1;
            d.判断_碰撞范围 = 0.3f;
        },
        ("物体_断肢_胳膊", "断肢"), ("物体_断肢_头部", "断肢"), ("物体_断肢_帽子", "断肢"), ("物体_灰烬死亡", "灰烬死亡"), ("物体_电击死亡", "电击死亡"), ("物体_子弹", "BAI_不良小鬼子弹"));
}
