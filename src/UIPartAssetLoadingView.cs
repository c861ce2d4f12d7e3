using UnityEngine;

/// <summary>
/// Loading banner that Lua opens while a part asset pack loads: a tag text, shown or hidden.
/// A view placed in the scene registers itself; otherwise getInstance makes a closed one.
/// </summary>
public class UIPartAssetLoadingView : MonoBehaviour
{
	private static UIPartAssetLoadingView g_instance;

	public UILabel label_info;

	public static UIPartAssetLoadingView getInstance()
	{
		if (g_instance == null)
		{
			GameObject go = new GameObject("UIPartAssetLoadingView");
			g_instance = go.AddComponent<UIPartAssetLoadingView>();
			go.SetActive(false);
		}
		return g_instance;
	}

	void Awake()
	{
		g_instance = this;
	}

	void OnDestroy()
	{
		if (g_instance == this)
			g_instance = null;
	}

	public void SetTagInfo(string tag)
	{
		if (label_info != null)
			label_info.text = tag ?? string.Empty;
	}

	public void Reset()
	{
		SetTagInfo(string.Empty);
	}

	public void Open()
	{
		gameObject.SetActive(true);
	}

	public void Close()
	{
		gameObject.SetActive(false);
	}
}
