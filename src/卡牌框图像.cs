using UnityEngine;
using UnityEngine.UI;

public enum 卡牌框类型
{
    初始,
    普通,
}

public static class 卡牌框图像
{
    /// <summary>
    /// Picks the frame sprite by its position in the array loaded from "UI_卡牌框".
    /// </summary>
    public static void 输出_图片(卡牌框类型 K,Image I)
    {
        Object[] P = Resources.LoadAll("UI_卡牌框");
        switch(K)
        {
            case 卡牌框类型.初始:
                I.sprite = (Sprite)P[0];
                break;
            case 卡牌框类型.普通:
                I.sprite = (Sprite)P[1];
                break;
        }
    }
}
