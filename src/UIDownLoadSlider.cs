using UnityEngine;

/// <summary>
/// The asset download bar that CVersionManager shows while CAssetUpdateManager updates assets.
/// A view placed in the scene registers itself; otherwise Instance makes a hidden one.
/// </summary>
public class UIDownLoadSlider : MonoBehaviour
{
	private static UIDownLoadSlider g_instance;

	public static UIDownLoadSlider Instance
	{
		get
		{
			if (g_instance == null)
			{
				GameObject go = new GameObject("UIDownLoadSlider");
				g_instance = go.AddComponent<UIDownLoadSlider>();
				go.SetActive(false);
			}
			return g_instance;
		}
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

	public void setActive(bool active)
	{
		gameObject.SetActive(active);
	}
}
