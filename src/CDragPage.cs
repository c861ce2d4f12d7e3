/*
 * Turns a press and release on this object into a page turn on the nearest parent CDragPageView,
 * using horizontal travel beyond dragOffset.
 */
using UnityEngine;

public class CDragPage : MonoBehaviour {

	[SerializeField]
	public CDragPageView dragPageView;
	private float beginX;
	private float beginY;
	private bool isPress;

	void Start(){
		if( dragPageView == null ){
			dragPageView = transform.GetComponentInParent<CDragPageView>();
		}
	}

	void OnPress(bool isDown)
	{
		if( dragPageView == null ){
			return;
		}

		if (isDown) {
			beginX = UICamera.lastTouchPosition.x;
			beginY = UICamera.lastTouchPosition.y;
			isPress = true;
		} else {
			float endX = UICamera.lastTouchPosition.x;
			float endY = UICamera.lastTouchPosition.y;
			if( isPress ){
				if( endX - beginX > dragPageView.dragOffset ){
					dragPageView.RightDrag();
				}else if( Mathf.Abs(endX - beginX) > dragPageView.dragOffset ){
					dragPageView.LeftDrag();
				}
			}
			isPress = false;
		}
	}
}
