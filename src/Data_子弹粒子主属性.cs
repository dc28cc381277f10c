/*
 * Keeps a projectile's particle object scaled to the projectile's current scale times its own base
 * size. It destroys itself once the projectile's 抗性_生命值 is 0 or below.
 */
using UnityEngine;

public class Data_子弹粒子主属性 : MonoBehaviour
{
    [Header("组件")]
        public Data_子弹主属性 Data_主属性;
    [Header("属性")]
        public float                属性_尺寸X;
        public float                属性_尺寸Y;

    // -------------------------

    void Start()
    {
    }

    void Update()
    {
        if(Data_主属性 != null)
        {
            transform.localScale = new Vector3(属性_尺寸X*Data_主属性.transform.localScale.x,属性_尺寸Y*Data_主属性.transform.localScale.y,1);
            if(Data_主属性.抗性_生命值 <= 0)
            {
                Destroy(gameObject);
            }
        }
    }
}
