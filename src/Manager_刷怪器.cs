using UnityEngine;

/// <summary>
/// The spawner. The start hint tells it when the battle begins.
/// </summary>
public class Manager_刷怪器 : MonoBehaviour
{
    public void 事件_提示文字事件(string 类型)
    {
        switch(类型)
        {
            case "开始":
                // Locks the carried card slots.
                Manager_UI管理器.GetManager.状态_开始战斗 = true;
                break;
        }
    }
}
