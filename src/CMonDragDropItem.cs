/*
 * Drag-and-drop item that reports drops as net events and either drags a copy or drags itself.
 * With dropModel, OnDragStart builds a fresh CMonDragDropItem at this position and copies the
 * event settings to it. It passes the copy to the main side as DRAG_DROP_MODEL and makes it the
 * dragged object; on release the copy sends its event and destroys itself. Without dropModel, the
 * item drags itself and deactivates its active CDragHide children until release.
 */
using UnityEngine;
using System.Collections.Generic;

public class CMonDragDropItem : UIDragDropItem , IUpdateControl
{
	public string m_strEventID = string.Empty;
	public string dragOverEvent = string.Empty;
	public string eventData = string.Empty;
	
	public GameObject objectContainer;
	public string modelName = string.Empty;
	public bool dropModel = true;
	public bool dropHide = true;
	private GameObject model;
	private List<CDragHide> lstDragHide;

	public string m_strRefreshEvent = string.Empty;	
	public string refreshEvent
	{
		set{ m_strRefreshEvent = value; }
		get{ return m_strRefreshEvent; }
	}

	public string m_className = string.Empty;	
	public string className
	{
		set{ m_className = value; }
		get{ return m_className; }
	}

	protected override void OnDragDropStart() {
		if( !canDrag ){
			return;
		}
		base.OnDragDropStart();
	}

	public override void OnDragStart() {
		if (!scrollDrop || !canDrag || !enabled || mTouchID != int.MinValue) return;

		if( dropModel ){
			GameObject go;
			if( dragInToolPanel && NGUITools.DragContainer != null ){
				go = NGUITools.AddChild(NGUITools.DragContainer.gameObject, false);
			}else{
				go = NGUITools.AddChild(transform.parent.gameObject, false);
			}

			go.transform.localPosition = transform.localPosition;

			UICamera.currentTouch.dragged = go;
			go.name = "CMonDragDropItem";

			CMonDragDropItem dragdropItem = go.AddComponent<CMonDragDropItem>();
			dragdropItem.m_strEventID = m_strEventID;
			dragdropItem.refreshEvent = refreshEvent;
			dragdropItem.modelName = modelName;
			dragdropItem.eventData = eventData;
			dragdropItem.dropHide = dropHide;
			dragdropItem.startPos = go.transform.position;
			// Start and OnDragDropStart are called directly so the copy is dragging within this
			// same call.
			dragdropItem.Start();
			dragdropItem.OnDragDropStart();

			CMessageTranslator.getInstance().passToMain("DRAG_DROP_MODEL",dragdropItem);

			if( dropHide ){
				// With dropHide, this source item's own model is recovered and cleared.
				setModel(null);
			}
		}else{
			base.OnDragStart();
			
			if( dropHide ){
				lstDragHide = new List<CDragHide>();
				CDragHide[] dontShowList = GetComponentsInChildren<CDragHide>(true);
				for( int i = 0;i < dontShowList.Length;i++ ){
					// Only children active now are hidden and recorded, so resetDragHide
					// reactivates exactly these.
					if( dontShowList[i].gameObject.activeSelf ){
						dontShowList[i].gameObject.SetActive(false);
						lstDragHide.Add(dontShowList[i]);
					}
				}
			}
		}
	}
	
	protected override void OnDragDropRelease(GameObject surface) {
		if( !canDrag ){
			return;
		}
		
		if( m_strEventID != string.Empty ){
			// Payload: this item's ID and data, then the ID and data of the CMonDragDropItem
			// dropped onto, or two empty strings otherwise.
			string[] strData = new string[4];
			strData[0] = m_strEventID;
			strData[1] = eventData;
			strData[2] = string.Empty;
			strData[3] = string.Empty;

			CMonDragDropItem cmonDrag = null;
			if( surface != null )
				cmonDrag = surface.transform.GetComponent<CMonDragDropItem>();
			if( cmonDrag != null ){
				strData[2] = cmonDrag.m_strEventID;
				strData[3] = cmonDrag.eventData;
			}
			CMessageTranslator.getInstance().passToNet(m_strEventID,strData);
		}

		if( dropModel ){
			if( model != null ){
				// Unparented first so destroying this copy cannot destroy the model with it.
				model.transform.parent = null;
				CResourceManager.getInstance().recoverObject(model);
			}
			model = null;

			// A dragged copy is always destroyed on release, whether or not an event was sent.
			NGUITools.Destroy(gameObject);
		}else{
			// An item dragging itself is kept, and its hidden children are shown again.
			resetDragHide();
			base.OnDragDropRelease(surface);
		}
	}

	public void setModel(GameObject value){
		if( model != null ){
			model.transform.parent = null;
			CResourceManager.getInstance().recoverObject(model);
		}
		model = value;
	}
	
	public void OnDragOver(){
		if( dragOverEvent != string.Empty ){
			CMessageTranslator.getInstance().passToNet(dragOverEvent,eventData);
		}
	}

	public void resetDragHide()
	{
		if( lstDragHide!= null ){
			for( int i = 0;i < lstDragHide.Count;i++ ){
				if( lstDragHide[i] != null )
					lstDragHide[i].gameObject.SetActive(true);
			}
		}
		// The list is dropped after restoring, so a second call does nothing.
		lstDragHide = null;
	}
}
