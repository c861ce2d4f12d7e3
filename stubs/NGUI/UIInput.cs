// Stand-in for NGUI's UIInput (NGUI not available here; the player's keyboard types into the selected field).
using System.Collections.Generic;
using UnityEngine;

// A text field shown through its label: the value, or defaultText while the value is empty.
// Project additions: m_strLabelKey (view data key of the label text), m_strLangKey (IStaticLanguage),
// and a changed value is reported to the view (CMessageTranslator.updateUIInputByUser).
public class UIInput : UIWidgetContainer, IStaticLanguage
{
	public static UIInput current;
	public static UIInput selection;    // the field a tap selected, which the device keyboard types into

	public UILabel label;
	public List<EventDelegate> onChange = new List<EventDelegate>();
	public string m_strLabelKey = string.Empty;
	public string m_strLangKey = string.Empty;

	[SerializeField] protected string mValue = string.Empty;
	[SerializeField] protected string mDefaultText = string.Empty;
	[SerializeField] protected bool mInitDone = false;

	public string langKey { get { return m_strLangKey; } }

	public string defaultText
	{
		get { Init(); return mDefaultText; }
		set { Init(); mDefaultText = value ?? string.Empty; UpdateLabel(); }
	}

	public string value
	{
		get { Init(); return mValue; }
		set
		{
			Init();
			string v = value ?? string.Empty;
			if (mValue == v) return;
			mValue = v;
			UpdateLabel();
			UIInput before = current;
			current = this;
			try { EventDelegate.Execute(onChange); }
			finally { current = before; }
			CMessageTranslator.getInstance().updateUIInputByUser(viewName, this, mValue);
		}
	}

	// The label's text at start is the default text.
	protected void Init()
	{
		if (mInitDone) return;
		mInitDone = true;
		if (label == null) label = GetComponentInChildren<UILabel>();
		if (label != null && string.IsNullOrEmpty(mDefaultText)) mDefaultText = label.text;
		UpdateLabel();
	}

	protected virtual void Awake() { Init(); }

	protected virtual void OnClick() { selection = this; }

	protected void UpdateLabel()
	{
		if (label != null) label.text = string.IsNullOrEmpty(mValue) ? mDefaultText : mValue;
	}
}
