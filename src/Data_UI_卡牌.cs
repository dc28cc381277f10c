/*
 * Drives one UI slot object: each frame 更新_属性 advances 属性_冷却 toward 属性_冷却_上限, then 更新_显示 refreshes
 * the child images and texts from this object's fields and from Manager_UI管理器's 属性_阳光 and 属性_叶绿素.
 * What 事件_点击 does depends on which frame flag is set. With 属性_选择卡牌框 it fills the manager's detail
 * panel and copies or removes data in a child of UI_携带卡牌框. With 属性_携带卡牌框 it resets the slot
 * outside battle, and with 属性_战斗卡牌框 it toggles selection through 事件_更改选中状态. The manager's 卡牌_选中卡牌
 * holds the one selected instance, and 事件_使用 reads it while it spends costs, restarts cooldown and
 * spawns 属性_单位 according to 属性_卡牌类型.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class Data_UI_卡牌 : MonoBehaviour
{
    [Header("UI")]
    public Text UI_阳光花费显示;
    public Image UI_图像_单位显示;
    public Image UI_图像_冷却遮罩;
    public Image UI_图像_选择遮罩;
    public Image UI_图像_选择显示;

    [Header("图像")]
    public float 图像_X = -30;
    public float 图像_Y = -15;
    public float 图像_宽 = 125;
    public float 图像_高 = 125;

    [Header("状态")]
    public bool 状态_选中 = false;

    [Header("卡牌介绍")]
    public string 卡牌介绍_名字;
    public string 卡牌介绍_名字_En;
    public string 卡牌介绍_生命值;
    public string 卡牌介绍_攻击力;
    public string 卡牌介绍_破甲;
    public string 卡牌介绍_护甲;
    public string 卡牌介绍_冷却;
    public string 卡牌介绍_攻速;
    public string 卡牌介绍_种族;
    public string 卡牌介绍_种族_En;
    public string 卡牌介绍_伤害;
    public string 卡牌介绍_伤害_En;
    public string 卡牌介绍_简介;
    public string 卡牌介绍_简介_En;
    public string 卡牌介绍_词条;
    public string 卡牌介绍_词条_En;

    [Header("地形适性")]
    public int 地形适性_土地 = 0;
    public int 地形适性_沙漠 = 0;
    public int 地形适性_雪地 = 0;
    public int 地形适性_石头 = 0;

    [Header("属性")]
    public string 属性_单位名字 = "";
    public 类型_卡牌类型 属性_卡牌类型 = 类型_卡牌类型.种植;
    public Sprite 属性_单位图像 = null;
    public GameObject 属性_单位 = null;
    public int 属性_阳光花费;
    public int 属性_叶绿素花费;
    /// <summary>
    /// 属性_冷却 counts up from 0 toward this limit. The slot is ready only when the two are equal, and
    /// 事件_使用 sets 属性_冷却 back to 0.
    /// </summary>
    public float 属性_冷却_上限 = 0;
    public float 属性_冷却 = 0;
    public int 属性_阵营 = 1;
    public bool 属性_铲子 = false;
    /// <summary>
    /// The three frame flags choose the branches taken in 事件_点击 and 更新_显示. A slot may have more
    /// than one set, and then every matching branch runs in order.
    /// </summary>
    public bool 属性_战斗卡牌框 = false;     // 阳光/冷却_上限/图像_冷却
    public bool 属性_携带卡牌框 = false;     // 是否选中 选择<->携带
    public bool 属性_选择卡牌框 = false;     // 是否选中 选择<->携带
    public bool 属性_无法使用 = false;
    public bool 属性_立即使用 = false;
    public 卡牌框类型 属性_卡牌框图像类型;
    /// <summary>
    /// On a carried slot, this is the child index in the manager's UI_选择卡牌框 of the object it was
    /// filled from. It is set to -1 once the slot is cleared.
    /// </summary>
    public int 属性_关联卡牌编号 = 0;

    [Header("种植")]
    public bool 种植_地面 = false;
    public bool 种植_水中 = false;
    public bool 种植_空中 = false;
    public bool 种植_所有 = false;
    public bool 种植_普通 = false;
    public bool 种植_外壳 = false;
    public bool 种植_底座 = false;

    [Header("种族")]
    public bool 种族_工具 = false;

    /// <summary>
    /// 事件_使用 switches on this value to choose how 属性_单位 is spawned and what happens to the units
    /// passed in.
    /// </summary>
    public enum 类型_卡牌类型
    {
        种植,
        铲除,
        升级,
        技能,
        装备,
        割草机,
    }

    void Start() // 启动时，判断是否使用了英语
    {
        // The language swap runs once, at Start, and covers these five texts. Changing the
        // setting later affects only new instances.
        if (PlayerPrefs.GetInt("设置_英语", 0) == 1)
        {
            卡牌介绍_名字 = 卡牌介绍_名字_En;
            卡牌介绍_种族 = 卡牌介绍_种族_En;
            卡牌介绍_伤害 = 卡牌介绍_伤害_En;
            卡牌介绍_简介 = 卡牌介绍_简介_En;
            卡牌介绍_词条 = 卡牌介绍_词条_En;
        }
    }

    void Update()
    {
        // Attributes are updated before display, so the cooldown mask and the 选择遮罩 check already
        // see this frame's cooldown value.
        更新_属性();
        更新_显示();
    }

    // =========================================================================
    // 显示

    public void 更新_显示()
    {
        Manager_UI管理器 管理器 = Manager_UI管理器.GetManager;

        if (UI_图像_单位显示 != null)
        {
            // Applied unconditionally every frame, so any change to 图像_X, 图像_Y, 图像_宽 or 图像_高,
            // including one made by copying, shows on the next frame.
            UI_图像_单位显示.transform.localPosition = new Vector3(图像_X, 图像_Y);
            UI_图像_单位显示.GetComponent<RectTransform>().sizeDelta = new Vector2(图像_宽, 图像_高);
        }

        // [阳光显示]
        if (UI_阳光花费显示 != null)
        {
            if (属性_单位 != null)
            {
                // The slot's own Image is made fully transparent when it holds no 属性_单位, which
                // hides the empty frame but leaves its children to the checks below.
                GetComponent<Image>().color = new Color(1, 1, 1, 1);

                if (属性_无法使用)
                {
                    UI_阳光花费显示.text = "-";
                }
                else
                {
                    UI_阳光花费显示.text = "" + 属性_阳光花费;
                }
            }
            else
            {
                GetComponent<Image>().color = new Color(1, 1, 1, 0);
                UI_阳光花费显示.text = "";
            }

            // The red or white colour is only set in battle frames. Other frames keep whatever
            // colour the text last had.
            if (属性_战斗卡牌框)
            {
                if (管理器.属性_阳光 < 属性_阳光花费)
                {
                    UI_阳光花费显示.color = new Color(1, 0, 0);
                }
                else
                {
                    UI_阳光花费显示.color = new Color(1, 1, 1);
                }
            }
        }

        // The unit image is hidden whenever 属性_单位 is null, even if a sprite is still assigned, and
        // shown again once a unit is present.
        if (UI_图像_单位显示 != null)
        {
            // [无图片隐藏]
            if (属性_单位 == null)
            {
                UI_图像_单位显示.gameObject.SetActive(false);
            }
            else
            {
                UI_图像_单位显示.gameObject.SetActive(true);
            }


            // [图像显示]
            UI_图像_单位显示.sprite = 属性_单位图像;
        }

        // [冷却遮罩]
        if (UI_图像_冷却遮罩 != null)
        {
            if (属性_战斗卡牌框)
            {
                UI_图像_冷却遮罩.gameObject.SetActive(true);
                // The mask fill shrinks as the cooldown recovers. For example, with 属性_冷却 3 and
                // 属性_冷却_上限 10, fill = 1 - 0.3 = 0.7, and it reaches 0 when the slot is ready.
                UI_图像_冷却遮罩.fillAmount = 1 - 属性_冷却 / 属性_冷却_上限;
            }
            else
            {
                UI_图像_冷却遮罩.gameObject.SetActive(false);
            }
        }

        // [选择遮罩-手机]
        if (UI_图像_选择遮罩 != null)
        {
            // The mask is shown when the slot is selected. In battle frames it is also shown while
            // 阳光 or 叶绿素 is short or the cooldown is still running, so it darkens any slot that
            // cannot be used yet.
            if (状态_选中)
            {
                UI_图像_选择遮罩.gameObject.SetActive(true);
            }
            
            else if (属性_战斗卡牌框)
            {
                if (管理器.属性_阳光 < 属性_阳光花费 || 
                    管理器.属性_叶绿素 < 属性_叶绿素花费 ||
                    属性_冷却 < 属性_冷却_上限)
                {
                    UI_图像_选择遮罩.gameObject.SetActive(true);
                }
                else
                {
                    UI_图像_选择遮罩.gameObject.SetActive(false);
                }
            }
            else
            {
                UI_图像_选择遮罩.gameObject.SetActive(false);
            }
        }

        // 更改选中状态
        if (UI_图像_选择显示 != null)
        {
            if (状态_选中)
            {
                UI_图像_选择显示.gameObject.SetActive(true);
            }
            else
            {
                UI_图像_选择显示.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Only battle frames recover cooldown, so 选择卡牌框 and 携带卡牌框 objects keep whatever 属性_冷却 value
    /// they were given.
    /// </summary>
    public void 更新_属性()
    {
        // 卡牌冷却
        if (属性_战斗卡牌框)
        {
            if (属性_冷却 < 属性_冷却_上限)
            {
                // Progress scales with the global game speed. At deltaTime 0.02 and speed 2, 属性_冷却
                // rises by 0.04 per frame; from 9.98 with a limit of 10 it would reach 10.02 and
                // is clamped to 10 below.
                属性_冷却 += Time.deltaTime * Manager_游戏管理器.GetManager.游戏属性_游戏速度;

                if (属性_冷却 > 属性_冷却_上限)
                {
                    属性_冷却 = 属性_冷却_上限;
                }
            }
        }
    }



    // =========================================================================
    // 事件[点击_选中_取消] & [点击_使用]

    // [UI]在携带卡牌框右键，使用该卡牌[使用卡牌]
    // [UI]在游戏卡牌框点击选中，

    public void 事件_点击()
    {
        // [+0]详细说明
        if (属性_选择卡牌框)
        {
            Manager_UI管理器 管理器 = Manager_UI管理器.GetManager;

            if (管理器.UI_卡牌介绍 != null)
            {
                管理器.UI_卡牌介绍.gameObject.SetActive(true);
            }

            if (管理器.卡牌介绍_图像 != null)
            {
                管理器.卡牌介绍_图像.sprite = 属性_单位图像;
            }

            if (管理器.卡牌介绍_名字 != null)
            {
                管理器.卡牌介绍_名字.text = 卡牌介绍_名字;
            }

            if (管理器.卡牌介绍_生命值 != null)
            {
                管理器.卡牌介绍_生命值.text = 卡牌介绍_生命值;
            }

            if (管理器.卡牌介绍_攻击力 != null)
            {
                管理器.卡牌介绍_攻击力.text = 卡牌介绍_攻击力;
            }

            if (管理器.卡牌介绍_护甲 != null)
            {
                管理器.卡牌介绍_护甲.text = 卡牌介绍_护甲;
            }

            if (管理器.卡牌介绍_破甲 != null)
            {
                管理器.卡牌介绍_破甲.text = 卡牌介绍_破甲;
            }

            if (管理器.卡牌介绍_攻速 != null)
            {
                管理器.卡牌介绍_攻速.text = 卡牌介绍_攻速;
            }

            if (管理器.卡牌介绍_冷却 != null)
            {
                管理器.卡牌介绍_冷却.text = 卡牌介绍_冷却;
            }

            if (管理器.卡牌介绍_种族 != null)
            {
                管理器.卡牌介绍_种族.text = 卡牌介绍_种族;
            }

            if (管理器.卡牌介绍_伤害 != null)
            {
                管理器.卡牌介绍_伤害.text = 卡牌介绍_伤害;
            }

            if (管理器.卡牌介绍_简介 != null)
            {
                管理器.卡牌介绍_简介.text = 卡牌介绍_简介;
            }

            if (管理器.卡牌介绍_词条 != null)
            {
                管理器.卡牌介绍_词条.text = 卡牌介绍_词条;
            }
        }

        // [1]选中卡牌
        if (属性_战斗卡牌框 && 属性_单位 != null && (!属性_无法使用))
        {
            if (状态_选中 == false)
            {
                Manager_UI管理器 管理器 = Manager_UI管理器.GetManager;

                // Selection needs the cooldown to be full and both the manager's 属性_阳光 and 属性_叶绿素
                // to cover the costs. If any of them falls short, the click does nothing.
                if (属性_冷却 >= 属性_冷却_上限 && 管理器.属性_阳光 >= 属性_阳光花费 && 管理器.属性_叶绿素 >= 属性_叶绿素花费)
                {
                    if (属性_立即使用)
                    {
                        // A slot with 属性_立即使用 is never selected. It acts only when its name is
                        // "冰柜" and the last used slot exists and is still cooling; otherwise the
                        // click has no effect. It sets itself as 卡牌_选中卡牌 first because 事件_使用 reads
                        // that field.
                        if (属性_单位名字 == "冰柜" && 管理器.卡牌_上一张使用卡牌 != null && 管理器.卡牌_上一张使用卡牌.属性_冷却 < 管理器.卡牌_上一张使用卡牌.属性_冷却_上限)
                        {
                            管理器.卡牌_选中卡牌 = this;
                            事件_使用(Vector3.zero, null);
                        }
                    }
                    else
                    {
                        事件_更改选中状态(true);

                        // 沙盒模式 - 更新UI显示
                        if (管理器.沙盒_沙盒模式)
                        {
                            // The sandbox input fields are first set to 0 and 1, then overwritten
                            // from the prefab's components. If both Data_单位主属性 and Data_技能主属性 are
                            // present, the second block wins and blanks the defensive fields.
                            管理器.沙盒_输入框_生命值.text = "0";
                            管理器.沙盒_输入框_防御.text = "0";
                            管理器.沙盒_输入框_防具生命值.text = "0";
                            管理器.沙盒_输入框_防具防御.text = "0";
                            管理器.沙盒_输入框_攻击力.text = "0";
                            管理器.沙盒_输入框_经验值.text = "0";
                            管理器.沙盒_输入框_尺寸.text = "1";

                            Data_单位主属性 Data_单位主属性 = 属性_单位.GetComponent<Data_单位主属性>();
                            if (Data_单位主属性 != null)
                            {
                                管理器.沙盒_输入框_生命值.text = "" + Data_单位主属性.抗性_生命值_上限;
                                管理器.沙盒_输入框_防御.text = "" + Data_单位主属性.抗性_护甲;
                                管理器.沙盒_输入框_防具生命值.text = "" + Data_单位主属性.抗性_防具_生命值上限;
                                管理器.沙盒_输入框_防具防御.text = "" + Data_单位主属性.抗性_防具_护甲;
                                管理器.沙盒_输入框_攻击力.text = "" + Data_单位主属性.攻击_伤害;

                                管理器.沙盒_输入框_经验值.text = "" + 0;
                                管理器.沙盒_输入框_尺寸.text = "" + 1;
                            }
                            Data_技能主属性 Data_技能主属性 = 属性_单位.GetComponent<Data_技能主属性>();
                            if (Data_技能主属性 != null)
                            {
                                // For a Data_技能主属性 prefab only 攻击力, 经验值 and 尺寸 get values. The
                                // empty strings fail to parse later, so those fields keep the
                                // prefab's values.
                                管理器.沙盒_输入框_生命值.text = "";
                                管理器.沙盒_输入框_防御.text = "";
                                管理器.沙盒_输入框_防具生命值.text = "";
                                管理器.沙盒_输入框_防具防御.text = "";
                                管理器.沙盒_输入框_攻击力.text = "" + Data_技能主属性.攻击_伤害;

                                管理器.沙盒_输入框_经验值.text = "" + 0;
                                管理器.沙盒_输入框_尺寸.text = "" + 1;
                            }
                        }
                    }
                }
            }
            else
            {
                // Deselecting goes through 事件_更改选中状态(false), which also nulls the manager's
                // 卡牌_选中卡牌 before the sandbox fields are blanked.
                事件_更改选中状态(false);

                Manager_UI管理器 管理器 = Manager_UI管理器.GetManager;

                // 沙盒模式 - 更新UI显示
                if (管理器.沙盒_沙盒模式)
                {
                    管理器.沙盒_输入框_生命值.text = "";
                    管理器.沙盒_输入框_防御.text = "";
                    管理器.沙盒_输入框_防具生命值.text = "";
                    管理器.沙盒_输入框_防具防御.text = "";
                    管理器.沙盒_输入框_攻击力.text = "";
                    管理器.沙盒_输入框_经验值.text = "";
                    管理器.沙盒_输入框_尺寸.text = "";
                }

            }
        }

        // [2]在携带卡牌框右键，清空卡牌[携带卡牌] 
        if (属性_携带卡牌框 && 属性_单位 != null && Manager_UI管理器.GetManager.状态_开始战斗 == false)
        {
            卡牌框图像.输出_图片(卡牌框类型.初始, GetComponent<Image>());

            // Uses the stored child index to find the 选择卡牌框 object this slot was filled from and
            // unmark it. The index must still point to that object, so reordering UI_选择卡牌框 between
            // filling and clearing would unmark the wrong child.
            Manager_UI管理器.GetManager.UI_选择卡牌框.GetChild(属性_关联卡牌编号).GetComponent<Data_UI_卡牌>().状态_选中 = false;

            属性_关联卡牌编号 = -1;

            // Fields are reset to the same values a freshly emptied slot needs: no unit, zero
            // costs and cooldown, and every placement flag false. 更新_显示 then hides the image and
            // makes the frame transparent.
            属性_卡牌类型 = 类型_卡牌类型.种植;
            卡牌介绍_名字 = "";

            属性_单位名字 = "";
            属性_单位 = null;
            属性_单位图像 = null;
            属性_冷却 = 0;
            属性_冷却_上限 = 0;
            属性_阳光花费 = 0;
            属性_叶绿素花费 = 0;
            属性_无法使用 = false;
            属性_立即使用 = false;

            地形适性_土地 = 0;
            地形适性_石头 = 0;
            地形适性_沙漠 = 0;
            地形适性_雪地 = 0;

            种植_地面 = false;
            种植_外壳 = false;
            种植_底座 = false;
            种植_所有 = false;
            种植_普通 = false;
            种植_水中 = false;
            种植_空中 = false;

            种族_工具 = false;
        }

        // [3]在游戏卡牌框选择[选择卡牌]
        if (属性_选择卡牌框)
        {
            // 3.1 选中[添加附件]
            Data_UI_卡牌 目标卡牌 = null;

            // A selected 选择卡牌框 object finds the carried slot holding the same 属性_单位 and clicks it,
            // so the slot-clearing branch above empties it and sets 状态_选中 back to false here.
            // Outside that branch's battle check nothing changes.
            if (状态_选中)
            {
                // 3.11 遍历携带卡牌框
                for (int I=0; I<Manager_UI管理器.GetManager.UI_携带卡牌框.childCount; I++)
                {
                    if (Manager_UI管理器.GetManager.UI_携带卡牌框.GetChild(I).GetComponent<Data_UI_卡牌>().属性_单位 == 属性_单位)
                    {
                        目标卡牌 = Manager_UI管理器.GetManager.UI_携带卡牌框.GetChild(I).GetComponent<Data_UI_卡牌>();
                        break;
                    }
                }

                // 3.12 清除装备
                if (目标卡牌 != null)
                {
                    目标卡牌.事件_点击();
                }
            }

            // 3.2 未选中[添加附件]
            else
            {
                // 3.21 遍历携带卡牌框
                for (int I = 0; I < Manager_UI管理器.GetManager.UI_携带卡牌框.childCount; I++)
                {
                    // 3.53 选中对应卡牌
                    if (Manager_UI管理器.GetManager.UI_携带卡牌框.GetChild(I).GetComponent<Data_UI_卡牌>().属性_单位 == null)
                    {
                        目标卡牌 = Manager_UI管理器.GetManager.UI_携带卡牌框.GetChild(I).GetComponent<Data_UI_卡牌>();
                        break;
                    }
                }

                // 3.22 添加装备
                if (目标卡牌 != null)
                {
                    状态_选中 = true;

                    // The target slot's frame image, its link back to this object's sibling index,
                    // and all its data are set from this object. Only 卡牌介绍_名字 among the
                    // description texts is copied, and the current 属性_冷却 is carried over as it is.
                    卡牌框图像.输出_图片(属性_卡牌框图像类型, 目标卡牌.transform.GetComponent<Image>());

                    目标卡牌.属性_关联卡牌编号 = transform.GetSiblingIndex();

                    目标卡牌.属性_卡牌类型 = 属性_卡牌类型;
                    目标卡牌.卡牌介绍_名字 = 卡牌介绍_名字;

                    目标卡牌.属性_单位名字 = 属性_单位名字;
                    目标卡牌.属性_单位 = 属性_单位;
                    目标卡牌.属性_单位图像 = 属性_单位图像;
                    目标卡牌.属性_冷却 = 属性_冷却;
                    目标卡牌.属性_冷却_上限 = 属性_冷却_上限;
                    目标卡牌.属性_阳光花费 = 属性_阳光花费;
                    目标卡牌.属性_叶绿素花费 = 属性_叶绿素花费;
                    目标卡牌.属性_无法使用 = 属性_无法使用;
                    目标卡牌.属性_立即使用 = 属性_立即使用;

                    目标卡牌.地形适性_土地 = 地形适性_土地;
                    目标卡牌.地形适性_石头 = 地形适性_石头;
                    目标卡牌.地形适性_沙漠 = 地形适性_沙漠;
                    目标卡牌.地形适性_雪地 = 地形适性_雪地;

                    目标卡牌.种植_地面 = 种植_地面;
                    目标卡牌.种植_外壳 = 种植_外壳;
                    目标卡牌.种植_底座 = 种植_底座;
                    目标卡牌.种植_所有 = 种植_所有;
                    目标卡牌.种植_普通 = 种植_普通;
                    目标卡牌.种植_水中 = 种植_水中;
                    目标卡牌.种植_空中 = 种植_空中;

                    目标卡牌.种族_工具 = 种族_工具;

                    // 图像(大小/位置)
                    目标卡牌.图像_X = 图像_X;
                    目标卡牌.图像_Y = 图像_Y;
                    目标卡牌.图像_宽 = 图像_宽;
                    目标卡牌.图像_高 = 图像_高;
                }
            }
        }

        // [4]铲子卡牌
        if (属性_铲子)
        {
            // A 属性_铲子 slot is selected on every click, with no cost or cooldown check and no
            // toggle back off.
            事件_更改选中状态(true);
        }
    }

    // = 事件[使用]
    public void 事件_使用(Vector3 位置, List<Data_单位主属性> 单位集)
    {
        Manager_UI管理器 管理器 = Manager_UI管理器.GetManager;

        管理器.属性_阳光 -= 属性_阳光花费;
        管理器.属性_叶绿素 -= 属性_叶绿素花费;
        属性_冷却 = 0;

        // 冷却卡牌[种族工具=true]
        if (种族_工具 == true)
        {
            // Every carried slot flagged 种族_工具, including this one, has its cooldown reset to 0,
            // so all of them must recover together after one is used.
            for (int I = 0; I < 管理器.UI_携带卡牌框.childCount; I++)
            {
                Data_UI_卡牌 目标卡牌 = 管理器.UI_携带卡牌框.GetChild(I).GetComponent<Data_UI_卡牌>();

                if (目标卡牌 != null && 目标卡牌.种族_工具 == true)
                {
                    目标卡牌.属性_冷却 = 0;
                }
            }
        }

        switch (属性_卡牌类型)
        {
            #region 种植
            case 类型_卡牌类型.种植:
                // Random.Range with int bounds excludes the upper bound, so any index of 音效_种植 can
                // be picked.
                输出.输出_音效(管理器.音效_种植[UnityEngine.Random.Range(0, 管理器.音效_种植.Count)]);

                // The new unit is placed 0.5 below the given position. Its component is taken as
                // Data_单位主属性, which the sandbox block writes into directly.
                Data_单位主属性 新单位 = Instantiate(属性_单位, 位置 + new Vector3(0, -0.5f, 0), Quaternion.identity).GetComponent<Data_单位主属性>();

                // [沙盒模式-修改属性]
                if (管理器.沙盒_沙盒模式)
                {
                    // 阵营
                    if (管理器.沙盒_选项框_阵营1.isOn)
                    {
                        新单位.判断_阵营 = 1;
                    }
                    else
                    {
                        新单位.判断_阵营 = 2;
                    }

                    // 方向
                    if (管理器.沙盒_选项框_方向右.isOn)
                    {
                        新单位.移动_前进方向 = 1;
                    }
                    else
                    {
                        新单位.移动_前进方向 = -1;
                    }

                    // 无法移动
                    if (管理器.沙盒_选项框_无法移动.isOn)
                    {
                        新单位.属性_无法移动 = true;
                    }
                    if (管理器.沙盒_选项框_无法攻击.isOn)
                    {
                        新单位.属性_无法攻击 = true;
                    }

                    // 生命值/护甲/防具-生命值/防具-护甲/攻击力
                    if (float.TryParse(管理器.沙盒_输入框_生命值.text, out float 生命值))
                    {
                        // float.TryParse uses the current culture. Empty text, or text that is not
                        // a number, is skipped and keeps the prefab's value.
                        新单位.抗性_生命值_上限 = 生命值;
                        新单位.抗性_生命值 = 生命值;
                    }

                    if (float.TryParse(管理器.沙盒_输入框_防御.text, out float 护甲))
                    {
                        新单位.抗性_护甲 = 护甲;
                    }

                    if (float.TryParse(管理器.沙盒_输入框_防具生命值.text, out float 防具生命值))
                    {
                        新单位.抗性_防具_生命值上限 = 防具生命值;
                        新单位.抗性_防具_生命值 = 防具生命值;
                    }

                    if (float.TryParse(管理器.沙盒_输入框_防具防御.text, out float 防具护甲))
                    {
                        新单位.抗性_防具_护甲 = 防具护甲;
                    }

                    if (float.TryParse(管理器.沙盒_输入框_攻击力.text, out float 攻击力))
                    {
                        新单位.攻击_伤害 = 攻击力;
                    }

                    // 经验值/尺寸
                    if (float.TryParse(管理器.沙盒_输入框_经验值.text, out float 经验值))
                    {
                        新单位.经验_经验值 = 经验值;
                    }

                    if (float.TryParse(管理器.沙盒_输入框_尺寸.text, out float 尺寸))
                    {
                        新单位.属性_尺寸 = 尺寸;
                    }

                }

                // The switch reads 卡牌_选中卡牌's name. Each unit in 单位集 named "豌豆射手" gives its 经验_经验值
                // to the new unit and is destroyed; when several match, the last one's value is
                // kept.
                switch(管理器.卡牌_选中卡牌.属性_单位名字)
                {
                    // [种植时提升等级的植物]
                    case "寒冰豌豆":
                        // These branches read 单位集.Count, so the list must not be null for these
                        // unit names.
                        if (单位集.Count > 0)
                        {
                            for (int I = 0; I < 单位集.Count; I++)
                            {
                                if (单位集[I].属性_名字 == "豌豆射手")
                                {
                                    新单位.经验_经验值 = 单位集[I].经验_经验值;

                                    Destroy(单位集[I].gameObject);
                                }
                            }
                        }
                        break;
                    case "双重豌豆":
                        if (单位集.Count > 0)
                        {
                            for (int I = 0; I < 单位集.Count; I++)
                            {
                                if (单位集[I].属性_名字 == "豌豆射手")
                                {
                                    新单位.经验_经验值 = 单位集[I].经验_经验值;

                                    Destroy(单位集[I].gameObject);
                                }
                            }
                        }
                        break;
                }

                break;
            #endregion
            #region 铲除
            case 类型_卡牌类型.铲除:

                输出.输出_音效(管理器.音效_铲除[UnityEngine.Random.Range(0, 管理器.音效_铲除.Count)]);

                // One copy of 属性_单位 is spawned at 位置 without offset for each unit in 单位集 with
                // 种植_地面 set, and that unit is destroyed. With two such units, two copies are
                // spawned.
                if (单位集.Count > 0)
                {
                    for (int I = 0; I < 单位集.Count; I++)
                    {
                        if (单位集[I].种植_地面 == true)
                        {
                            Instantiate(属性_单位, 位置, Quaternion.identity);
                            Destroy(单位集[I].gameObject);
                        }
                    }
                }
                break;
            #endregion
            #region 升级
            case 类型_卡牌类型.升级:

                 输出.输出_音效(管理器.音效_种植[UnityEngine.Random.Range(0, 管理器.音效_种植.Count)]);

                // The upgraded unit is spawned before the name switch, so it appears even if no
                // unit in 单位集 meets its condition. The switch only decides which existing units
                // are removed.
                Data_单位主属性 升级单位 = Instantiate(属性_单位, 位置 + new Vector3(0, -0.5f, 0), Quaternion.identity).GetComponent<Data_单位主属性>();

                // [沙盒模式-修改属性]
                if (管理器.沙盒_沙盒模式)
                {
                    // 阵营
                    if (管理器.沙盒_选项框_阵营1.isOn)
                    {
                        升级单位.判断_阵营 = 1;
                    }
                    else
                    {
                        升级单位.判断_阵营 = 2;
                    }

                    // 方向
                    if (管理器.沙盒_选项框_方向右.isOn)
                    {
                        升级单位.移动_前进方向 = 1;
                    }
                    else
                    {
                        升级单位.移动_前进方向 = -1;
                    }

                    // 无法移动
                    if (管理器.沙盒_选项框_无法移动.isOn)
                    {
                        升级单位.属性_无法移动 = true;
                    }
                    if (管理器.沙盒_选项框_无法攻击.isOn)
                    {
                        升级单位.属性_无法攻击 = true;
                    }

                    // 生命值/护甲/防具-生命值/防具-护甲/攻击力
                    if (float.TryParse(管理器.沙盒_输入框_生命值.text, out float 生命值))
                    {
                        升级单位.抗性_生命值_上限 = 生命值;
                        升级单位.抗性_生命值 = 生命值;
                    }

                    if (float.TryParse(管理器.沙盒_输入框_防御.text, out float 护甲))
                    {
                        升级单位.抗性_护甲 = 护甲;
                    }

                    if (float.TryParse(管理器.沙盒_输入框_防具生命值.text, out float 防具生命值))
                    {
                        升级单位.抗性_防具_生命值上限 = 防具生命值;
                        升级单位.抗性_防具_生命值 = 防具生命值;
                    }

                    if (float.TryParse(管理器.沙盒_输入框_防具防御.text, out float 防具护甲))
                    {
                        升级单位.抗性_防具_护甲 = 防具护甲;
                    }

                    if (float.TryParse(管理器.沙盒_输入框_攻击力.text, out float 攻击力))
                    {
                        升级单位.攻击_伤害 = 攻击力;
                    }

                    // 经验值/尺寸
                    if (float.TryParse(管理器.沙盒_输入框_经验值.text, out float 经验值))
                    {
                        升级单位.经验_经验值 = 经验值;
                    }

                    if (float.TryParse(管理器.沙盒_输入框_尺寸.text, out float 尺寸))
                    {
                        升级单位.属性_尺寸 = 尺寸;
                    }
                }

                switch (管理器.卡牌_选中卡牌.属性_单位名字)
                {
                    case "黄油大炮":
                        if (单位集.Count > 0)
                        {
                            for (int I = 0; I < 单位集.Count; I++)
                            {
                                // "黄油大炮" removes every "玉米投手" in 单位集 without taking over
                                // experience.
                                if (单位集[I].属性_名字 == "玉米投手")
                                {
                                    Destroy(单位集[I].gameObject);
                                }
                            }
                        }
                        break;
                    case "三头大嘴花":
                        if (单位集.Count > 0)
                        {
                            for (int I = 0; I < 单位集.Count; I++)
                            {
                                if (单位集[I].属性_名字 == "大嘴花")
                                {
                                    // A "大嘴花" is removed only when it has an AI_大嘴花 component
                                    // whose 吞噬_消化次数 is 3 or more. Others stay alongside the new
                                    // unit.
                                    AI_大嘴花 目标 = 单位集[I].GetComponent<AI_大嘴花>();
                                    if (目标 != null && 目标.吞噬_消化次数 >= 3)
                                    {
                                        Destroy(单位集[I].gameObject);
                                    }
                                }
                            }
                        }
                        break;
                    case "豌豆战士":
                        if (单位集.Count > 0)
                        {
                            for (int I = 0; I < 单位集.Count; I++)
                            {
                                // Only "豌豆射手" units with 经验_等级 1 or higher count, and their
                                // experience is passed on before they are destroyed. "寒冰豌豆" here
                                // has the same level condition, while the 种植 branch has none.
                                if (单位集[I].属性_名字 == "豌豆射手" && 单位集[I].经验_等级 >= 1)
                                {
                                    升级单位.经验_经验值 = 单位集[I].经验_经验值;

                                    Destroy(单位集[I].gameObject);
                                }
                            }
                        }
                        break;
                    case "寒冰豌豆":
                        if (单位集.Count > 0)
                        {
                            for (int I = 0; I < 单位集.Count; I++)
                            {
                                if (单位集[I].属性_名字 == "豌豆射手" && 单位集[I].经验_等级 >= 1)
                                {
                                    升级单位.经验_经验值 = 单位集[I].经验_经验值;

                                    Destroy(单位集[I].gameObject);
                                }
                            }
                        }
                        break;
                }

                break;
            #endregion
            #region 技能
            case 类型_卡牌类型.技能:
                输出.输出_音效(管理器.音效_种植[UnityEngine.Random.Range(0, 管理器.音效_种植.Count)]);

                if (属性_立即使用)
                {
                    // Adds 15 to the last used slot's cooldown, clamped to its limit. For example,
                    // 20 with a limit of 30 becomes 35 and is clamped to 30. A slot already at its
                    // limit is left alone.
                    if (管理器.卡牌_选中卡牌.属性_单位名字 == "冰柜" && 管理器.卡牌_上一张使用卡牌.属性_冷却 < 管理器.卡牌_上一张使用卡牌.属性_冷却_上限)
                    {
                        管理器.卡牌_上一张使用卡牌.属性_冷却 += 15;

                        if (管理器.卡牌_上一张使用卡牌.属性_冷却 > 管理器.卡牌_上一张使用卡牌.属性_冷却_上限)
                        {
                            管理器.卡牌_上一张使用卡牌.属性_冷却 = 管理器.卡牌_上一张使用卡牌.属性_冷却_上限;
                        }
                    }
                }
                else
                {
                    // Skill prefabs get only faction, direction and 攻击力 from the sandbox, read
                    // through their Data_技能主属性 component.
                    Data_技能主属性 单位_技能 = Instantiate(属性_单位, 位置 + new Vector3(0, -0.5f, 0), Quaternion.identity).GetComponent<Data_技能主属性>();

                    // [沙盒模式-修改属性]
                    if (管理器.沙盒_沙盒模式)
                    {
                        // 阵营
                        if (管理器.沙盒_选项框_阵营1.isOn)
                        {
                            单位_技能.判断_阵营 = 1;
                        }
                        else
                        {
                            单位_技能.判断_阵营 = 2;
                        }

                        // 方向
                        if (管理器.沙盒_选项框_方向右.isOn)
                        {
                            单位_技能.移动_前进方向 = 1;
                        }
                        else
                        {
                            单位_技能.移动_前进方向 = -1;
                        }

                        // 攻击力          
                        if (float.TryParse(管理器.沙盒_输入框_攻击力.text, out float 攻击力))
                        {
                            单位_技能.攻击_伤害 = 攻击力;
                        }
                    }
                }
                break;
            #endregion
            #region 装备
            case 类型_卡牌类型.装备:
                // Each equipment name picks the first unit in 单位集 that is on the ground and not
                // already wearing that same name, plus any extra tag condition. It marks that
                // unit, plays a sound and links the spawned equipment to it. The break limits each
                // use to one unit.
                switch (管理器.卡牌_选中卡牌.属性_单位名字)
                {
                    case "绿叶印记":
                        if (单位集.Count > 0)
                        {
                            for (int I = 0; I < 单位集.Count; I++)
                            {
                                if (单位集[I].装备_名字 != "绿叶印记" && 单位集[I].种植_地面 == true)
                                {
                                    单位集[I].装备_名字 = "绿叶印记";

                                    输出.输出_音效(管理器.音效_种植[UnityEngine.Random.Range(0, 管理器.音效_种植.Count)]);

                                    Instantiate(属性_单位, 位置 + new Vector3(0, -0.5f, 0), Quaternion.identity).GetComponent<Data_装备主属性>().Data_主属性 = 单位集[I];
                                    break;
                                }
                            }
                        }
                        break;
                    case "坚果壳":
                        if (单位集.Count > 0)
                        {
                            for (int I = 0; I < 单位集.Count; I++)
                            {
                                if (单位集[I].装备_名字 != "坚果壳" && 单位集[I].种植_地面 == true)
                                {
                                    单位集[I].装备_名字 = "坚果壳";

                                    输出.输出_音效(管理器.音效_种植[UnityEngine.Random.Range(0, 管理器.音效_种植.Count)]);

                                    Instantiate(属性_单位, 位置 + new Vector3(0, -0.5f, 0), Quaternion.identity).GetComponent<Data_装备主属性>().Data_主属性 = 单位集[I];
                                    break;
                                }
                            }
                        }
                        break;
                    case "插花":
                        if (单位集.Count > 0)
                        {
                            for (int I = 0; I < 单位集.Count; I++)
                            {
                                if (单位集[I].装备_名字 != "插花" && 单位集[I].种植_地面 == true && 单位集[I].标签_花朵 == false)
                                {
                                    单位集[I].装备_名字 = "插花";

                                    输出.输出_音效(管理器.音效_种植[UnityEngine.Random.Range(0, 管理器.音效_种植.Count)]);

                                    Instantiate(属性_单位, 位置 + new Vector3(0, -0.5f, 0), Quaternion.identity).GetComponent<Data_装备主属性>().Data_主属性 = 单位集[I];
                                    break;
                                }
                            }
                        }
                        break;
                    case "锯齿叶":
                        if (单位集.Count > 0)
                        {
                            for (int I = 0; I < 单位集.Count; I++)
                            {
                                // "锯齿叶" also needs 标签_绿叶 to be true and spawns at 0.3 below the
                                // position instead of 0.5. "插花" needs 标签_花朵 to be false.
                                if (单位集[I].装备_名字 != "锯齿叶" && 单位集[I].种植_地面 == true && 单位集[I].标签_绿叶 == true)
                                {
                                    单位集[I].装备_名字 = "锯齿叶";

                                    输出.输出_音效(管理器.音效_种植[UnityEngine.Random.Range(0, 管理器.音效_种植.Count)]);

                                    Instantiate(属性_单位, 位置 + new Vector3(0, -0.3f, 0), Quaternion.identity).GetComponent<Data_装备主属性>().Data_主属性 = 单位集[I];
                                    break;
                                }
                            }
                        }
                        break;
                }

                break;
            #endregion
            #region 割草机
            case 类型_卡牌类型.割草机:
                输出.输出_音效(管理器.音效_种植[UnityEngine.Random.Range(0, 管理器.音效_种植.Count)]);

                // The spawned object is read as AI_割草机, and only faction and direction are taken
                // from the sandbox.
                AI_割草机 单位_割草机 = Instantiate(属性_单位, 位置 + new Vector3(0, -0.5f, 0), Quaternion.identity).GetComponent<AI_割草机>();

                // [沙盒模式-修改属性]
                if (管理器.沙盒_沙盒模式)
                {
                    // 阵营
                    if (管理器.沙盒_选项框_阵营1.isOn)
                    {
                        单位_割草机.判断_阵营 = 1;
                    }
                    else
                    {
                        单位_割草机.判断_阵营 = 2;
                    }

                    // 方向
                    if (管理器.沙盒_选项框_方向右.isOn)
                    {
                        单位_割草机.移动_前进方向 = 1;
                    }
                    else
                    {
                        单位_割草机.移动_前进方向 = -1;
                    }
                }
                break;
            #endregion
        }

        // 记录上一张卡
        if (管理器.卡牌_选中卡牌.属性_卡牌类型 != 类型_卡牌类型.铲除)
        {
            管理器.卡牌_上一张使用卡牌 = this;
        }
        
        // 取消卡牌选中
        if (管理器.沙盒_沙盒模式 == false)
        {
            管理器.卡牌_选中卡牌 = null;
            事件_更改选中状态(false);
        }

    }

    /// <summary>
    /// Sets or clears selection on this instance and keeps the manager's 卡牌_选中卡牌 in step with it.
    /// Selecting first deselects any other selected instance, so at most one stays selected.
    /// </summary>
    public void 事件_更改选中状态(bool B)
    {
        状态_选中 = B;

        Manager_UI管理器 管理器 = Manager_UI管理器.GetManager;

        if (B == true)
        {
            // 取消之前选中
            if (管理器.卡牌_选中卡牌 != null && 管理器.卡牌_选中卡牌 != this)
            {
                // The old selection is cleared, which nulls the manager's field, before this card
                // is stored below. A card that is already selected stays selected.
                管理器.卡牌_选中卡牌.事件_更改选中状态(false);
            }
            if (UI_图像_选择显示 != null)
            {
                UI_图像_选择显示.gameObject.SetActive(true);
            }

            管理器.卡牌_选中卡牌 = this;
        }
        else
        {
            if (UI_图像_选择显示 != null)
            {
                UI_图像_选择显示.gameObject.SetActive(false);
            }

            // Nulls the manager's field even when a different instance was the selected one.
            // Callers should only deselect the instance the manager holds.
            管理器.卡牌_选中卡牌 = null;
        }
    }
}
