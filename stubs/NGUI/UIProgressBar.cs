// Stand-in for NGUI's UIProgressBar and UISlider (NGUI not available here; nothing is drawn).
using System.Collections.Generic;
using UnityEngine;

// A 0..1 value shown by the foreground widget (fill amount or draw region) and the thumb position.
public class UIProgressBar : UIWidgetContainer
{
	public enum FillDirection { LeftToRight, RightToLeft, TopToBottom }
	public delegate void OnDragFinished();

	public static UIProgressBar current;

	public OnDragFinished onDragFinished;
	public Transform thumb;
	public int numberOfSteps = 0;
	public List<EventDelegate> onChange = new List<EventDelegate>();
	// Project additions: the event sent to the view when the user finishes changing the value.
	public string strEventID = string.Empty;
	public UIButtonColor.SEND_TYPE sendType = UIButtonColor.SEND_TYPE.NET;

	[SerializeField] protected UIWidget mBG;
	[SerializeField] protected UIWidget mFG;
	[SerializeField] protected float mValue = 1f;
	[SerializeField] protected FillDirection mFill = FillDirection.LeftToRight;

	Transform mTrans;
	Camera mCam;
	// Project addition: state of smoothToVaule.
	bool mSmoothing;
	float mSmoothFrom, mSmoothTo, mSmoothTime, mSmoothDuration;
	EVENT_ELEMENT mSmoothCall;

	public Transform cachedTransform { get { if (mTrans == null) mTrans = transform; return mTrans; } }
	public Camera cachedCamera { get { if (mCam == null) mCam = NGUITools.FindCameraForLayer(gameObject.layer); return mCam; } }
	public UIWidget foregroundWidget { get { return mFG; } set { if (mFG != value) { mFG = value; ForceUpdate(); } } }
	public UIWidget backgroundWidget { get { return mBG; } set { if (mBG != value) { mBG = value; ForceUpdate(); } } }
	public FillDirection fillDirection { get { return mFill; } set { if (mFill != value) { mFill = value; ForceUpdate(); } } }
	protected bool isHorizontal { get { return mFill == FillDirection.LeftToRight || mFill == FillDirection.RightToLeft; } }
	protected bool isInverted { get { return mFill == FillDirection.RightToLeft || mFill == FillDirection.TopToBottom; } }

	// With numberOfSteps > 1 the value snaps to that many evenly spaced steps.
	public float value
	{
		get { return numberOfSteps > 1 ? Mathf.Round(mValue * (numberOfSteps - 1)) / (numberOfSteps - 1) : mValue; }
		set
		{
			float v = Mathf.Clamp01(value);
			if (mValue == v) return;
			float before = this.value;
			mValue = v;
			if (before == this.value) return;
			ForceUpdate();
			if (current == null)
			{
				current = this;
				try { EventDelegate.Execute(onChange); }
				finally { current = null; }
			}
		}
	}

	public float alpha
	{
		get { if (mFG != null) return mFG.alpha; if (mBG != null) return mBG.alpha; return 1f; }
		set
		{
			if (mFG != null) mFG.alpha = value;
			if (mBG != null) mBG.alpha = value;
			UIWidget tw = thumb != null ? thumb.GetComponent<UIWidget>() : null;
			if (tw != null) tw.alpha = value;
		}
	}

	// Project addition: eases the value to target over duration seconds (unscaled time), then calls
	// callback with this bar. A duration of 0 or less sets it at once.
	public void smoothToVaule(float duration, float target, EVENT_ELEMENT callback = null)
	{
		mSmoothing = false;
		mSmoothCall = null;
		if (duration <= 0f)
		{
			value = target;
			if (callback != null) callback(this);
			return;
		}
		mSmoothFrom = value;
		mSmoothTo = Mathf.Clamp01(target);
		mSmoothTime = 0f;
		mSmoothDuration = duration;
		mSmoothCall = callback;
		mSmoothing = true;
	}

	// Project addition: setting it eases the value there over 0.2 s.
	public float smoothValue { set { smoothToVaule(0.2f, value); } }

	protected virtual void Start() { ForceUpdate(); }

	protected virtual void Update()
	{
		if (!mSmoothing) return;
		mSmoothTime += Time.unscaledDeltaTime;
		float t = Mathf.Clamp01(mSmoothTime / mSmoothDuration);
		value = Mathf.Lerp(mSmoothFrom, mSmoothTo, t);
		if (t < 1f) return;
		mSmoothing = false;
		EVENT_ELEMENT call = mSmoothCall;
		mSmoothCall = null;
		if (call != null) call(this);
	}

	// Shows the value: a filled sprite's fillAmount; moves the thumb.
	public virtual void ForceUpdate()
	{
		float v = value;
		UISprite sp = mFG as UISprite;
		if (sp != null && sp.type == UISprite.Type.Filled) sp.fillAmount = v;
		UIWidget w = mBG != null ? mBG : mFG;
		if (thumb != null && w != null)
		{
			Vector3[] c = w.localCorners;
			float f = isInverted ? 1f - v : v;
			Vector3 p = isHorizontal ? new Vector3(Mathf.Lerp(c[0].x, c[2].x, f), 0f, 0f) : new Vector3(0f, Mathf.Lerp(c[0].y, c[1].y, f), 0f);
			thumb.position = w.cachedTransform.TransformPoint(p);
		}
	}
}

// A progress bar (the update view's bars).
public class UISlider : UIProgressBar { }
