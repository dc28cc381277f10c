/*
 * Holds a projectile's stats and components, and can stretch its box collider to cover the path
 * travelled since launch. Start records the collider width and the starting x position when they
 * are not already set. 更新_碰撞箱更新 then works out the collider size from how far the object has
 * moved.
 */
using System.Collections.Generic;
using DragonBones;
using Spine;
using Spine.Unity;
using UnityEngine;

public class Data_子弹主属性 : MonoBehaviour
{
    [Header("组件")]
        public UnityArmatureComponent   Data_Arm;
        public SkeletonAnimation        Data_Ske;
        public BoxCollider2D            Data_Col;
    [Header("碰撞")]
        public float                碰撞_碰撞箱上位置;
        public float                    碰撞_碰撞箱厚度;
        public bool               碰撞_初始化;
    [Header("移动")]
        public Vector2              移动_移动方向;
        public Vector2          移动_目标点;
        public float                   移动_前进方向;
        public float                    移动_移动速度;
        public float                    移动_Y速度;
        public float                    移动_速度倍率;
    [Header("抗性")]
        public float                    抗性_生命值_上限;
        public float                抗性_生命值;
        public float                抗性_生命周期;
    [Header("攻击")]
        public float                    攻击_伤害;
        public float                    攻击_力度;
        public float                    攻击_击退;
        public float              攻击_破甲比例;
        public float              攻击_防具穿透;
    [Header("判断")]
        public List<Data_单位主属性>    判断_当前目标集 = new List<Data_单位主属性>();
        public Data_单位主属性          判断_当前目标;
        public Data_单位主属性          判断_主人;
        public float                判断_高度;
        public int                      判断_阵营;
        public int                      判断_行;
    [Header("状态")]
        public bool                     状态_命中;

    // -------------------------

    void Awake()
    {
        // The collider is only available here if it was assigned in the inspector; Start fetches
        // it and reads the thickness otherwise.
        if(Data_Col != null)
            碰撞_碰撞箱厚度 = Data_Col.size.x;
    }

    void Start()
    {
        Data_Col = GetComponent<BoxCollider2D>();
        // A value of zero counts as unset, so a thickness or start position of exactly 0 is
        // overwritten here.
        if(Data_Col != null && 碰撞_碰撞箱厚度 == 0)
            碰撞_碰撞箱厚度 = Data_Col.size.x;
        if(Data_Col != null && 碰撞_碰撞箱上位置 == 0)
            碰撞_碰撞箱上位置 = transform.position.x;
    }

    void Update()
    {
    }

    public void 更新_碰撞箱更新()
    {
        // The distance from the start is doubled and divided by the x scale to give collider-local
        // units. The box is widened by that amount plus the base thickness and shifted back so its
        // leading edge stays at 厚度/2. Example: moved 1.5 at scale 0.5 with thickness 0.2 gives X
        // 6, size 6.2 and offset -3.0, so the box spans local -6.1 to 0.1.
        float X = Mathf.Abs(transform.position.x - 碰撞_碰撞箱上位置) * 2 / Mathf.Abs(transform.localScale.x);
        Data_Col.size = new Vector2(X + 碰撞_碰撞箱厚度,Data_Col.size.y);
        Data_Col.offset = new Vector2(-Data_Col.size.x/2 + 碰撞_碰撞箱厚度/2,Data_Col.offset.y);
    }
}
