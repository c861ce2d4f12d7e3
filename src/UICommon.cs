/*
 * Pushes data from refresh events into NGUI widgets. CRefreshGrid takes a four-part array, uses
 * the second part to pick one CRefreshView slot, and passes that view the first part as an event
 * name and the last two parts as a property name and value. CRefreshView looks up the components
 * registered under that event name in m_dicUpdate. For each one it either hands the data to the
 * component's own IRefresh.refreshView or has SetUIInfo.setValue assign the named property.
 * CRefreshGroup and CRefreshItem only store serialized settings and expose an indexed list of
 * items.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/* 刷新管理器需要关联的组件 数据 */
public class CRefreshGrid : MonoBehaviour, IRefresh, IUpdateControl
{

    [SerializeField]
    private List<CRefreshView> m_lstObject = new List<CRefreshView>();//显示对象

    [SerializeField]
    private String m_strRefreshEvent = string.Empty;

    [SerializeField]
    [HideInInspector]
    protected string m_className = string.Empty;// 类名 

    /// <summary>
    /// 俩个参数 物件 位置
    /// </summary>
    /// <param name="arrData">第一个格子类名 之后的是类感应的参数列表</param>
    public void refreshView(object[] arrData)
    {
        if (arrData.Length != 4) // 目前统一传四段参数
        {
            return;
        }
        string gridClassName = Convert.ToString(arrData[0]);
        int index = Convert.ToInt32(arrData[1]);

        // Only the property-name and value parts go on to the view.
        // CRefreshView.refreshOneComponent reads them as arrData[0] and arrData[1].
        object[] go = new object[2];
        go[0] = arrData[2];
        go[1] = arrData[3];
        // Negative and out-of-range values are rejected; valid positions of m_lstObject
        // run from 0 to Count-1.
        if (index < 0 || m_lstObject.Count <= index)
        {
            DebugConsole.Log("格子位置不正确pos：" + index);
            return;
        }
        CRefreshView child = m_lstObject[index];
        if (child != null)
        {
            child.refresh(gridClassName, go);
        }
    }


    public String refreshEvent
    {
        set { m_strRefreshEvent = value; }
        get { return m_strRefreshEvent; }
    }

    public string className
    {
        get
        {
            return m_className;
        }
        set
        {
            m_className = value;
        }
    }
}


/* 需要华生示例组件的控件上加这个；可以获得对应消息号的刷新。然后由这个类刷新属性 */
public class CRefreshGroup : MonoBehaviour, IUpdateControl
{
    [SerializeField]
    private List<CRefreshItem> m_lstItem = new List<CRefreshItem>();//显示对象;


    [SerializeField]
    private String m_strRefreshEvent = string.Empty;

    [SerializeField]
    [HideInInspector]
    protected string m_className = string.Empty;// 类名 

    public String refreshEvent
    {
        set { m_strRefreshEvent = value; }
        get { return m_strRefreshEvent; }
    }

    public CRefreshItem getItemByIndex(int index)
    {
        // Any index outside 0..Count-1, negative ones included, returns null instead of throwing.
        if (m_lstItem.Count > index && index >= 0)
        {
            return m_lstItem[index];
        }
        return null;
    }

    public string className
    {
        get
        {
            return m_className;
        }
        set
        {
            m_className = value;
        }
    }
}

public class CRefreshItem : CBaseRefresh, IUpdateControl
{
    [SerializeField]
    protected String m_strRefreshEvent = string.Empty;

    [SerializeField]
    protected String m_strItemType = string.Empty;
     

    [SerializeField]
    [HideInInspector]
    protected string m_className = string.Empty;// 类名 

    public String refreshEvent
    {
        set { m_strRefreshEvent = value; }
        get { return m_strRefreshEvent; }
    }

    public String itemType
    {
        set { m_strItemType = value; }
        get { return m_strItemType; }
    }

    public string className
    {
        get
        {
            return m_className;
        }
        set
        {
            m_className = value;
        }
    }
}

public class CRefreshView : CBaseRefresh
{
    /// <summary>
    /// Keyed first by event name and then by property name. A later call for the same pair
    /// overwrites the stored value, so only the most recent value per property is kept.
    /// </summary>
    public Dictionary<string, Dictionary<string, object>> dicUpdateInfo = new Dictionary<string, Dictionary<string, object>>();

    public void addUpdateInfo(string strEvent, string strPro, object data)
    {
        GameObject oo = gameObject;

        CRefreshView cRefreshView = oo.GetComponent<CRefreshView>();

        // The lock serializes writers that also lock on this same dictionary.
        lock (dicUpdateInfo)
        {
            Dictionary<string, object> dicInfoAll = null;

            if (dicUpdateInfo.ContainsKey(strEvent))
            {
                dicInfoAll = dicUpdateInfo[strEvent];

                if (dicInfoAll.ContainsKey(strPro))
                {
                    dicInfoAll[strPro] = data;
                }
                else
                {
                    dicInfoAll.Add(strPro, data);
                }
            }
            else
            {
                dicInfoAll = new Dictionary<string, object>();
                dicInfoAll.Add(strPro, data);
                dicUpdateInfo.Add(strEvent, dicInfoAll);
            }
        }


    }

    /// <summary>
    /// 清除事件与组件的映射
    /// </summary>
    /// <param name="strUpdateEvent"></param>
    /// <param name="comTarget"></param>
    public void removeEvent(string strUpdateEvent, Component comTarget)
    {

        List<Component> oCom = null;
        // Logs when the event has no list or the component is not in it. Only the first matching
        // occurrence is removed.
        if (m_dicUpdate.ContainsKey(strUpdateEvent))
        {
            oCom = m_dicUpdate[strUpdateEvent];
            if (oCom.Contains(comTarget))
            {
                oCom.Remove(comTarget);

                return;
            }
        }

        DebugConsole.Log("没有找到存在此事件的组件   事件Event:" + strUpdateEvent + "    Component:" + comTarget.name);

    }


    /// <summary>
    /// 清除
    /// </summary>
    /// <param name="strUpdateEvent"></param>
    public void removeEventList(string strUpdateEvent)
    {

        if (m_dicUpdate.ContainsKey(strUpdateEvent))
        {
            m_dicUpdate.Remove(strUpdateEvent);
        }

        DebugConsole.Log("没有找到存在此事件的列表   事件Event:" + strUpdateEvent);

    }


    /// <summary>
    /// 刷新物件显示 绑定iUpdateControl的组件
    /// </summary>
    /// <param name="strUpdateEvent">消息号</param>
    /// <param name="arrData">更新数据</param>
    public void refresh(String strUpdateEvent, object[] arrData)
    {
        initEvent();

        List<Component> lstCom = getComponentList(strUpdateEvent);

        if (lstCom != null)
        {
            int n = lstCom.Count;

            Component oTemp = null;

            for (int i = 0; i < n; i++)
            {
                oTemp = lstCom[i];

                // Null entries in the registered list are skipped. A destroyed Unity component
                // also compares equal to null here, so it is skipped too.
                if (oTemp != null)
                {
                    refreshOneComponent(oTemp, arrData);
                }
            }
        }
    }


    /// <summary>
    /// 刷新一个组件的属性
    /// </summary>
    /// <param name="comTarget">要刷新的组件</param>
    /// <param name="arrData">第一个属性 名 第二个 属性值  比如 text   "张三 "就改变了text的text属性到 张三</param>
    private void refreshOneComponent(Component comTarget, object[] arrData)
    {
        if (comTarget == null)
        {
            return;
        }

        // Dispatch uses the exact runtime type name. A subclass of UILabel with its own class name
        // does not match any entry in SetUIInfo's table and is silently left unchanged.
        String sNameTarget = comTarget.GetType().Name;

        // A component that implements IRefresh gets the whole array and handles it itself. In that
        // case no property setting by name is attempted.
        if (comTarget is IRefresh)
        {
            ((IRefresh)comTarget).refreshView(arrData);

        }
        else
        {
            SetUIInfo.setValue(comTarget, sNameTarget, Convert.ToString(arrData[0]), arrData[1]);
        }
    }
}
