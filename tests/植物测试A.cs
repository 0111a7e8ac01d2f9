/*
 * Places plants from prefabs in a scene built with a camera and UI, adds units in front, behind
 * and in other rows, and runs frames until a damage entry or a death appears. It then checks
 * positions, health, statuses, knock values, facing and removal. 被打 lets each test show that far,
 * airborne, rear or other-row units were never damaged.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>窝瓜、菜问、巨剑芹、鬼针草：从预制体放上草坪，对着本行另一阵营的靶子跑帧。</summary>
public class 植物测试A : 测试基础
{
    /// <summary>
    /// The trailing space keeps a name from matching a longer name that starts with it.
    /// </summary>
    bool 被打(string 名字) => 日志.Any(l => l.StartsWith("伤害 " + 名字 + " "));

    [Fact]
    public void 窝瓜_跳上最近的地面目标_落地砸伤并晕厥范围内_震屏_死亡片段后消失()
    {
        建场景(摄像机: true, UI: true);
        Data_单位主属性 窝瓜 = 布局.放置("AI_窝瓜", 5, 1, 1, 1);
        Data_单位主属性 旁 = 靶("旁", 5, 3.7f);                     // 也够得着，但远些：砸击时在落点范围内
        Data_单位主属性 近 = 靶("近", 5, 3.2f);
        靶("远", 5, 7);
        // The flying unit sits between 近 and 旁 but must not be chosen.
        靶("空中", 5, 3.4f, 1000, 单位_碰撞类型.飞行);
        靶("别行", 4, 3.2f);
        Transform 镜头 = Camera.main.transform;

        跑到(() => 被打("近"), 5);
        // Nine tenths of the 2.2 from x 1 to 3.2 lands near 2.98.
        Assert.InRange(窝瓜.transform.position.x, 2.8f, 3.1f);     // 跳过约九成距离
        // The camera has shaken away from its resting y of 5.
        Assert.True(Mathf.Abs(镜头.position.y - 5) > 0.2f);
        Assert.True(近.抗性_生命值 <= 0 && 旁.抗性_生命值 <= 0);
        Assert.Contains("状态 近 晕厥 4", 日志);
        Assert.Contains("状态 旁 晕厥 4", 日志);
        // The smash spends the 窝瓜: its own health is 0.
        Assert.Equal(0, 窝瓜.抗性_生命值);

        Engine.Run(2);
        Assert.True(窝瓜 == null);
        Assert.False(被打("远") || 被打("空中") || 被打("别行"));
    }

    [Fact]
    public void 窝瓜_没有生命值也没有目标_原地跳起落下后消失()
    {
        建场景(摄像机: true, UI: true);
        Data_单位主属性 窝瓜 = 布局.放置("AI_窝瓜", 5, 1, 1, 1);
        Engine.Run(1.5f);
        // With no target in reach, zeroing health alone makes it jump.
        窝瓜.抗性_生命值 = 0;
        float 最高 = 0;
        跑到(() => { 最高 = Mathf.Max(最高, 窝瓜.判断_高度); return 窝瓜.动画_当前动画 == "attack"; }, 3);
        Assert.InRange(最高, 4, 6);
        // It peaks between 4 and 6 and lands back on x 1.
        Assert.Equal(1, 窝瓜.transform.position.x, 3);
        Engine.Run(2.5f);
        Assert.True(窝瓜 == null);
    }

    [Fact]
    public void 菜问_打最近的目标_残血上勾拳打飞_被打有轻重硬直与击退_死亡()
    {
        建场景(摄像机: true, UI: true);
        Data_单位主属性 菜问 = 布局.放置("AI_菜问", 1, -1, 1, 1);
        靶("远", 1, 0.8f, 60);
        Data_单位主属性 近 = 靶("近", 1, 0.2f, 60);

        跑到(() => 近.抗性_生命值 <= 0, 4);
        // 60 health takes exactly three hits: two punches and an uppercut.
        Assert.Equal(3, 日志.Count(l => l.StartsWith("伤害 近 ")));   // 两拳，第三下是上勾拳
        // The uppercut launches with 部件_击飞X 16.
        Assert.Equal(16, 近.部件_击飞X);
        Assert.False(被打("远"));

        // 从右边来的一击：力度过抗性为轻硬直，过两倍为重硬直，都被推向左并面向来者
        float x = 菜问.transform.position.x;
        打(菜问, 10, 30, 0.5f, -1, 伤害_弹药类型.近战);
        Assert.Equal("hit", 菜问.动画_当前动画);
        Assert.Equal(x - 1, 菜问.transform.position.x, 3);
        Engine.Run(1);
        Assert.NotEqual("hit", 菜问.动画_当前动画);
        打(菜问, 10, 50, 0.5f, -1, 伤害_弹药类型.近战);
        Assert.Equal("bhit", 菜问.动画_当前动画);
        // x − 1 after the light stagger and x − 3 after the heavy one, so the heavy push is 2.
        Assert.Equal(x - 3, 菜问.transform.position.x, 3);
        Assert.Equal(1, 菜问.移动_当前方向);

        打(菜问, 1000, 0, 0.5f, -1, 伤害_弹药类型.近战);
        Engine.Run(2);
        // A 1000 hit kills it, and it is gone two seconds later.
        Assert.True(菜问 == null);
    }

    [Fact]
    public void 巨剑芹_轻斩斩击与重劈打前方_回身扫后方_被打硬直_死亡()
    {
        建场景(摄像机: true, UI: true);
        Data_单位主属性 巨剑芹 = 布局.放置("AI_巨剑芹", 2, -1, 1, 1);
        Data_单位主属性 前 = 靶("前", 2, 0.5f);
        Data_单位主属性 远 = 靶("远", 2, 2.5f);                      // 只在重劈的两倍距离里
        Data_单位主属性 后 = 靶("后", 2, -2.5f);
        Data_单位主属性 别行 = 靶("别行", 3, 0.5f);

        Engine.Run(6);
        // 前 loses 20 + 40 + 160 = 220, 远 only the 160, 后 only the 40, and 别行 nothing.
        Assert.Equal(1000 - 20 - 40 - 160, 前.抗性_生命值);
        Assert.Equal(1000 - 160, 远.抗性_生命值);
        Assert.Equal(1000 - 40, 后.抗性_生命值);
        Assert.Equal(1000, 别行.抗性_生命值);
        Assert.Equal(8, 前.部件_击飞X);
        // Knock values are 8 forward for 前 and −3 backward for 后.
        Assert.Equal(-3, 后.部件_击飞X);

        // 轻硬直结束后攻击间隔补到只差 1 秒
        巨剑芹.攻击_间隔 = 0;
        打(巨剑芹, 10, 100, 0.5f, -1, 伤害_弹药类型.近战);
        Assert.Equal("hit", 巨剑芹.动画_当前动画);
        Engine.Run(0.6f);
        // At least 2 after 0.6 s means the interval was topped up, not counted from 0.
        Assert.True(巨剑芹.攻击_间隔 >= 2);
        打(巨剑芹, 10, 150, 0.5f, -1, 伤害_弹药类型.近战);
        Assert.Equal("bhit", 巨剑芹.动画_当前动画);

        打(巨剑芹, 1000, 0, 0.5f, -1, 伤害_弹药类型.近战);
        Engine.Run(2);
        Assert.True(巨剑芹 == null);
    }

    // 只朝前方本行的飞行与低空敌人射针；针飞过本行的地面单位，打中飞来的鸽子，再打中低空的敌人
    [Fact]
    public void 鬼针草_朝前方本行的飞行与低空敌人射针_针越过地面单位打中它们()
    {
        建场景(摄像机: true, UI: true);
        布局.放置("AI_鬼针草", 2, -7, 1, 1);
        靶("地面", 2, 0);
        靶("身后", 2, -9, 1000, 单位_碰撞类型.飞行);
        靶("别行", 3, 0, 1000, 单位_碰撞类型.飞行);
        Engine.Run(3);
        // Ground, rear and other-row units draw no needle in 3 s.
        Assert.Equal(0, 生成数("鬼针草子弹"));

        Data_单位主属性 鸽 = 僵尸("AI_僵尸鸽子", 2, 5);
        跑到(() => 鸽.抗性_生命值 < 90, 3);
        // A needle does 20, taking the pigeon from 90 to 70.
        Assert.Contains("伤害 僵尸鸽子 ← 鬼针草子弹(Clone) 20 生命值 70 防具 0", 日志);
        Assert.Contains("音效 鬼针草子弹_攻击 音量 1", 日志);

        鸽.抗性_生命值 = 0;
        Data_单位主属性 低 = 靶("低", 2, 3, 1000, 单位_碰撞类型.低空);
        跑到(() => 被打("低"), 3);
        // Once the pigeon has 0 health, the 低空 unit at x 3 is shot next and loses 20 of 1000.
        Assert.Equal(980, 低.抗性_生命值);
        Assert.False(被打("地面") || 被打("身后") || 被打("别行"));
    }

    [Fact]
    public void 鬼针草_晋升提高经验获取()
    {
        建场景(摄像机: true, UI: true, 晋升: true);
        Data_单位主属性 鬼针草 = 布局.放置("AI_鬼针草", 2, -7, 1, 1);
        Engine.Step(帧);
        // With 晋升 passed to 建场景, 经验_经验获取 reads 1.3 after one frame.
        Assert.Equal(1.3f, 鬼针草.经验_经验获取, 3);
    }

    [Fact]
    public void 鬼针草_轻硬直面向来者_恢复后重新面向本行()
    {
        建场景(摄像机: true, UI: true);
        Data_单位主属性 鬼针草 = 布局.放置("AI_鬼针草", 2, -7, 1, 1);
        Engine.Run(1);
        打(鬼针草, 10, 30, 0.5f, 1, 伤害_弹药类型.近战);         // 身后来的一击
        Assert.Equal("hit", 鬼针草.动画_当前动画);
        Assert.Equal(-1, 鬼针草.移动_当前方向);
        Engine.Run(1);
        // It turns to −1 toward the hit from behind, then back to +1 a second later.
        Assert.Equal(1, 鬼针草.移动_当前方向);
    }
}
