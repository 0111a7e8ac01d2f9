/*
 * Runs Program.运行 for Program.秒数 once per InlineData scene and asserts a zero result plus the
 * expected entries in 日志. The boolean Equal demands the sandbox placement entry in the sandbox run
 * and its absence in the battle run.
 */
using System.Linq;
using Xunit;

public class 启动测试 : 测试基础
{
    // 启动带上卡牌开始战斗，跑完约一分钟后自行结束，战斗里有游戏脚本造成的伤害与死亡；沙盒里还放下一株另一阵营朝左的植物
    [Theory]
    [InlineData(场景.战斗)]
    [InlineData(场景.沙盒)]
    public void 启动跑到结束_有伤害与死亡(string 名字)
    {
        Assert.Equal(0, Program.运行(Program.秒数, 名字));
        Assert.Contains("进入" + 名字, 日志);
        Assert.Contains("携带卡牌 菜问 鬼针草 大嘴花", 日志);
        Assert.Contains(日志, l => l.StartsWith("伤害 "));
        Assert.Contains(日志, l => l.StartsWith("死亡 "));
        Assert.Contains(日志, l => l.StartsWith("单位 "));
        Assert.Equal(名字 == 场景.沙盒, 日志.Contains("沙盒放置 菜问 行4 阵营2 方向-1 生命值=777"));
    }
}
