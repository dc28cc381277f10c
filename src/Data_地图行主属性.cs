/*
 * Gives a row number to every unit or skill object that enters this row's trigger, and registers
 * units with the game manager under that row.
 */
using UnityEngine;

public class Data_地图行主属性 : MonoBehaviour
{
    // -----------------

    public int 序号 = 1;

    // -----------------

    void Start()
    {
    }

    void Update()
    {
    }

    public void OnTriggerEnter2D(Collider2D collision)
    {
        Manager_游戏管理器.GetManager.单位集_添加(序号,collision.GetComponent<Data_单位主属性>());
        Data_单位主属性 单位 = collision.gameObject.GetComponent<Data_单位主属性>();
        if(单位 != null)
        {
            单位.判断_行 = 序号;
            // Once a unit has a row, layer 6 becomes 7 and layer 10 becomes 11; other layers are
            // left as they are.
            switch(collision.gameObject.layer)
            {
                case 6:
                    collision.gameObject.layer = 7;
                    break;
                case 10:
                    collision.gameObject.layer = 11;
                    break;
            }
        }
        Data_技能主属性 技能 = collision.gameObject.GetComponent<Data_技能主属性>();
        if(技能 != null)
        {
            技能.判断_行 = 序号;
        }
    }
}
