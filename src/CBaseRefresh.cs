/*
 * Keeps a lookup from refresh-event names to the components that handle them, plus a separate list
 * of static-language components addressed by key. Components listed in the serialized
 * m_lstHasEvent are folded into the lookup lazily, on the first getComponentList or getComponent
 * call, and that list is then dropped. delComponent reaches the lookup through getComponentList.
 * addEvent can register more components at any time, and setStaticLanguage finds a component by
 * its langKey and writes text into it.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 刷新界面的类
/// </summary>
public class CBaseRefresh : MonoBehaviour {

	/// <summary>
	/// 同一个事件可以有多个控件处理事件
	/// </summary>
	protected Dictionary <string,List<Component>> m_dicUpdate = new Dictionary<string, List<Component>>();
	
	/// <summary>
	/// Pending components, filled in the Inspector or through lstHasEvent. A null value means they
	/// were already consumed; assigning a new list through lstHasEvent re-arms it, and the next
	/// lookup folds it in.
	/// </summary>
	[SerializeField]
	protected List<Component> m_lstHasEvent = new List<Component>();
	/// <summary>
	/// 第一次获取某个刷新事件下面的组件
	/// </summary>
	protected void initEvent()
	{
		if(m_lstHasEvent == null)
		{
			return;
		}
		int nTotal = m_lstHasEvent.Count;
		int i = 0;
		
		for(i = 0;i < nTotal; i ++)
		{
            // Entries that do not implement IUpdateControl are skipped, since the event name comes
            // from their refreshEvent.
            if (m_lstHasEvent[i] is IUpdateControl)
            { 
			    addEvent((m_lstHasEvent[i] as IUpdateControl).refreshEvent,m_lstHasEvent[i]);
            }
		}
		// Nulling the list marks the work as done, so later lookups return at the null check
		// instead of registering the same entries again.
		m_lstHasEvent = null;
	}
	
	
	/// <summary>
	/// 符合需求的脚本都是在Awake()阶段初始化
	/// </summary>
	/// <param name="strUpdateEvent">String update event.</param>
	/// <param name="comTarget">Com target.</param>
	public void addEvent(string strUpdateEvent, Component comTarget)
	{
		
		List<Component> lstComponent = null;
		// A null strUpdateEvent makes ContainsKey throw ArgumentNullException.
		if(m_dicUpdate.ContainsKey(strUpdateEvent))
		{
			lstComponent = m_dicUpdate[strUpdateEvent];
			// Registering a component already under this name is ignored, so each name holds a
			// component at most once.
			if(!lstComponent.Contains(comTarget))
			{
				lstComponent.Add(comTarget);
			}
		}
		else
		{
			lstComponent = new List<Component>();
			
			m_dicUpdate.Add(strUpdateEvent, lstComponent);
			lstComponent.Add(comTarget);
		
		}
		
	}
	
	/// <summary>
	/// 删除一个控件在CUIManager的引用
	/// </summary>
	/// <param name="comTarget">Com target.</param>
	public void delComponent(Component comTarget)
	{
		if(comTarget is IUpdateControl)
		{
			// The list is looked up under the component's current refreshEvent, so if that value
			// changed after registration the old entry is not found and stays.
			string strUpdateName = (comTarget as IUpdateControl).refreshEvent;
			List<Component> lstComponent = this.getComponentList(strUpdateName);
			if(lstComponent != null)
			{
				for(int i = 0; i < lstComponent.Count; i ++)
				{
					if(lstComponent[i] == comTarget)
					{
						// Only the first match is removed, which is enough because addEvent keeps
						// at most one entry per component per name.
						lstComponent.RemoveAt(i);
						return;
					}
				}
			}
		}
	}
	
	public List<Component> getComponentList(string strUpdateEvent)
	{
		// Folds in pending serialized components first, so lookups see them even when nothing
		// registered them by hand.
		this.initEvent();
		
		if(m_dicUpdate.ContainsKey(strUpdateEvent))
		{
			return m_dicUpdate[strUpdateEvent];
		}
		
		return null;
	}

    public Component getComponent(string strUpdateEvent)
    {
        initEvent();

        if (m_dicUpdate.ContainsKey(strUpdateEvent))
        {
            if (m_dicUpdate[strUpdateEvent].Count>0)
            {
                // With several handlers for one event only the first registered is returned; an
                // empty list gives null, as a missing name does.
                return m_dicUpdate[strUpdateEvent][0];
            }
        }

        return null;
    }

    public List<Component> lstHasEvent
    {
        set { this.m_lstHasEvent = value; }
        get { return this.m_lstHasEvent; }
    }

    /// <summary>
    /// 一般只在清理UI时使用
    /// </summary>
    public List<IUpdateControl> getAllEventComponent()
    {
        int nCount = 0;
        List<IUpdateControl> lstAll = new List<IUpdateControl>();
        // Reads m_dicUpdate only and does not call initEvent, so components still waiting in
        // m_lstHasEvent are left out.
        foreach (List<Component> lstTemp in m_dicUpdate.Values)
        {
            nCount = 0;
            for (; nCount < lstTemp.Count; nCount++)
            {
                if (lstTemp[nCount] is IUpdateControl)
                {
                    lstAll.Add(lstTemp[nCount] as IUpdateControl);
                }
            }
        }

        return lstAll;
    }


    public void clear()
    {
        // Replaces both collections rather than clearing them, so lists already returned by
        // getComponentList keep their contents; the static-language list is not touched.
        m_dicUpdate = new Dictionary<string, List<Component>>();
        m_lstHasEvent = new List<Component>();

    }

    //static language
    [SerializeField]
    protected List<Component> m_lstStaLanCom = new List<Component>();
    

    public Component getStaticLanguageComponent(string key)
    {
        // Linear search returning the first component whose langKey equals key; entries not
        // implementing IStaticLanguage are passed over.
        for ( int i = 0; i < m_lstStaLanCom.Count; i++ )
        {
            if ( m_lstStaLanCom[i] is IStaticLanguage && (m_lstStaLanCom[i] as IStaticLanguage).langKey == key )
            {
                return m_lstStaLanCom[i];
            }
        }
        return null;
    }

    public void setStaticLanguage( string key, string val )
    {
        Component tarCom = getStaticLanguageComponent( key );
        if ( tarCom != null )
        {
            // Only UILabel text and UIInput defaultText are written; a match of another type, or
            // no match, changes nothing.
            if ( tarCom is UILabel )
            {
                (tarCom as UILabel).text = val;
            }
            else if (tarCom is UIInput)
            {
                (tarCom as UIInput).defaultText = val;
            }
        }
    }

    public void addStaticLanguage( Component tar )
    {
        m_lstStaLanCom.Add( tar );
    }

    //file
    public string strFileName = string.Empty;
    public string strViewName = string.Empty;



}
