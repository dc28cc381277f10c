/*
 * Shows the failure screen when any unit of faction 2 enters this trigger, after first setting the
 * UI manager's 状态_失败 flag.
 */
using UnityEngine;

public class Data_失败边界 : MonoBehaviour
{
    // -------------------------------

    void OnTriggerEnter2D(Collider2D collision)
    {
        Data_单位主属性 X = collision.GetComponent<Data_单位主属性>();
        if(X != null && X.判断_阵营 == 2)
        {
            Manager_UI管理器.GetManager.状态_失败 = true;
            Manager_UI管理器.GetManager.UI_失败界面.gameObject.SetActive(true);
        }
    }

    // -------------------------------
}
