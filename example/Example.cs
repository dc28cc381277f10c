// The start: it plays the engine's part. It builds the scene that Unity would load from the game's
// own classes, with blank placeholder art, then drives it with frames and the player's clicks and
// prints what a player would see after each step.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

// Nineteen placeholder sprites; the tests expect cell marks to show entries 14 to 16 of this array
// by index, so the array must be at least that long.
Resources.Register("UI_对话框", Enumerable.Range(0, 19).Select(i => new Sprite { name = "对话框" + i }).ToArray());
// Order matters: 卡牌框图像 takes element 0 for 初始 and element 1 for 普通.
Resources.Register("UI_卡牌框", new Sprite { name = "卡牌框_初始" }, new Sprite { name = "卡牌框_普通" });
GameObject 绿化带效果 = Engine.Prefab("Buff_绿化带效果");
绿化带效果.AddComponent<Buff_绿化带效果>();
Resources.Register("Buff_绿化带效果", 绿化带效果);
GameObject 豌豆射手 = 单位预制("豌豆射手", 1);
GameObject 铲除效果 = Engine.Prefab("铲除效果");

// The game manager comes first: its Awake sets the static GetManager that every unit's Update
// reads for the game speed.
new GameObject("游戏管理器").AddComponent<Manager_游戏管理器>();
Manager_UI管理器 UI = new GameObject("UI管理器").AddComponent<Manager_UI管理器>();
// 150 covers one 豌豆射手 at 100, leaving 50, which is below the cost, so the cost text turns red
// after planting.
UI.属性_阳光 = 150;
UI.UI_卡牌介绍 = UI对象("卡牌介绍").transform;
UI.UI_卡牌介绍.gameObject.SetActive(false);
UI.卡牌介绍_名字 = UI对象("名字", UI.UI_卡牌介绍).AddComponent<Text>();
UI.卡牌介绍_简介 = UI对象("简介", UI.UI_卡牌介绍).AddComponent<Text>();
UI.UI_失败界面 = UI对象("失败界面").transform;
UI.UI_失败界面.gameObject.SetActive(false);
UI.UI_选择卡牌框 = UI对象("选择卡牌框").transform;
UI.UI_携带卡牌框 = UI对象("携带卡牌框").transform;
UI.音效_种植.Add(new AudioClip { name = "种植" });
UI.音效_铲除.Add(new AudioClip { name = "铲除" });
// The spawner receives the start hint's "开始" event, which sets 状态_开始战斗.
UI.组件_刷怪器 = new GameObject("刷怪器").AddComponent<Manager_刷怪器>();

// Each card kind exists twice: once in the selection frame for deck building and once in the
// battle bar; the 属性_ flags tell each card which role it plays.
Data_UI_卡牌 选择豌豆 = 豌豆射手卡(UI.UI_选择卡牌框);
选择豌豆.属性_选择卡牌框 = true;
卡牌("铲子", UI.UI_选择卡牌框, Data_UI_卡牌.类型_卡牌类型.铲除, 铲除效果).属性_选择卡牌框 = true;
// Two empty carried slots with no unit; 携带卡牌() prints them as "空" until a picked card fills one.
Data_UI_卡牌[] 携带 = { 卡牌("", UI.UI_携带卡牌框), 卡牌("", UI.UI_携带卡牌框) };
foreach (Data_UI_卡牌 卡 in 携带)
    卡.属性_携带卡牌框 = true;
Transform 战斗卡牌栏 = UI对象("战斗卡牌栏").transform;
Data_UI_卡牌 战斗豌豆 = 豌豆射手卡(战斗卡牌栏);
战斗豌豆.属性_战斗卡牌框 = true;
Data_UI_卡牌 战斗铲子 = 卡牌("铲子", 战斗卡牌栏, Data_UI_卡牌.类型_卡牌类型.铲除, 铲除效果);
战斗铲子.属性_铲子 = true;

// A 2 by 3 map. Rows are numbered from 1, and each cell sits at x = column, y = -row, so 格子[0, 1]
// is at (1, 0).
var 行 = new Data_地图行主属性[2];
var 列 = new Data_地图列主属性[3];
var 格子 = new Data_地图格子[2, 3];
for (int r = 0; r < 2; r++)
{
    行[r] = new GameObject("行" + (r + 1)).AddComponent<Data_地图行主属性>();
    行[r].序号 = r + 1;
    for (int c = 0; c < 3; c++)
    {
        // Columns are shared by both rows, so each is made only on the first row's pass.
        列[c] ??= new GameObject("列" + (c + 1)).AddComponent<Data_地图列主属性>();
        var 对象 = new GameObject("格子");
        对象.transform.position = new Vector3(c, -r);
        对象.AddComponent<SpriteRenderer>();
        格子[r, c] = 对象.AddComponent<Data_地图格子>();
        格子[r, c].地形_土地 = 格子[r, c].属性_允许地面单位 = true;
        // The mark is a child sprite that the cell shows, swaps and scales while a card is
        // selected.
        var 标记 = new GameObject("标记");
        标记.transform.SetParent(对象.transform);
        格子[r, c].UI_标记 = 标记.AddComponent<SpriteRenderer>();
    }
}
Data_失败边界 失败边界 = new GameObject("失败边界").AddComponent<Data_失败边界>();
GameObject 提示对象 = UI对象("开始提示");
Data_开始提示文字 开始提示 = 提示对象.AddComponent<Data_开始提示文字>();
开始提示.Data_主属性 = 提示对象.AddComponent<Text>();
开始提示.文字 = "准备战斗";
开始提示.文字_En = "Get ready";
开始提示.类型 = "开始";
// One frame lets the components run before the first click.
Engine.Frame(0.02f);

// 1. Deck building.
选择豌豆.事件_点击();
Console.WriteLine($"1. 点选卡牌 豌豆射手: 携带卡牌框 [{携带卡牌()}], 选中 {选择豌豆.状态_选中}, 卡牌介绍 {UI.UI_卡牌介绍.gameObject.activeSelf}: {UI.卡牌介绍_名字.text} / {UI.卡牌介绍_简介.text}");

// 2. The start hint.
Console.WriteLine($"2. 开始提示: {开始提示.Data_主属性.text}");
// Runs 0.1 s frames until the hint destroys itself; Unity's overloaded == then makes the destroyed
// component equal null, which ends the loop, and 帧 holds the count.
int 帧 = 0;
for (; 开始提示 != null; 帧++)
    Engine.Frame(0.1f);
// The battle has begun, so this click is expected to leave the carried slot filled.
携带[0].事件_点击();
Console.WriteLine($"   {帧} 帧后提示消失: 开始战斗 {UI.状态_开始战斗}; 再点携带卡牌框 [{携带卡牌()}]");

// 3. Planting.
战斗豌豆.事件_点击();
格子[0, 1].事件_触碰();
Engine.Frame(0.02f);
SpriteRenderer 标记图 = 格子[0, 1].UI_标记;
Console.WriteLine($"3. 选中 {UI.卡牌_选中卡牌.属性_单位名字}, 触碰格子(1,2): 标记 {标记图.gameObject.activeSelf} {标记图.sprite.name} 尺寸 {标记图.transform.localScale.x}");
格子[0, 1].事件_点击();
// The planted unit is the last unit found, since no other unit exists yet.
Data_单位主属性 新单位 = UnityEngine.Object.FindObjectsOfType<Data_单位主属性>().Last();
// No physics runs here, so the trigger messages that put the unit on its cell, row and column are
// sent by hand.
落地(新单位, 0, 1);
Engine.Frame(0.5f);
Console.WriteLine($"   点击格子: 格子上 [{格子单位(格子[0, 1])}] 位置 {新单位.transform.position} 行 {新单位.判断_行}, 阳光 {UI.属性_阳光}, 花费 {战斗豌豆.UI_阳光花费显示.text}{(战斗豌豆.UI_阳光花费显示.color.g == 0 ? " 红" : "")}, 冷却 {战斗豌豆.属性_冷却}/{战斗豌豆.属性_冷却_上限}, 选中 {UI.卡牌_选中卡牌 != null}, 标记 {标记图.gameObject.activeSelf}");
// Ten 0.25 s frames at speed 1 advance the cooldown by 2.5.
for (int i = 0; i < 10; i++)
    Engine.Frame(0.25f);
Console.WriteLine($"   10 帧后: 冷却 {战斗豌豆.属性_冷却}/{战斗豌豆.属性_冷却_上限}");

// 4. Shovelling.
战斗铲子.事件_点击();
Engine.Frame(0.02f);
Console.WriteLine($"4. 选中 铲子: 格子(1,2) 标记 {标记图.gameObject.activeSelf} {标记图.sprite.name}");
格子[0, 1].事件_点击();
Engine.Frame(0.02f);
Console.WriteLine($"   点击格子: 格子上 [{格子单位(格子[0, 1])}], 场上单位 {UnityEngine.Object.FindObjectsOfType<Data_单位主属性>().Length}");

// 5. Defeat.
Data_单位主属性 僵尸 = UnityEngine.Object.Instantiate(单位预制("僵尸", 2), new Vector3(-1, 0), Quaternion.identity).GetComponent<Data_单位主属性>();
失败边界.gameObject.SendMessage("OnTriggerEnter2D", 僵尸.GetComponent<Collider2D>());
Console.WriteLine($"5. 僵尸 碰到失败边界: 失败 {UI.状态_失败}, 失败界面 {UI.UI_失败界面.gameObject.activeSelf}");

GameObject UI对象(string 名字, Transform 父 = null)
{
    var 对象 = new GameObject(名字, typeof(RectTransform));
    对象.transform.SetParent(父);
    return 对象;
}

Data_UI_卡牌 卡牌(string 名字, Transform 父, Data_UI_卡牌.类型_卡牌类型 类型 = Data_UI_卡牌.类型_卡牌类型.种植, GameObject 单位 = null)
{
    GameObject 对象 = UI对象(名字, 父);
    对象.AddComponent<Image>();
    Data_UI_卡牌 卡 = 对象.AddComponent<Data_UI_卡牌>();
    卡.UI_阳光花费显示 = UI对象("花费", 对象.transform).AddComponent<Text>();
    卡.属性_单位名字 = 名字;
    卡.属性_卡牌类型 = 类型;
    卡.属性_单位 = 单位;
    return 卡;
}

Data_UI_卡牌 豌豆射手卡(Transform 父)
{
    Data_UI_卡牌 卡 = 卡牌("豌豆射手", 父, 单位: 豌豆射手);
    卡.属性_阳光花费 = 100;
    卡.属性_冷却 = 卡.属性_冷却_上限 = 5;
    卡.种植_地面 = 卡.种植_普通 = true;
    卡.地形适性_土地 = 2;
    卡.卡牌介绍_名字 = "豌豆射手";
    卡.卡牌介绍_简介 = "向前方发射豌豆";
    return 卡;
}

// A unit prefab: its own collider for rows, columns and the boundary, and a foot collider for cells.
GameObject 单位预制(string 名字, int 阵营)
{
    GameObject 对象 = Engine.Prefab(名字);
    对象.AddComponent<BoxCollider2D>();
    // The foot must stay the first child: 落地 and 场景.站上 read GetChild(0) as the collider that cells
    // see.
    GameObject 脚 = Engine.Prefab("脚");
    脚.AddComponent<BoxCollider2D>();
    脚.transform.SetParent(对象.transform);
    Data_单位主属性 单位 = 对象.AddComponent<Data_单位主属性>();
    单位.属性_名字 = 名字;
    单位.判断_阵营 = 阵营;
    单位.抗性_生命值 = 单位.抗性_生命值_上限 = 100;
    单位.种植_地面 = 单位.种植_普通 = true;
    return 对象;
}

// The engine's physics: the unit now stands on the cell and in its row and column.
void 落地(Data_单位主属性 单位, int r, int c)
{
    格子[r, c].gameObject.SendMessage("OnTriggerEnter2D", 单位.transform.GetChild(0).GetComponent<Collider2D>());
    行[r].gameObject.SendMessage("OnTriggerEnter2D", 单位.GetComponent<Collider2D>());
    列[c].gameObject.SendMessage("OnTriggerEnter2D", 单位.GetComponent<Collider2D>());
}

// Empty slots, with no unit, print as "空".
string 携带卡牌() => string.Join(", ", 携带.Select(卡 => 卡.属性_单位 == null ? "空" : 卡.属性_单位名字));

// Destroyed units compare equal to null and are skipped.
string 格子单位(Data_地图格子 一格) => string.Join(", ", 一格.属性_存在单位.Where(单位 => 单位 != null).Select(单位 => 单位.属性_名字));
