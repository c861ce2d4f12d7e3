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

// Colours the tween target's widget by state (normal, hover, pressed, disabled).
public class UIButtonColor : UIWidgetContainer
{
	public enum State { Normal, Hover, Pressed, Disabled }
	// Project addition: where a control's event goes (network Lua state, main Lua state, both, or none).
	public enum SEND_TYPE { NET, MAIN, BOTH, DEFAULT }

	public GameObject tweenTarget;
	public Color hover = new Color(225f / 255f, 200f / 255f, 150f / 255f, 1f);
	public Color pressed = new Color(183f / 255f, 163f / 255f, 123f / 255f, 1f);
	public Color disabledColor = Color.grey;
	public float duration = 0.2f;
	public SEND_TYPE sendType = SEND_TYPE.NET;

	protected Color mDefaultColor = Color.white;
	protected bool mInitDone = false;
	protected State mState = State.Normal;
	protected UIWidget mWidget;

	public State state { get { return mState; } set { SetState(value, false); } }

	public Color defaultColor
	{
		get { if (!mInitDone) OnInit(); return mDefaultColor; }
		set { if (!mInitDone) OnInit(); mDefaultColor = value; UpdateColor(false); }
	}

	public virtual bool isEnabled { get { return enabled; } set { enabled = value; } }

	protected virtual void OnInit()
	{
		mInitDone = true;
		if (tweenTarget == null) tweenTarget = gameObject;
		mWidget = tweenTarget.GetComponent<UIWidget>();
		if (mWidget != null) mDefaultColor = mWidget.color;
	}

	protected virtual void Awake() { if (!mInitDone) OnInit(); }

	protected virtual void OnEnable() { SetState(isEnabled ? State.Normal : State.Disabled, true); }

	protected virtual void OnPress(bool isPressed) { if (isEnabled) SetState(isPressed ? State.Pressed : State.Normal, false); }

	public virtual void SetState(State state, bool instant)
	{
		if (!mInitDone) OnInit();
		if (mState == state) return;
		mState = state;
		UpdateColor(instant);
	}

	protected virtual Color GetStateColor(State state)
	{
		switch (state)
		{
			case State.Hover: return hover;
			case State.Pressed: return pressed;
			case State.Disabled: return disabledColor;
			default: return mDefaultColor;
		}
	}

	// Applies the current state's colour to the target widget, at once or over duration.
	public void UpdateColor(bool instant)
	{
		if (!mInitDone) OnInit();
		if (tweenTarget == null) return;
		Color c = GetStateColor(mState);
		if (instant || duration <= 0f)
		{
			if (mWidget != null) mWidget.color = c;
			TweenColor tc = tweenTarget.GetComponent<TweenColor>();
			if (tc != null) { tc.value = c; tc.enabled = false; }
		}
		else TweenColor.Begin(tweenTarget, duration, c);
	}
}

// A click runs onClick (with UIButton.current set), then sends eventID/param/pos to the view.
public class UIButton : UIButtonColor
{
	public static UIButton current;

	public List<EventDelegate> onClick = new List<EventDelegate>();
	// Project additions.
	public bool isGray = false;            // show the button greyed (UpdateColor applies it)
	public int pos = 0;                    // 1-based index of the grid item holding the button
	public string eventID = string.Empty;  // event sent to the view on click
	public string param = string.Empty;    // sent with the event

	[SerializeField] protected bool mIsEnabled = true;

	public override bool isEnabled
	{
		get { return enabled && mIsEnabled; }
		set
		{
			if (mIsEnabled == value) return;
			mIsEnabled = value;
			SetState(value ? State.Normal : State.Disabled, false);
		}
	}

	protected override Color GetStateColor(State state)
	{
		Color c = base.GetStateColor(state);
		if (!isGray) return c;
		float g = c.r * 0.299f + c.g * 0.587f + c.b * 0.114f;
		return new Color(g, g, g, c.a);
	}

	protected virtual void OnClick()
	{
		if (current != null || !isEnabled) return;
		current = this;
		try { EventDelegate.Execute(onClick); }
		finally { current = null; }
		sendUIEvent(eventID, param, pos, sendType);
	}
}

// A check box: its value is set by UIControlClass.
public class UIToggle : UIWidgetContainer
{
	public bool value;
}
