/*
 * Stores one unit's side, row, stats, experience, tags, statuses, planting kinds and detection
 * flags as plain public fields that cards, cells, rows and buffs read and write directly. Its only
 * logic is the per-frame countdown of the 绿化带 buff, which a Buff_绿化带效果 bound to this unit watches
 * so it can destroy itself when the value hits 0.
 */
using UnityEngine;

/// <summary>
/// A unit's data, read and written by the cards, the map and the buffs.
/// </summary>
public class Data_单位主属性 : MonoBehaviour
{
    [Header("判断")]
        public int                      判断_阵营;
        /// <summary>
        /// Written by the row trigger when the unit enters it; 地图测试 expects the row's 序号, for
        /// example 3.
        /// </summary>
        public int                      判断_行;
    [Header("属性")]
        public string                   属性_名字;
        /// <summary>
        /// Defaults to 1, which sandbox mode copies into its size input when a card is picked.
        /// </summary>
        public float                    属性_尺寸 = 1;
        public bool                     属性_无法移动;
        public bool                     属性_无法攻击;
    [Header("经验")]
        public int                      经验_等级;
        public float                    经验_经验值;
    [Header("攻击")]
        public float                    攻击_伤害;
    [Header("移动")]
        public float                    移动_前进方向 = 1;
    [Header("抗性")]
        public float                    抗性_生命值;
        public float                    抗性_生命值_上限;
        public float                    抗性_护甲;
        public float                    抗性_防具_生命值;
        public float                    抗性_防具_生命值上限;
        public float                    抗性_防具_护甲;
    [Header("装备")]
        public string                   装备_名字;
    [Header("标签")]
        public bool                     标签_绿叶;
        public bool                     标签_花朵;
        public bool                     标签_可使用叶绿素;
    [Header("状态")]
        public bool                     状态_蘑菇睡觉;
        public float                    状态_Buff_绿化带;
    [Header("种植")]
        public bool                     种植_普通;
        public bool                     种植_外壳;
        public bool                     种植_底座;
        public bool                     种植_地面;
    [Header("无法检测")]
        public bool                     无法检测_真实;
        public bool                     无法检测_隐形;
        public bool                     无法检测_近战;

    // -------------------------

    /// <summary>
    /// Timed statuses run down with the game speed and stop at 0.
    /// </summary>
    void Update()
    {
        if(状态_Buff_绿化带 > 0)
        {
            // Needs Manager_游戏管理器.GetManager to be set before the first frame. Example: at speed
            // 2, a 0.5 s frame takes 1 off a 3 s buff, leaving 2.
            状态_Buff_绿化带 -= Time.deltaTime * Manager_游戏管理器.GetManager.游戏属性_游戏速度;
            // Clamped so the effect's check of <= 0 and the tests' exact 0 both hold after
            // overshoot.
            if(状态_Buff_绿化带 < 0)
                状态_Buff_绿化带 = 0;
        }
    }
}
