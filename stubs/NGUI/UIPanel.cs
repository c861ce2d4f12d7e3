// Stand-in for NGUI's UIPanel and UIRoot (NGUI not available here; nothing is drawn).
using System.Collections.Generic;
using UnityEngine;

// A panel groups widgets; scrolling moves its clip offset (in its own local space).
public class UIPanel : UIRect
{
	[SerializeField] protected float mAlpha = 1f;
	[SerializeField] protected int mDepth = 0;
	[SerializeField] protected Vector2 mClipOffset = Vector2.zero;

	List<CMonGrid> mGrids = new List<CMonGrid>();

	public override float alpha { get { return mAlpha; } set { mAlpha = Mathf.Clamp01(value); } }
	public int depth { get { return mDepth; } set { mDepth = value; } }

	// Scrolling moves the panel one way and the clip offset the other; grids then re-cull their items.
	public Vector2 clipOffset
	{
		get { return mClipOffset; }
		set
		{
			if (mClipOffset.x == value.x && mClipOffset.y == value.y) return;
			mClipOffset = value;
			// CMonGrid.updateShowList reads the scroll direction, so it runs only under a scroll view.
			if (mGrids.Count > 0 && GetComponent<UIScrollView>() != null)
			{
				mGrids.RemoveAll(g => g == null);
				for (int i = 0; i < mGrids.Count; ++i)
					if (mGrids[i].gameObject.activeInHierarchy) mGrids[i].updateShowList();
			}
		}
	}

	// Project addition: a CMonGrid inside this panel registers itself to be culled on scrolling.
	public void addGrid(CMonGrid grid)
	{
		if (grid != null && !mGrids.Contains(grid)) mGrids.Add(grid);
	}

	// Size of the visible area in local units: the screen (a UI unit is a screen pixel).
	public Vector2 GetViewSize() { return new Vector2(Screen.width, Screen.height); }

	// Bottom-left, top-left, top-right, bottom-right of the visible area in world space: the screen's
	// as the UI camera sees it at the panel's depth, else the view size around the panel.
	public Vector3[] worldCorners
	{
		get
		{
			Transform t = cachedTransform;
			Camera cam = UICamera.mainCamera;
			if (cam != null)
			{
				float z = cam.WorldToScreenPoint(t.position).z;
				float w = Screen.width, h = Screen.height;
				return new Vector3[] { cam.ScreenToWorldPoint(new Vector3(0f, 0f, z)), cam.ScreenToWorldPoint(new Vector3(0f, h, z)),
					cam.ScreenToWorldPoint(new Vector3(w, h, z)), cam.ScreenToWorldPoint(new Vector3(w, 0f, z)) };
			}
			Vector2 size = GetViewSize();
			float x0 = -size.x * 0.5f, y0 = -size.y * 0.5f, x1 = x0 + size.x, y1 = y0 + size.y;
			return new Vector3[] { t.TransformPoint(new Vector3(x0, y0, 0f)), t.TransformPoint(new Vector3(x0, y1, 0f)),
				t.TransformPoint(new Vector3(x1, y1, 0f)), t.TransformPoint(new Vector3(x1, y0, 0f)) };
		}
	}
}

// Root of the UI: scales itself so that a UI unit is a screen pixel (its camera is orthographic with size 1).
public class UIRoot : MonoBehaviour
{
	// Project addition: publishes the screen size in UI units and the UI units per screen pixel in NGUITools.
	public void SaveWidgetScreenSize()
	{
		NGUITools.ScreenHeightScale = 1f;
		NGUITools.WidgetScreenSize = new Vector2(Screen.width, Screen.height);
	}

	protected virtual void Start()
	{
		SaveWidgetScreenSize();
		if (transform.parent == null) transform.localScale = Vector3.one * (2f / Screen.height);
	}
}
