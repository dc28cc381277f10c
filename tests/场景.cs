/*
 * Static helpers shared by the tests. They reset the engine, rebuild both managers and the
 * resources that cards and marks load, then make cards, cells and units the same way the example
 * does. UI, 游戏 and 对话框 are static fields replaced by 新建, so each test calls 新建 first, and the
 * assembly attribute keeps tests from running in parallel.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The stand-in engine and the managers are static singletons.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Builds what a test needs the way the start does: the two managers, then cards, cells and units.
/// </summary>
static class 场景
{
    public static Manager_UI管理器 UI;
    public static Manager_游戏管理器 游戏;
    /// <summary>
    /// Kept so tests can compare a cell mark's sprite with an array entry by reference.
    /// </summary>
    public static Object[] 对话框;

    public static void 新建()
    {
        // Reset runs first, so the registrations and managers below are the ones the test sees.
        Engine.Reset();
        对话框 = Enumerable.Range(0, 19).Select(i => new Sprite { name = "UI_对话框_" + i }).ToArray();
        Resources.Register("UI_对话框", 对话框);
        Resources.Register("UI_卡牌框", new Sprite { name = "初始" }, new Sprite { name = "普通" });
        // Each manager's Awake points its static GetManager at the new instance.
        游戏 = new GameObject("游戏管理器").AddComponent<Manager_游戏管理器>();
        UI = new GameObject("UI管理器").AddComponent<Manager_UI管理器>();
        UI.UI_选择卡牌框 = new GameObject("选择卡牌框", typeof(RectTransform)).transform;
        UI.UI_携带卡牌框 = new GameObject("携带卡牌框", typeof(RectTransform)).transform;
        // One clip each, so neither sound list is empty.
        UI.音效_种植.Add(new AudioClip());
        UI.音效_铲除.Add(new AudioClip());
    }

    public static T UI组件<T>(Transform 父 = null) where T : Component, new()
    {
        var 对象 = new GameObject(typeof(T).Name, typeof(RectTransform));
        对象.transform.SetParent(父);
        return 对象.AddComponent<T>();
    }

    public static Data_UI_卡牌 卡牌(Transform 父, string 名字 = "", Data_UI_卡牌.类型_卡牌类型 类型 = Data_UI_卡牌.类型_卡牌类型.种植, GameObject 单位 = null)
    {
        var 对象 = new GameObject("卡牌", typeof(RectTransform));
        对象.transform.SetParent(父);
        对象.AddComponent<Image>();
        Data_UI_卡牌 卡 = 对象.AddComponent<Data_UI_卡牌>();
        卡.属性_单位名字 = 名字;
        卡.属性_卡牌类型 = 类型;
        卡.属性_单位 = 单位;
        // Every card made here plants normally and on the ground, like the units from 单位预制.
        卡.种植_地面 = true;
        卡.种植_普通 = true;
        return 卡;
    }

    /// <summary>
    /// A battle card in the carried bar, cooled down and free.
    /// </summary>
    public static Data_UI_卡牌 战斗卡牌(string 名字, Data_UI_卡牌.类型_卡牌类型 类型 = Data_UI_卡牌.类型_卡牌类型.种植, GameObject 单位 = null)
    {
        // With no unit given, a new prefab named after the card is made, so cards with different
        // names get separate units.
        Data_UI_卡牌 卡 = 卡牌(UI.UI_携带卡牌框, 名字, 类型, 单位 ?? 单位预制(名字));
        卡.属性_战斗卡牌框 = true;
        return 卡;
    }

    public static T 预制<T>(string 名字) where T : MonoBehaviour, new()
    {
        return Engine.Prefab(名字).AddComponent<T>();
    }

    /// <summary>
    /// A live ground unit, with the foot collider that map cells see as a child.
    /// </summary>
    public static GameObject 单位预制(string 名字)
    {
        GameObject 对象 = Engine.Prefab(名字);
        对象.AddComponent<BoxCollider2D>();
        // The foot must stay the first child, because 站上 reads GetChild(0).
        GameObject 脚 = Engine.Prefab("脚");
        脚.AddComponent<BoxCollider2D>();
        脚.transform.SetParent(对象.transform);
        Data_单位主属性 单位 = 对象.AddComponent<Data_单位主属性>();
        单位.属性_名字 = 名字;
        单位.抗性_生命值 = 100;
        单位.种植_地面 = true;
        单位.种植_普通 = true;
        return 对象;
    }

    public static Data_单位主属性 单位(string 名字, int 阵营 = 1)
    {
        // The prefab is copied to the origin, and the side is set on the copy.
        Data_单位主属性 单位 = Object.Instantiate(单位预制(名字), Vector3.zero, Quaternion.identity).GetComponent<Data_单位主属性>();
        单位.判断_阵营 = 阵营;
        return 单位;
    }

    public static Data_地图格子 格子(float x = 0, float y = 0)
    {
        var 对象 = new GameObject("格子");
        对象.transform.position = new Vector3(x, y);
        对象.AddComponent<SpriteRenderer>();
        Data_地图格子 格子 = 对象.AddComponent<Data_地图格子>();
        // No terrain is set here; tests that check marks set the terrain themselves.
        格子.属性_允许地面单位 = true;
        var 标记 = new GameObject("标记");
        标记.transform.SetParent(对象.transform);
        格子.UI_标记 = 标记.AddComponent<SpriteRenderer>();
        return 格子;
    }

    /// <summary>
    /// The host's physics: the unit's foot collider touches the cell.
    /// </summary>
    public static void 站上(Data_地图格子 格子, Data_单位主属性 单位)
    {
        格子.gameObject.SendMessage("OnTriggerEnter2D", 单位.transform.GetChild(0).GetComponent<Collider2D>());
    }

    /// <summary>
    /// Sends to the unit's own collider, not the foot, as rows, columns and the boundary expect;
    /// passing "OnTriggerExit2D" as the event name makes the unit leave.
    /// </summary>
    public static void 接触(Component 触发器, Component 单位, string 事件 = "OnTriggerEnter2D")
    {
        触发器.gameObject.SendMessage(事件, 单位.GetComponent<Collider2D>());
    }

    /// <summary>
    /// Every toggle starts off and every input starts empty; tests fill only what they check.
    /// </summary>
    public static void 沙盒()
    {
        UI.沙盒_沙盒模式 = true;
        UI.沙盒_选项框_阵营1 = UI组件<Toggle>();
        UI.沙盒_选项框_阵营2 = UI组件<Toggle>();
        UI.沙盒_选项框_方向右 = UI组件<Toggle>();
        UI.沙盒_选项框_无法移动 = UI组件<Toggle>();
        UI.沙盒_选项框_无法攻击 = UI组件<Toggle>();
        UI.沙盒_输入框_生命值 = UI组件<InputField>();
        UI.沙盒_输入框_防御 = UI组件<InputField>();
        UI.沙盒_输入框_防具生命值 = UI组件<InputField>();
        UI.沙盒_输入框_防具防御 = UI组件<InputField>();
        UI.沙盒_输入框_攻击力 = UI组件<InputField>();
        UI.沙盒_输入框_经验值 = UI组件<InputField>();
        UI.沙盒_输入框_尺寸 = UI组件<InputField>();
    }

    /// <summary>
    /// Finds every live object of type T in the scene, so destroyed ones are not counted.
    /// </summary>
    public static T[] 场上<T>() where T : Object => Object.FindObjectsOfType<T>();
}
