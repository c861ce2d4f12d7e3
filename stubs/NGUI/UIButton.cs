// Stand-in for NGUI's UIWidgetContainer, UIButtonColor, UIButton and UIToggle (NGUI not available here).
using System.Collections.Generic;
using UnityEngine;

// Base of the interactive controls. Project additions: refreshEvent/className (IUpdateControl) and
// the owning view's refresher (IUIEvent), used to route the control's events to the view by name.
public class UIWidgetContainer : MonoBehaviour, IUpdateControl, IUIEvent
{
	[SerializeField] protected string m_strRefreshEvent = string.Empty;
	[SerializeField] protected string m_className = string.Empty;
	protected CBaseRefresh m_baseRefresh;

	public string refreshEvent { get { return m_strRefreshEvent; } set { m_strRefreshEvent = value; } }
	public string className { get { return m_className; } set { m_className = value; } }

	public void setBaseRefresh(CBaseRefresh baseRefresh) { m_baseRefresh = baseRefresh; }
	public void recoverObject() { m_baseRefresh = null; }

	// The view this control belongs to: the bound refresher's, else the nearest refresher above.
	protected string viewName
	{
		get
		{
			CBaseRefresh r = m_baseRefresh;
			if (r == null) r = NGUITools.FindInParents<CBaseRefresh>(gameObject);
			return r != null ? r.strViewName : string.Empty;
		}
	}

	// Sends a UI event of this control to its view (nothing for an empty id).
	protected void sendUIEvent(string eventID, object param, int pos, UIButtonColor.SEND_TYPE sendType)
	{
		if (string.IsNullOrEmpty(eventID)) return;
		CMessageTranslator.getInstance().sendUIEvent(viewName, eventID, transform, param, pos, sendType.ToString());
	}
}

// Base of UIButton; holds the project's send type.
public class UIButtonColor : UIWidgetContainer
{
	// Project addition: where a control's event goes (network Lua state, main Lua state, both, or none).
	public enum SEND_TYPE { NET, MAIN, BOTH, DEFAULT }

	public SEND_TYPE sendType = SEND_TYPE.NET;
}

// A click runs onClick, then sends eventID/param/pos to the view. The button's widget shows its
// default colour, greyed when isGray.
public class UIButton : UIButtonColor
{
	public List<EventDelegate> onClick = new List<EventDelegate>();
	public bool isEnabled = true;          // a disabled button ignores clicks
	// Project additions.
	public bool isGray = false;            // show the button greyed (UpdateColor applies it)
	public int pos = 0;                    // 1-based index of the grid item holding the button
	public string eventID = string.Empty;  // event sent to the view on click
	public string param = string.Empty;    // sent with the event

	Color? mDefaultColor;

	// The widget's own colour until set; setting it colours the widget.
	public Color defaultColor
	{
		get
		{
			if (mDefaultColor == null) { UIWidget w = GetComponent<UIWidget>(); mDefaultColor = w != null ? w.color : Color.white; }
			return mDefaultColor.Value;
		}
		set { mDefaultColor = value; UpdateColor(true); }
	}

	// Colours the widget with the default colour, greyed when isGray (at once either way).
	public void UpdateColor(bool instant)
	{
		UIWidget w = GetComponent<UIWidget>();
		if (w == null) return;
		Color c = defaultColor;
		if (isGray) { float g = c.r * 0.299f + c.g * 0.587f + c.b * 0.114f; c = new Color(g, g, g, c.a); }
		w.color = c;
	}

	protected virtual void OnClick()
	{
		if (!isEnabled) return;
		EventDelegate.Execute(onClick);
		sendUIEvent(eventID, param, pos, sendType);
	}
}

// A check box: its value is set by UIControlClass.
public class UIToggle : UIWidgetContainer
{
	public bool value;
}
