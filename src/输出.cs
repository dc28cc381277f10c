using UnityEngine;

/// <summary>
/// Shared outputs: sounds and statuses.
/// </summary>
public static class 输出
{
    public static void 输出_音效(AudioClip 音效)
    {
        AudioSource.PlayClipAtPoint(音效,Vector3.zero);
    }

    /// <summary>
    /// Sets the named status on the unit. An unlisted name changes nothing.
    /// </summary>
    public static void 输出_状态(Data_单位主属性 单位,string 状态,float 值)
    {
        switch(状态)
        {
            case "绿化带":
                单位.状态_Buff_绿化带 = 值;
                break;
        }
    }
}
