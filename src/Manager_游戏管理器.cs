using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds the game speed and the units that have entered each row.
/// </summary>
public class Manager_游戏管理器 : MonoBehaviour
{
    public static Manager_游戏管理器 GetManager;

    [Header("游戏属性")]
        public float                    游戏属性_游戏速度 = 1;
    [Header("单位集")]
        public Dictionary<int,List<Data_单位主属性>>   单位集 = new Dictionary<int,List<Data_单位主属性>>();

    // -------------------------

    void Awake()
    {
        GetManager = this;
    }

    /// <summary>
    /// Objects that are no unit come in as null and are not added.
    /// </summary>
    public void 单位集_添加(int 行,Data_单位主属性 单位)
    {
        if(单位 == null)
            return;
        if(!单位集.ContainsKey(行))
            单位集[行] = new List<Data_单位主属性>();
        单位集[行].Add(单位);
    }
}
