using UnityEngine;

/// <summary>
/// A piece of equipment, bound to the unit that wears it.
/// </summary>
public class Data_装备主属性 : MonoBehaviour
{
    [Header("组件")]
        public Data_单位主属性          Data_主属性;
}
