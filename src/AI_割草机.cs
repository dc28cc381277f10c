/*
 * Holds the side and the forward direction that sandbox planting sets.
 */
using UnityEngine;

public class AI_割草机 : MonoBehaviour
{
    [Header("判断")]
        public int                      判断_阵营 = 1;
    [Header("移动")]
        public float                    移动_前进方向 = 1;
}
