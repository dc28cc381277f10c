/*
 * Drives Data_地图格子 by touching and clicking cells while a card is selected, then finds what ended
 * up on the board with FindObjectsOfType. A cell knows a unit only after 站上 sends the unit's foot
 * trigger to it, so units meant to occupy a cell are always placed through that call. The tests go
 * through each card type in turn: planting, shovelling, upgrading, skills, equipment and the 割草机
 * type, and end with the cell marks.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static 场景;

public class 地图格子测试
{
    /// <summary>
    /// Returns null when no unit has the name and throws when two have it.
    /// </summary>
    static Data_单位主属性 找(string 名字) => 场上<Data_单位主属性>().SingleOrDefault(d => d.属性_名字 == 名字);

    [Fact]
    public void 种植_花费货币_重置冷却_在格子下方生成单位_取消选中()
    {
        新建();
        Data_地图格子 格子 = 场景.格子(2, 1);
        Data_UI_卡牌 卡 = 战斗卡牌("豌豆射手");
        卡.属性_阳光花费 = 100;
        卡.属性_叶绿素花费 = 1;
        卡.属性_冷却 = 卡.属性_冷却_上限 = 7.5f;
        UI.属性_阳光 = 150;
        UI.属性_叶绿素 = 2;

        卡.事件_点击();
        格子.事件_点击();
        // 150 - 100 = 50 阳光 and 2 - 1 = 1 叶绿素 remain.
        Assert.Equal(50, UI.属性_阳光);
        Assert.Equal(1, UI.属性_叶绿素);
        Assert.Equal(0f, 卡.属性_冷却);
        // The unit spawns half a unit below the cell: the cell at (2, 1) gives (2, 0.5).
        Assert.Equal(new Vector3(2, 0.5f), 找("豌豆射手").transform.position);
        Assert.Null(UI.卡牌_选中卡牌);
        Assert.False(卡.状态_选中);
        Assert.Same(卡, UI.卡牌_上一张使用卡牌);
    }

    [Fact]
    public void 种植_格子已占或菜单打开时拒绝()
    {
        新建();
        Data_地图格子 格子 = 场景.格子();
        站上(格子, 单位("坚果墙"));
        Data_UI_卡牌 卡 = 战斗卡牌("豌豆射手");
        卡.事件_点击();
        // A frame runs between picking the card and clicking the cell, as it would in play.
        Engine.Frame(0.1f);
        格子.事件_点击();
        Assert.Null(找("豌豆射手"));

        // While the option menu is open, cell clicks are refused; closing it lets the same click
        // plant.
        UI.选项_菜单 = new GameObject("菜单").AddComponent<Data_UI_选项>();
        UI.选项_菜单.事件_点击();
        Data_地图格子 空格子 = 场景.格子(1);
        空格子.事件_点击();
        Assert.Null(找("豌豆射手"));
        UI.选项_菜单.事件_点击();
        空格子.事件_点击();
        Assert.NotNull(找("豌豆射手"));
    }

    [Fact]
    public void 种植_寒冰豌豆接替豌豆射手的经验_之后格子仍被占()
    {
        新建();
        Data_地图格子 格子 = 场景.格子();
        Data_单位主属性 豌豆射手 = 单位("豌豆射手");
        豌豆射手.经验_经验值 = 30;
        站上(格子, 豌豆射手);
        // 寒冰豌豆 planted onto a 豌豆射手 replaces it and takes over its experience of 30.
        战斗卡牌("寒冰豌豆").事件_点击();
        Engine.Frame(0.1f);
        格子.事件_点击();
        Engine.Frame(0.1f);
        Assert.True(豌豆射手 == null);
        Data_单位主属性 寒冰豌豆 = 找("寒冰豌豆");
        Assert.Equal(30f, 寒冰豌豆.经验_经验值);

        // The replacement must also touch the cell before the cell counts it; after that, 向日葵 is
        // refused.
        站上(格子, 寒冰豌豆);
        战斗卡牌("向日葵").事件_点击();
        Engine.Frame(0.1f);
        格子.事件_点击();
        Assert.Null(找("向日葵"));
    }

    [Fact]
    public void 种植_工具卡共用冷却()
    {
        新建();
        Data_UI_卡牌 工具 = 战斗卡牌("花盆");
        Data_UI_卡牌 另一工具 = 战斗卡牌("睡莲");
        Data_UI_卡牌 植物 = 战斗卡牌("向日葵");
        // Using one 种族_工具 card resets every tool card's cooldown to 0 but leaves other cards'
        // cooldowns untouched.
        工具.种族_工具 = 另一工具.种族_工具 = true;
        工具.属性_冷却 = 工具.属性_冷却_上限 = 另一工具.属性_冷却 = 另一工具.属性_冷却_上限 = 植物.属性_冷却 = 植物.属性_冷却_上限 = 5;
        工具.事件_点击();
        格子().事件_点击();
        Assert.Equal(0f, 另一工具.属性_冷却);
        Assert.Equal(5f, 植物.属性_冷却);
    }

    [Fact]
    public void 种植_沙盒模式_输入覆盖单位属性_保留选中()
    {
        新建();
        沙盒();
        Data_UI_卡牌 卡 = 战斗卡牌("豌豆射手");
        卡.事件_点击();
        // "abc" is not a number; the test only checks that planting still goes through and that
        // the valid inputs apply.
        UI.沙盒_输入框_生命值.text = "500";
        UI.沙盒_输入框_尺寸.text = "2";
        UI.沙盒_输入框_防御.text = "abc";
        UI.沙盒_选项框_无法移动.isOn = true;
        格子().事件_点击();
        Data_单位主属性 单位 = 找("豌豆射手");
        Assert.Equal(500f, 单位.抗性_生命值);
        Assert.Equal(500f, 单位.抗性_生命值_上限);
        Assert.Equal(2f, 单位.属性_尺寸);
        // With 阵营1 and 方向右 both off, the unit gets 阵营 2 and direction -1.
        Assert.Equal(2, 单位.判断_阵营);
        Assert.Equal(-1f, 单位.移动_前进方向);
        Assert.True(单位.属性_无法移动);
        // In sandbox mode the card stays selected after planting.
        Assert.Same(卡, UI.卡牌_选中卡牌);
        Assert.Same(卡, UI.卡牌_上一张使用卡牌);
    }

    [Fact]
    public void 铲除_移走格子上的地面单位()
    {
        新建();
        Data_地图格子 格子 = 场景.格子();
        Data_单位主属性 坚果墙 = 单位("坚果墙");
        Data_单位主属性 浮空 = 单位("浮空");
        // Only ground units are shovelled; the unit with 种植_地面 false stays.
        浮空.种植_地面 = false;
        站上(格子, 坚果墙);
        站上(格子, 浮空);
        战斗卡牌("铲子", Data_UI_卡牌.类型_卡牌类型.铲除).事件_点击();
        Engine.Frame(0.1f);
        格子.事件_点击();
        Engine.Frame(0.1f);
        Assert.True(坚果墙 == null);
        Assert.True(浮空 != null);
        // Shovelling does not count as using a card.
        Assert.Null(UI.卡牌_上一张使用卡牌);
    }

    [Fact]
    public void 升级_只在合格的底下单位上()
    {
        新建();
        Data_地图格子 格子 = 场景.格子();
        // An upgrade card replaces the unit below it with its own unit.
        站上(格子, 单位("玉米投手"));
        战斗卡牌("黄油大炮", Data_UI_卡牌.类型_卡牌类型.升级).事件_点击();
        格子.事件_点击();
        Engine.Frame(0.1f);
        Assert.Null(找("玉米投手"));
        Assert.NotNull(找("黄油大炮"));

        Data_地图格子 大嘴花格子 = 场景.格子(1);
        Data_单位主属性 大嘴花 = 单位("大嘴花");
        AI_大嘴花 AI = 大嘴花.gameObject.AddComponent<AI_大嘴花>();
        // 三头大嘴花 needs 吞噬_消化次数 of 3; at 2 the click is refused.
        AI.吞噬_消化次数 = 2;
        站上(大嘴花格子, 大嘴花);
        Data_UI_卡牌 三头 = 战斗卡牌("三头大嘴花", Data_UI_卡牌.类型_卡牌类型.升级);
        三头.事件_点击();
        大嘴花格子.事件_点击();
        Assert.Null(找("三头大嘴花"));
        AI.吞噬_消化次数 = 3;
        大嘴花格子.事件_点击();
        Engine.Frame(0.1f);
        Assert.NotNull(找("三头大嘴花"));
        Assert.True(大嘴花 == null);

        Data_地图格子 豌豆格子 = 场景.格子(2);
        Data_单位主属性 豌豆射手 = 单位("豌豆射手");
        // 豌豆战士 needs 经验_等级 1, and the new unit keeps the old unit's experience of 40.
        豌豆射手.经验_经验值 = 40;
        站上(豌豆格子, 豌豆射手);
        战斗卡牌("豌豆战士", Data_UI_卡牌.类型_卡牌类型.升级).事件_点击();
        豌豆格子.事件_点击();
        Assert.Null(找("豌豆战士"));
        豌豆射手.经验_等级 = 1;
        豌豆格子.事件_点击();
        Assert.Equal(40f, 找("豌豆战士").经验_经验值);
    }

    [Fact]
    public void 技能_钉耙任意格子_水壶只给己方活着的地面单位_冰柜加快上一张卡冷却()
    {
        新建();
        Data_技能主属性 钉耙 = 预制<Data_技能主属性>("钉耙");
        // 钉耙 is placed even on an empty cell, at the cell's position shifted 0.5 down.
        战斗卡牌("钉耙", Data_UI_卡牌.类型_卡牌类型.技能, 钉耙.gameObject).事件_点击();
        场景.格子(3, 1).事件_点击();
        Assert.Equal(new Vector3(3, 0.5f), 场上<Data_技能主属性>().Single().transform.position);

        Data_地图格子 格子 = 场景.格子();
        站上(格子, 单位("僵尸", 2));
        Data_UI_卡牌 水壶 = 战斗卡牌("水壶", Data_UI_卡牌.类型_卡牌类型.技能, 预制<Data_技能主属性>("水壶").gameObject);
        // 水壶 on a cell holding only an enemy leaves the card selected; once a friendly ground unit
        // stands there, it is used.
        水壶.事件_点击();
        格子.事件_点击();
        Assert.Same(水壶, UI.卡牌_选中卡牌);
        Data_单位主属性 己方 = 单位("坚果墙");
        站上(格子, 己方);
        格子.事件_点击();
        Assert.Null(UI.卡牌_选中卡牌);
        Assert.Equal(2, 场上<Data_技能主属性>().Length);

        // The last used card is now 水壶; the immediate 冰柜 acts on click without a cell and fills
        // 水壶's cooldown from 10 to its cap of 20.
        UI.卡牌_上一张使用卡牌.属性_冷却_上限 = 20;
        UI.卡牌_上一张使用卡牌.属性_冷却 = 10;
        Data_UI_卡牌 冰柜 = 战斗卡牌("冰柜", Data_UI_卡牌.类型_卡牌类型.技能);
        冰柜.属性_立即使用 = true;
        冰柜.事件_点击();
        Assert.Equal(20f, 水壶.属性_冷却);
        Assert.Same(冰柜, UI.卡牌_上一张使用卡牌);
        Assert.Null(UI.卡牌_选中卡牌);
    }

    [Fact]
    public void 装备_装在第一个合适的单位上_同种不叠_插花避开花朵_锯齿叶只给绿叶()
    {
        新建();
        Data_地图格子 格子 = 场景.格子();
        Data_单位主属性 花朵 = 单位("金盏花");
        花朵.标签_花朵 = true;
        Data_单位主属性 绿叶 = 单位("三叶草");
        绿叶.标签_绿叶 = true;
        站上(格子, 花朵);
        站上(格子, 绿叶);
        // Returns the unit that the newest equipment is bound to, or null when there is no
        // equipment.
        Data_单位主属性 装上(string 装备)
        {
            战斗卡牌(装备, Data_UI_卡牌.类型_卡牌类型.装备, 预制<Data_装备主属性>(装备).gameObject).事件_点击();
            格子.事件_点击();
            return 场上<Data_装备主属性>().LastOrDefault()?.Data_主属性;
        }

        // Each 坚果壳 goes to the next unit, in the order they entered the cell.
        Assert.Same(花朵, 装上("坚果壳"));
        Assert.Same(绿叶, 装上("坚果壳"));
        Assert.Equal(2, 场上<Data_装备主属性>().Length);
        Assert.Null(UI.卡牌_选中卡牌);
        // Both units already carry one, so a third 坚果壳 adds nothing.
        装上("坚果壳");
        Assert.Equal(2, 场上<Data_装备主属性>().Length);

        // Clearing 装备_名字 frees both units; 插花 skips the 花朵 unit and goes to the 绿叶 unit.
        花朵.装备_名字 = 绿叶.装备_名字 = "";
        Assert.Same(绿叶, 装上("插花"));
        绿叶.装备_名字 = "";
        // 锯齿叶 goes only to a 标签_绿叶 unit and writes its name into 装备_名字.
        Assert.Same(绿叶, 装上("锯齿叶"));
        Assert.Equal("锯齿叶", 绿叶.装备_名字);
    }

    [Fact]
    public void 割草机_生成单位_沙盒设定阵营与方向()
    {
        新建();
        沙盒();
        GameObject 割草机 = Engine.Prefab("割草机");
        割草机.AddComponent<AI_割草机>();
        战斗卡牌("割草机", Data_UI_卡牌.类型_卡牌类型.割草机, 割草机).事件_点击();
        格子().事件_点击();
        // With the sandbox toggles off, the spawned 割草机 gets 阵营 2 and direction -1.
        AI_割草机 生成 = 场上<AI_割草机>().Single();
        Assert.Equal(2, 生成.判断_阵营);
        Assert.Equal(-1f, 生成.移动_前进方向);
    }

    [Fact]
    public void 标记_按卡牌种类与地形显示_只在可用处_触碰时放大_可关闭()
    {
        新建();
        Data_地图格子 土地 = 格子();
        土地.地形_土地 = true;
        Data_地图格子 雪地 = 格子(1);
        雪地.地形_土地 = 雪地.地形_雪地 = true;
        Data_UI_卡牌 卡 = 战斗卡牌("豌豆射手");
        // With 地形适性_土地 2, the soil cell shows mark 14 and the snow cell mark 15; the touched mark
        // is scaled to 0.45 and the other to 0.35.
        卡.地形适性_土地 = 2;
        卡.事件_点击();
        土地.事件_触碰();
        Engine.Frame(0.1f);
        Assert.Same(对话框[14], 土地.UI_标记.sprite);
        Assert.Same(对话框[15], 雪地.UI_标记.sprite);
        Assert.True(土地.UI_标记.gameObject.activeSelf);
        Assert.Equal(0.45f, 土地.UI_标记.transform.localScale.x);
        Assert.Equal(0.35f, 雪地.UI_标记.transform.localScale.x);

        // A cell occupied by a ground unit hides its planting mark.
        站上(土地, 单位("坚果墙"));
        Engine.Frame(0.1f);
        Assert.False(土地.UI_标记.gameObject.activeSelf);
        Assert.True(雪地.UI_标记.gameObject.activeSelf);

        // Clicking the card again deselects it; the shovel then marks only cells with a ground
        // unit, using sprite 16.
        卡.事件_点击();
        战斗卡牌("铲子", Data_UI_卡牌.类型_卡牌类型.铲除).事件_点击();
        Engine.Frame(0.1f);
        Assert.Same(对话框[16], 土地.UI_标记.sprite);
        Assert.True(土地.UI_标记.gameObject.activeSelf);
        Assert.False(雪地.UI_标记.gameObject.activeSelf);

        // With 设置_显示种植 at 0, every mark is hidden.
        PlayerPrefs.SetInt("设置_显示种植", 0);
        Engine.Frame(0.1f);
        Assert.False(土地.UI_标记.gameObject.activeSelf);
    }
}
