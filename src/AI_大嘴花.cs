/*
 * Holds 吞噬_消化次数, which the 三头大嘴花 upgrade test requires to reach 3.
 */
using UnityEngine;

public class AI_大嘴花 : MonoBehaviour
{
    [Header("吞噬")]
        public int                      吞噬_消化次数;
}
