using UnityEngine;

/// <summary>
/// The option menu. While it is open, clicks on map cells are ignored.
/// </summary>
public class Data_UI_选项 : MonoBehaviour
{
    [Header("状态")]
        public bool                     状态_选中;

    // -------------------------

    /// <summary>
    /// The menu button's handler.
    /// </summary>
    public void 事件_点击()
    {
        状态_选中 = !状态_选中;
    }
}
