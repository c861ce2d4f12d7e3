/*
 * When the label is clicked, finds the link URL at the hit point in lblTarget and sends it under
 * strEventID. It goes to the net side, the main side or both, chosen by sendType. Nothing is sent
 * when lblTarget is missing, strEventID is empty or the click lands outside any link.
 */
using UnityEngine;

public class CMonClickLabel : MonoBehaviour , IUpdateControl {

	public UILabel lblTarget;

	[SerializeField]
	public string sendType = UIButtonColor.SEND_TYPE.NET.ToString(); //发送的方式

	[SerializeField]
	public string strEventID = string.Empty;
	
	[SerializeField] [HideInInspector]
	protected string m_strRefreshEvent = string.Empty;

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

	void OnClick()
	{
		if(lblTarget != null && strEventID != string.Empty){
			string urlAt = lblTarget.GetUrlAtPosition(UICamera.lastHit.point);
			if( urlAt == string.Empty || urlAt == null ){
				return;
			}
			// BOTH passes both checks, so the URL then goes to each side.
			if( sendType == UIButtonColor.SEND_TYPE.BOTH.ToString() ||
			   sendType == UIButtonColor.SEND_TYPE.NET.ToString() ){
				CMessageTranslator.getInstance().passToNet(strEventID, urlAt);
			}
			
			if( sendType == UIButtonColor.SEND_TYPE.BOTH.ToString() || 
			   sendType == UIButtonColor.SEND_TYPE.MAIN.ToString() ){
				CMessageTranslator.getInstance().passToMain(strEventID, urlAt);
			}
		}
	}
}
