/*
 * Tests the bowling zombie and the helicopter imp, each built by 场景 into a fresh scene and stepped
 * against targets placed by 靶. The checks read the clip on a track through 片段, positions, and
 * spawned objects through 生成 and 生成数. They also read the exact damage and sound lines in 日志, which
 * give the target's health and armor after each hit.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>保龄球僵尸与直升机敢死队小鬼：从预制体放上草坪，对着本行的植物按帧运行。</summary>
public class 僵尸测试B : 测试基础
{
    // 最小场景：游戏管理器，同一次 Build 里放下僵尸（阵营 2，朝左）
    static Data_单位主属性 场景(string 名字, int 行, float x)
    {
        Data_单位主属性 D = null;
        // D is filled in by the callback handed to 建场景, so the zombie is placed in the same build
        // as the scene. The returned value depends on that callback having run before 建场景 returns.
        建场景(另建: () => D = 僵尸(名字, 行, x));
        return D;
    }

    [Fact]
    public void 保龄球僵尸_走到植物前啃咬()
    {
        Data_单位主属性 僵尸 = 场景("AI_保龄球僵尸", 3, 3);
        Data_单位主属性 植物 = 靶("靶子", 3, 0, 阵营: 1, 身高: 2, 宽: 0.8f);
        Engine.Run(1);
        Assert.Equal("walk0", 片段(僵尸));
        // After 1 s the zombie has walked from 3 to below 2.6.
        Assert.True(僵尸.transform.position.x < 2.6f);

        Engine.Run(5);
        Assert.Same(植物, 僵尸.判断_当前目标);
        // After 6 s in all, it has stopped between 0.8 and 1 before the plant at 0, and one bite
        // of 20 has left the plant at 980.
        Assert.InRange(僵尸.transform.position.x, 0.8f, 1f);
        Assert.Contains("伤害 靶子 ← AI_保龄球僵尸(Clone) 20 生命值 980 防具 0", 日志);
        Assert.Contains("音效 AI_保龄球僵尸_攻击 音量 1", 日志);
    }

    // 技能攒满前方无敌时不扔；前方来了植物就滚出保龄球，沿行滚去打中它
    [Fact]
    public void 保龄球僵尸_技能攒满且前方有敌_滚出保龄球()
    {
        Data_单位主属性 僵尸 = 场景("AI_保龄球僵尸", 3, 8);
        AI_保龄球僵尸 AI = 僵尸.GetComponent<AI_保龄球僵尸>();
        Engine.Run(10.5f);
        // After 10.5 s the skill is charged, yet no ball exists because nothing is ahead in the
        // row.
        Assert.True(AI.技能_间隔 >= AI.技能_间隔上限);
        Assert.Equal(0, 生成数("BAI_保龄球僵尸子弹"));

        // A plant at -7 in row 3 makes the zombie cast within 0.7 s.
        靶("靶子", 3, -7, 阵营: 1, 身高: 2, 宽: 0.8f);
        Engine.Run(0.7f);
        Assert.Equal("spell0", 片段(僵尸));
        Data_子弹主属性 球 = 生成.Single(g => g.name == "BAI_保龄球僵尸子弹(Clone)").GetComponent<Data_子弹主属性>();
        // The ball is on side 2 and row 3, deals 40, and starts more than 1 to the left of the
        // zombie.
        Assert.Equal((2, 3, 40f), (球.判断_阵营, 球.判断_行, 球.攻击_伤害));
        Assert.True(球.transform.position.x < 僵尸.transform.position.x - 1);

        Engine.Run(1.5f);
        // The ball reaches the plant, leaving 1000 - 40 = 960, and the zombie is back to walking
        // or idling.
        Assert.Contains("伤害 靶子 ← BAI_保龄球僵尸子弹(Clone) 40 生命值 960 防具 0", 日志);
        Assert.Contains(僵尸.动画_当前动画, new[] { "walk", "idle" });
    }

    // 力度过阈值（保龄球僵尸带着球：力度 20 + 防具 10；直升机 15）轻受击、击退 2 倍；过两倍重受击、击退 4 倍；受击转向来袭方，结束后回到前进方向
    [Theory]
    [InlineData("AI_保龄球僵尸", 35, "hit0", 2)]
    [InlineData("AI_保龄球僵尸", 65, "bhit0", 4)]
    [InlineData("AI_直升机敢死队小鬼", 20, "hit0", 2)]
    [InlineData("AI_直升机敢死队小鬼", 35, "bhit0", 4)]
    public void 受击_按力度轻或重_击退并转向(string 名字, float 力度, string 受击片段, float 倍数)
    {
        Data_单位主属性 僵尸 = 场景(名字, 2, 6);
        Engine.Step(帧);
        float x = 僵尸.transform.position.x;

        // By the thresholds above, 35 > 30 and 65 > 60 for the bowling zombie, and 20 > 15 and 35
        // > 30 for the imp. The knockback is 0.5 × 2 = 1 or 0.5 × 4 = 2 toward -x, since the blow
        // comes with direction -1.
        打(僵尸, 1, 力度, 0.5f, -1, 伤害_弹药类型.近战);
        Engine.Step(帧);
        Assert.Equal(受击片段, 片段(僵尸));
        Assert.Equal(x - 0.5f * 倍数, 僵尸.transform.position.x, 3);
        // Once hit, the unit faces direction 1; after 1 s it walks in direction -1 again.
        Assert.Equal(1, 僵尸.移动_当前方向);

        Engine.Run(1);
        Assert.Equal("walk0", 片段(僵尸));
        Assert.Equal(-1, 僵尸.移动_当前方向);
    }

    [Theory]
    [InlineData("灰烬死亡")]
    [InlineData("电击死亡")]
    public void 保龄球僵尸_灰烬或电击死亡_当场换成死亡动画(string 死法)
    {
        Data_单位主属性 僵尸 = 场景("AI_保龄球僵尸", 4, 6);
        Engine.Step(帧);
        if (死法 == "灰烬死亡") 僵尸.抗性_灰烬死亡 = true; else 僵尸.抗性_电击死亡 = true;
        // 500 melee damage with the mark set kills the zombie in one frame.
        打(僵尸, 500, 0, 0, 1, 伤害_弹药类型.近战);
        Engine.Step(帧);

        Assert.True(僵尸 == null);
        Assert.Equal(1, 生成数(死法));
        // This kind of death leaves no limbs.
        Assert.Equal(0, 生成数("断肢"));
        // The last spawned object is the death animation, which lands on row 4's Y.
        Assert.Equal(布局.行Y(4), 生成.Last().GetComponent<Data_灰烬动画主属性>().属性_落地Y);
        Assert.Equal(死法 == "电击死亡", 日志.Contains("音效 AI_保龄球僵尸_电击死亡 音量 1"));
    }

    // 生命值降到尸体值：掉头、倒地层，尸体不再啃咬；尸体值耗尽后播死亡片段并消失
    [Fact]
    public void 保龄球僵尸_倒地掉头_尸体耗尽后消失()
    {
        Data_单位主属性 僵尸 = 场景("AI_保龄球僵尸", 3, 1);
        Data_单位主属性 植物 = 靶("靶子", 3, 0, 阵营: 1, 身高: 2, 宽: 0.8f);
        Engine.Step(帧);
        // 300 melee damage empties the armor and leaves health at 69 to 70. Track 1 shows the
        // corpse layer hp4, and one limb is dropped.
        打(僵尸, 300, 0, 0, 1, 伤害_弹药类型.近战);
        Engine.Step(帧);
        Assert.Equal(0, 僵尸.抗性_防具_生命值);
        Assert.InRange(僵尸.抗性_生命值, 69, 70);
        Assert.Equal("hp4", 片段(僵尸, 1));
        Assert.Equal(1, 生成数("断肢"));
        Assert.Contains("音效 AI_保龄球僵尸_断肢 音量 1", 日志);

        Engine.Run(3.5f);
        // After 3.5 s the corpse still targets the plant but has not bitten it.
        Assert.Same(植物, 僵尸.判断_当前目标);
        Assert.Equal(1000, 植物.抗性_生命值);
        // By 4.5 s the corpse plays death0, and 1.5 s later it is gone.
        Engine.Run(1);
        Assert.Equal("death0", 片段(僵尸));
        Engine.Run(1.5f);
        Assert.True(僵尸 == null);
        Assert.Contains("音效 AI_保龄球僵尸_倒地 音量 1", 日志);
    }

    // 飞在 3 高处前进；目标进入射程后武器骨骼瞄准它，攻击层开火，子弹从枪口斜射下来打中它
    [Fact]
    public void 直升机敢死队小鬼_飞行_瞄准目标开火()
    {
        Data_单位主属性 小鬼 = 场景("AI_直升机敢死队小鬼", 2, 8);
        Data_单位主属性 植物 = 靶("靶子", 2, 0, 阵营: 1, 身高: 2, 宽: 0.8f);
        // The aiming bone, "wq" in the skeleton, starts at (2, -1).
        Spine.Bone 瞄准 = 小鬼.Data_Ske.Skeleton.FindBone("wq");
        Engine.Run(0.5f);
        Assert.Equal(("walk0", 3f, 单位_碰撞类型.飞行), (片段(小鬼), 小鬼.判断_高度, 小鬼.判断_碰撞类型));
        Assert.Equal((2f, -1f), (瞄准.X, 瞄准.Y));

        Engine.Run(1.15f);
        float x = 小鬼.transform.position.x;
        Assert.Same(植物, 小鬼.判断_当前目标);
        Assert.Equal(("idle0", "attack0"), (片段(小鬼), 片段(小鬼, 1)));
        // At 1.65 s the target is in range. Track 0 plays idle0, track 1 plays attack0, and the
        // bone sits at x + 0.4 and 0.5 - 3.6 = -3.1, with no bullet yet.
        Assert.Equal(x + 0.4f, 瞄准.X, 3);
        Assert.Equal(0.5f - 3.6f, 瞄准.Y, 3);
        Assert.Equal(0, 生成数("BAI_直升机敢死队小鬼子弹"));

        Engine.Run(0.4f);
        // The first bullet appears within the next 0.4 s. It is on side 2 and row 2, deals 15, and
        // moves downward.
        Assert.Equal(1, 生成数("BAI_直升机敢死队小鬼子弹"));
        Data_子弹主属性 弹 = 生成.Last(g => g.name == "BAI_直升机敢死队小鬼子弹(Clone)").GetComponent<Data_子弹主属性>();
        Assert.Equal((2, 2, 15f), (弹.判断_阵营, 弹.判断_行, 弹.攻击_伤害));
        Assert.True(弹.移动_Y速度 < 0);

        Engine.Run(1);
        // The plant is left at 1000 - 15 = 985, and the imp has not moved since it began
        // attacking.
        Assert.Contains("伤害 靶子 ← BAI_直升机敢死队小鬼子弹(Clone) 15 生命值 985 防具 0", 日志);
        Assert.Contains("音效 AI_直升机敢死队小鬼_攻击 音量 1", 日志);
        Assert.Equal(x, 小鬼.transform.position.x);
    }

    // 短路（像短路的一击那样设上）：播 yj、清掉攻击层、坠到地面（碰撞类型变为地面）；短路过后升回 3 高处
    [Fact]
    public void 直升机敢死队小鬼_短路_坠落后恢复升回()
    {
        Data_单位主属性 小鬼 = 场景("AI_直升机敢死队小鬼", 2, 8);
        Engine.Step(帧);
        // With the short circuit at 2, within 1 s the imp plays yj0 and track 1 is cleared to
        // "null". It then lies at height 0 as a ground unit.
        小鬼.状态_短路 = 2;
        Engine.Run(1);
        Assert.Equal(("yj0", "null"), (片段(小鬼), 片段(小鬼, 1)));
        Assert.Equal((0f, 单位_碰撞类型.地面), (小鬼.判断_高度, 小鬼.判断_碰撞类型));
        float x = 小鬼.transform.position.x;

        // 2 s later it flies at 3 again, left of where it lay.
        Engine.Run(2);
        Assert.Equal(("walk0", 3f, 单位_碰撞类型.飞行), (片段(小鬼), 小鬼.判断_高度, 小鬼.判断_碰撞类型));
        Assert.True(小鬼.transform.position.x < x);
    }

    // 生命值打空：坠毁声，当场消失，留下残骸与三块碎片落在本行
    [Fact]
    public void 直升机敢死队小鬼_打空生命_消失留下碎片()
    {
        Data_单位主属性 小鬼 = 场景("AI_直升机敢死队小鬼", 3, 8);
        Engine.Step(帧);
        // The first 80 damage must switch track 2 to hp2; the second 80 destroys the imp.
        打(小鬼, 80, 0, 0, 1, 伤害_弹药类型.近战);
        Engine.Step(帧);
        Assert.Equal("hp2", 片段(小鬼, 2));
        打(小鬼, 80, 0, 0, 1, 伤害_弹药类型.近战);
        Engine.Step(帧);
        Assert.True(小鬼 == null);
        // Four limb objects spawn, and every spawned object after the first two must land on row
        // 3's Y.
        Assert.Equal(4, 生成数("断肢"));
        Assert.All(生成.Skip(2), g => Assert.Equal(布局.行Y(3), g.GetComponent<Data_断肢主属性>().Y落点));
        Assert.Contains("音效 AI_直升机敢死队小鬼_死亡 音量 1", 日志);
    }
}
