/*
 * Checks Data_UI_卡牌 from the outside: each test clicks cards in the selection, carried or battle
 * bar, runs frames, and asserts on the card's fields and on the shared UI manager. Every test
 * starts with 场景.新建, which resets the engine and rebuilds the static managers, and then builds
 * only the cards and UI parts it needs.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static 场景;

public class 卡牌测试
{
    [Fact]
    public void 选卡_填入第一个空携带框_再点取出_开战后不再取出()
    {
        新建();
        // With 设置_英语 at 1 the intro is expected to show the _En texts.
        PlayerPrefs.SetInt("设置_英语", 1);
        UI.UI_卡牌介绍 = new GameObject("卡牌介绍").transform;
        UI.UI_卡牌介绍.gameObject.SetActive(false);
        UI.卡牌介绍_名字 = UI组件<Text>();
        UI.卡牌介绍_词条 = UI组件<Text>();
        GameObject 豌豆射手 = 单位预制("豌豆射手");
        // The 坚果墙 card comes first in the frame, so the picked card is at position 1, which the
        // asserted 属性_关联卡牌编号 of 1 matches.
        卡牌(UI.UI_选择卡牌框, "坚果墙");
        Data_UI_卡牌 选择 = 卡牌(UI.UI_选择卡牌框, "豌豆射手", 单位: 豌豆射手);
        选择.属性_选择卡牌框 = true;
        选择.属性_阳光花费 = 100;
        选择.卡牌介绍_名字 = "豌豆射手";
        选择.卡牌介绍_名字_En = "Peashooter";
        选择.卡牌介绍_词条 = "绿叶";
        选择.卡牌介绍_词条_En = "Leaf";
        // The first carried slot already holds a unit, so the picked card must land in the second.
        Data_UI_卡牌 已满 = 卡牌(UI.UI_携带卡牌框, 单位: 单位预制("向日葵"));
        Data_UI_卡牌 空位 = 卡牌(UI.UI_携带卡牌框);
        已满.属性_携带卡牌框 = 空位.属性_携带卡牌框 = true;
        Engine.Frame(0.1f);

        选择.事件_点击();
        Assert.True(选择.状态_选中);
        Assert.Same(豌豆射手, 空位.属性_单位);
        Assert.Equal(100, 空位.属性_阳光花费);
        Assert.Equal(1, 空位.属性_关联卡牌编号);
        Assert.True(UI.UI_卡牌介绍.gameObject.activeSelf);
        Assert.Equal("Peashooter", UI.卡牌介绍_名字.text);
        Assert.Equal("Leaf", UI.卡牌介绍_词条.text);

        // A second click takes the card back out of its slot and deselects it.
        选择.事件_点击();
        Assert.Null(空位.属性_单位);
        Assert.False(选择.状态_选中);

        选择.事件_点击();
        // Once the battle has started, clicking the slot no longer takes the card out, and the
        // picked card stays selected.
        UI.状态_开始战斗 = true;
        空位.事件_点击();
        Assert.Same(豌豆射手, 空位.属性_单位);
        Assert.True(选择.状态_选中);
    }

    [Fact]
    public void 卡牌框_每帧显示花费_冷却按游戏速度推进并封顶()
    {
        新建();
        Data_UI_卡牌 卡 = 战斗卡牌("豌豆射手");
        卡.UI_阳光花费显示 = UI组件<Text>();
        卡.UI_图像_冷却遮罩 = UI组件<Image>();
        卡.属性_阳光花费 = 50;
        卡.属性_冷却_上限 = 10;
        UI.属性_阳光 = 25;
        游戏.游戏属性_游戏速度 = 2;

        // At speed 2, a 0.5 s frame adds 1 to the cooldown, so the mask fills 1 - 1/10 = 0.9; 阳光
        // 25 is below the cost of 50, so the cost text is red.
        Engine.Frame(0.5f);
        Assert.Equal("50", 卡.UI_阳光花费显示.text);
        Assert.Equal(new Color(1, 0, 0), 卡.UI_阳光花费显示.color);
        Assert.Equal(1f, 卡.属性_冷却, 3);
        Assert.Equal(0.9f, 卡.UI_图像_冷却遮罩.fillAmount, 3);

        // 9.5 + 1 = 10.5 is capped at 10 and the mask empties; 属性_无法使用 shows "-" in white.
        卡.属性_冷却 = 9.5f;
        UI.属性_阳光 = 50;
        卡.属性_无法使用 = true;
        Engine.Frame(0.5f);
        Assert.Equal(10f, 卡.属性_冷却);
        Assert.Equal(0f, 卡.UI_图像_冷却遮罩.fillAmount);
        Assert.Equal(new Color(1, 1, 1), 卡.UI_阳光花费显示.color);
        Assert.Equal("-", 卡.UI_阳光花费显示.text);

        // A card with no unit shows no text and a fully transparent image.
        卡.属性_单位 = null;
        Engine.Frame(0.5f);
        Assert.Equal("", 卡.UI_阳光花费显示.text);
        Assert.Equal(0f, 卡.GetComponent<Image>().color.a);
    }

    [Fact]
    public void 选中战斗卡牌_需冷却与两种货币_一次一张_再点取消_铲子直接选中()
    {
        新建();
        Data_UI_卡牌 卡 = 战斗卡牌("豌豆射手");
        卡.属性_阳光花费 = 50;
        卡.属性_叶绿素花费 = 1;
        卡.属性_冷却_上限 = 5;
        UI.属性_阳光 = 100;

        // The cooldown starts at 0, below its cap of 5, so the first click fails; the second fails
        // because 叶绿素 is 0 against a cost of 1.
        卡.事件_点击();
        Assert.Null(UI.卡牌_选中卡牌);
        卡.属性_冷却 = 5;
        卡.事件_点击();
        Assert.Null(UI.卡牌_选中卡牌);
        UI.属性_叶绿素 = 1;
        卡.事件_点击();
        Assert.Same(卡, UI.卡牌_选中卡牌);

        Data_UI_卡牌 另一张 = 战斗卡牌("向日葵");
        另一张.事件_点击();
        Assert.Same(另一张, UI.卡牌_选中卡牌);
        Assert.False(卡.状态_选中);
        另一张.事件_点击();
        Assert.Null(UI.卡牌_选中卡牌);
        Assert.False(另一张.状态_选中);

        // The shovel is selected with no cooldown or currency check.
        Data_UI_卡牌 铲子 = 卡牌(UI.UI_携带卡牌框, "铲子", Data_UI_卡牌.类型_卡牌类型.铲除);
        铲子.属性_铲子 = true;
        铲子.事件_点击();
        Assert.Same(铲子, UI.卡牌_选中卡牌);
        Assert.True(铲子.状态_选中);
    }

    [Fact]
    public void 沙盒模式_选中时填入单位或技能的数值_取消时清空()
    {
        新建();
        沙盒();
        Data_UI_卡牌 卡 = 战斗卡牌("坚果墙");
        Data_单位主属性 单位 = 卡.属性_单位.GetComponent<Data_单位主属性>();
        单位.抗性_生命值_上限 = 300;
        单位.抗性_护甲 = 5;
        单位.攻击_伤害 = 20;

        // Sandbox fills the inputs from the unit's maximum health, armor, attack and size;
        // clicking again clears them.
        卡.事件_点击();
        Assert.Equal("300", UI.沙盒_输入框_生命值.text);
        Assert.Equal("5", UI.沙盒_输入框_防御.text);
        Assert.Equal("20", UI.沙盒_输入框_攻击力.text);
        Assert.Equal("1", UI.沙盒_输入框_尺寸.text);
        卡.事件_点击();
        Assert.Equal("", UI.沙盒_输入框_生命值.text);

        Data_技能主属性 技能 = 预制<Data_技能主属性>("钉耙");
        技能.攻击_伤害 = 40;
        // A skill card has no unit data, so only the attack input is filled and health stays
        // empty.
        战斗卡牌("钉耙", Data_UI_卡牌.类型_卡牌类型.技能, 技能.gameObject).事件_点击();
        Assert.Equal("", UI.沙盒_输入框_生命值.text);
        Assert.Equal("40", UI.沙盒_输入框_攻击力.text);
    }
}
