/*
 * Tests the pigeon, pole-vaulting, thug and imp zombies, each spawned by 僵尸 in row 3. xUnit makes
 * a new instance for each test, so the constructor builds a fresh scene every time, and targets
 * are placed on side 1 by 靶. Each test advances the game with Engine.Step by 帧 or Engine.Run for a
 * span of seconds. It then reads the unit's fields, the clip on a track through 片段, spawned
 * objects through 生成 and 生成数, and the damage and sound lines gathered in 日志. Damage goes in
 * through 打, whose extra arguments carry a strength, a knockback distance and a direction.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>僵尸鸽子, 撑杆僵尸, 混混僵尸 and 不良小鬼 from their prefabs, in row 3 against side-1 targets.</summary>
public class 僵尸测试A : 测试基础
{
    // 最小场景：游戏管理器；目标是第 3 行植物一方（阵营 1）的地面单位
    public 僵尸测试A() { 建场景(); }

    // ---------- 僵尸鸽子 ----------

    // 高处飞来（无）→ 巡航 2.5（飞行）→ 遇到目标下降（低空）→ 落地（地面）啄击
    [Fact]
    public void 鸽子_巡航飞行_落到目标上啄击_高度决定碰撞类型()
    {
        Data_单位主属性 目标 = 靶("植物", 3, 0, 阵营: 1, 宽: 0.8f);
        Data_单位主属性 鸽 = 僵尸("AI_僵尸鸽子", 3, 6);
        鸽.判断_高度 = 3.5f;
        var 类型 = new List<单位_碰撞类型>();
        // The loop runs until the target's health first leaves 1000 or 480 steps pass. It records
        // each collision type the first time it appears, so the list checked below is the order
        // the pigeon went through them.
        for (int i = 0; i < 480 && 目标.抗性_生命值 == 1000; i++)
        {
            Engine.Step(帧);
            if (!类型.Contains(鸽.判断_碰撞类型)) 类型.Add(鸽.判断_碰撞类型);
            // By step 40 the pigeon, started at 3.5, must already be cruising at 2.5.
            if (i == 40) Assert.Equal(2.5f, 鸽.判断_高度);
        }
        Assert.Equal(new[] { 单位_碰撞类型.无, 单位_碰撞类型.飞行, 单位_碰撞类型.低空, 单位_碰撞类型.地面 }, 类型);
        Assert.Equal(0, 鸽.判断_高度);
        Assert.Equal("attack0", 片段(鸽, 0));
        // The loop ends on the step where health first drops, so 1000 - 990 = 10 is what that
        // step's peck dealt.
        Assert.Equal(990, 目标.抗性_生命值);
        Assert.Contains("音效 AI_僵尸鸽子_翅膀 音量 1", 日志);
        Assert.Contains(日志, l => l.StartsWith("音效 AI_僵尸鸽子_攻击"));
    }

    // 晕厥时落到地上，晕厥过后飞回 2.5；停住（移动倍率为 0）也会落下
    [Fact]
    public void 鸽子_晕厥或停住时落地()
    {
        Data_单位主属性 鸽 = 僵尸("AI_僵尸鸽子", 3, 6);
        Engine.Run(0.2f);
        // The pigeon is stunned after 0.2 s of flight. After 0.5 s it must be grounded on yj0, and
        // after a further 1 s it must be back at 2.5 on fly0.
        鸽.状态_晕厥 = 1;
        Engine.Run(0.5f);
        Assert.Equal("yj0", 片段(鸽, 0));
        Assert.Equal(0, 鸽.判断_高度);
        Assert.Equal(单位_碰撞类型.地面, 鸽.判断_碰撞类型);
        Engine.Run(1f);
        Assert.Equal("fly0", 片段(鸽, 0));
        Assert.Equal(2.5f, 鸽.判断_高度);
        // A move-animation rate of 0 halts the pigeon, which must be on the ground again within
        // 0.5 s.
        鸽.状态_移动动画 = 0;
        Engine.Run(0.5f);
        Assert.Equal(0, 鸽.判断_高度);
    }

    // ---------- 撑杆僵尸 ----------

    // 奔跑，撑杆跳过第一株植物整 5×尺寸 的距离（尺寸 1.5 时 7.5），丢下杆后步行啃下一株
    [Fact]
    public void 撑杆_跳过第一株植物整段距离_然后步行啃食()
    {
        const float 尺寸 = 1.5f;
        Data_单位主属性 前 = 靶("植物", 3, 2, 阵营: 1, 宽: 0.8f);
        Data_单位主属性 后 = 靶("植物", 3, -5, 阵营: 1, 宽: 0.8f);
        Data_单位主属性 Z = 僵尸("AI_撑杆僵尸", 3, 8);
        Z.属性_尺寸 = 尺寸;
        AI_撑杆僵尸 AI = Z.GetComponent<AI_撑杆僵尸>();
        float 起跳 = float.NaN, 落地 = float.NaN;
        // Runs until the rear plant is bitten or 1200 steps pass. 之前 keeps the clip name from
        // before the step, so both the entry into "ty" and the exit from it are caught on the step
        // they happen.
        for (int i = 0; i < 1200 && 后.抗性_生命值 == 1000; i++)
        {
            string 之前 = Z.动画_当前动画;
            Engine.Step(帧);
            if (i == 30) Assert.Equal("run0", 片段(Z, 0));
            if (Z.动画_当前动画 == "ty" && 之前 != "ty")
            {
                起跳 = Z.transform.position.x;
                // A hit of strength 100 at the start of the jump must leave the zombie still in
                // "ty".
                打(Z, 1, 100, 0.5f);
                Assert.Equal("ty", Z.动画_当前动画);
            }
            if (Z.动画_当前动画 != "ty" && 之前 == "ty") 落地 = Z.transform.position.x;
        }
        // The x on entering "ty" minus the x on leaving it must be 5 × 1.5 = 7.5, to 3 decimals.
        // The landing point must lie left of 2 - 0.4 = 1.6, that is, past the front plant at x 2
        // less half its width of 0.8.
        Assert.Equal(5 * 尺寸, 起跳 - 落地, 3);
        Assert.True(落地 < 2 - 0.4f);
        Assert.False(AI.状态_撑杆);
        // The vaulted plant stays at 1000. The loop stopped on the rear plant's first damage,
        // which is 1000 - 980 = 20.
        Assert.Equal(1000, 前.抗性_生命值);
        Assert.Equal(980, 后.抗性_生命值);
        Assert.Contains("音效 AI_撑杆僵尸_跳跃 音量 1", 日志);
    }

    // ---------- 混混僵尸 ----------

    // 混混僵尸出场时在身后 3 格带出不良小鬼；小鬼跟着走并向目标射击，混混僵尸走到目标前抡棍
    [Fact]
    public void 混混_步行攻击_身后三格带出不良小鬼跟随射击()
    {
        Data_单位主属性 目标 = 靶("植物", 3, 0, 阵营: 1, 宽: 0.8f);
        Data_单位主属性 Z = 僵尸("AI_混混僵尸", 3, 4);
        Engine.Step(帧);
        // After one step exactly one imp clone must exist, placed at 4 + 3 = 7 and following Z on
        // Z's side and row.
        Data_单位主属性 小鬼 = 生成.Single(g => g.name == "AI_不良小鬼(Clone)").GetComponent<Data_单位主属性>();
        Assert.Equal(7, 小鬼.transform.position.x);
        Assert.Same(Z, 小鬼.GetComponent<AI_不良小鬼>().Data_跟随目标);
        Assert.Equal(Z.判断_阵营, 小鬼.判断_阵营);
        Assert.Equal(3, 小鬼.判断_行);
        Engine.Run(3);
        // After 3 s of walking together, the gap stays between 2.9 and 3.
        Assert.InRange(小鬼.transform.position.x - Z.transform.position.x, 2.9f, 3f);
        Engine.Run(6);
        Assert.Contains(Z.动画_当前动画, new[] { "idle", "attack" });
        // After 9 s in all, the zombie must stand at x ≈ 1 (to one decimal), in front of the
        // target at 0. Both its 30-damage swing and the imp's 10-damage bullet must be in the log.
        Assert.Equal(1f, Z.transform.position.x, 1);
        Assert.Contains(日志, l => l.StartsWith("伤害 植物 ← AI_混混僵尸(Clone) 30"));
        Assert.Contains("音效 AI_混混僵尸_抡棍子 音量 1", 日志);
        Assert.Contains(日志, l => l.StartsWith("伤害 植物 ← BAI_不良小鬼子弹(Clone) 10"));
    }

    // 磨损图层按生命值三分：hp1 > 66%，hp2 > 33%，hp3 > 0，到尸体值 hp4
    [Fact]
    public void 混混_磨损阶段随生命值()
    {
        Data_单位主属性 Z = 僵尸("AI_混混僵尸", 3, 6);
        Engine.Step(帧);
        Assert.Equal("hp1", 片段(Z, 1));
        // Damage adds up to 250, 450, 509 and then 510. The third step is still hp3, so only the
        // last single point turns the layer to hp4 and the health stage to 4.
        foreach (var (伤害, 图层) in new[] { (250f, "hp2"), (200f, "hp3"), (59f, "hp3"), (1f, "hp4") })
        {
            打(Z, 伤害);
            Engine.Step(帧);
            Assert.Equal(图层, 片段(Z, 1));
        }
        Assert.Equal(4, Z.抗性_生命值_状态);
    }

    // ---------- 不良小鬼 ----------

    // 跟随目标丢了时背身走，找到身前 3 格外同阵营的混混僵尸就跟上；射程内有目标就射不良小鬼子弹
    [Fact]
    public void 小鬼_找混混僵尸跟随_射击射程内目标()
    {
        Data_单位主属性 目标 = 靶("植物", 3, 0, 阵营: 1, 宽: 0.8f);
        Data_单位主属性 小鬼 = 僵尸("AI_不良小鬼", 3, 7);
        AI_不良小鬼 AI = 小鬼.GetComponent<AI_不良小鬼>();
        AI.状态_跟随 = true;
        var 子弹集 = new List<Data_子弹主属性>();
        // Every spawned object carrying Data_子弹主属性 is collected, so the imp's bullet can still be
        // found after it has left the scene.
        Engine.Instantiated += g => { if (g.GetComponent<Data_子弹主属性>() is Data_子弹主属性 d) 子弹集.Add(d); };
        Engine.Run(0.2f);
        // With following switched on and no thug present, the imp walks in direction 1, rightward
        // past its start at 7.
        Assert.Equal(1, 小鬼.移动_当前方向);
        Assert.True(小鬼.transform.position.x > 7);
        // A thug placed at 3 is 4 in front of the imp, beyond the 3 it needs. So within 0.5 s the
        // imp takes it as leader and turns to direction -1.
        Data_单位主属性 Z = 僵尸("AI_混混僵尸", 3, 3);
        Engine.Run(0.5f);
        Assert.Same(Z, AI.Data_跟随目标);
        Assert.Equal(-1, 小鬼.移动_当前方向);
        Assert.True(小鬼.transform.position.x < 7.1f);
        Engine.Run(8);
        Assert.InRange(小鬼.transform.position.x - Z.transform.position.x, 2.9f, 3f);
        Data_子弹主属性 子弹 = 子弹集.First(d => d.判断_主人 == 小鬼);
        Assert.Equal(3, 子弹.判断_行);
        Assert.Equal(2, 子弹.判断_阵营);
        Assert.Contains(日志, l => l.StartsWith("伤害 植物 ← BAI_不良小鬼子弹(Clone) 10"));
        // Once it has hit, the bullet is destroyed, and Object's == then makes it equal to null.
        Assert.True(子弹 == null);
    }

    // 生命值在尸体值与上限之间：80% 掉帽子（第 2 轨 mzhp2），50% 掉胳膊（hp1），到尸体值掉头（hp2）
    [Fact]
    public void 小鬼_按生命值掉帽子胳膊和头()
    {
        Data_单位主属性 小鬼 = 僵尸("AI_不良小鬼", 3, 6);
        Engine.Step(帧);
        // Damage adds up to 22, 55, 109 and then 110. The limb counts are 1, 2, 2 and 3, so the
        // third hit, still on hp1, drops nothing new.
        foreach (var (伤害, 轨, 图层, 断肢数) in new[] { (22f, 2, "mzhp2", 1), (33f, 1, "hp1", 2), (54f, 1, "hp1", 2), (1f, 1, "hp2", 3) })
        {
            打(小鬼, 伤害);
            Engine.Step(帧);
            Assert.Equal(图层, 片段(小鬼, 轨));
            Assert.Equal(断肢数, 生成数("断肢"));
        }
        // There is one limb sound per dropped part, three in all.
        Assert.Equal(3, 日志.Count(l => l.StartsWith("音效 AI_不良小鬼_断肢")));
    }

    // ---------- 共同规则 ----------

    // 力度累计过抗性：hit，击退 ×2；过两倍：bhit，击退 ×4；活着就转向受击一侧。持杆时播 cg_ 片段
    [Theory]
    [InlineData("AI_撑杆僵尸", "cg_")]
    [InlineData("AI_混混僵尸", "")]
    [InlineData("AI_不良小鬼", "")]
    public void 受击_累计力度决定hit或bhit_击退并转向(string 名字, string 持杆)
    {
        Data_单位主属性 Z = 僵尸(名字, 3, 6);
        Engine.Run(0.2f);
        float x = Z.transform.position.x;
        // Strength of 1.5 × the unit's resistance gives hit, with a knockback of 0.1 × 2 = 0.2
        // toward +x.
        打(Z, 1, Z.抗性_力度 * 1.5f, 0.1f);
        Assert.Equal("hit", Z.动画_当前动画);
        Assert.Equal(x + 0.2f, Z.transform.position.x, 4);
        Engine.Step(帧);
        Assert.Equal(持杆 + "hit0", 片段(Z, 0));
        // Waiting 0.6 s lets the hit animation end before the next blow.
        Engine.Run(0.6f);
        Assert.NotEqual("hit", Z.动画_当前动画);
        x = Z.transform.position.x;
        // Strength of 2.5 × resistance with direction -1 gives bhit and 0.1 × 4 = 0.4 toward -x.
        // The unit then faces direction 1 with localScale.x at 1.
        打(Z, 1, Z.抗性_力度 * 2.5f, 0.1f, -1);
        Assert.Equal("bhit", Z.动画_当前动画);
        Assert.Equal(x - 0.4f, Z.transform.position.x, 4);
        Engine.Step(帧);
        Assert.Equal(持杆 + "bhit0", 片段(Z, 0));
        Assert.Equal(1, Z.移动_当前方向);
        Assert.Equal(1, Z.transform.localScale.x);
    }

    // 致命一击同帧带电击或灰烬标记：原地换成对应的死亡动画物体，单位当即消失
    [Theory]
    [InlineData("AI_僵尸鸽子", true)]
    [InlineData("AI_僵尸鸽子", false)]
    [InlineData("AI_撑杆僵尸", true)]
    [InlineData("AI_撑杆僵尸", false)]
    [InlineData("AI_混混僵尸", true)]
    [InlineData("AI_混混僵尸", false)]
    [InlineData("AI_不良小鬼", true)]
    [InlineData("AI_不良小鬼", false)]
    public void 死亡_电击或灰烬_换成死亡动画物体(string 名字, bool 电击)
    {
        Data_单位主属性 Z = 僵尸(名字, 3, 6);
        Engine.Run(0.2f);
        // The flag is set before the 1000-damage hit, so the killing blow and the mark fall in the
        // same frame.
        if (电击) Z.抗性_电击死亡 = true; else Z.抗性_灰烬死亡 = true;
        打(Z, 1000);
        Engine.Step(帧);
        // Once destroyed, the unit compares equal to null through Object's ==.
        Assert.True(Z == null);
        string 效果 = 电击 ? "电击死亡" : "灰烬死亡";
        Assert.Equal(1, 生成数(效果));
        Data_灰烬动画主属性 动画 = 生成.Single(g => g.name == 效果 + "(Clone)").GetComponent<Data_灰烬动画主属性>();
        // The death animation must land on row 3's Y.
        Assert.Equal(布局.行Y(3), 动画.属性_落地Y);
        // The electric-death sound is logged in the shock case only.
        Assert.Equal(电击, 日志.Contains("音效 " + 名字 + "_电击死亡 音量 1"));
    }

    // 打到尸体值：掉头，尸体每秒流失尸体值的四分之一，约 4 秒后倒地，死亡片段播完消失
    [Theory]
    [InlineData("AI_撑杆僵尸")]
    [InlineData("AI_混混僵尸")]
    [InlineData("AI_不良小鬼")]
    public void 尸体_掉头后耗尽倒地消失(string 名字)
    {
        Data_单位主属性 Z = 僵尸(名字, 3, 6);
        Engine.Run(0.2f);
        // This is exactly enough damage to bring health down to the corpse value.
        打(Z, Z.抗性_生命值 - Z.抗性_生命值_尸体);
        Engine.Step(帧);
        Assert.True(生成数("断肢") >= 1);
        Assert.Contains(日志, l => l.StartsWith("音效 " + 名字 + "_断肢"));
        // Losing a quarter of its corpse value per second, the corpse is not yet in death at 3.5
        // s. It plays death0 by 4.5 s and is gone 2 s later.
        Engine.Run(3.5f);
        Assert.NotEqual("death", Z.动画_当前动画);
        Engine.Run(1f);
        Assert.Equal("death0", 片段(Z, 0));
        Engine.Run(2f);
        Assert.True(Z == null);
        Assert.Contains("音效 " + 名字 + "_倒地 音量 1", 日志);
    }

    // 鸽子没有尸体阶段：生命值到 0 即播死亡、落到地上，片段播完消失
    [Fact]
    public void 鸽子_死亡落地后消失()
    {
        Data_单位主属性 鸽 = 僵尸("AI_僵尸鸽子", 3, 6);
        Engine.Run(0.3f);
        // 90 damage brings the pigeon to 0. Within 0.3 s it plays death0 on the ground with one
        // limb dropped, and 1.2 s later it is gone.
        打(鸽, 90);
        Engine.Run(0.3f);
        Assert.Equal("death0", 片段(鸽, 0));
        Assert.Equal(0, 鸽.判断_高度);
        Assert.Equal(1, 生成数("断肢"));
        Assert.Contains("音效 AI_僵尸鸽子_死亡 音量 1", 日志);
        Engine.Run(1.2f);
        Assert.True(鸽 == null);
    }
}
