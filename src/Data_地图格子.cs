/*
 * Drives one map cell's placement marker and its click handling for the currently selected card.
 * The cell collects units through its trigger, 更新_判断 turns that list into occupancy flags, and the
 * 判断_ methods combine those flags, terrain and unit names into yes/no answers for each card type.
 * Each frame 更新_标记 uses those answers to show or hide the icon chosen by 地图格子图标, and 事件_点击 uses
 * the same answers to decide whether to call the card's 事件_使用 with this cell's position and unit
 * list. 事件_触碰 only sets a highlight flag, which 更新_标记 reads and then clears.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class 地图格子图标
{
    /// <summary>
    /// Loads every asset under the UI_对话框 resource path on each call and picks a sprite by fixed
    /// index, so the icons depend on the load order of that folder. 种植 and 升级 share index 13, and a
    /// type with no case leaves the sprite unchanged.
    /// </summary>
    public static void 输出_图片(地图格子图标类型 K,SpriteRenderer S)
    {
        Object[] P = Resources.LoadAll("UI_对话框");
        switch(K)
        {
            case 地图格子图标类型.种植:
                S.sprite = (Sprite)P[13];
                break;
            case 地图格子图标类型.种植_坏:
                S.sprite = (Sprite)P[15];
                break;
            case 地图格子图标类型.种植_好:
                S.sprite = (Sprite)P[14];
                break;
            case 地图格子图标类型.铲除:
                S.sprite = (Sprite)P[16];
                break;
            case 地图格子图标类型.升级:
                S.sprite = (Sprite)P[13];
                break;
            case 地图格子图标类型.技能:
                S.sprite = (Sprite)P[17];
                break;
            case 地图格子图标类型.装备:
                S.sprite = (Sprite)P[18];
                break;
        }
    }
}

public class Data_地图格子 : MonoBehaviour
{
    [Header("UI")]
        public SpriteRenderer           UI_标记;
    [Header("地形")]
        public bool                 地形_土地;
        public bool             地形_沙漠;
        public bool             地形_雪地;
        public bool             地形_石头;
    [Header("状态")]
        public bool                     状态_选中状态;
        public bool                     状态_存在普通单位;
        public bool                     状态_存在外壳单位;
        public  bool                    状态_存在底座单位;
        public bool                     属性_允许地面单位;
        public bool                     属性_允许水中单位;
        public bool                     属性_允许空中单位;
    [Header("属性")]
        public List<Data_单位主属性>    属性_存在单位 = new List<Data_单位主属性>();

    // -------------------------------- 通用方法 --------------------------------

    void Start()
    {
        // Hides this object's own sprite; afterwards only UI_标记 is switched on and off.
        GetComponent<SpriteRenderer>().enabled = false;
    }
    void Update()
    {
        // Occupancy flags are refreshed only while a card is selected, because the checks that
        // read them run only then.
        if(Manager_UI管理器.GetManager.卡牌_选中卡牌 != null)
        {
            更新_判断();
        }
        更新_标记();
        // When the 设置_显示种植 preference is anything other than its default of 1, the marker is
        // forced off after 更新_标记 has set it. Clicks still work, but nothing is drawn.
        if(UI_标记 != null && PlayerPrefs.GetInt("设置_显示种植",1) != 1)
            UI_标记.gameObject.SetActive(false);
    }

    /// <summary>
    /// Rebuilds all three occupancy flags from scratch; one unit may set several of them.
    /// </summary>
    public void 更新_判断()
    {
        状态_存在普通单位 = false;
        状态_存在外壳单位 = false;
        状态_存在底座单位 = false;
        if(属性_存在单位.Count > 0)
        {
            for(int t = 0;t < 属性_存在单位.Count;t ++)
            {
                // Null entries, such as destroyed units, are removed in place and the index is
                // stepped back so the next entry is not skipped. This is the only place where
                // entries leave 属性_存在单位.
                if(属性_存在单位[t] != null)
                {
                    if(属性_存在单位[t].种植_普通)
                        状态_存在普通单位 = true;
                    if(属性_存在单位[t].种植_外壳)
                        状态_存在外壳单位 = true;
                    if(属性_存在单位[t].种植_底座)
                        状态_存在底座单位 = true;
                }
                else 属性_存在单位.RemoveAt(t --);
            }
        }
    }

    // -------------------------------- 标记 --------------------------------

    public void 更新_标记()
    {
        Manager_UI管理器 U = Manager_UI管理器.GetManager;
        if(UI_标记 != null)
        {
            if(U.卡牌_选中卡牌 == null)
            {
                UI_标记.gameObject.SetActive(false);
            }
            else 
            {
                switch (U.卡牌_选中卡牌.属性_卡牌类型)
                {
                    case Data_UI_卡牌.类型_卡牌类型.种植:
                        // Terrain checks run in the order 土地, 沙漠, 石头, 雪地, and only an aptitude of
                        // 0 or 2 changes the icon, so the last matching terrain with such a value
                        // wins. Example: 土地 aptitude 2 and 雪地 aptitude 0 gives 种植_坏; an aptitude
                        // of 1 keeps the plain 种植 icon.
                        地图格子图标类型        类型 = 地图格子图标类型.种植;
                        if(地形_土地)
                        {
                            if(U.卡牌_选中卡牌.地形适性_土地 == 0)
                                类型 = 地图格子图标类型.种植_坏;
                            if(U.卡牌_选中卡牌.地形适性_土地 == 2)
                                类型 = 地图格子图标类型.种植_好;
                        }
                        if(地形_沙漠)
                        {
                            if(U.卡牌_选中卡牌.地形适性_沙漠 == 0)
                                类型 = 地图格子图标类型.种植_坏;
                            if(U.卡牌_选中卡牌.地形适性_沙漠 == 2)
                                类型 = 地图格子图标类型.种植_好;
                        }
                        if(地形_石头)
                        {
                            if(U.卡牌_选中卡牌.地形适性_石头 == 0)
                                类型 = 地图格子图标类型.种植_坏;
                            if(U.卡牌_选中卡牌.地形适性_石头 == 2)
                                类型 = 地图格子图标类型.种植_好;
                        }
                        if(地形_雪地)
                        {
                            if(U.卡牌_选中卡牌.地形适性_雪地 == 0)
                                类型 = 地图格子图标类型.种植_坏;
                            if(U.卡牌_选中卡牌.地形适性_雪地 == 2)
                                类型 = 地图格子图标类型.种植_好;
                        }
                        地图格子图标.输出_图片(类型,UI_标记);
                        UI_标记.gameObject.SetActive(判断_标记());
                        break;
                    // 割草机 cards reuse the planting icon and the same placement test as plants.
                    case Data_UI_卡牌.类型_卡牌类型.割草机:
                        地图格子图标.输出_图片(地图格子图标类型.种植,UI_标记);
                        UI_标记.gameObject.SetActive(判断_标记());
                        break;
                    case Data_UI_卡牌.类型_卡牌类型.铲除:
                        地图格子图标.输出_图片(地图格子图标类型.铲除,UI_标记);
                        UI_标记.gameObject.SetActive(判断_铲除());
                        break;
                    case Data_UI_卡牌.类型_卡牌类型.升级:
                        地图格子图标.输出_图片(地图格子图标类型.升级,UI_标记);
                        UI_标记.gameObject.SetActive(判断_升级());
                        break;
                    case Data_UI_卡牌.类型_卡牌类型.技能:
                        地图格子图标.输出_图片(地图格子图标类型.技能,UI_标记);
                        UI_标记.gameObject.SetActive(判断_技能());
                        break;
                    case Data_UI_卡牌.类型_卡牌类型.装备:
                        地图格子图标.输出_图片(地图格子图标类型.装备,UI_标记);
                        UI_标记.gameObject.SetActive(判断_装备());
                        break;
                }

                // A highlighted cell draws the marker larger and more opaque: scale 0.45 at alpha
                // 0.8, against 0.35 at 0.6.
                if(状态_选中状态)
                {
                    UI_标记.color = new Color(1,1,1,0.8f);
                    UI_标记.transform.localScale = new Vector3(0.45f,0.45f,0.45f);
                }
                else
                {
                    UI_标记.color = new Color(1,1,1,0.6f);
                    UI_标记.transform.localScale = new Vector3(0.35f,0.35f,0.35f);
                }
            }
        }
        // Cleared at the end of every call, so a highlight lasts only until the next frame unless
        // 事件_触碰 sets it again.
        状态_选中状态 = false;
    }
    
    // -------------------------------- 事件 --------------------------------

    public void 事件_点击()
    {
        Manager_UI管理器 U = Manager_UI管理器.GetManager;
        // Clicks are ignored while the options menu is selected.
        if(U.选项_菜单 != null && U.选项_菜单.状态_选中)
        {
            return;
        }
        // Each card type is gated by the same check 更新_标记 uses for that type, and 状态_点击事件 is set
        // before 事件_使用 is called. Card types without a case do nothing.
        if(U.卡牌_选中卡牌 != null)
        {
            switch (U.卡牌_选中卡牌.属性_卡牌类型)
            {
                case Data_UI_卡牌.类型_卡牌类型.种植:
                    if(判断_标记())
                    {
                        Manager_UI管理器.GetManager.状态_点击事件 =  true;
                        U.卡牌_选中卡牌.事件_使用(transform.position,属性_存在单位);
                    }
                    break;
                case Data_UI_卡牌.类型_卡牌类型.割草机:
                    if(判断_标记())
                    {
                        Manager_UI管理器.GetManager.状态_点击事件 =  true;
                        U.卡牌_选中卡牌.事件_使用(transform.position,属性_存在单位);
                    }
                    break;
                case Data_UI_卡牌.类型_卡牌类型.铲除:
                    if(判断_铲除())
                    {
                        Manager_UI管理器.GetManager.状态_点击事件 =  true;
                        U.卡牌_选中卡牌.事件_使用(transform.position,属性_存在单位);
                    }
                    break;
                case Data_UI_卡牌.类型_卡牌类型.升级:
                    if(判断_升级())
                    {
                        Manager_UI管理器.GetManager.状态_点击事件 =  true;
                        U.卡牌_选中卡牌.事件_使用(transform.position,属性_存在单位);
                    }
                    break;
                case Data_UI_卡牌.类型_卡牌类型.技能:
                    if(判断_技能())
                    {
                        Manager_UI管理器.GetManager.状态_点击事件 =  true;
                        U.卡牌_选中卡牌.事件_使用(transform.position,属性_存在单位);
                    }
                    break;
                case Data_UI_卡牌.类型_卡牌类型.装备:
                    if(判断_装备())
                    {
                        Manager_UI管理器.GetManager.状态_点击事件 =  true;
                        U.卡牌_选中卡牌.事件_使用(transform.position,属性_存在单位);
                    }
                    break;
            }
        }
    }
    public void 事件_触碰()
    {
        状态_选中状态 = true;
    }

    // -------------------------------- 其他方法 --------------------------------

    private bool 判断_标记()
    {
        Manager_UI管理器 U = Manager_UI管理器.GetManager;
        // Three card names have special rules checked first. 寒冰豌豆 and 双重豌豆 return true if any unit
        // here is named 豌豆射手; otherwise they fall through to the general checks. 咖啡豆 is placeable
        // only on a unit with 状态_蘑菇睡觉 and never falls through.
        switch(U.卡牌_选中卡牌.属性_单位名字)
        {
            case "寒冰豌豆":
                {
                    if(属性_存在单位.Count > 0)
                    {
                        for(int t = 0;t < 属性_存在单位.Count;t ++)
                        {
                            if(属性_存在单位[t].属性_名字 == "豌豆射手")
                                return true;
                        }
                    }
                }
                break;
            case "双重豌豆":
                {
                    if(属性_存在单位.Count > 0)
                    {
                        for(int t = 0;t < 属性_存在单位.Count;t ++)
                        {
                            if(属性_存在单位[t].属性_名字 == "豌豆射手")
                                return true;
                        }
                    }
                }
                break;
            case "咖啡豆":
                {
                    if(属性_存在单位.Count > 0)
                    {
                        for(int t = 0;t < 属性_存在单位.Count;t ++)
                        {
                            if(属性_存在单位[t].状态_蘑菇睡觉)
                                return true;
                        }
                    }
                }
                return false;
        }

        // A card is refused if any layer it occupies is already taken, and then it needs at least
        // one placement medium the cell allows. Example: a 种植_普通 card on a cell with 状态_存在普通单位 is
        // refused even when 属性_允许地面单位 is set.
        if(U.卡牌_选中卡牌.种植_普通 && 状态_存在普通单位)
            return false;
        if(U.卡牌_选中卡牌.种植_外壳 && 状态_存在外壳单位)
            return false;
        if(U.卡牌_选中卡牌.种植_底座 && 状态_存在底座单位)
            return false;

        if(U.卡牌_选中卡牌.种植_地面 && 属性_允许地面单位)
            return true;
        if(U.卡牌_选中卡牌.种植_水中 && 属性_允许水中单位)
            return true;
        if(U.卡牌_选中卡牌.种植_空中 && 属性_允许空中单位)
            return true;
        return false;
    }
    /// <summary>
    /// Uses the flags from the last 更新_判断, so digging up is allowed whenever any layer is occupied.
    /// </summary>
    private bool 判断_铲除()
    {
        if(状态_存在普通单位)
            return true;
        if(状态_存在外壳单位)
            return true;
        if(状态_存在底座单位)
            return true;
        return false;
    }
    /// <summary>
    /// Upgrade cards need a specific base unit in the cell, and any card name not listed always
    /// fails. 豌豆战士 and 寒冰豌豆 also require that 豌豆射手 to have 经验_等级 of at least 1.
    /// </summary>
    private bool 判断_升级()
    {
        string 类型 = Manager_UI管理器.GetManager.卡牌_选中卡牌.属性_单位名字;
        switch(类型)
        {
            case "黄油大炮":
                {
                    if(属性_存在单位.Count > 0)
                    {
                        for(int t = 0;t < 属性_存在单位.Count;t ++)
                        {
                            if(属性_存在单位[t].属性_名字 == "玉米投手")
                                return true;
                        }
                    }
                }
                break;
            case "三头大嘴花":
                {
                    if(属性_存在单位.Count > 0)
                    {
                        for(int t = 0;t < 属性_存在单位.Count;t ++)
                        {
                            if(属性_存在单位[t].属性_名字 == "大嘴花")
                            {
                                // 三头大嘴花 needs a 大嘴花 whose AI_大嘴花 component has 吞噬_消化次数 of at least
                                // 3.
                                AI_大嘴花 A = 属性_存在单位[t].GetComponent<AI_大嘴花>();
                                if(A != null && A.吞噬_消化次数 >= 3)
                                    return true;
                            }
                        }
                    }
                }
                break;
            case "豌豆战士":
                {
                    if(属性_存在单位.Count > 0)
                    {
                        for(int t = 0;t < 属性_存在单位.Count;t ++)
                        {
                            if(属性_存在单位[t].属性_名字 == "豌豆射手" && 属性_存在单位[t].经验_等级 >= 1)
                                return true;
                        }
                    }
                }
                break;
            case "寒冰豌豆":
                {
                    if(属性_存在单位.Count > 0)
                    {
                        for(int t = 0;t < 属性_存在单位.Count;t ++)
                        {
                            if(属性_存在单位[t].属性_名字 == "豌豆射手" && 属性_存在单位[t].经验_等级 >= 1)
                                return true;
                        }
                    }
                }
                break;
        }
        return false;
    }
    private bool 判断_技能()
    {
        string 类型 = Manager_UI管理器.GetManager.卡牌_选中卡牌.属性_单位名字;
        // 钉耙 and 繁花轰击 accept any cell, even an empty one. 水壶 and 叶绿素 need at least one unit that
        // passes their target test, and other names fail.
        switch(类型)
        {
            case "钉耙":
                {
                    return true;
                }
            case "繁花轰击":
                {
                    return true;
                }
            case "水壶":
                {
                    if(属性_存在单位.Count > 0)
                    {
                        for(int t = 0;t < 属性_存在单位.Count;t ++)
                        {
                            if(判断_目标判断_水壶(属性_存在单位[t]))
                                return true;
                        }
                    }
                }
                break;
            case "叶绿素":
                {
                    if(属性_存在单位.Count > 0)
                    {
                        for(int t = 0;t < 属性_存在单位.Count;t ++)
                        {
                            if(判断_目标判断_叶绿素(属性_存在单位[t]))
                                return true;
                        }
                    }
                }
                break;
        }
        return false;
    }
    private bool 判断_装备()
    {
        string 类型 = Manager_UI管理器.GetManager.卡牌_选中卡牌.属性_单位名字;
        // Equipment cards need a ground unit (种植_地面) that does not already carry the same 装备_名字.
        // 插花 also excludes units tagged 标签_花朵, and 锯齿叶 requires 标签_绿叶. One qualifying unit is
        // enough.
        switch(类型)
        {
            case "绿叶印记":
                {
                    if(属性_存在单位.Count > 0)
                    {
                        for(int t = 0;t < 属性_存在单位.Count;t ++)
                        {
                            if(属性_存在单位[t].装备_名字 != "绿叶印记" && 属性_存在单位[t].种植_地面)
                                return true;
                        }
                    }
                }
                break;
            case "坚果壳":
                {
                    if(属性_存在单位.Count > 0)
                    {
                        for(int t = 0;t < 属性_存在单位.Count;t ++)
                        {
                            if(属性_存在单位[t].装备_名字 != "坚果壳" && 属性_存在单位[t].种植_地面)
                                return true;
                        }
                    }
                }
                break;
            case "插花":
                {
                    if(属性_存在单位.Count > 0)
                    {
                        for(int t = 0;t < 属性_存在单位.Count;t ++)
                        {
                            if(属性_存在单位[t].装备_名字 != "插花" && 属性_存在单位[t].种植_地面 && !属性_存在单位[t].标签_花朵)
                                return true;
                        }
                    }
                }
                break;
            case "锯齿叶":
                {
                    if(属性_存在单位.Count > 0)
                    {
                        for(int t = 0;t < 属性_存在单位.Count;t ++)
                        {
                            if(属性_存在单位[t].装备_名字 != "锯齿叶" && 属性_存在单位[t].种植_地面 && 属性_存在单位[t].标签_绿叶)
                                return true;
                        }
                    }
                }
                break;
        }
        return false;
    }
    /// <summary>
    /// A 叶绿素 target must be alive, tagged 标签_可使用叶绿素 and a ground unit, and none of its three 无法检测
    /// flags may be set. Each sandbox faction toggle that is on requires that faction, so with both
    /// toggles on every unit fails.
    /// </summary>
    private bool 判断_目标判断_叶绿素(Data_单位主属性 data)
    {
        Manager_UI管理器 UI = Manager_UI管理器.GetManager;
        if(!(data.抗性_生命值 > 0))
            return false;
        if(!data.标签_可使用叶绿素)
            return false;
        if(UI.沙盒_选项框_阵营1 != null && UI.沙盒_选项框_阵营1.isOn && data.判断_阵营 != 1)
            return false;
        if(UI.沙盒_选项框_阵营2 != null && UI.沙盒_选项框_阵营2.isOn && data.判断_阵营 != 2)
            return false;
        if(data.无法检测_真实 || data.无法检测_隐形 || data.无法检测_近战)
            return false;
        if(!data.种植_地面)
            return false;
        return true;
    }
    /// <summary>
    /// Unlike 叶绿素, this ignores the sandbox toggles and requires the unit's 判断_阵营 to equal the
    /// selected card's 属性_阵营.
    /// </summary>
    private bool 判断_目标判断_水壶(Data_单位主属性 data)
    {
        Manager_UI管理器 UI = Manager_UI管理器.GetManager;
        if(!(data.抗性_生命值 > 0))
            return false;
        if(UI.卡牌_选中卡牌.属性_阵营 != data.判断_阵营)
            return false;
        if(data.无法检测_真实 || data.无法检测_隐形 || data.无法检测_近战)
            return false;
        if(!data.种植_地面)
            return false;
        return true;
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        // Registers the unit on the parent of the entering collider. There is no exit handler, so
        // a unit stays listed until it is destroyed and then pruned by 更新_判断.
        Data_单位主属性 D = collision.transform.parent.GetComponent<Data_单位主属性>();
        if(D != null)
        {
            属性_存在单位.Add(D);
        }
    }
}
