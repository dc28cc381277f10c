using UnityEngine;

/// <summary>
/// The effect shown on a unit while its 绿化带 buff runs.
/// </summary>
public class Buff_绿化带效果 : MonoBehaviour
{
    [Header("组件")]
        public Data_单位主属性          Data_主属性;

    // -------------------------

    /// <summary>
    /// The effect is removed once its unit is gone or the unit's buff has run out.
    /// </summary>
    void Update()
    {
        if(Data_主属性 == null || Data_主属性.状态_Buff_绿化带 <= 0)
        {
            Destroy(gameObject);
        }
    }
}
