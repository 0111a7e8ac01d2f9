/*
 * Loads the battle or sandbox scene and drives its UI manager through card clicks, mouse
 * positions, presses and frame steps. It checks sun and chlorophyll pickup, card selection and
 * cooldown, planting on the grid, sandbox placement options, the speed, pause and menu controls,
 * the butter cannon's aiming and a spell trigger. 开始战斗 and 点击 bundle the common input sequences,
 * and the helpers read the UI field that each test sets first. Scene objects are found by type,
 * tag or unit name.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class 战斗界面测试 : 测试基础
{
    /// <summary>
    /// Every test assigns it first; the helpers dereference it, so calling them before 载入战斗 would
    /// throw.
    /// </summary>
    Manager_UI管理器 UI;

    // 选卡并开始战斗
    void 开始战斗(params string[] 卡牌名)
    {
        // Cards are clicked in the given order; with no names the battle starts with nothing
        // picked here.
        foreach (string 名字 in 卡牌名) { 卡牌(名字).事件_点击(); }
        UI.事件_开始战斗();
    }

    static Data_UI_卡牌[] 卡牌框(Transform 框) => Program.卡牌框(框);
    /// <summary>
    /// Searches the selection frame, then the carried frame, so a card is found wherever it sits;
    /// First throws if no card has that name.
    /// </summary>
    Data_UI_卡牌 卡牌(string 名字) => 卡牌框(UI.UI_选择卡牌框).Concat(卡牌框(UI.UI_携带卡牌框)).First(k => k.属性_单位名字 == 名字);

    static void 移到(float x, float y) => Input.mousePosition = 布局.屏幕(x, y);

    // 按下一帧、松开一帧，然后把鼠标移到草坪外
    static void 点击(float x, float y)
    {
        移到(x, y);
        Input.PressMouseButton(0);
        Engine.Step(帧);
        Input.ReleaseMouseButton(0);
        Engine.Step(帧);
        移到(-17, 14);
    }

    /// <summary>
    /// FindGameObjectsWithTag returns active objects only.
    /// </summary>
    static Data_单位主属性[] 单位(string 名字) => GameObject.FindGameObjectsWithTag("单位").Select(o => o.GetComponent<Data_单位主属性>()).Where(d => d.属性_名字 == 名字).ToArray();
    [Fact]
    public void 天降阳光落到草坪上_悬停拾取()
    {
        UI = 载入战斗();
        开始战斗();
        Engine.Run(6.1f);
        Data_阳光 阳光 = Object.FindObjectOfType<Data_阳光>();
        float y = 阳光.transform.position.y;
        Engine.Run(1);
        // It falls 1.4 to 1.6 units in one second.
        Assert.InRange(y - 阳光.transform.position.y, 1.4f, 1.6f);
        Engine.Run(8);
        // Eight more seconds leave it resting on its 状态_落地Y, which lies between 0 and 8.
        Assert.Equal(阳光.状态_落地Y, 阳光.transform.position.y, 3);
        Assert.InRange(阳光.状态_落地Y, 0, 8);

        移到(阳光.transform.position.x, 阳光.transform.position.y);
        Engine.Step(帧);
        // Two frames of hovering pick it up with no click.
        Engine.Step(帧);
        Assert.True(阳光 == null);
        Assert.Equal(175, UI.属性_阳光);
        // The text display updates together with the value.
        Assert.Equal("175", UI.UI_阳光显示.text);
    }

    [Fact]
    public void 叶绿素悬停拾取()
    {
        UI = 载入战斗();
        GameObject 叶绿素 = Object.Instantiate(预制体.取("物体_叶绿素"), new Vector3(3, 5, 0), Quaternion.identity);
        // 0.2 off the centre on each axis still counts as hovering.
        移到(3.2f, 5.2f);
        Engine.Step(帧);
        Engine.Step(帧);
        Assert.True(叶绿素 == null);
        Assert.Equal(1, UI.属性_叶绿素);
        Assert.Equal("1", UI.UI_叶绿素显示.text);
    }

    [Fact]
    public void 选卡时草坪不动_开始战斗后才动_被动卡牌生效()
    {
        UI = 载入战斗();
        Transform 僵尸 = Object.FindObjectOfType<AI_保龄球僵尸>().transform;
        Engine.Run(7);
        // During card selection the zombie stays at its spawn x and no sun falls.
        Assert.Equal(布局.僵尸出生X, 僵尸.position.x);
        Assert.Null(Object.FindObjectOfType<Data_阳光>());
        Assert.Equal(10, UI.UI_选择卡牌框.childCount);
        卡牌("窝瓜").事件_点击();
        卡牌("绿化带").事件_点击();
        卡牌("菜问").事件_点击();
        // The second click on 菜问 puts it back, leaving 窝瓜 and 绿化带 carried in click order.
        卡牌("菜问").事件_点击();
        Assert.Equal(new[] { "窝瓜", "绿化带" }, 卡牌框(UI.UI_携带卡牌框).Select(k => k.属性_单位名字));
        Assert.False(卡牌("菜问").属性_携带卡牌框);

        UI.事件_开始战斗();
        Engine.Run(1);
        Assert.True(僵尸.position.x < 布局.僵尸出生X);
        Assert.False(UI.UI_选卡界面.gameObject.activeSelf);
        Assert.Equal(1f, Manager_游戏管理器.GetManager.游戏属性_游戏速度);
        // Carrying 绿化带 turns its passive on, while 晋升 stays off.
        Assert.True(UI.被动技能_绿化带);
        Assert.False(UI.被动技能_晋升);
        Assert.All(卡牌框(UI.UI_携带卡牌框), k => Assert.True(k.属性_战斗卡牌框 && !k.属性_携带卡牌框));
        // 菜问 was put back, so it does not become a battle card.
        Assert.False(卡牌("菜问").属性_战斗卡牌框);
    }

    [Fact]
    public void 选中卡牌种在格子上_占用或阳光不够则不种()
    {
        UI = 载入战斗();
        开始战斗("菜问");
        Data_UI_卡牌 菜问 = 卡牌("菜问");
        菜问.事件_点击();
        Assert.Same(菜问, UI.卡牌_选中卡牌);
        // The highlight of the grid cell at (5, 4), found by tag and exact position.
        Renderer 高亮 = GameObject.FindGameObjectsWithTag("地图格子").Single(o => o.transform.position == new Vector3(5, 4, 0)).GetComponent<Data_地图格子>().图像_高亮;
        移到(5.3f, 4.4f);
        Engine.Step(帧);
        // Hovering at (5.3, 4.4), inside that cell, shows the highlight; planting hides it again.
        Assert.True(高亮.enabled);
        点击(5.3f, 4.4f);
        Engine.Step(帧);
        Assert.False(高亮.enabled);

        Data_单位主属性 种下 = 单位("菜问").Single(d => d.transform.position.x == 5);
        // The plant sits at the cell centre in row 3, side 1, facing right.
        Assert.Equal((3, 1, 1f), (种下.判断_行, 种下.判断_阵营, 种下.移动_前进方向));
        Assert.Equal(4, 种下.transform.position.y);
        Assert.Equal(50, UI.属性_阳光);
        Assert.Contains("音效 种植 音量 1", 日志);
        Assert.Same(菜问, UI.卡牌_上一张使用卡牌);
        Assert.Null(UI.卡牌_选中卡牌);

        // 冷却好了但阳光不够：选不中，点格子不种
        Engine.Run(7.6f);
        菜问.事件_点击();
        Assert.Null(UI.卡牌_选中卡牌);
        点击(7, 4);
        // Two units mean the 菜问 already in the scene plus the one planted, so nothing new
        // appeared.
        Assert.Equal(2, 单位("菜问").Length);

        // 阳光够了，格子已有植物：不种也不扣阳光
        UI.属性_阳光 = 200;
        菜问.事件_点击();
        点击(5, 4);
        Assert.Equal(2, 单位("菜问").Length);
        Assert.Equal(200, UI.属性_阳光);
        // The failed planting keeps the card selected.
        Assert.Same(菜问, UI.卡牌_选中卡牌);
    }

    [Fact]
    public void 冷却中的卡牌选不中_暂停时不冷却()
    {
        UI = 载入战斗();
        开始战斗("菜问");
        UI.属性_阳光 = 1000;
        卡牌("菜问").事件_点击();
        点击(5, 4);
        UI.选项_暂停.事件_点击();
        Engine.Run(10);
        UI.选项_暂停.事件_点击();
        卡牌("菜问").事件_点击();
        // Ten paused seconds do not advance the cooldown; 7.6 s of play then completes it.
        Assert.Null(UI.卡牌_选中卡牌);
        Engine.Run(7.6f);
        卡牌("菜问").事件_点击();
        Assert.NotNull(UI.卡牌_选中卡牌);
    }

    [Fact]
    public void 沙盒场景放置_另一阵营朝左_输入生命值()
    {
        UI = 载入战斗(场景.沙盒);
        UI.沙盒_选项框_阵营2.isOn = true;
        UI.沙盒_选项框_方向左.isOn = true;
        // Side, facing and health are set before the battle and apply to the next placement.
        UI.沙盒_输入框_生命值.text = "777";
        开始战斗("菜问");
        卡牌("菜问").事件_点击();
        点击(7, 2);
        Engine.Step(帧);

        Data_单位主属性 放下 = 单位("菜问").Single(d => d.transform.position.x == 7);
        Assert.False(UI.沙盒_选项框_阵营1.isOn);
        // y 2 maps to row 4, and facing −1 also mirrors the sprite.
        Assert.Equal((4, 2, -1f), (放下.判断_行, 放下.判断_阵营, 放下.移动_前进方向));
        Assert.True(放下.transform.localScale.x < 0);
        Assert.Equal((777f, 777f), (放下.抗性_生命值, 放下.抗性_生命值_上限));
        Assert.Equal("idle", 放下.动画_当前动画);
        // The placed unit joins the game manager's set for row 4.
        Assert.Contains(放下, Manager_游戏管理器.GetManager.单位集_获取(4));
    }

    [Fact]
    public void 加速暂停与菜单()
    {
        UI = 载入战斗();
        开始战斗();
        Manager_游戏管理器 G = Manager_游戏管理器.GetManager;
        UI.选项_加速.事件_点击();
        Engine.Step(帧);
        Assert.Equal(2f, G.游戏属性_游戏速度);
        UI.选项_暂停.事件_点击();
        Engine.Step(帧);
        Assert.Equal(0f, G.游戏属性_游戏速度);
        UI.选项_暂停.事件_点击();
        // Unpausing and opening the menu come in the same frame, and speed still reads 0 while the
        // menu is open.
        UI.选项_菜单.事件_点击();
        Engine.Step(帧);
        Assert.Equal(0f, G.游戏属性_游戏速度);

        // 菜单打开时悬停不拾取
        GameObject 叶绿素 = Object.Instantiate(预制体.取("物体_叶绿素"), new Vector3(3, 5, 0), Quaternion.identity);
        移到(3, 5);
        Engine.Step(帧);
        Engine.Step(帧);
        Assert.True(叶绿素 != null);
        UI.选项_菜单.事件_点击();
        Engine.Step(帧);
        // Closing the menu restores the accelerated speed 2, and the hovered chlorophyll is then
        // picked up.
        Assert.Equal(2f, G.游戏属性_游戏速度);
        Assert.True(叶绿素 == null);
    }

    [Fact]
    public void 瞄准黄油大炮_松手在格子上开炮_草坪外不开()
    {
        UI = 载入战斗();
        开始战斗();
        AI_黄油大炮 大炮 = Object.FindObjectOfType<AI_黄油大炮>();
        Engine.Run(1.5f);
        Assert.Equal("idle", 大炮.Data_主属性.动画_当前动画);

        // 草坪外松手：瞄准器消失，不开炮
        移到(-9, 5);
        Input.PressMouseButton(0);
        Engine.Step(帧);
        Data_瞄准器 瞄准器 = Object.FindObjectOfType<Data_瞄准器>();
        移到(0, 13);
        Engine.Step(帧);
        // Off the lawn the aimer follows the pointer exactly and hides its cell marker.
        Assert.Equal(new Vector3(0, 13, 0), 瞄准器.transform.position);
        Assert.False(瞄准器.图像_格子瞄准器.enabled);
        Input.ReleaseMouseButton(0);
        Engine.Step(帧);
        Assert.True(瞄准器 == null);
        Assert.Equal("idle", 大炮.Data_主属性.动画_当前动画);

        // 格子上松手：向格子中心开炮
        移到(-9, 5);
        Input.PressMouseButton(0);
        Engine.Step(帧);
        瞄准器 = Object.FindObjectOfType<Data_瞄准器>();
        移到(3.5f, 6.4f);
        Engine.Step(帧);
        Assert.True(瞄准器.图像_格子瞄准器.enabled);
        // At (3.5, 6.4) the marker snaps to the cell centre (3, 6), which becomes 位置_攻击位置.
        Assert.Equal(new Vector3(3, 6, 0), 瞄准器.图像_格子瞄准器.transform.position);
        Input.ReleaseMouseButton(0);
        Engine.Step(帧);
        Assert.True(瞄准器 == null);
        Assert.Equal("attack", 大炮.Data_主属性.动画_当前动画);
        Assert.Equal(new Vector3(3, 6, 0), 大炮.位置_攻击位置);

        // 瞄准时大炮被毁：松手后瞄准器照样消失
        跑到(() => 大炮.状态_炮弹 && 大炮.Data_主属性.动画_当前动画 == "idle", 12);
        移到(-9, 5);
        Input.PressMouseButton(0);
        Engine.Step(帧);
        瞄准器 = Object.FindObjectOfType<Data_瞄准器>();
        Assert.NotNull(瞄准器);
        Object.Destroy(大炮.gameObject);
        Input.ReleaseMouseButton(0);
        Engine.Step(帧);
        // Destroying the cannon mid-aim must not leave the aimer behind after release.
        Assert.True(瞄准器 == null);
    }

    [Fact]
    public void 剑竹技能_间隔满才释放()
    {
        UI = 载入战斗();
        开始战斗();
        AI_剑竹 剑竹 = Object.FindObjectOfType<AI_剑竹>();
        Engine.Run(1.5f);
        点击(-7, 9);
        // Clicking before the interval is full does nothing.
        Assert.Equal("idle", 剑竹.Data_主属性.动画_当前动画);

        // Runs just past the remaining interval, 技能_间隔上限 − 技能_间隔 plus 0.1 s.
        Engine.Run(剑竹.技能_间隔上限 - 剑竹.技能_间隔 + 0.1f);
        点击(-7, 9);
        Assert.Equal("spell", 剑竹.Data_主属性.动画_当前动画);
        Assert.Equal("spell0", 片段(剑竹.Data_主属性));
        // The spell resets the interval to nearly 0.
        Assert.True(剑竹.技能_间隔 < 0.1f);
        Engine.Run(1.3f);
        // 1.3 s later the spell is over.
        Assert.Equal("idle", 剑竹.Data_主属性.动画_当前动画);
    }

    [Fact]
    public void 返回主菜单()
    {
        UI = 载入战斗();
        UI.事件_返回主菜单();
        Engine.Step(帧);
        Assert.Equal(场景.主界面, SceneManager.GetActiveScene().name);
        Assert.NotNull(Object.FindObjectOfType<Manager_主界面UI管理器>());
        Assert.Null(Object.FindObjectOfType<Manager_UI管理器>());
    }
}
