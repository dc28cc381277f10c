/*
 * Checks the map's trigger components, namely a column, a row and the defeat boundary, by sending
 * them trigger messages through 场景.接触 and then reading the units, the game manager's row lists and
 * the UI manager.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static 场景;

public class 地图测试
{
    [Fact]
    public void 绿化带_一列六个同名绿叶单位得到增益与效果_散开后增益耗尽效果消失()
    {
        新建();
        UI.被动技能_绿化带 = true;
        GameObject 效果 = Engine.Prefab("Buff_绿化带效果");
        效果.AddComponent<Buff_绿化带效果>();
        Resources.Register("Buff_绿化带效果", 效果);
        Data_地图列主属性 列 = new GameObject("列").AddComponent<Data_地图列主属性>();
        Data_单位主属性[] 单位集 = Enumerable.Range(0, 6).Select(i => 单位("三叶草")).ToArray();
        // Only five of the six units have 标签_绿叶 and have entered the column, so two frames give no
        // buff.
        foreach (Data_单位主属性 单位 in 单位集.Skip(1))
        {
            单位.标签_绿叶 = true;
            接触(列, 单位);
        }
        Engine.Frame(1);
        Engine.Frame(1);
        Assert.All(单位集, 单位 => Assert.Equal(0f, 单位.状态_Buff_绿化带));

        // The sixth joins, giving six same-named 绿叶 units: each gets 3 and its own effect.
        单位集[0].标签_绿叶 = true;
        接触(列, 单位集[0]);
        Engine.Frame(1);
        Assert.All(单位集, 单位 => Assert.Equal(3f, 单位.状态_Buff_绿化带));
        Assert.Equal(6, 场上<Buff_绿化带效果>().Length);
        // While the group holds, the buff stays at 3 after a 1 s frame instead of dropping to 2.
        Engine.Frame(1);
        Assert.All(单位集, 单位 => Assert.Equal(3f, 单位.状态_Buff_绿化带));
        Assert.Equal(6, 场上<Buff_绿化带效果>().Length);

        // After one unit leaves, four 1 s frames at speed 1 run the 3 s buff down to 0, and every
        // effect destroys itself.
        接触(列, 单位集[0], "OnTriggerExit2D");
        for (int i = 0; i < 4; i ++)
            Engine.Frame(1);
        Assert.All(单位集, 单位 => Assert.Equal(0f, 单位.状态_Buff_绿化带));
        Assert.Empty(场上<Buff_绿化带效果>());
    }

    [Fact]
    public void 行_单位得到行号并登记_层6变7层10变11_技能也得到行号()
    {
        新建();
        Data_地图行主属性 行 = new GameObject("行").AddComponent<Data_地图行主属性>();
        行.序号 = 3;
        Data_单位主属性 植物 = 单位("豌豆射手");
        // Entering the row moves layer 6 to 7 and layer 10 to 11.
        植物.gameObject.layer = 6;
        Data_单位主属性 僵尸 = 单位("僵尸", 2);
        僵尸.gameObject.layer = 10;
        Data_技能主属性 技能 = new GameObject("钉耙").AddComponent<Data_技能主属性>();
        技能.gameObject.AddComponent<BoxCollider2D>();
        接触(行, 植物);
        接触(行, 僵尸);
        接触(行, 技能);
        Assert.Equal(3, 植物.判断_行);
        Assert.Equal(7, 植物.gameObject.layer);
        Assert.Equal(11, 僵尸.gameObject.layer);
        Assert.Equal(3, 技能.判断_行);
        // The skill is not a Data_单位主属性, so only the two units are listed, in the order they
        // entered.
        Assert.Equal(new[] { 植物, 僵尸 }, 游戏.单位集[3]);
    }

    [Fact]
    public void 失败边界_只有阵营2的单位打开失败界面()
    {
        新建();
        UI.UI_失败界面 = new GameObject("失败界面").transform;
        UI.UI_失败界面.gameObject.SetActive(false);
        Data_失败边界 边界 = new GameObject("失败边界").AddComponent<Data_失败边界>();
        // A 阵营 1 unit leaves 状态_失败 false.
        接触(边界, 单位("豌豆射手"));
        Assert.False(UI.状态_失败);
        接触(边界, 单位("僵尸", 2));
        Assert.True(UI.状态_失败);
        Assert.True(UI.UI_失败界面.gameObject.activeSelf);
    }
}
