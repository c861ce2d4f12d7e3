// Stand-in for NGUI's UICamera (NGUI not available here).
using System.Collections.Generic;
using UnityEngine;

// Turns the pointer (first touch, else the left mouse button) into NGUI messages sent to the
// object hit by a ray from this camera: OnPress(bool), OnClick, OnDragStart, OnDrag(Vector2),
// OnDragOver(GameObject), OnDragEnd, OnDrop(GameObject). The first enabled UICamera handles events.
public class UICamera : MonoBehaviour
{
	public class MouseOrTouch
	{
		public Vector2 pos, lastPos, delta, totalDelta;
		public GameObject current, pressed, dragged;
		public bool dragStarted;
	}

	public static List<UICamera> list = new List<UICamera>();

	public static Camera currentCamera;
	public static MouseOrTouch currentTouch;
	public static int currentTouchID = -100;
	public static Vector2 lastTouchPosition = Vector2.zero;
	public static RaycastHit lastHit;

	public float mouseDragThreshold = 4f;

	/// <summary>
	/// One shared pointer state tracks only the first touch or the left mouse button in this stub,
	/// unlike NGUI, which keeps a separate state for each touch and each mouse button.
	/// </summary>
	static MouseOrTouch mTouch = new MouseOrTouch();
	static bool mWasDown;
	Camera mCam;

	public Camera cachedCamera { get { if (mCam == null) mCam = GetComponent<Camera>(); return mCam; } }
	public static UICamera eventHandler { get { return list.Count > 0 ? list[0] : null; } }
	public static Camera mainCamera { get { UICamera h = eventHandler; return h != null ? h.cachedCamera : null; } }

	protected virtual void Awake() { if (currentCamera == null) currentCamera = cachedCamera; }
	protected virtual void OnEnable() { if (!list.Contains(this)) list.Add(this); }
	protected virtual void OnDisable() { list.Remove(this); }

	public static void Notify(GameObject go, string funcName, object obj)
	{
		if (go == null || !go.activeInHierarchy) return;
		if (obj == null) go.SendMessage(funcName, SendMessageOptions.DontRequireReceiver);
		else go.SendMessage(funcName, obj, SendMessageOptions.DontRequireReceiver);
	}

	// The object whose collider a ray through the screen point hits first, or null.
	public GameObject Raycast(Vector2 screenPos)
	{
		Camera cam = cachedCamera;
		if (cam == null) return null;
		RaycastHit hit;
		// The ray here hits colliders on every layer, unlike NGUI, which filters hits by the
		// camera's event receiver mask.
		if (!Physics.Raycast(cam.ScreenPointToRay(new Vector3(screenPos.x, screenPos.y, 0f)), out hit, cam.farClipPlane)) return null;
		lastHit = hit;
		return hit.collider != null ? hit.collider.gameObject : null;
	}

	/// <summary>
	/// This stub sends no OnHover, OnSelect or OnScroll, which NGUI does.
	/// </summary>
	protected virtual void Update()
	{
		if (eventHandler != this) return;
		currentCamera = cachedCamera;
		bool down;
		Vector2 pos;
		if (Input.touchCount > 0)
		{
			Touch t = Input.touches[0];
			pos = t.position;
			down = t.phase != TouchPhase.Ended && t.phase != TouchPhase.Canceled;
		}
		else
		{
			pos = Input.mousePosition;
			down = Input.GetMouseButton(0);
		}
		if (!down && !mWasDown) return;

		MouseOrTouch touch = mTouch;
		currentTouch = touch;
		currentTouchID = -1;
		lastTouchPosition = pos;
		touch.current = Raycast(pos);

		if (down && !mWasDown)
		{
			mWasDown = true;
			touch.pos = touch.lastPos = pos;
			touch.delta = touch.totalDelta = Vector2.zero;
			touch.pressed = touch.dragged = touch.current;
			touch.dragStarted = false;
			Notify(touch.pressed, "OnPress", true);
		}
		else if (down)
		{
			touch.pos = pos;
			touch.delta = pos - touch.lastPos;
			touch.lastPos = pos;
			if (touch.delta.sqrMagnitude > 0f && touch.dragged != null)
			{
				touch.totalDelta += touch.delta;
				if (!touch.dragStarted && touch.totalDelta.magnitude > mouseDragThreshold)
				{
					touch.dragStarted = true;
					Notify(touch.dragged, "OnDragStart", null);
				}
				if (touch.dragStarted)
				{
					Notify(touch.dragged, "OnDrag", touch.delta);
					if (touch.current != null && touch.current != touch.dragged) Notify(touch.current, "OnDragOver", touch.dragged);
				}
			}
		}
		else
		{
			mWasDown = false;
			if (touch.dragStarted)
			{
				Notify(touch.dragged, "OnDragEnd", null);
				if (touch.current != null && touch.current != touch.dragged) Notify(touch.current, "OnDrop", touch.dragged);
			}
			Notify(touch.pressed, "OnPress", false);
			if (!touch.dragStarted && touch.current != null && touch.current == touch.pressed) Notify(touch.pressed, "OnClick", null);
			touch.pressed = touch.dragged = null;
			touch.dragStarted = false;
		}
		currentTouch = null;
		currentTouchID = -100;
	}
}
