/*
 * Builds a minimal scene in the constructor, then spawns targets and bullets from prefabs and
 * steps frames until the bullets are gone, asserting health, statuses, the damage messages each
 * target's 记录 captured and which objects were spawned. 发射 prepares every bullet the same way, so
 * the bullet tests differ only in prefab, row, position and side. The later tests check the damage
 * arithmetic with armour, piercing and fragility, freeze timing, and how 断肢 and 灰烬 objects fall
 * and disappear.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The nine bullets from their prefabs against a unit of the other side in their row; 输出 and the unit data rules; severed parts and ashes.</summary>
public class 战斗测试 : 测试基础
{
    // 最小场景：游戏管理器
    public 战斗测试() { 建场景(); }

    // 靶子收到的 事件响应_伤害
    class 记录 : MonoBehaviour
    {
        /// <summary>
        /// Each entry is the raw argument array of one 事件响应_伤害 message; index 6 holds the 伤害_属性类型
        /// and index 7 the 伤害_弹药类型, as the comparisons show.
        /// </summary>
        public List<object[]> 收到 = new List<object[]>();
        void 事件响应_伤害(object[] A) => 收到.Add(A);
    }

    // 靶子：身高 2、生命值 100、没有碰撞范围，悬空时为低空；记下收到的 事件响应_伤害
    static Data_单位主属性 靶子(int 行, float x, int 阵营, float 高度 = 0)
    {
        // Any positive 高度 makes the target 低空, otherwise it is 地面.
        Data_单位主属性 D = 靶("靶子", 行, x, 100, 高度 > 0 ? 单位_碰撞类型.低空 : 单位_碰撞类型.地面, 阵营,
            身高: 2, 高度: 高度, 宽: 0.8f, 碰撞范围: 0);
        D.gameObject.AddComponent<记录>();
        return D;
    }

    // 发射：如射手那样克隆子弹预制体并设好阵营、行、方向（阵营 1 向右，2 向左）与碰撞箱起点
    static Data_子弹主属性 发射(string 名字, int 行, float x, int 阵营)
    {
        GameObject g = UnityEngine.Object.Instantiate(预制体.取(名字), new Vector3(x, 布局.行Y(行), 0), Quaternion.identity);
        Data_子弹主属性 B = g.GetComponent<Data_子弹主属性>();
        输出.输出_阵营_子弹(B, 阵营);
        B.判断_行 = 行;
        // Side 1 fires right (+1), any other side left (−1); the same sign mirrors the sprite
        // through localScale.x.
        float 方向 = 阵营 == 1 ? 1 : -1;
        B.移动_移动方向 = new Vector2(方向, 0);
        B.移动_前进方向 = 方向;
        g.transform.localScale = new Vector3(方向, 1, 1);
        // The hitbox origin is set to the spawn x and refreshed before any frame runs.
        B.碰撞_碰撞箱上位置 = x;
        B.更新_碰撞箱更新();
        return B;
    }

    /// <summary>
    /// Single throws unless exactly one message arrived, so each use also asserts a single hit.
    /// </summary>
    static object[] 收到(Data_单位主属性 D) => D.GetComponent<记录>().收到.Single();

    // ---------- 子弹 ----------

    [Fact]
    public void 寒冰豌豆子弹_寒冰伤害并冰冻_免疫冰冻者只受伤害()
    {
        Data_单位主属性 甲 = 靶子(2, 0, 2), 乙 = 靶子(3, 0, 2);
        乙.抗性_状态_免疫冰冻 = true;
        Data_子弹主属性 子弹甲 = 发射("BAI_寒冰豌豆子弹", 2, -4, 1), 子弹乙 = 发射("BAI_寒冰豌豆子弹", 3, -4, 1);
        跑到(() => 子弹甲 == null && 子弹乙 == null);
        Assert.True(子弹甲 == null && 子弹乙 == null);
        // Both lose 20; immunity to freezing blocks only the freeze, not the damage.
        Assert.Equal(80f, 甲.抗性_生命值);
        Assert.Equal(80f, 乙.抗性_生命值);
        Assert.Equal(伤害_属性类型.寒冰, 收到(甲)[6]);
        // The freeze value exceeds 9 and halves 状态_全局动画 to 0.5.
        Assert.True(甲.状态_冰冻 > 9);
        Assert.Equal(0.5f, 甲.状态_全局动画);
        Assert.Equal(0f, 乙.状态_冰冻);
        // Exactly one freeze sound, for the one target that was frozen.
        Assert.Single(日志, l => l.StartsWith("音效 BAI_寒冰豌豆子弹_冰冻"));
    }

    [Fact]
    public void 卷心菜投手子弹_抛射落在目标上_伤害并晕厥()
    {
        Data_单位主属性 目标 = 靶子(2, -2, 2);
        目标.判断_体型 = 0.2f;                       // 小个子：必定晕厥
        Data_子弹主属性 子弹 = 发射("BAI_卷心菜投手子弹", 2, -5, 1);
        float 最高 = 0;
        // The peak 判断_高度 is tracked each frame; above 2.5 proves an arc rather than a flat shot.
        跑到(() => 子弹 == null, 每帧: () => { if (子弹 != null) 最高 = Mathf.Max(最高, 子弹.判断_高度); });
        Assert.True(最高 > 2.5f);
        Assert.Equal(80f, 目标.抗性_生命值);
        Assert.Equal(伤害_弹药类型.投掷, 收到(目标)[7]);
        Assert.True(目标.状态_晕厥 > 0);
        Assert.True(子弹 == null);
    }

    // 旧版的身高窗口：空中单位（高 3）在抛物线顶端也打得到
    [Fact]
    public void 卷心菜投手子弹_旧_落在目标上伤害并晕厥_空中单位也打得到()
    {
        // Height 3 gives the airborne target the 低空 type.
        Data_单位主属性 地上 = 靶子(2, -2, 2), 空中 = 靶子(3, -3.5f, 2, 3);
        地上.判断_体型 = 空中.判断_体型 = 0.2f;
        Data_子弹主属性 甲 = 发射("BAI_卷心菜投手子弹_旧", 2, -5, 1), 乙 = 发射("BAI_卷心菜投手子弹_旧", 3, -5, 1);
        跑到(() => 甲 == null && 乙 == null);
        Assert.True(甲 == null && 乙 == null);
        foreach (Data_单位主属性 D in new[] { 地上, 空中 })
        {
            Assert.Equal(80f, D.抗性_生命值);
            Assert.True(D.状态_晕厥 > 0);
        }
    }

    [Fact]
    public void 玉米投手子弹_抛射_落地即用尽()
    {
        // With no target at all, the bullet must still be destroyed after rising above 2.5.
        Data_子弹主属性 子弹 = 发射("BAI_玉米投手子弹", 2, -5, 1);
        float 最高 = 0;
        跑到(() => 子弹 == null, 每帧: () => { if (子弹 != null) 最高 = Mathf.Max(最高, 子弹.判断_高度); });
        Assert.True(子弹 == null);
        Assert.True(最高 > 2.5f);
        // The attack sound plays at volume 1 although nothing was hit.
        Assert.Contains("音效 BAI_玉米投手子弹_攻击 音量 1", 日志);
    }

    [Fact]
    public void 网球僵尸子弹_打中植物_播完死亡片段移除()
    {
        Data_单位主属性 目标 = 靶子(2, 0, 1);
        Data_子弹主属性 子弹 = 发射("BAI_网球僵尸子弹", 2, 4, 2);
        跑到(() => 目标.抗性_生命值 < 100);
        Assert.Equal(80f, 目标.抗性_生命值);
        // The bullet outlives the hit to play its death clip and only later disappears.
        Assert.True(子弹 != null);
        跑到(() => 子弹 == null);
        Assert.True(子弹 == null);
        // Index 5 reads −1 for this leftward shot.
        Assert.Equal(-1f, 收到(目标)[5]);
    }

    // 同阵营与别行的单位（即使碰撞箱重叠）都不挨打
    [Fact]
    public void 不良小鬼子弹_只打本行敌方_穿过同阵营与别行单位()
    {
        Data_单位主属性 同阵营 = 靶子(2, 2, 2), 别行 = 靶子(2, 1, 1), 敌方 = 靶子(2, -1, 1);
        // Moved to row 3 after being placed on row 2's path, so only the row number keeps it from
        // being hit.
        别行.判断_行 = 3;
        Data_子弹主属性 子弹 = 发射("BAI_不良小鬼子弹", 2, 4, 2);
        跑到(() => 子弹 == null);
        Assert.True(子弹 == null);
        Assert.Equal(100f, 同阵营.抗性_生命值);
        Assert.Equal(100f, 别行.抗性_生命值);
        Assert.Equal(80f, 敌方.抗性_生命值);
    }

    // 碎成四块断肢：上两块从球的高度落下，都落在球的地面线上，片刻后消失
    [Fact]
    public void 保龄球僵尸子弹_打中后碎成四块_落地后消失()
    {
        Data_单位主属性 目标 = 靶子(2, 0, 1);
        Data_子弹主属性 子弹 = 发射("BAI_保龄球僵尸子弹", 2, 4.1f, 2);
        // 慢帧：一帧跑两步物理，碎也只碎一次
        for (int i = 0; i < 90 && 子弹 != null; i++) Engine.Step(帧 * 2, 2);
        Assert.Equal(80f, 目标.抗性_生命值);
        // A 部件_击飞X of −4 matches the ball travelling left.
        Assert.Equal(-4f, 目标.部件_击飞X);
        // Pieces are picked out of the spawned objects by their clone name.
        Data_断肢主属性[] 碎片 = 生成.Where(g => g.name == "断肢(Clone)").Select(g => g.GetComponent<Data_断肢主属性>()).ToArray();
        Assert.Equal(4, 碎片.Length);
        // Two of the four start more than 0.5 above row 2's ground line.
        Assert.Equal(2, 碎片.Count(s => s.图像.position.y > 布局.行Y(2) + 0.5f));
        Engine.Run(1);
        // After one second every piece lies on row 2's ground line to three decimals.
        Assert.All(碎片, s => Assert.Equal(布局.行Y(2), s.图像.position.y, 3));
        Engine.Run(2);
        // Two seconds later all four are destroyed, seen through Unity's null check.
        Assert.All(碎片, s => Assert.True(s == null));
    }

    [Fact]
    public void 直升机敢死队小鬼子弹_从空中斜射地面目标_能量伤害()
    {
        Data_单位主属性 目标 = 靶子(2, 0, 1);
        Data_子弹主属性 子弹 = 发射("BAI_直升机敢死队小鬼子弹", 2, 3, 2);
        子弹.判断_高度 = 3;
        // A target of 身高 2 gives an aim height of 0.5, so the speed is (0.5 − 3) / 0.25 = −10.
        子弹.移动_Y速度 = (0.5f - 3) / (3f / 12);   // 射手的算法：对准目标身高的四分之一
        跑到(() => 子弹 == null);
        Assert.True(子弹 == null);
        Assert.Equal(80f, 目标.抗性_生命值);
        Assert.Equal(伤害_属性类型.能量, 收到(目标)[6]);
    }

    // 面包屑落在目标点，在那里留下本行的鸽子，鸽子啄本行的植物；场上已有 60 只鸽子时不再生成
    [Fact]
    public void 养鸽僵尸面包屑_落在目标点_留下的鸽子啄本行植物_鸽子有上限()
    {
        Data_单位主属性 植物 = 靶子(2, 1, 1);
        Data_子弹主属性 子弹 = 发射("BAI_养鸽僵尸面包屑", 2, 4, 2);
        // The point x 2 lies between the thrower at 4 and the plant at 1, so the pigeon lands
        // short of the plant.
        子弹.移动_目标点 = new Vector2(2, 布局.行Y(2));
        跑到(() => 生成.Any(g => g.name == "AI_僵尸鸽子(Clone)"));
        Data_单位主属性 鸽子 = 生成.Single(g => g.name == "AI_僵尸鸽子(Clone)").GetComponent<Data_单位主属性>();
        Assert.Equal(new Vector3(2, 布局.行Y(2), 0), 鸽子.transform.position);
        // The pigeon takes side 2 and row 2.
        Assert.Equal((2, 2), (鸽子.判断_阵营, 鸽子.判断_行));
        跑到(() => 植物.抗性_生命值 < 100, 8);
        Assert.True(子弹 == null);
        Assert.Contains("伤害 靶子 ← AI_僵尸鸽子(Clone) 10 生命值 90 防具 0", 日志);

        // With the first pigeon this makes 60, so the second crumb must not add another.
        for (int i = 1; i < 60; i++) UnityEngine.Object.Instantiate(预制体.取("AI_僵尸鸽子"), new Vector3(8, 布局.行Y(5), 0), Quaternion.identity);
        发射("BAI_养鸽僵尸面包屑", 3, 4, 2).移动_目标点 = new Vector2(2, 布局.行Y(3));
        Engine.Run(2);
        Assert.Equal(60, 生成数("AI_僵尸鸽子"));
    }

    // ---------- 规则 ----------

    // 防具先于生命值；破甲比例加重对防具的伤害，防具穿透那一份直接扣生命值；脆弱多受一半
    [Fact]
    public void 伤害_先扣防具_破甲比例与防具穿透_脆弱加重()
    {
        Data_单位主属性 D = 靶子(2, 0, 2);
        D.抗性_防具_生命值 = 50;
        // 破甲比例 0.5 makes 20 damage cost the armour 30, 50 → 20, and health is untouched.
        打(D, 20, 破甲比例: 0.5f);
        Assert.Equal((20f, 100f), (D.抗性_防具_生命值, D.抗性_生命值));
        // 防具穿透 0.25 sends 5 of the 20 straight to health, 100 → 95, and 15 to armour, 20 → 5.
        打(D, 20, 防具穿透: 0.25f);
        Assert.Equal((5f, 95f), (D.抗性_防具_生命值, D.抗性_生命值));
        打(D, 20, 破甲比例: 1);                         // 防具只剩 5：对防具 40，溢出 35 按原值 17.5 扣生命值
        Assert.Equal((0f, 77.5f), (D.抗性_防具_生命值, D.抗性_生命值));
        D.状态_脆弱 = 1;
        打(D, 20);
        // 脆弱 adds half: 20 becomes 30, taking health from 77.5 to 47.5.
        Assert.Equal(47.5f, D.抗性_生命值);
        object[] A = D.GetComponent<记录>().收到.Last();
        // The recorded message carries the increased amount 30, not 20.
        Assert.Equal(new object[] { D.gameObject, null, 30f, 0f, 0f, 1f, 伤害_属性类型.物理, 伤害_弹药类型.射击 }, A);
    }

    [Fact]
    public void 冰冻_移动减半_到时解除()
    {
        // Identical zombies on rows 1 and 5; only one is frozen, after half a second of walking,
        // so their distances compare directly.
        Data_单位主属性 冻 = 僵尸("AI_混混僵尸", 1, 8), 常 = 僵尸("AI_混混僵尸", 5, 8);
        Engine.Run(0.5f);
        float 冻x = 冻.transform.position.x, 常x = 常.transform.position.x;
        输出.输出_状态(冻, "冰冻", 2);
        Engine.Run(1);
        // Over the next second the frozen one covers 45 % to 55 % of the other's distance, half
        // speed.
        Assert.InRange((冻x - 冻.transform.position.x) / (常x - 常.transform.position.x), 0.45f, 0.55f);
        Engine.Run(1.1f);
        // 2.1 s after a freeze of 2, 冰冻 is back to 0 and animation speed to 1.
        Assert.Equal((0f, 1f), (冻.状态_冰冻, 冻.状态_全局动画));
        冻x = 冻.transform.position.x; 常x = 常.transform.position.x;
        Engine.Run(0.5f);
        // Afterwards both cover the same distance to three decimals.
        Assert.Equal(常x - 常.transform.position.x, 冻x - 冻.transform.position.x, 3);
    }

    // ---------- 断肢与灰烬 ----------

    [Fact]
    public void 断肢_从断开处飞出_受重力落到Y落点_片刻后消失()
    {
        Data_断肢主属性 S = UnityEngine.Object.Instantiate(预制体.取("断肢"), new Vector3(0, 2, 0), Quaternion.identity).GetComponent<Data_断肢主属性>();
        // 图像 sits 1 above a root at y 2, so its world y starts at 3.
        S.图像.localPosition = new Vector2(0, 1);
        (S.Y落点, S.X速度, S.Y速度) = (2, 3, 8);
        Engine.Run(0.3f);
        // With X and Y speeds 3 and 8 it rises above 4 within 0.3 s.
        Assert.True(S.图像.position.y > 4);
        Engine.Run(0.9f);
        // By 1.2 s it is back down on the Y落点 of 2.
        Assert.Equal(2f, S.图像.position.y, 3);
        // 3 × 1.2 = 3.6 would exceed 2.9, so horizontal travel slows or stops before then.
        Assert.InRange(S.transform.position.x, 2.6f, 2.9f);
        Engine.Run(1.5f);
        Assert.True(S == null);
    }

    [Fact]
    public void 灰烬_在地面线上播放片段_播完消失()
    {
        Data_灰烬动画主属性 H = UnityEngine.Object.Instantiate(预制体.取("灰烬死亡"), new Vector3(1, 5, 0), Quaternion.identity).GetComponent<Data_灰烬动画主属性>();
        H.属性_落地Y = 2;
        Engine.Step(帧);
        // 属性_落地Y moves the spawn at y 5 down to 2 within one frame, keeping x and z.
        Assert.Equal(new Vector3(1, 2, 0), H.transform.position);
        // Track 0 plays "death".
        Assert.Equal("death", H.Data_Ske.AnimationState.GetCurrent(0).Animation.Name);
        Engine.Run(1.4f);
        Assert.True(H != null);
        Engine.Run(0.2f);
        // It still exists at 1.4 s and is gone by 1.6 s.
        Assert.True(H == null);
    }
}
