// Stand-in for NGUI's UIPanel and UIRoot (NGUI not available here; nothing is drawn).
using System.Collections.Generic;
using UnityEngine;

// A panel groups widgets; with clipping it shows the region baseClipRegion (centre x, y, size z, w)
// moved by clipOffset, in its own local space.
public class UIPanel : UIRect
{
	public enum Clipping { None, TextureMask, SoftClip, ConstrainButDontClip }

	[SerializeField] protected float mAlpha = 1f;
	[SerializeField] protected int mDepth = 0;
	[SerializeField] protected Clipping mClipping = Clipping.None;
	[SerializeField] protected Vector4 mClipRange = new Vector4(0f, 0f, 300f, 200f);
	[SerializeField] protected Vector2 mClipOffset = Vector2.zero;

	List<CMonGrid> mGrids = new List<CMonGrid>();

	public override float alpha { get { return mAlpha; } set { mAlpha = Mathf.Clamp01(value); } }
	public int depth { get { return mDepth; } set { mDepth = value; } }
	public Clipping clipping { get { return mClipping; } set { mClipping = value; } }
	public Vector4 baseClipRegion { get { return mClipRange; } set { mClipRange = value; } }
	public Vector4 finalClipRegion { get { return new Vector4(mClipRange.x + mClipOffset.x, mClipRange.y + mClipOffset.y, mClipRange.z, mClipRange.w); } }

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

	// Size of the visible area in local units: the clip size, else the screen in UI units.
	public Vector2 GetViewSize()
	{
		if (mClipping != Clipping.None) return new Vector2(mClipRange.z, mClipRange.w);
		float adj = NGUITools.GetPixelSizeAdjustment(cachedGameObject);
		return new Vector2(Screen.width * adj, Screen.height * adj);
	}

	// Bottom-left, top-left, top-right, bottom-right of the visible area in world space.
	public Vector3[] worldCorners
	{
		get
		{
			Transform t = cachedTransform;
			Camera cam = UICamera.mainCamera;
			if (mClipping == Clipping.None && cam != null)
			{
				float z = cam.WorldToScreenPoint(t.position).z;
				float w = Screen.width, h = Screen.height;
				return new Vector3[] { cam.ScreenToWorldPoint(new Vector3(0f, 0f, z)), cam.ScreenToWorldPoint(new Vector3(0f, h, z)),
					cam.ScreenToWorldPoint(new Vector3(w, h, z)), cam.ScreenToWorldPoint(new Vector3(w, 0f, z)) };
			}
			Vector4 r = mClipping != Clipping.None ? finalClipRegion : Vector4.zero;
			Vector2 size = GetViewSize();
			float x0 = r.x - size.x * 0.5f, y0 = r.y - size.y * 0.5f, x1 = x0 + size.x, y1 = y0 + size.y;
			return new Vector3[] { t.TransformPoint(new Vector3(x0, y0, 0f)), t.TransformPoint(new Vector3(x0, y1, 0f)),
				t.TransformPoint(new Vector3(x1, y1, 0f)), t.TransformPoint(new Vector3(x1, y0, 0f)) };
		}
	}
}

// Root of the UI: scales itself so that activeHeight UI units fill the screen height
// (its camera is orthographic with size 1).
public class UIRoot : MonoBehaviour
{
	public enum Scaling { Flexible, Constrained, ConstrainedOnMobiles }

	public Scaling scalingStyle = Scaling.Constrained;
	public int manualHeight = 720;
	public int minimumHeight = 320;
	public int maximumHeight = 1536;

	public int activeHeight
	{
		get
		{
			if (scalingStyle == Scaling.Flexible) return Mathf.Clamp(Screen.height, minimumHeight, maximumHeight);
			return manualHeight;
		}
	}

	// UI units per screen pixel.
	public float pixelSizeAdjustment { get { return Screen.height > 0 ? (float)activeHeight / Screen.height : 1f; } }

	// Project addition: publishes the screen size in UI units and the UI-units-per-pixel scale in NGUITools.
	public void SaveWidgetScreenSize()
	{
		float scale = pixelSizeAdjustment;
		NGUITools.ScreenHeightScale = scale;
		NGUITools.WidgetScreenSize = new Vector2(Screen.width * scale, activeHeight);
	}

	protected virtual void Start() { SaveWidgetScreenSize(); UpdateScale(); }
	protected virtual void Update() { UpdateScale(); }

	void UpdateScale()
	{
		if (transform.parent != null) return;
		float s = 2f / activeHeight;
		Vector3 ls = transform.localScale;
		if (Mathf.Abs(ls.x - s) > 1e-6f || Mathf.Abs(ls.y - s) > 1e-6f || Mathf.Abs(ls.z - s) > 1e-6f)
			transform.localScale = new Vector3(s, s, s);
	}
}
