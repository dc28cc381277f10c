/*
 * Gathers the battle's shared UI state in one component that the other scripts reach through the
 * static GetManager. Awake sets GetManager, so the most recently awakened instance is the one they
 * see, and the scene must create it before anything reads it. Cards, cells, the spawner and the
 * defeat boundary read and change its currencies, its selected and last-used cards, its failure
 * and start flags and its sandbox inputs. Its UI references start unset and are assigned by
 * whoever builds the scene.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds the battle's UI, its currencies and the selected card.
/// </summary>
public class Manager_UI管理器 : MonoBehaviour
{
    public static Manager_UI管理器 GetManager;

    [Header("UI")]
        public Transform                UI_失败界面;
        public Transform                UI_卡牌介绍;
        public Transform                UI_选择卡牌框;
        public Transform                UI_携带卡牌框;
    [Header("卡牌介绍")]
        public Image                    卡牌介绍_图像;
        public Text                     卡牌介绍_名字;
        public Text                     卡牌介绍_生命值;
        public Text                     卡牌介绍_攻击力;
        public Text                     卡牌介绍_护甲;
        public Text                     卡牌介绍_破甲;
        public Text                     卡牌介绍_攻速;
        public Text                     卡牌介绍_冷却;
        public Text                     卡牌介绍_种族;
        public Text                     卡牌介绍_伤害;
        public Text                     卡牌介绍_简介;
        public Text                     卡牌介绍_词条;
    [Header("属性")]
        public int                      属性_阳光;
        public int                      属性_叶绿素;
    [Header("卡牌")]
        public Data_UI_卡牌             卡牌_选中卡牌;
        /// <summary>
        /// Set when a card is used, but not by the shovel; an immediate 冰柜 card fills this card's
        /// cooldown to its cap.
        /// </summary>
        public Data_UI_卡牌             卡牌_上一张使用卡牌;
    [Header("选项")]
        public Data_UI_选项             选项_菜单;
    [Header("状态")]
        public bool                     状态_失败;
        public bool                     状态_点击事件;
        /// <summary>
        /// Set by the spawner's "开始" event; after that, clicking a carried slot no longer takes its
        /// card out.
        /// </summary>
        public bool                     状态_开始战斗;
    [Header("被动技能")]
        public bool                     被动技能_绿化带;
    [Header("沙盒")]
        public bool                     沙盒_沙盒模式;
        public Toggle                   沙盒_选项框_阵营1;
        public Toggle                   沙盒_选项框_阵营2;
        public Toggle                   沙盒_选项框_方向右;
        public Toggle                   沙盒_选项框_无法移动;
        public Toggle                   沙盒_选项框_无法攻击;
        public InputField               沙盒_输入框_生命值;
        public InputField               沙盒_输入框_防御;
        public InputField               沙盒_输入框_防具生命值;
        public InputField               沙盒_输入框_防具防御;
        public InputField               沙盒_输入框_攻击力;
        public InputField               沙盒_输入框_经验值;
        public InputField               沙盒_输入框_尺寸;
    [Header("音效")]
        public List<AudioClip>          音效_种植 = new List<AudioClip>();
        public List<AudioClip>          音效_铲除 = new List<AudioClip>();
    [Header("组件")]
        public Manager_刷怪器           组件_刷怪器;

    // -------------------------

    void Awake()
    {
        GetManager = this;
    }
}
