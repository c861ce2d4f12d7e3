/*
 * Pages a UIPanel sideways with SpringPanel animations and reports the page reached. LeftDrag
 * springs the panel pageWidth left, and RightDrag springs it pageWidth right. Each is refused
 * while a spring plays, or at the last or first page. When the spring finishes, DragPageCallback
 * moves the 1-based curIndex and recomputes the first and last flags. It then sends curIndex under
 * strEventID to the net side, the main side or both, by sendType. setPageSize sets the page count
 * and springs the panel back to its start x.
 */
using UnityEngine;

[RequireComponent(typeof(UIPanel))]
public class CDragPageView : MonoBehaviour , IUpdateControl{

	[SerializeField]
	public UIPanel mPanel;
	private float panelX;
	private SpringPanel spring;	
	private int pages  = 1;
	[SerializeField]
	public int pageWidth = 500;
	[SerializeField]
	public float strength = 13f;
	[SerializeField]
	public int dragOffset = 30;
	private bool isPlay = false;
	private bool isPageFoot;
	private int curIndex = 1; //当前索引
	[SerializeField]
	public string sendType = UIButtonColor.SEND_TYPE.NET.ToString(); //发送的方式
	private bool isHomePage = true;		//是否是首页
	private string left = "left";
	private string right = "right";
	private string dir = string.Empty;

	[SerializeField]
	protected string m_strRefreshEvent = string.Empty;

	[SerializeField]
	public string strEventID = string.Empty;

	[SerializeField] [HideInInspector]
	protected string m_className = string.Empty;

	public string refreshEvent
	{
		set{ m_strRefreshEvent = value; }
		get{ return m_strRefreshEvent; }
	}
	
	public string className
	{
		set{ m_className = value; }
		get{ return m_className; }
	}

	void Start(){
		if( mPanel == null ){
			mPanel = gameObject.GetComponent<UIPanel>();
		}
		// panelX is read once here and is the x that setPageSize springs the panel back to.
		panelX = mPanel.transform.localPosition.x;
	}

	public void setPageSize(int pageSize){
		pages = pageSize;
		curIndex = 1;
		isPlay = false;
		isHomePage = true;
		// A single page is both first and last, so neither drag direction can start.
		if( pages == 1 ){
			isPageFoot = true;	
		}else{
			isPageFoot = false;	
		}
		spring =  SpringPanel.Begin(mPanel.gameObject, new Vector3(panelX, mPanel.transform.localPosition.y, 0),
		                                strength);
		spring.onFinished = null;
	}

	public void LeftDrag(){
		if( isPageFoot || isPlay ){
			return;
		}
		isPlay = true;
		float panelLeftX = mPanel.transform.localPosition.x - pageWidth;
		float panelY = mPanel.transform.localPosition.y;
		dir = left;
		spring = SpringPanel.Begin(mPanel.gameObject, new Vector3(panelLeftX, panelY, 0),
		                                     strength);
		spring.onFinished = null;
		// The callback is what clears isPlay, so further drags stay blocked until this spring
		// finishes.
		spring.onFinished = DragPageCallback;
	}

	public void RightDrag(){
		if( isHomePage || isPlay ){
			return;
		}
		isPlay = true;
		dir = right;
		float panelRightX = mPanel.transform.localPosition.x + pageWidth;
		float panelY = mPanel.transform.localPosition.y;
		spring = SpringPanel.Begin(mPanel.gameObject, new Vector3(panelRightX, panelY, 0),
		                           strength);
		spring.onFinished = null;
		spring.onFinished = DragPageCallback;
	}

	public void DragPageCallback(){

		if( spring != null ){
			spring.onFinished = null;			
		}
		isPlay = false;
		// dir records which drag started the spring; e.g. with 3 pages two left drags take
		// curIndex 1, 2, 3 and set isPageFoot.
		if( dir == left ){
			curIndex++;
		}else if(dir == right){
			curIndex--;
		}

		Debug.Log(curIndex);
		if( curIndex == 1 ){
			isHomePage = true;
		}else{
			isHomePage = false;
		}

		if(curIndex == pages)
		{
			isPageFoot = true;
		}else{
			isPageFoot = false;
		}
		dir = string.Empty;

		if( sendType == UIButtonColor.SEND_TYPE.BOTH.ToString() ||
		   sendType == UIButtonColor.SEND_TYPE.NET.ToString() ){
			CMessageTranslator.getInstance().passToNet(strEventID, this.curIndex);
	    }
		
		if( sendType == UIButtonColor.SEND_TYPE.BOTH.ToString() || 
		   sendType == UIButtonColor.SEND_TYPE.MAIN.ToString() ){
			CMessageTranslator.getInstance().passToMain(strEventID, this.curIndex);
		}
	}

}
