/*
 * Builds the pole-vaulting zombie prefab. cg_ versions of idle, hit, heavy hit and stun sit beside
 * the plain clips, and run0 loops at 0.8. The 1.6-second ty0 clip fires TYWALK_REDY at 0.3,
 * TYWALK_END at 1 and TY_END at 1.6.
 */
using Placeholder;
using UnityEngine;

public static partial class 预制体
{
    // 撑杆僵尸：持杆奔跑，撑杆跳过第一株植物（跳跃片段里 TYWALK_REDY 到 TYWALK_END 向前移动），之后步行啃食
    static GameObject 建造_AI_撑杆僵尸() => 单位<AI_撑杆僵尸>("AI_撑杆僵尸",
        骨骼().Add("cg_idle0", 1f, true)
              .Add("idle0", 1f, true)
              .Add("run0", 0.8f, true)
              .Add("walk0", 1.2f, true)
              .Add("ty0", 1.6f, false, "TYWALK_REDY", 0.3f, "TYWALK_END", 1f, "TY_END", 1.6f)
              .Add("attack0", 1f, false, "ATTACK", 0.5f, "ATTACK_END", 1f)
              .Add("hit0", 0.4f, false, "HIT_END", 0.4f)
              .Add("cg_hit0", 0.4f, false, "HIT_END", 0.4f)
              .Add("bhit0", 0.8f, false, "HIT_END", 0.8f)
              .Add("cg_bhit0", 0.8f, false, "HIT_END", 0.8f)
              .Add("yj0", 1f, true)
              .Add("cg_yj0", 1f, true)
              .Add("death0", 1.5f, false, "DEATH_SOUND", 0.9f, "DEATH_END", 1.5f)
              .Add("hp1", 1f, true)
              .Add("hp2", 1f, true),
        d =>
        {
            d.抗性_生命值 = 340;
            d.抗性_生命值_上限 = 340;
            // At 90 health or less, the 三头大嘴花 target checks treat this unit as a corpse.
            d.抗性_生命值_尸体 = 90;
            d.抗性_力度 = 30;
            d.攻击_伤害 = 20;
            d.攻击_击退 = 0.05f;
            d.攻击_力度 = 10;
            d.攻击_范围 = 0.5f;
            d.攻击_间隔上限 = 1f;
            d.移动_移动速度 = 0.5f;
            d.判断_体型 = 2;
        },
        ("物体_断肢_胳膊", "断肢"), ("物体_断肢_头部", "断肢"), ("物体_灰烬死亡", "灰烬死亡"), ("物体_电击死亡", "电击死亡"));
}
