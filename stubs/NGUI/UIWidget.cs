// Stand-in for NGUI's UIRect, UIWidget, UISprite, UILabel and UIAtlas (NGUI not available here; nothing is drawn).
using System.Text.RegularExpressions;
using UnityEngine;

// Base of widgets and panels: something with an alpha that multiplies down the hierarchy.
public abstract class UIRect : MonoBehaviour
{
	Transform mTrans;
	GameObject mGo;

	public Transform cachedTransform { get { if (mTrans == null) mTrans = transform; return mTrans; } }
	public GameObject cachedGameObject { get { if (mGo == null) mGo = gameObject; return mGo; } }

	public abstract float alpha { get; set; }
}

// A rectangle of width x height (pivot at its centre) with a colour and depth.
// Project addition: every widget is an IUpdateControl, so views can refresh it by event name.
public class UIWidget : UIRect, IUpdateControl
{
	[SerializeField] protected Color mColor = Color.white;
	[SerializeField] protected int mWidth = 100;
	[SerializeField] protected int mHeight = 100;
	[SerializeField] protected string m_strRefreshEvent = string.Empty;
	[SerializeField] protected string m_className = string.Empty;

	public string refreshEvent { get { return m_strRefreshEvent; } set { m_strRefreshEvent = value; } }
	public string className { get { return m_className; } set { m_className = value; } }

	public Color color { get { return mColor; } set { mColor = value; } }
	public override float alpha { get { return mColor.a; } set { mColor.a = value; } }
	public int width { get { return mWidth; } set { mWidth = Mathf.Max(0, value); } }
	public int height { get { return mHeight; } set { mHeight = Mathf.Max(0, value); } }
	// Visible part of the widget in 0..1 of its rectangle (x0, y0, x1, y1).

	// Bottom-left, top-left, top-right, bottom-right in the widget's local space.
	public Vector3[] localCorners
	{
		get
		{
			float x = mWidth * 0.5f, y = mHeight * 0.5f;
			return new Vector3[] { new Vector3(-x, -y, 0f), new Vector3(-x, y, 0f), new Vector3(x, y, 0f), new Vector3(x, -y, 0f) };
		}
	}
}

public class UISprite : UIWidget
{
	public enum Type { Simple, Filled }

	[SerializeField] protected string mSpriteName = string.Empty;
	[SerializeField] protected Type mType = Type.Simple;
	[SerializeField] protected float mFillAmount = 1f;

	public string spriteName { get { return mSpriteName; } set { mSpriteName = value; } }
	public Type type { get { return mType; } set { mType = value; } }
	public float fillAmount { get { return mFillAmount; } set { mFillAmount = Mathf.Clamp01(value); } }
}

// Text widget. Layout for hit tests is a plain monospaced one: fontSize per CJK character,
// half of it per other character, lines of fontSize + spacingY, wrapped at the widget width.
public class UILabel : UIWidget, IStaticLanguage
{
	[SerializeField] protected string mText = string.Empty;
	[SerializeField] protected int mFontSize = 16;
	public int spacingX = 0;
	public int spacingY = 0;
	public bool supportEncoding = true;
	// Project addition: the language key this label's text comes from.
	public string m_strLangKey = string.Empty;

	public string langKey { get { return m_strLangKey; } }
	public string text { get { return mText; } set { mText = value ?? string.Empty; } }

	static readonly Regex mSymbol = new Regex(@"\G\[(?:[0-9a-fA-F]{6}|[0-9a-fA-F]{8}|-|/?[bisuc]|/?su[bp]|url=[^\]]*|/url)\]");

	// Index in text of the printed character under a world position, or -1.
	public int GetCharacterIndexAtPosition(Vector3 worldPos)
	{
		Vector3 lp = cachedTransform.InverseTransformPoint(worldPos);
		float px = lp.x + mWidth * 0.5f, py = mHeight * 0.5f - lp.y;
		if (px < 0f || py < 0f) return -1;
		float x = 0f, y = 0f, lineH = mFontSize + spacingY;
		for (int i = 0; i < mText.Length; ++i)
		{
			if (supportEncoding && mText[i] == '[')
			{
				Match m = mSymbol.Match(mText, i);
				if (m.Success) { i += m.Length - 1; continue; }
			}
			char c = mText[i];
			if (c == '\n') { x = 0f; y += lineH; continue; }
			float adv = (c >= 0x2E80 ? mFontSize : mFontSize * 0.5f) + spacingX;
			if (x > 0f && x + adv > mWidth) { x = 0f; y += lineH; }
			if (py >= y && py < y + lineH && px >= x && px < x + adv) return i;
			x += adv;
		}
		return -1;
	}

	// The url of the [url=...]...[/url] block holding that character, or null.
	public string GetUrlAtCharacterIndex(int characterIndex)
	{
		if (characterIndex < 0 || characterIndex >= mText.Length) return null;
		int start = mText.LastIndexOf("[url=", characterIndex, System.StringComparison.Ordinal);
		if (start == -1) return null;
		int close = mText.IndexOf(']', start);
		if (close == -1) return null;
		int end = mText.IndexOf("[/url]", close, System.StringComparison.Ordinal);
		if (end == -1 || characterIndex >= end) return null;
		return mText.Substring(start + 5, close - start - 5);
	}

	public string GetUrlAtPosition(Vector3 worldPos) { return GetUrlAtCharacterIndex(GetCharacterIndexAtPosition(worldPos)); }
}

// A sprite atlas: only a component here (sprite art is missing).
public class UIAtlas : MonoBehaviour
{
}
