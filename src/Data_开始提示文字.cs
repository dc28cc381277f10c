/*
 * Shows a prompt text that shrinks from 初始大小 to 结束大小 and waits 持续时间 seconds. It then notifies the
 * spawner's 事件_提示文字事件 with 类型 and destroys itself. The English text is used when the 设置_英语
 * preference is 1.
 */
using UnityEngine;
using UnityEngine.UI;

public class Data_开始提示文字 : MonoBehaviour
{
    public Text     Data_主属性;
    public string               文字;
    public string       文字_En;
    public string   类型;
    public float            初始大小 = 3;
    public float            结束大小 = 1;
    public float   持续时间 = 0.5f;
    public bool         结束;
    public float        颜色 = 1;

    // ----------------

    void Start()
    {
        if (PlayerPrefs.GetInt("设置_英语",0) == 1)
        {
            Data_主属性.text = 文字_En;
        }
        else
        {
            Data_主属性.text = 文字;
        }

        Data_主属性.transform.localScale = new Vector3(1,1,1) * 初始大小;
    }

    void Update()
    {
        if(结束)
        {
            持续时间 -= Time.deltaTime;
            if(持续时间 <= 0)
            {
                if(Manager_UI管理器.GetManager != null && Manager_UI管理器.GetManager.组件_刷怪器 != null)
                    Manager_UI管理器.GetManager.组件_刷怪器.事件_提示文字事件(类型);
                Destroy(gameObject);
            }
        }
        else
        {
            // Shrinks by 15 scale units per second, so with the defaults of 3 to 1 the shrink
            // takes about 0.13 s before the 0.5 s hold starts. The scale is then snapped to 结束大小
            // to undo the last step's overshoot.
            float a = 15;
            Data_主属性.transform.localScale = new Vector3(Data_主属性.transform.localScale.x - Time.deltaTime * a,Data_主属性.transform.localScale.y - Time.deltaTime * a,Data_主属性.transform.localScale.z - Time.deltaTime * a);
            if(Data_主属性.transform.localScale.x < 结束大小)
            {
                Data_主属性.transform.localScale = new Vector3(1,1,1) * 结束大小;
                结束 = true;
            }
        }
    }
}
