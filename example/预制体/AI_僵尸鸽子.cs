/*
 * Builds the pigeon prefab as a flying unit and sets its tag after construction. Its fly clip
 * loops and fires a CB event at 0.25 in each cycle.
 */
using Placeholder;
using UnityEngine;

public static partial class 预制体
{
    // 僵尸鸽子：在 2.5 高处飞行，遇到目标落地啄击；翅膀声在飞行片段中。标签为 "僵尸鸽子"（面包屑按它数鸽子）
    static GameObject 建造_AI_僵尸鸽子()
    {
        GameObject 鸽子 = 单位<AI_僵尸鸽子>("AI_僵尸鸽子",
        骨骼().Add("fly0", 0.5f, true, "CB", 0.25f)
              .Add("idle0", 1f, true)
              .Add("attack0", 0.8f, false, "ATTACK", 0.4f, "ATTACK_END", 0.8f)
              .Add("yj0", 1f, true)
              .Add("death0", 1f, false, "DEATH_END", 1f),
        d =>
        {
            d.抗性_生命值 = 90;
            d.抗性_生命值_上限 = 90;
            d.抗性_生命值_尸体 = 0;
            d.攻击_伤害 = 10;
            d.攻击_击退 = 0.05f;
            d.攻击_力度 = 10;
            d.攻击_范围 = 0.5f;
            d.攻击_间隔上限 = 1f;
            d.移动_移动速度 = 1.2f;
            d.判断_身高 = 1;
            d.判断_体型 = 1;
            d.判断_碰撞范围 = 0.3f;
            d.判断_高度 = 2.5f;
            // The flying type is outside the ground, low-air and low types that the 三头大嘴花 target
            // checks accept.
            d.判断_碰撞类型 = 单位_碰撞类型.飞行;
        },
        ("物体_死亡", "断肢"), ("物体_灰烬死亡", "灰烬死亡"), ("物体_电击死亡", "电击死亡"));
        鸽子.tag = "僵尸鸽子";
        return 鸽子;
    }
}
