// Stand-in for NGUI's UIDragDropItem (NGUI not available here).
using UnityEngine;

// An item the pointer drags (UICamera's OnDragStart/OnDrag/OnDragEnd). On release it goes back
// under its parent at the position it had when the drag started.
public class UIDragDropItem : MonoBehaviour
{
	// Project additions.
	public bool canDrag = true;          // the item may be dragged
	public bool scrollDrop = true;       // a drag on the item drags it (not the list it sits in)
	public bool dragInToolPanel = false; // dragged copies go under NGUITools.DragContainer
	public Vector3 startPos;             // world position at drag start

	protected Transform mTrans;
	protected Transform mParent;
	protected int mTouchID = int.MinValue;

	protected virtual void Start() { mTrans = transform; }

	public virtual void OnDragStart()
	{
		if (!enabled || mTouchID != int.MinValue) return;
		startPos = transform.position;
		OnDragDropStart();
	}

	protected virtual void OnDrag(Vector2 delta)
	{
		if (!enabled || mTouchID != UICamera.currentTouchID) return;
		OnDragDropMove((Vector3)delta * NGUITools.GetPixelSizeAdjustment(gameObject));
	}

	protected virtual void OnDragEnd()
	{
		if (!enabled || mTouchID != UICamera.currentTouchID) return;
		OnDragDropRelease(UICamera.hoveredObject);
	}

	protected virtual void OnDragDropStart()
	{
		if (mTrans == null) mTrans = transform;
		mTouchID = UICamera.currentTouchID;
		mParent = mTrans.parent;
	}

	protected virtual void OnDragDropMove(Vector3 delta) { mTrans.localPosition += delta; }

	protected virtual void OnDragDropRelease(GameObject surface)
	{
		mTouchID = int.MinValue;
		mTrans.parent = mParent;
		mTrans.position = startPos;
	}
}
