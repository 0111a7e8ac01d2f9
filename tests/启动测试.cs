using System.Linq;
using Xunit;

public class 启动测试 : 测试基础
{
    // 启动跑完约一分钟的战斗后自行结束，战斗里有游戏脚本造成的伤害与死亡
    [Fact]
    public void 启动跑到结束_有伤害与死亡()
    {
        Assert.Equal(0, Program.运行(Program.秒数));
        Assert.Contains("进入战斗", 日志);
        Assert.Contains(日志, l => l.StartsWith("伤害 "));
        Assert.Contains(日志, l => l.StartsWith("死亡 "));
        Assert.Contains(日志, l => l.StartsWith("单位 "));
    }
}
