/*
 * Drives bullet, effect-animation and start-prompt components through simulated frames with
 * Engine.Frame. Each test wires by hand the references each component reads, then advances time in
 * steps so every assertion falls between two frames.
 */
using Spine;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static 场景;

public class 子弹与效果测试
{
    [Fact]
    public void 子弹_碰撞子物体收放目标_碰撞箱拉长_粒子跟随缩放并随子弹消失()
    {
        新建();
        var 子弹对象 = new GameObject("子弹");
        子弹对象.transform.position = new Vector3(5, 0);
        // The half scale is passed on to the particle: sizes 2 and 3 times 0.5 give the expected 1
        // and 1.5.
        子弹对象.transform.localScale = new Vector3(0.5f, 0.5f, 1);
        子弹对象.AddComponent<BoxCollider2D>();
        Data_子弹主属性 子弹 = 子弹对象.AddComponent<Data_子弹主属性>();
        子弹.碰撞_碰撞箱上位置 = 2;
        子弹.碰撞_碰撞箱厚度 = 0.2f;
        子弹.抗性_生命值 = 1;
        var 碰撞对象 = new GameObject("碰撞");
        // The collision object is a child of the bullet and points back to it, so contacts it
        // receives land in the bullet's target set.
        碰撞对象.transform.SetParent(子弹对象.transform);
        Data_子弹碰撞主属性 碰撞 = 碰撞对象.AddComponent<Data_子弹碰撞主属性>();
        碰撞.Data_主属性 = 子弹;
        Data_子弹粒子主属性 粒子 = new GameObject("粒子").AddComponent<Data_子弹粒子主属性>();
        粒子.Data_主属性 = 子弹;
        粒子.属性_尺寸X = 2;
        粒子.属性_尺寸Y = 3;

        Data_单位主属性 僵尸 = 单位("僵尸", 2);
        接触(碰撞, 僵尸);
        Assert.Equal(new[] { 僵尸 }, 子弹.判断_当前目标集);
        // Exit must remove the unit again and leave the set empty.
        接触(碰撞, 僵尸, "OnTriggerExit2D");
        Assert.Empty(子弹.判断_当前目标集);

        Engine.Frame(0.1f);
        子弹.更新_碰撞箱更新();
        Assert.Equal(12.2f, 子弹.Data_Col.size.x, 3);
        Assert.Equal(-6.0f, 子弹.Data_Col.offset.x, 3);
        Assert.Equal(new Vector3(1, 1.5f, 1), 粒子.transform.localScale);

        // Dropping life to zero and running one frame must destroy the particle as well; the null
        // check relies on Unity's equality for destroyed objects.
        子弹.抗性_生命值 = 0;
        Engine.Frame(0.1f);
        Assert.True(粒子 == null);
    }

    [Fact]
    public void 效果动画_播放一次初始动画_收到DEATH_END才移除()
    {
        新建();
        var 对象 = new GameObject("效果");
        Data_效果动画主属性 效果 = 对象.AddComponent<Data_效果动画主属性>();
        效果.Data_Ske = 对象.AddComponent<SkeletonAnimation>();
        效果.属性_初始动画 = "爆炸";
        Engine.Frame(0.1f);
        TrackEntry 动画 = 效果.Data_Ske.AnimationState.GetCurrent(0);
        Assert.Equal("爆炸", 动画.Animation);
        Assert.False(动画.Loop);

        // A HIT event alone must not remove the effect; only DEATH_END does.
        效果.Data_Ske.AnimationState.RaiseEvent(0, new Spine.Event { String = "HIT" });
        Engine.Frame(0.1f);
        Assert.True(效果 != null);
        效果.Data_Ske.AnimationState.RaiseEvent(0, new Spine.Event { String = "DEATH_END" });
        Engine.Frame(0.1f);
        Assert.True(效果 == null);
    }

    [Fact]
    public void 开始提示_选用语言_缩到结束大小_到时通知刷怪器开战并消失()
    {
        新建();
        // This preference makes the prompt show its English text.
        PlayerPrefs.SetInt("设置_英语", 1);
        UI.组件_刷怪器 = new GameObject("刷怪器").AddComponent<Manager_刷怪器>();
        var 对象 = new GameObject("开始提示", typeof(RectTransform));
        Data_开始提示文字 提示 = 对象.AddComponent<Data_开始提示文字>();
        提示.Data_主属性 = 对象.AddComponent<Text>();
        提示.文字 = "准备";
        提示.文字_En = "Ready";
        提示.类型 = "开始";

        Engine.Frame(0.1f);
        Assert.Equal("Ready", 提示.Data_主属性.text);
        Assert.Equal(1.5f, 提示.Data_主属性.transform.localScale.x, 3);
        Engine.Frame(0.1f);
        Assert.Equal(1f, 提示.Data_主属性.transform.localScale.x);
        Assert.True(提示.结束);
        // After ending, 0.4 s is still too short to start the battle; the next 0.1 s crosses the
        // delay.
        Engine.Frame(0.4f);
        Assert.False(UI.状态_开始战斗);
        Engine.Frame(0.1f);
        Assert.True(UI.状态_开始战斗);
        Assert.True(提示 == null);
    }
}
