/*
 * Tracks which units are inside this column's trigger and, once per second, gives a passive buff
 * to a run of matching leaf units found there. Units join 单位集 on trigger enter and leave on
 * trigger exit, so the list keeps entry order, and the scan in 更新_目标集判断 depends on that order. The
 * check runs only while the game speed is positive and the UI manager has 被动技能_绿化带 set.
 */
using System.Collections.Generic;
using UnityEngine;

public class Data_地图列主属性 : MonoBehaviour
{
    // ----------------------

    public List<Data_单位主属性>   单位集 = new List<Data_单位主属性>();

    // ----------------------

    void Start()
    {
        // The first check runs one second after Start, then every second.
        InvokeRepeating(nameof(更新_目标集判断), 1, 1.0f);
    }

    void Update()
    {
    }

    // ----------------------

    public void 更新_目标集判断()
    {
        if(Manager_游戏管理器.GetManager.游戏属性_游戏速度 > 0)
        {
            Manager_UI管理器 UI = Manager_UI管理器.GetManager;
            if(UI != null && UI.被动技能_绿化带 && 单位集.Count > 0)
            {
                string 最初n = "";
                float 计数 = 0;
                List<Data_单位主属性> 单位 = new List<Data_单位主属性>();
                // Null and non-leaf entries are skipped. The first leaf unit fixes the name, and
                // the first leaf unit with a different name ends the scan. Example: leaf A,
                // non-leaf B, five leaf A, then leaf C gives 计数 6 and stops at C.
                for(int t = 0;t < 单位集.Count;t ++)
                {
                    if(单位集[t] != null && 单位集[t].标签_绿叶)
                    {
                        if(最初n == "")
                        {
                            单位.Add(单位集[t]);
                            最初n = 单位集[t].属性_名字;
                            计数 ++;
                        }
                        else if(单位集[t].属性_名字 == 最初n)
                        {
                            单位.Add(单位集[t]);
                            计数 ++;
                        }else break;
                    }
                }
                if(计数 >= 6)
                {
                    for(int t = 0; t < 单位.Count; t ++)
                    {
                        if(单位[t] != null && 单位[t].标签_绿叶)
                        {
                            // A new effect object is spawned only when the unit has no running
                            // 状态_Buff_绿化带, but the 3-second status below is applied again on every
                            // tick.
                            if(单位[t].状态_Buff_绿化带 <= 0)
                            {
                                GameObject Buff = Instantiate(Resources.Load<GameObject> ("Buff_绿化带效果"),单位[t].transform.position,Quaternion.identity);
                                Buff.GetComponent<Buff_绿化带效果>().Data_主属性 = 单位[t];
                            }
                            输出.输出_状态(单位[t],"绿化带",3);
                        }
                    }
                }
            }
        }
    }

    // ----------------------

    void OnTriggerEnter2D(Collider2D collision)
    {
        Data_单位主属性 单位 = collision.GetComponent<Data_单位主属性>();
        if(单位 != null)
        {
            单位集.Add(单位);
        }
    }
    void OnTriggerExit2D(Collider2D collision)
    {
        Data_单位主属性 单位 = collision.GetComponent<Data_单位主属性>();
        if(单位 != null)
        {
            单位集.Remove(单位);
        }
    }

    // ----------------------
}
