/*
 * Shows one modal message box at a time, fed by a static queue of requests. The show and showLR
 * calls build a MessageBoxNode, replace anything still queued, and set the shared state to Open.
 * The addShowList and addShowLRList calls append to the queue instead and leave the state alone.
 * Each Update, check_msgBox_list takes the first node while the state is Idle or Open, fills the
 * prefab built in Start with one centre button or a left/right pair, and moves to Show. A button
 * press or close() sets Close, which hides the box and returns to Idle so the next queued node can
 * appear.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class CMessageBox : MonoBehaviour {
    /// <summary>
    /// Set in Awake, or created on demand by getInstance.
    /// </summary>
    public static CMessageBox g_instance = null;

    private bool isActive = false;

	bool mIsShow = false;

	GameObject ui_msg_box = null;
    Transform m_wait_box = null;
    UILabel mLable_msg = null;

	UIButton mBtn_C = null;
	UILabel mLable_btn_C = null;

	UIButton mBtn_L = null;
	UILabel mLable_btn_L = null;

	UIButton mBtn_R = null;
	UILabel mLable_btn_R = null;


	/// <summary>
	/// Static and shared by all callers; addToList, clear and opera_msgbox_idle lock on this list
	/// itself.
	/// </summary>
	static List<MessageBoxNode> mlstMsgBoxNode = new List<MessageBoxNode>();

	enum MsgBoxOpera
    {
		Idle, Open, Show, Close
    }

	/// <summary>
	/// Open is set by the show calls, Show while a box is on screen, Close by close(), and Idle
	/// once the box is hidden.
	/// </summary>
	static MsgBoxOpera mMsgBoxOpera = MsgBoxOpera.Idle;

	void Awake () {
		g_instance = this;
	}
	
	/// <summary>
	/// When no instance exists, creates a GameObject named CMessageBox under CRoot and adds this
	/// component to it.
	/// </summary>
	public static CMessageBox getInstance() {
		if ( g_instance == null ) {
			GameObject go = new GameObject( "CMessageBox" );
			CRoot.AddChild( go );
			g_instance = go.AddComponent<CMessageBox>();
		}
		
		return g_instance;
	}
	
	/// <summary>
	/// Loads the ui_MessageBox prefab, parents it under "UI Root", and caches the child buttons
	/// btn, btnL and btnR, each with an info label, plus the main info label and an optional wait
	/// node. If the prefab cannot be loaded, ui_msg_box stays null.
	/// </summary>
	void Start () {
		GameObject msgbox = null;

		UnityEngine.Object msgbox_pref = Resources.Load<UnityEngine.Object>( "ui_MessageBox" );
		if (msgbox_pref != null) {
            msgbox = (GameObject )GameObject.Instantiate(msgbox_pref);
		}

		if ( msgbox != null ) {
            // The parent is set first so the scale and position that follow are relative to UI
            // Root.
            msgbox.transform.parent = GameObject.Find("UI Root").transform;
            msgbox.transform.localScale = Vector3.one;
			msgbox.transform.localPosition = Vector3.zero;

			mBtn_C = msgbox.transform.FindChild ("btn").gameObject.GetComponent<UIButton>();
            mLable_btn_C = msgbox.transform.FindChild("btn/info").gameObject.GetComponent<UILabel>();
			mBtn_C.gameObject.SetActive (false);

			mBtn_L = msgbox.transform.FindChild ("btnL").gameObject.GetComponent<UIButton>();
            mLable_btn_L = msgbox.transform.FindChild("btnL/info").gameObject.GetComponent<UILabel>();
			mBtn_L.gameObject.SetActive (false);

			mBtn_R = msgbox.transform.FindChild ("btnR").gameObject.GetComponent<UIButton>();
            mLable_btn_R = msgbox.transform.FindChild("btnR/info").gameObject.GetComponent<UILabel>();
			mBtn_R.gameObject.SetActive (false);

            mLable_msg = msgbox.transform.FindChild("info").gameObject.GetComponent<UILabel>();

            m_wait_box = msgbox.transform.FindChild("wait");
            if (m_wait_box != null)
            {
                m_wait_box.gameObject.SetActive(false);
            }

			// The whole box stays hidden until opera_msgbox_idle shows a node.
			msgbox.SetActive( false );
            ui_msg_box = msgbox;
		}
	}


	/// <summary>
	/// receiver picks where a click is routed ("net", "main" or a GameObject name), msg is the
	/// button text, eventID is the message or method name, and callback runs before that routing.
	/// </summary>
	private struct BtnInfo
	{
		public EventDelegate.Callback callback;
		public string receiver;
		public string msg;
		public string eventID;

        public void fill(string _r, string _m, string _e, EventDelegate.Callback _c)
        {
			receiver = _r;
			msg = _m;
			eventID = _e;
			callback = _c;
        }
    }
        

	/// <summary>
	/// type 1 uses only btn_info_C; type 2 uses btn_info_L and btn_info_R.
	/// </summary>
	private struct MessageBoxNode
	{
		public int type;

		public string msg;

        public BtnInfo btn_info_C;
		public BtnInfo btn_info_L;
		public BtnInfo btn_info_R;
    }

	/// <summary>
	/// With keepForward false, waiting nodes are dropped so the new one is next: a queue [A,B]
	/// becomes [C] after show(C), but [A,B,C] after addShowList(C).
	/// </summary>
	static void addToList(MessageBoxNode node , bool keepForward = false )
    {
		lock(mlstMsgBoxNode )
		{
			if ( !keepForward ) 
			{
            	mlstMsgBoxNode.Clear();
			}
			mlstMsgBoxNode.Add( node );
		}
    }


	public static void clear()
	{
		lock(mlstMsgBoxNode )
		{
            mlstMsgBoxNode.Clear();
		}
	}

    
	/// <summary>
	/// Drops the queued nodes, then flags the current box to be hidden on the next Update.
	/// </summary>
	public static void clearAndclose()
	{
		clear();
		close();
	}


	/// <summary>
	/// Only changes the state; the box is hidden later, in Update, through opera_msgbox_close.
	/// </summary>
	public static void close() {
		mMsgBoxOpera = MsgBoxOpera.Close;
	}


    public void closeMessageBox()
    {
        close();
    }


    static float lastClickEscapeTime = 0.0f;
    static bool m_lockEsscape = false;

    #region 错误消息

    //信息内容；按钮文字；消息接受对象；  消息ID


    /// <summary>
    /// 错误弹窗
    /// </summary>
    /// <param name="btninfo"></param>
    /// <param name="str_Msg_Receiver"></param>
    /// <param name="str_Msg_funcName">没有就传 string.Empty</param>
    public static void show_error_box(string btninfo, string str_Msg_Receiver, string str_Msg_funcName)
    {
        // Uses the global script-exception text as the message body.
        show(GlobalLanguage.LAN_ERROR_Script_Exception, btninfo, str_Msg_Receiver, str_Msg_funcName);
    }


    /// <summary>
    /// 显示等待框
    /// </summary>
    /// <param name="info">显示文字</param>
    public static void show_wait_box(string info)
    {
        // Centre button with empty text routed to "net" with an empty event ID.
        show(info, string.Empty, "net", string.Empty);
    }

    #endregion

	/**
	 * 显示消息盒子
	 * @param info 显示的内容
	 */
	public static void show( string info ) {
		// Defaults to an "OK" button routed to "net" with an empty event ID.
		show( info, "OK","net", string.Empty);
	}

    /// <summary>
    /// 显示消息盒子
    /// </summary>
    /// <param name="info">显示文字</param>
    /// <param name="btninfo">按钮文字</param>
    public static void show(string info, string btninfo)
    {
        show(info, btninfo, "net", string.Empty);
    }

    /// <summary>
    /// 显示消息盒子
    /// </summary>
    /// <param name="info">显示文字</param>
    /// <param name="btninfo">按钮文字</param>
    /// <param name="str_Msg_Receiver">接收函数</param>
    public static void show(string info, string btninfo, string str_Msg_Receiver)
    {
        show(info, btninfo, str_Msg_Receiver, string.Empty);
    }
#region show  box

    /// <summary>
    /// 显示消息盒子
    /// </summary>
    /// <param name="info">显示文字</param>
    /// <param name="btninfo">按钮文字</param>
    /// <param name="str_Msg_Receiver">接收对象</param>
    /// <param name="str_Msg_funcName">消息对象对应方法名</param>
    public static void show(string info, string btninfo, string str_Msg_Receiver, string str_Msg_funcName)
    {
		// Each show overload replaces the queue and sets Open.
		MessageBoxNode node;

		node = new MessageBoxNode();
        node.type = 1;
        node.msg = info;
		node.btn_info_C.fill( str_Msg_Receiver, btninfo, str_Msg_funcName, null);

        addToList(node);

		// Open is handled like Idle, so a box already on screen is replaced by this node on the
		// next Update instead of waiting for a click.
		mMsgBoxOpera = MsgBoxOpera.Open;
	}

    /// <summary>
    /// 显示消息盒子
    /// </summary>
    /// <param name="info">显示文字</param>
    /// <param name="btninfo">按钮文字</param>
    /// <param name="e">按下时触发的函数</param>
    public static void show(string info, string btninfo, EventDelegate.Callback e)
    {
		MessageBoxNode node;

        node = new MessageBoxNode();
        node.type = 1;
        node.msg = info;
        node.btn_info_C.fill(string.Empty, btninfo, string.Empty, e);

        addToList(node);

		mMsgBoxOpera = MsgBoxOpera.Open;
	}

    /// <summary>
    /// 显示消息盒子
    /// </summary>
    /// <param name="info">显示文字</param>
    /// <param name="L_msg">左按钮上的文字</param>
    /// <param name="R_msg">右按钮文字</param>
    /// <param name="receiver">消息对象</param>
    /// <param name="L_eventID">左按钮触发的函数名</param>
    /// <param name="R_eventID">右按钮触发的函数名</param>
    public static void showLR( string info, string L_msg, string R_msg, string receiver, string L_eventID, string R_eventID ) {
		MessageBoxNode node;

        node = new MessageBoxNode();
        node.type = 2;
        node.msg = info;
        node.btn_info_L.fill(receiver, L_msg, L_eventID, null);
        node.btn_info_R.fill(receiver, R_msg, R_eventID, null);

        addToList(node);

		mMsgBoxOpera = MsgBoxOpera.Open;
	}

	    /// <summary>
    /// 显示消息盒子
    /// </summary>
    /// <param name="info">显示文字</param>
    /// <param name="L_msg">左按钮上的文字</param>
    /// <param name="R_msg">右按钮文字</param>
    /// <param name="L_e">左按钮触发的函数名</param>
    /// <param name="R_e">右按钮触发的函数名</param>
    public static void showLR(string info, string L_msg, string R_msg, EventDelegate.Callback L_e, EventDelegate.Callback R_e)
	{
		MessageBoxNode node;

        node = new MessageBoxNode();
        node.type = 2;
		node.msg = info;
        node.btn_info_L.fill(string.Empty, L_msg, string.Empty, L_e);
        node.btn_info_R.fill(string.Empty, R_msg, string.Empty, R_e);

        addToList(node);

		mMsgBoxOpera = MsgBoxOpera.Open;
	}

#endregion
    #region add show box to list

    /// <summary>
    //显示消息盒子
    //@param info 显示文字
    //@param btninfo 按钮文字
    //@param e 按下时触发的函数
    /// </summary>
    public static void addShowList(string info, string btninfo, EventDelegate.Callback e)
    {
		// The state is left unchanged, so the node appears only once the box is Idle, either right
		// away or after the current box closes.
		MessageBoxNode node;

        node = new MessageBoxNode();
        node.type = 1;
        node.msg = info;
        node.btn_info_C.fill(string.Empty, btninfo, string.Empty, e);

        addToList(node, true);
	}

    /// <summary>
    /// 显示消息盒子
    /// </summary>
    /// <param name="info">显示文字</param>
    /// <param name="btninfo">按钮文字</param>
    /// <param name="str_Msg_Receiver">接收对象</param>
    /// <param name="str_Msg_funcName">消息对象对应方法名</param>
    public static void addShowList(string info, string btninfo, string str_Msg_Receiver, string str_Msg_funcName)
    {
        MessageBoxNode node;

        node = new MessageBoxNode();
        node.type = 1;
        node.msg = info;
        node.btn_info_C.fill(str_Msg_Receiver, btninfo, str_Msg_funcName, null);

        addToList(node, true);
    }

    /// <summary>
    /// 显示消息盒子
    /// </summary>
    /// <param name="info">显示
    /// 文字</param>
    /// <param name="L_msg">左按钮上的文字</param>
    /// <param name="R_msg">右按钮文字</param>
    /// <param name="receiver">消息对象</param>
    /// <param name="L_eventID">左按钮触发的函数名</param>
    /// <param name="R_eventID">右按钮触发的函数名</param>
    public static void addShowLRList(string info, string L_msg, string R_msg, string receiver, string L_eventID, string R_eventID)
    {
        MessageBoxNode node;

        node = new MessageBoxNode();
        node.type = 2;
        node.msg = info;
        node.btn_info_L.fill(receiver, L_msg, L_eventID, null);
        node.btn_info_R.fill(receiver, R_msg, R_eventID, null);

        addToList(node, true);
    }

    public static void addShowLRList(string info, string L_msg, string R_msg, EventDelegate.Callback L_e, EventDelegate.Callback R_e)
    {
        MessageBoxNode node;

        node = new MessageBoxNode();
        node.type = 2;
        node.msg = info;
        node.btn_info_L.fill(string.Empty, L_msg, string.Empty, L_e);
        node.btn_info_R.fill(string.Empty, R_msg, string.Empty, R_e);

        addToList(node, true);
    }
#endregion
    /// <summary>
    /// On Android, an Escape press forwards a single ANDROID_BACK_EVENT through CNetworkMonitor;
    /// m_lockEsscape blocks repeats until the key is released.
    /// </summary>
    void check_keyback_opera()
    {
        if(Application.platform == RuntimePlatform.Android)
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                //防止点太快出现问题
                if ( !m_lockEsscape ){
                    m_lockEsscape = true;
                    CNetworkMonitor.getInstance().callLuaFunc("ANDROID_BACK_EVENT", "wait");
                }
            }

            if (Input.GetKeyUp(KeyCode.Escape))
            {
                m_lockEsscape = false;
            }
        }
    }


	public void showMessageBox( string info, string btninfo, EventDelegate.Callback e) {
		show( info, btninfo, e );
	}


	void btnActive( UIButton btn, bool active )
	{
		btn.gameObject.SetActive( active );
	}


	void show_C_btn()
	{
		btnActive ( mBtn_C, true );
		btnActive ( mBtn_L, false );
		btnActive ( mBtn_R, false );
	}

	void show_LR_btn()
	{
		btnActive ( mBtn_C, false );
		btnActive ( mBtn_L, true );
		btnActive ( mBtn_R, true );
    }

	/// <summary>
	/// Builds the click handler. Receiver "net" passes eventID to passToNet, "main" passes it to
	/// passToMainDirect, any other non-empty name finds that GameObject and sends eventID to it if
	/// it is non-empty, and an empty receiver skips routing. Every path then calls close().
	/// </summary>
	void setBtnCallback( UIButton btn, string msgReceiver, string msgEventID, EventDelegate.Callback btnCallback )
    {
        // Copied into locals that the closure below captures.
        string _msgReceiver = msgReceiver;
        string _msgEventID = msgEventID;
		EventDelegate.Callback _e = btnCallback;

        EventDelegate.Callback _e_add = delegate () {

            //文字处理
            if (_msgReceiver != string.Empty)
            {
                if (_msgReceiver == "net")
                {
                    CMessageTranslator.getInstance().passToNet(_msgEventID);
                    //发消息到网络监听器
                }
                else if (_msgReceiver == "main")
                {
                    CMessageTranslator.getInstance().passToMainDirect(_msgEventID);
                }
                else
                {
                    //从_msgReceiver获取对象发送消息
                    GameObject go = GameObject.Find(_msgReceiver);
                    if (go != null)
                        if (_msgEventID != string.Empty)
                            go.SendMessage(_msgEventID, SendMessageOptions.DontRequireReceiver);
                }
            }

            close();
		};

		// Combining the delegates makes the caller's callback run before the routing and close in
		// _e_add.
		if ( _e != null ) {
			_e += _e_add;
		} else {
			_e = _e_add;
		}

		// Cleared so handlers from an earlier box do not pile up on a reused button.
		btn.onClick.Clear();
		btn.onClick.Add( new EventDelegate( _e ) );
    }

	void setBtn( UIButton btn, UILabel label, BtnInfo info )
	{
		label.text = info.msg;
		setBtnCallback( btn, info.receiver, info.eventID, info.callback );
    }


	void opera_msgbox_close()
	{
		if ( ui_msg_box != null ) {
			ui_msg_box.SetActive( false );
		}
		// Returning to Idle lets the next Update show any queued node.
		mMsgBoxOpera = MsgBoxOpera.Idle;
    }


	/// <summary>
	/// Takes the first queued node, shows the box with its text, and sets up the buttons that match
	/// its type.
	/// </summary>
	void opera_msgbox_idle() {
		if ( mlstMsgBoxNode.Count > 0 ) {

			lock ( mlstMsgBoxNode ) {

                // Set before filling the box so later Updates do not take another node while this
                // one is on screen.
                mMsgBoxOpera = MsgBoxOpera.Show;

				MessageBoxNode node = mlstMsgBoxNode[0];
				mlstMsgBoxNode.RemoveAt(0);

				ui_msg_box.SetActive( true );
				mLable_msg.text = node.msg;

				if ( node.type == 1 ) {
					//C 按钮
					show_C_btn();

					setBtn( mBtn_C, mLable_btn_C, node.btn_info_C );
				} else if ( node.type == 2 ) {

					show_LR_btn();
					//LR 按钮
					setBtn( mBtn_L,mLable_btn_L,	node.btn_info_L );
                    setBtn( mBtn_R, mLable_btn_R, node.btn_info_R );
				}
			}
		}
    }


    /// <summary>
    //检查是否有消息盒子
    /// </summary>
	void check_msgBox_list() {
		// Show has no case, so a visible box stays until a click or close() sets Close.
		switch ( mMsgBoxOpera ) {
			case MsgBoxOpera.Idle:
				opera_msgbox_idle();
				break;
			case MsgBoxOpera.Close:
				opera_msgbox_close();
				break;
			case MsgBoxOpera.Open:
				opera_msgbox_idle();
				break;
        }
    }


	// Update is called once per frame
	void Update () {
        check_keyback_opera();
        check_msgBox_list();
	}
}
