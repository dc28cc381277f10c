/*
 * Data holder for a skill object's faction, row, attack and movement values. Its Start and Update
 * do nothing, and 判断_行 is filled in by the row trigger when the object enters a row.
 */
using UnityEngine;
using DragonBones;
using Spine.Unity;

public class Data_技能主属性 : MonoBehaviour
{
    [Header("组件")]
        public UnityArmatureComponent   Data_Arm;
        public SkeletonAnimation        Data_Ske;
    [Header("判断")]
        public int                      判断_阵营;
        public int                      判断_行;
    [Header("攻击")]
        public float                    攻击_伤害;
        public float                    攻击_力度;
        public float                    攻击_击退;
        public float                      攻击_范围;
        public float                      攻击_间隔上限;
        public float                      攻击_间隔;
        public float                攻击_破甲比例;
        public float                攻击_防具穿透;
    [Header("移动")]
        public float                    移动_移动速度;
        public float                    移动_当前方向 = 1;
        public float                    移动_前进方向 = 1;

    // ------------------------

    void Start()
    {
    }

    void Update()
    {
        
    }
}
