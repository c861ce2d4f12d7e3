/*
 * A UI view that keeps a key-to-value dictionary, which child controls and events read and write.
 * init registers each child UIInput's label key and refresh event in that dictionary, then gives
 * child CMonGrid components the shared refresh view and sizes them. sendEvent wraps the live
 * dictionary, the button name, its screen position and the caller's parameters in a
 * TButtonClickData. It then sends that data to the network Lua monitor, the main Lua dispatcher,
 * or both. updatePanelDepth moves all child panels to a new base depth and keeps their depths
 * relative to each other.
 */
using System.Collections.Generic;
using UnityEngine;

public class CMonViewBase : MonoBehaviour, ICViewBase
{
	/// <summary>
	/// Must be assigned before init, because each child grid receives it.
	/// </summary>
	public CRefreshView cRefreshView;
	private int baseDepth;
	private Dictionary<string, object> m_dicDataDic = new Dictionary<string , object>();
	public List<UIPanel> m_lstUIPanel = new List<UIPanel>();
	
	/// <summary>
	/// Holds only keys added through createOneProperty; m_dicDataDic can hold more keys, such as
	/// UIInput refresh events.
	/// </summary>
	private Dictionary<string, object> m_dicChild = new Dictionary<string, object>();
	public string m_strFileName = string.Empty;
	
	public CMonViewBase()
	{}
	
	public void init()
	{
		initUIInput();
		initMonGrid();
	}
	
	private void initMonGrid()
	{
		CMonGrid[] objGridArray = transform.GetComponentsInChildren<CMonGrid>(true);
		int length = objGridArray.Length;
		for (int i = 0; i < length; i++)
		{
			objGridArray[i].setBaseRefresh (cRefreshView);
			objGridArray[i].resetSize();
			if (objGridArray[i].createInStart)
			{
				objGridArray[i].initData();
			}
		}
	}
	
	private void initUIInput()
	{
		UIInput[] uiInputArray = transform.GetComponentsInChildren<UIInput>(true);
		int num = uiInputArray.Length;
		for (int i = 0; i < num; i++)
		{
			if (uiInputArray[i].m_strLabelKey != string.Empty)
				createOneProperty(uiInputArray[i].m_strLabelKey, uiInputArray[i].label.text, uiInputArray[i]);
			
			// The first UIInput with a given refresh event keeps its value; later ones with the
			// same event are skipped.
			if (!m_dicDataDic.ContainsKey(uiInputArray[i].label.refreshEvent))
				m_dicDataDic.Add(uiInputArray[i].label.refreshEvent, uiInputArray[i].value);
		}
	}
	
	// send UI
	public void sendEvent(string strEventID, Transform  transformTar, object param, int pos=0, string sendType="NET")
	{
		TButtonClickData tbdata = new TButtonClickData();
		// The event carries a reference to the live dictionary, so later changes to the view's
		// data show up in it.
		tbdata.m_dicViewData = dataDic;
		
		if(transformTar != null)
		{
			tbdata.m_strBtnKey = transformTar.name;
			// Requires UICamera.currentCamera to be set whenever a target transform is given.
			tbdata.position = UICamera.currentCamera.WorldToScreenPoint(transformTar.position);
		}
		else
		{
			tbdata.m_strBtnKey = string.Empty;
			tbdata.position = Vector3.zero;
		}
		
		tbdata.m_strViewName = gameObject.name;
		tbdata.pos = pos;
		tbdata.param = param;
		// "BOTH" reaches both Lua sides; any sendType that matches none of the enum names sends
		// nothing.
		if(sendType == UIButtonColor.SEND_TYPE.BOTH.ToString() || sendType == UIButtonColor.SEND_TYPE.NET.ToString())
		{
			CNetworkMonitor.getInstance().callLuaFunc(strEventID, (object)tbdata);
		}
		if(sendType == UIButtonColor.SEND_TYPE.BOTH.ToString() || sendType == UIButtonColor.SEND_TYPE.MAIN.ToString())
		{
			CLuaMain.getInstance().callEvnetDispatch(strEventID, (object)tbdata);
		}
	}
	
	// update the stored value bound to the target control
	public void updateUIInputByUser(IUpdateControl updateTarget, object objValue)
	{
		if (updateTarget == null || objValue == null)
			return;
		
		// A UIInput is replaced by its label, because initUIInput stored the value under the
		// label's refreshEvent.
		if (updateTarget is UIInput)
			updateTarget = (updateTarget as UIInput).label;
		
		userControlValue(updateTarget.refreshEvent, objValue);
	}
	
	// add one pair of key and value to control which bind with data.
	public void createOneProperty(string strKey, object objValue, object objTarget)
	{
		// If m_dicDataDic already holds strKey, for example as a refresh event, while m_dicChild
		// does not, Add throws ArgumentException.
		if (!m_dicChild.ContainsKey(strKey))
		{
			m_dicDataDic.Add(strKey, objValue);
			m_dicChild.Add(strKey, objTarget);
		}
		else
		{
			// For a key that already exists, only the value changes; the first bound target stays.
			m_dicDataDic[strKey] = objValue;
		}
	}
	
	// del on of key and value to contorl which bind with data.
	public void delOneProperty(string strKey)
	{
		if(m_dicChild.ContainsKey(strKey))
		{
			m_dicChild.Remove(strKey);
			m_dicDataDic.Remove(strKey);
		}
	}
	
	// return a list of values refrence to view.
	public Dictionary<string, object> dataDic
	{
		get{ return m_dicDataDic;}
	}
	
	// when user event occur , call this func to update m_dicDataDic[strKey] value.
	public void userControlValue(string strKey, object objValue)
	{
		// Keys that were never registered are ignored silently.
		if(m_dicDataDic.ContainsKey(strKey))
		{
			m_dicDataDic[strKey] = objValue;
		}
	}
	
	public void updatePanelDepth(int newBaseDepth)
	{
		if(newBaseDepth == baseDepth)
			return;
		
		UIPanel[] objPanelArray =  transform.GetComponentsInChildren<UIPanel>(true);
		int length = objPanelArray.Length;
		for (int i = 0; i < length; i++)
		{
			// Keeps each panel's offset: with baseDepth 0, a panel at 3 moves to 13 for base 10,
			// and later to 23 for base 20.
			objPanelArray[i].depth = newBaseDepth + (objPanelArray[i].depth - baseDepth);
		}
		baseDepth = newBaseDepth;
	}
}
