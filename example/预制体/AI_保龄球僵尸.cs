/*
 * Builds the bowling zombie prefab, with walk, bite and a spell clip that fires SPELL at 0.5 and
 * SPELL_END at 1. It also has four looping hp clips and armour stats. The trailing pairs link keys
 * such as 物体_子弹 to other prefabs by name.
 */
using Placeholder;
using UnityEngine;

public static partial class 预制体
{
    // 保龄球僵尸：走路啃咬，技能攒满且行里前方有敌时把保龄球滚出去；球是铁制防具
    static GameObject 建造_AI_保龄球僵尸() => 单位<AI_保龄球僵尸>("AI_保龄球僵尸",
        骨骼().Add("idle0", 1f, true)
              .Add("walk0", 1.2f, true)
              .Add("attack0", 0.8f, false, "ATTACK", 0.4f, "ATTACK_END", 0.8f)
              .Add("spell0", 1f, false, "SPELL", 0.5f, "SPELL_END", 1f)
              .Add("hit0", 0.4f, false, "HIT_END", 0.4f)
              .Add("bhit0", 0.7f, false, "HIT_END", 0.7f)
              .Add("yj0", 1f, true)
              .Add("death0", 1.2f, false, "DEATH_SOUND", 0.6f, "DEATH_END", 1.2f)
              .Add("hp1", 1f, true).Add("hp2", 1f, true).Add("hp3", 1f, true).Add("hp4", 1f, true),
        d =>
        {
            d.抗性_生命值 = 270;
            d.抗性_生命值_上限 = 270;
            // At 70 health or less, the 三头大嘴花 target checks treat this unit as a corpse.
            d.抗性_生命值_尸体 = 70;
            d.抗性_力度 = 20;
            d.抗性_防具_生命值 = 100;
            d.抗性_防具_力度 = 10;
            d.判断_标签_铁制品 = true;
            d.攻击_伤害 = 20;
            d.攻击_击退 = 0.05f;
            d.攻击_力度 = 10;
            d.攻击_范围 = 0.5f;
            d.攻击_间隔上限 = 1f;
            d.移动_移动速度 = 0.5f;
            d.判断_体型 = 2;
        },
        ("物体_子弹", "BAI_保龄球僵尸子弹"), ("物体_断肢_头部", "断肢"),
        ("物体_灰烬死亡", "灰烬死亡"), ("物体_电击死亡", "电击死亡"));
}
