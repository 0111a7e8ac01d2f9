/*
 * Builds the flying helicopter unit. Three Bone entries with two numbers each are added to the
 * skeleton, among them bones named 武器 and 开火. The extra entries mix value kinds: a float 降落速度 of
 * 4, prefab names, and a list of three 断肢 prefabs fetched with 取.
 */
using Placeholder;
using System.Collections.Generic;
using UnityEngine;

public static partial class 预制体
{
    // 直升机敢死队小鬼：在 3 高处飞行，武器骨骼瞄准目标，攻击层（轨道 1）开火；晕厥时坠落，死亡时散成碎片
    static GameObject 建造_AI_直升机敢死队小鬼() => 单位<AI_直升机敢死队小鬼>("AI_直升机敢死队小鬼",
        骨骼().Add("idle0", 1f, true)
              .Add("walk0", 1f, true)
              .Add("attack0", 0.6f, false, "ATTACK", 0.3f, "ATTACK_END", 0.6f)
              .Add("null", 1f, true)
              .Add("hit0", 0.4f, false, "HIT_END", 0.4f)
              .Add("bhit0", 0.7f, false, "HIT_END", 0.7f)
              .Add("yj0", 1f, true)
              .Add("ds0", 1f, false)
              .Add("hp1", 1f, true).Add("hp2", 1f, true)
              .Bone("wq", 2, -1).Bone("武器", 0.4f, 0.6f).Bone("开火", 0.9f, 0.5f),
        d =>
        {
            d.抗性_生命值 = 150;
            d.抗性_生命值_上限 = 150;
            d.抗性_生命值_尸体 = 0;
            d.抗性_力度 = 15;
            d.攻击_伤害 = 15;
            d.攻击_击退 = 0.05f;
            d.攻击_力度 = 5;
            d.攻击_范围 = 7;
            d.攻击_间隔上限 = 1.5f;
            d.移动_移动速度 = 0.8f;
            d.判断_身高 = 1.5f;
            d.判断_体型 = 2;
            // Height 3 with the flying type, which the 三头大嘴花 target checks reject.
            d.判断_高度 = 3;
            d.判断_碰撞类型 = 单位_碰撞类型.飞行;
        },
        ("属性_降落速度", 4f), ("物体_子弹", "BAI_直升机敢死队小鬼子弹"), ("物体_死亡", "断肢"),
        ("物体_碎片", new List<GameObject> { 取("断肢"), 取("断肢"), 取("断肢") }));
}
