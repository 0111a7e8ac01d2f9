/*
 * Plant tests that place prefabs on the lawn with 布局.放置, set 靶 targets of the other faction in
 * front of them, then advance the shared engine with 跑到, Engine.Step and Engine.Run. The tests
 * then check health, flags, animation names and Spine track entries. Each test calls 建场景 so a UI
 * manager exists but stays disabled. The mower is spawned straight from its prefab and registered
 * with 战斗界面. The equipment test attaches four items to one plant and watches its flags as they are
 * destroyed.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>大嘴花、三头大嘴花、黄油大炮、割草机与四件装备：从预制体放上草坪，对着另一阵营的靶子跑帧。</summary>
public class 植物测试B : 测试基础
{
    [Fact]
    public void 大嘴花_吞下小目标按体型咀嚼后计一次消化_咬伤大目标()
    {
        建场景(UI: true, UI运行: false);
        // The last two arguments are faction and facing, matching 僵尸 (2, -1), so 1, 1 is a
        // faction-1 plant facing right.
        Data_单位主属性 花 = 布局.放置("AI_大嘴花", 4, 布局.列X(4), 1, 1);
        AI_大嘴花 AI = 花.GetComponent<AI_大嘴花>();
        // The target is 1.5 units ahead in the same row, in faction 2 by default, with size 0.8,
        // small enough to swallow.
        Data_单位主属性 小 = 靶("靶", 4, 布局.列X(4) + 1.5f, 体型: 0.8f);

        跑到(() => 小.状态_被吞噬, 4);
        // Keep track 1's entry so the end of the test can prove the loop was never restarted.
        Spine.TrackEntry 状态层 = 花.Data_Ske.AnimationState.GetCurrent(1);
        Assert.True(小.状态_被吞噬);
        Assert.Equal(0, 小.抗性_生命值);
        // 体型 0.8 咀嚼 12.5 秒（从咬完的那一刻算起），然后吞咽、计数、回到待机
        float 咀嚼 = 跑到(() => AI.吞噬_消化次数 > 0, 20);
        // The window is one second wide, which absorbs the frame stepping and the wait for the
        // counter.
        Assert.InRange(咀嚼, 12.5f, 13.5f);
        // The counter rises while the "ts" clip is still playing, and idle follows within two
        // seconds.
        Assert.Equal("ts", 花.动画_当前动画);
        跑到(() => 花.动画_当前动画 == "idle", 2);
        Assert.Equal("idle", 花.动画_当前动画);

        // A size-5 target at the same spot is too big to swallow, so it is only bitten.
        Data_单位主属性 大 = 靶("靶", 4, 布局.列X(4) + 1.5f, 体型: 5);
        跑到(() => 大.抗性_生命值 < 1000, 3);
        // One bite takes 1000 down to 960, 40 damage.
        Assert.Equal(960, 大.抗性_生命值);
        Assert.False(大.状态_被吞噬);
        // Another 1.5 s passes without a second digestion, so biting never adds to 吞噬_消化次数.
        Engine.Run(1.5f);
        Assert.Equal("idle", 花.动画_当前动画);
        Assert.Equal(1, AI.吞噬_消化次数);
        // 状态层一直播同一段循环，不是每帧重来
        Assert.Same(状态层, 花.Data_Ske.AnimationState.GetCurrent(1));
    }

    [Fact]
    public void 三头大嘴花_上下两行各吞一个_本行咬伤大目标()
    {
        建场景(UI: true, UI运行: false);
        // 每秒才扫一次目标，两次扫描之间只靠咬的那一刻各自刷新
        Manager_游戏管理器.GetManager.检测单位_时间间隔 = 1;
        Data_单位主属性 花 = 布局.放置("AI_三头大嘴花", 3, 布局.列X(4), 1, 1);
        AI_三头大嘴花 AI = 花.GetComponent<AI_三头大嘴花>();
        Data_单位主属性 上 = 靶("靶", 2, 布局.列X(4) + 1.5f, 体型: 2);
        Data_单位主属性 中 = 靶("靶", 3, 布局.列X(4) + 1.5f, 体型: 5);
        Data_单位主属性 下 = 靶("靶", 4, 布局.列X(4) + 1.5f, 体型: 2);
        // Same row as 上 but further away, out of reach: it must keep its full 1000.
        Data_单位主属性 远 = 靶("靶", 2, 布局.列X(4) + 4, 体型: 2);
        // One step first so track 4 already holds its entry when it is saved.
        Engine.Step(帧);
        Spine.TrackEntry 状态层 = 花.Data_Ske.AnimationState.GetCurrent(4);

        // 下面的头咬下一行时，另两个头的目标不变
        跑到(() => 下.状态_被吞噬, 4);
        // The middle head keeps the big target of its own row.
        Assert.Same(中, AI.状态_头2目标);
        Assert.NotNull(AI.状态_头1目标);
        // Wait up to 4 s for both small targets to be swallowed and the middle one to be bitten.
        跑到(() => 上.状态_被吞噬 && 下.状态_被吞噬 && 中.抗性_生命值 < 1000, 4);
        Assert.True(上.状态_被吞噬 && 上.抗性_生命值 == 0);
        Assert.True(下.状态_被吞噬 && 下.抗性_生命值 == 0);
        Assert.False(中.状态_被吞噬);
        Assert.True(中.抗性_生命值 < 1000);
        Assert.Equal(1000, 远.抗性_生命值);
        // 吞下的头吞咽后回到待机（本行的大目标移走，免得两侧的头转去咬它）
        Object.Destroy(中.gameObject);
        Engine.Run(2.5f);
        Assert.Equal("idle", AI.状态_头1);
        Assert.Equal("idle", AI.状态_头3);
        // 轨道 4 的状态层一直是同一段循环
        Assert.Same(状态层, 花.Data_Ske.AnimationState.GetCurrent(4));
    }

    [Fact]
    public void 黄油大炮_炮击打出瞄准该点的炮弹_冷却满后填装回到待机()
    {
        建场景(UI: true, UI运行: false);
        Data_单位主属性 炮 = 布局.放置("AI_黄油大炮", 3, 布局.列X(0), 1, 1);
        AI_黄油大炮 AI = 炮.GetComponent<AI_黄油大炮>();
        // Wait for idle after placement; at that point the cannon is loaded.
        跑到(() => 炮.动画_当前动画 == "idle", 2);
        Assert.True(AI.状态_炮弹);

        Vector3 点 = new Vector3(布局.列X(6), 布局.行Y(3), 0);
        // The firing point is column 6 of the cannon's row 3.
        炮.gameObject.SendMessage("事件响应_炮击", 点);
        跑到(() => Object.FindObjectOfType<Data_子弹主属性>() != null, 2);
        Data_子弹主属性 弹 = Object.FindObjectOfType<Data_子弹主属性>();
        // The shell carries the corn-pult shell behaviour, takes faction 1 and row 3, and deals
        // 80.
        Assert.NotNull(弹.GetComponent<BAI_玉米投手子弹>());
        Assert.False(AI.状态_炮弹);
        Assert.Equal(1, 弹.判断_阵营);
        Assert.Equal(3, 弹.判断_行);
        Assert.Equal(80, 弹.攻击_伤害);
        Assert.Equal((Vector2)点, 弹.移动_目标点);
        Assert.Equal(new Vector2(1, 0), 弹.移动_移动方向);
        // The shell spawns one unit left of the cannon's column, and its speed equals the gap to
        // the point. For example, a gap of 9 gives speed 9, so it covers the distance in one
        // second.
        float 距离 = 点.x - 弹.transform.position.x;
        Assert.Equal(布局.列X(0) - 1, 弹.transform.position.x, 3);
        Assert.Equal(距离, 弹.移动_移动速度, 3);
        Assert.Equal(21, 弹.移动_Y速度);
        Assert.Equal(1, 弹.移动_前进方向);

        // 冷却 8 秒才填装：TZ 装上炮弹，TZ_END 回到待机
        Engine.Run(6);
        Assert.False(AI.状态_炮弹);
        跑到(() => AI.状态_炮弹, 4);
        Assert.True(AI.状态_炮弹);
        跑到(() => 炮.动画_当前动画 == "idle", 2);
        Assert.Equal("idle", 炮.动画_当前动画);
    }

    [Fact]
    public void 割草机_敌人碰到才启动_开过整行_压死非Boss敌人()
    {
        建场景(UI: true, UI运行: false);
        // The mower sits at 布局.割草机X in row 2. 设置割草机 hands it to the battle UI.
        GameObject 机 = Object.Instantiate(预制体.取("AI_割草机"), new Vector3(布局.割草机X, 布局.行Y(2), 0), Quaternion.identity);
        战斗界面.设置割草机(机);
        AI_割草机 AI = 机.GetComponent<AI_割草机>();
        Data_单位主属性 来 = 靶("靶", 2, -6, 体型: 2);
        // A faction-1 unit in the mower's path must survive.
        Data_单位主属性 植物 = 靶("靶", 2, -3, 阵营: 1, 体型: 2);
        Data_单位主属性 后 = 靶("靶", 2, 2, 体型: 2);
        Data_单位主属性 Boss = 靶("靶", 2, 4, 体型: 2);
        Boss.判断_标签_Boss = true;
        Data_单位主属性 邻行 = 靶("靶", 3, -6, 体型: 2);

        // One second with enemies elsewhere in the row does not start it, and it stays in place.
        Engine.Run(1);
        Assert.False(AI.状态_启动);
        Assert.Equal(布局.割草机X, 机.transform.position.x);
        来.transform.position = new Vector3(-10.5f, 布局.行Y(2), 0);   // 走到割草机上
        // A single frame of contact both starts the mower and kills the enemy touching it.
        Engine.Step(帧);
        Assert.True(AI.状态_启动);
        Assert.Equal(0, 来.抗性_生命值);

        // Within 6 s the mower passes x = 8, past every target in row 2.
        跑到(() => 机.transform.position.x > 8, 6);
        Assert.True(机.transform.position.x > 8);
        Assert.Equal(0, 后.抗性_生命值);
        // The Boss, the same-row plant and the unit in row 3 all keep their 1000.
        Assert.Equal(1000, Boss.抗性_生命值);
        Assert.Equal(1000, 植物.抗性_生命值);
        Assert.Equal(1000, 邻行.抗性_生命值);
    }

    [Fact]
    public void 装备_装上时单位带标记_移除后清除_没装的没有()
    {
        建场景(UI: true, UI运行: false);
        Data_单位主属性 花 = 布局.放置("AI_大嘴花", 1, 布局.列X(2), 1, 1);
        Data_单位主属性 旁 = 布局.放置("AI_大嘴花", 2, 布局.列X(2), 1, 1);
        预制体.装上(花, "AI_插花", "AI_坚果壳", "AI_锯齿叶", "AI_绿叶印记");
        // A loose copy of 插花 that is not attached to any unit, so it must set no flags.
        GameObject 空装备 = Object.Instantiate(预制体.取("AI_插花"), Vector3.zero, Quaternion.identity);
        Engine.Step(帧);

        Assert.True(花.标签_花朵 && 花.装备_坚果壳 && 花.装备_锯齿叶 && 花.装备_绿叶印记);
        Assert.False(旁.标签_花朵 || 旁.装备_坚果壳 || 旁.装备_锯齿叶 || 旁.装备_绿叶印记);

        Object.Destroy(空装备);
        // Only children of the plant count, so the loose copy is never among them.
        Data_装备主属性[] 装备 = Enumerable.Range(0, 花.transform.childCount).Select(i => 花.transform.GetChild(i).GetComponent<Data_装备主属性>()).Where(e => e != null).ToArray();
        Assert.Equal(4, 装备.Length);
        // No frame runs between Destroy and the asserts, so the flags are expected to change at
        // the call itself.
        Object.Destroy(装备.Single(e => e.GetComponent<AI_坚果壳>() != null).gameObject);
        Assert.True(花.标签_花朵 && 花.装备_锯齿叶 && 花.装备_绿叶印记);
        Assert.False(花.装备_坚果壳);
        // This also destroys the shell again, and the remaining three flags must clear.
        foreach (Data_装备主属性 e in 装备) Object.Destroy(e.gameObject);
        Assert.False(花.标签_花朵 || 花.装备_锯齿叶 || 花.装备_绿叶印记);
    }
}
