/*
 * Passes a separate hitbox's trigger enter and exit events to the owning projectile, adding or
 * removing the touching unit in 判断_当前目标集. List.Remove drops only one copy if a unit was added
 * twice.
 */
using System.Collections.Generic;
using UnityEngine;

public class Data_子弹碰撞主属性 : MonoBehaviour
{
    [Header("组件")]
        public Data_子弹主属性 Data_主属性;

    // ----------------------

    void Start()
    {
    }

    void Update()
    {
    }

    // ----------------------

    private void OnTriggerEnter2D(Collider2D collision)
    {
        Data_单位主属性 X = collision.GetComponent<Data_单位主属性>();
        if(X != null)
        {
            Data_主属性.判断_当前目标集.Add(X);
        }
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        Data_单位主属性 X = collision.GetComponent<Data_单位主属性>();
        if(X != null)
        {
            Data_主属性.判断_当前目标集.Remove(X);
        }
    }

    // ----------------------
}
