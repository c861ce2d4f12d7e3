// Stand-in for NGUI's UIDragDropItem (NGUI not available here).
using UnityEngine;

// An item the pointer drags (UICamera's OnDragStart/OnDrag/OnDragEnd): it follows the drag with its
// collider off, and the drag's end releases it onto the object under the pointer.
public class UIDragDropItem : MonoBehaviour
{
	// Project additions.
	public bool canDrag = true;          // the item may be dragged
	public bool scrollDrop = true;       // a drag on the item drags it (not the list it sits in)
	public bool dragInToolPanel = false; // dragged copies go under NGUITools.DragContainer
	public Vector3 startPos;             // world position at drag start

	protected int mTouchID = int.MinValue;

	protected virtual void Start() { }

	public virtual void OnDragStart()
	{
		if (!enabled || mTouchID != int.MinValue) return;
		startPos = transform.position;
		OnDragDropStart();
	}

	protected virtual void OnDragDropStart()
	{
		mTouchID = UICamera.currentTouchID;
		Collider c = GetComponent<Collider>();
		if (c != null) c.enabled = false;
	}

	void OnDrag(Vector2 delta)
	{
		if (mTouchID == UICamera.currentTouchID) transform.localPosition += (Vector3)delta;
	}

	void OnDragEnd()
	{
		if (mTouchID == UICamera.currentTouchID) OnDragDropRelease(UICamera.currentTouch.current);
	}

	// The item is dropped where it is: its collider is on again and another touch may drag it.
	protected virtual void OnDragDropRelease(GameObject surface)
	{
		mTouchID = int.MinValue;
		Collider c = GetComponent<Collider>();
		if (c != null) c.enabled = true;
	}
}
