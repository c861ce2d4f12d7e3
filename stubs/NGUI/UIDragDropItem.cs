// Stand-in for NGUI's UIDragDropItem (NGUI not available here).
using UnityEngine;

// An item the pointer starts dragging (UICamera's OnDragStart).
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

	protected virtual void OnDragDropStart() { mTouchID = UICamera.currentTouchID; }

	protected virtual void OnDragDropRelease(GameObject surface) { }
}
