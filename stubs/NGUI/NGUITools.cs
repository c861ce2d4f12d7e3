// Stand-in for NGUI's NGUITools and NGUIMath (NGUI not available here).
using UnityEngine;

public static class NGUITools
{
	// Project additions: UI globals that CMonUIManager and UIRoot publish.
	public static Transform DragContainer;     // parent of dragged copies in the tool panel
	public static UIPanel RootPanel;           // the panel on "UI Root"
	public static UIRoot MyUIRoot;             // the UIRoot on "UI Root"
	public static Vector2 WidgetScreenSize;    // screen size in UI units
	public static float ScreenHeightScale = 1f; // UI units per screen pixel
	public static bool resize = false;         // true for the frame in which the screen size changed

	// A new empty child at the parent's origin, on the parent's layer.
	public static GameObject AddChild(GameObject parent, bool undo)
	{
		GameObject go = new GameObject("GameObject");
		if (parent != null)
		{
			Transform t = go.transform;
			t.parent = parent.transform;
			t.localPosition = Vector3.zero;
			t.localRotation = Quaternion.identity;
			t.localScale = Vector3.one;
			go.layer = parent.layer;
		}
		return go;
	}

	// Destroys at the end of the frame; a GameObject leaves its parent at once.
	public static void Destroy(Object obj)
	{
		if (obj == null) return;
		if (obj is Transform) obj = ((Transform)obj).gameObject;
		if (obj is GameObject) ((GameObject)obj).transform.parent = null;
		Object.Destroy(obj);
	}

	// The first T on go or above it (inactive objects included).
	public static T FindInParents<T>(GameObject go) where T : Component
	{
		return go != null ? FindInParents<T>(go.transform) : null;
	}

	public static T FindInParents<T>(Transform t) where T : Component
	{
		for (; t != null; t = t.parent)
		{
			T comp = t.GetComponent<T>();
			if (comp != null) return comp;
		}
		return null;
	}

	// The UI camera (else the main camera); every UI layer is seen by it here.
	public static Camera FindCameraForLayer(int layer)
	{
		Camera cam = UICamera.mainCamera;
		return cam != null ? cam : Camera.main;
	}
}

public static class NGUIMath
{
	// The fraction a spring of this strength covers in deltaTime (stepped per millisecond).
	public static float SpringLerp(float strength, float deltaTime)
	{
		if (deltaTime > 1f) deltaTime = 1f;
		int ms = Mathf.RoundToInt(deltaTime * 1000f);
		float step = Mathf.Clamp01(0.001f * strength);
		return 1f - (float)System.Math.Pow(1f - step, ms);
	}

	public static Vector3 SpringLerp(Vector3 from, Vector3 to, float strength, float deltaTime)
	{
		return Vector3.Lerp(from, to, SpringLerp(strength, deltaTime));
	}
}
