using UnityEngine;

/**
 * 界面事件发给 Lua 的数据 (CMonViewBase.sendEvent)
 */
public struct TButtonClickData
{
    public string m_strBtnKey;      // 触发事件的控件名
    public string m_strViewName;    // 界面名
    public object param;
    public int pos;
    public Vector3 position;        // 控件的屏幕坐标
    public object m_dicViewData;    // 界面的数据表 Dictionary<string, object>
}
