/*
 * Runs an in-game debug console. It captures Unity log output and direct Log, LogWarn and LogError
 * calls into capped static text buffers with counters, and can also send each line over UDP. It
 * then draws the collected text and a set of tool buttons with immediate-mode GUI. Most state
 * lives in static fields, so all callers and any instance share one set of buffers. Start hooks
 * the engine log callback and starts a coroutine that watches for a four-corner long-press
 * gesture, which sets IsActive. OnGUI shows either a small draggable FPS window or, while IsHide
 * is true, one board chosen by boardState.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// ExecuteInEditMode makes Awake, Update and OnGUI run in the editor too, which is why Update
/// checks Application.isPlaying before the periodic network send.
/// </summary>
[ExecuteInEditMode]
public class DebugConsole : MonoBehaviour
{
	//single instance
	private static DebugConsole g_instance;

	/// <summary>
	/// Chooses which full board OnGUI draws while IsHide is true; each non-normal board has a
	/// Return button that sets it back to NORMAL.
	/// </summary>
	private enum BoardState
	{
		NORMAL,
		RESOURCE,
		MONITOR,
		SETTINGFILEBOARD,
	}

	/// <summary>
	/// Chooses which of the three text buffers draw_log_board shows.
	/// </summary>
	private enum LogMsgType
	{
		NORMAL,
		ERROR,
		WARN,
	}

	private static BoardState boardState = BoardState.NORMAL;

	private static int count_msg_log = 0;
	private static int count_msg_warn = 0;
	private static int count_msg_error = 0;
	private static string msg_log = string.Empty;
	private static string msg_error = string.Empty;
	private static string msg_gcbag = string.Empty;
	private static string msg_abbag = string.Empty;
	private static string msg_res_debug_track = string.Empty;
	private static string msg_res_unrelease_wav = string.Empty;
	private static string msg_res_unrelease_efx = string.Empty;

	private static string msg_lua_net_mem_used = string.Empty;
	private static string msg_lua_main_mem_used = string.Empty;

	private static string msg_luacall = string.Empty;
	private static string msg_warn = string.Empty;
	/// <summary>
	/// Cap for each log buffer: once a buffer is over 10000 characters, the next append first drops
	/// its first 5000.
	/// </summary>
	private static int max_log_msg_lenght = 10000;

	/// <summary>
	/// Label of the net-log toggle button; after the first press darw_setting_board switches it
	/// between "Close NetLog" and "Set NetLog".
	/// </summary>
	private static string tag_log_net = "set net log";
	private static LogMsgType logMsgType = LogMsgType.NORMAL;

	private static bool is_useLuaDebugPath = false;

	private static bool is_useGlobalBloom = false;

	/// <summary>
	/// Defaults to true. When false, Log, LogWarn, logIO and the snapshot updaters skip their work
	/// and OnGUI draws nothing, but LogError still records.
	/// </summary>
	public static bool IsActive = true;
	/// <summary>
	/// True means OnGUI draws the full boards; false means only the small FPS window.
	/// </summary>
	public static bool IsHide = false;
	private string net_log_ip = string.Empty;
	private string in_or_out = "0";
	private string c_ip = string.Empty;
	private string c_port = string.Empty;
	private string c_quick_port = string.Empty;
	private string c_asset_update_path = string.Empty;
	/// <summary>
	/// When true, every recorded line is also sent through udpSender on the caller's channel.
	/// </summary>
	public static bool IsLogNet = false;
	private static List<string> m_lstMessage = new List<string>();
	private static UDPMsgSender udpSender = new UDPMsgSender();
	private static List<string> m_lstMsgTrackInfo = new List<string>();
	/// <summary>
	/// Keyed status lines for the monitor board; add_track changes them only while holding a lock
	/// on this dictionary.
	/// </summary>
	private static Dictionary<string, string> m_dicMsgTrackInfo = new Dictionary<string, string>();
	private static string m_msg_track_info = string.Empty;
	private static string m_cs_gc_count = string.Empty;
	/// <summary>
	/// Backing store for DEBUG_IP, DEBUG_PORT and DEBUG_SESSION. A missing key reads as empty, and
	/// darw_setting_board takes that as the cue to load the saved value from GlobalConfigure.
	/// </summary>
	private static Dictionary<string, string> mDEBUG_PARAM = new Dictionary<string, string>();
	/// <summary>
	/// Shown as "NTick" in the small window; set from outside through setThreadTick.
	/// </summary>
	public static long ThreadTicker = 0;
	/// <summary>
	/// Per-name text built by logIO and written out by saveIOLog; entries are never cleared, so
	/// each save writes everything gathered so far.
	/// </summary>
	private static Dictionary<string, string> dic_ioLog = new Dictionary<string, string>();

	public static string DEBUG_IP
	{
		get
		{
			return getDebugParam("DEBUG_IP");
		}
		set
		{
			setDebugParam("DEBUG_IP", value);
		}
	}

	public static string DEBUG_PORT
	{
		get
		{
			return getDebugParam("DEBUG_PORT");
		}
		set
		{
			setDebugParam("DEBUG_PORT", value);
		}
	}

	public static string DEBUG_SESSION
	{
		get
		{
			return getDebugParam("DEBUG_SESSION");
		}
		set
		{
			setDebugParam("DEBUG_SESSION", value);
		}
	}

	/// <summary>
	/// An unknown key gives an empty string instead of throwing.
	/// </summary>
	public static string getDebugParam(string key)
	{
		if (mDEBUG_PARAM.ContainsKey(key))
		{
			return mDEBUG_PARAM[key];
		}
		return string.Empty;
	}

	public static void setThreadTick(long tick)
	{
		ThreadTicker = tick;
	}

	/// <summary>
	/// Overwrites an existing key or adds a new one, so repeated sets never fail on duplicates.
	/// </summary>
	public static void setDebugParam(string key, string value)
	{
		if (mDEBUG_PARAM.ContainsKey(key))
		{
			mDEBUG_PARAM[key] = value;
		}
		else
		{
			mDEBUG_PARAM.Add(key, value);
		}
	}

	/// <summary>
	/// Creates a GameObject named "DebugConsole" with this component when no instance exists.
	/// AddComponent runs Awake at once, so g_instance is set there first and again by the
	/// assignment.
	/// </summary>
	public static DebugConsole getInstance()
	{
		if (g_instance == null)
		{
			GameObject gameObject = new GameObject("DebugConsole");
			g_instance = gameObject.AddComponent<DebugConsole>();
		}
		return g_instance;
	}

	void Awake()
	{
		// The first instance wins; a later component does not replace it.
		if (g_instance == null)
		{
			g_instance = this;
		}
	}

	public static bool getActive()
	{
		return IsActive;
	}

	public static void setActive(bool bol)
	{
		IsActive = bol;
	}

	/// <summary>
	/// "0" means active; any other string, including empty, deactivates. For example,
	/// setActive("1") sets IsActive to false.
	/// </summary>
	public static void setActive(string bol)
	{
		if (bol == "0")
		{
			IsActive = true;
		}
		else
		{
			IsActive = false;
		}
	}

	void Start()
	{
		// Routes engine log output into HandleLog, so messages from Debug.Log and uncaught
		// exceptions land in the same buffers.
		Application.RegisterLogCallback(new Application.LogCallback(this.HandleLog));

		// The gesture coroutine runs every frame whatever IsActive is, which is how an inactive
		// console can be switched back on.
		StartCoroutine(show_debug_trigger());
	}

	/// <summary>
	/// Only the Log, Exception and Error types are handled; Warning and Assert messages go nowhere
	/// here. Exceptions also pass "CMainwork" and "backToStartView" so LogError shows a message
	/// box, while stack traces are recorded on channel 2 without a box.
	/// </summary>
	public void HandleLog(string logString, string stackTrace, LogType type)
	{
		if (type == LogType.Log)
		{
			Log(logString);
		}
		else if (type == LogType.Exception)
		{
			LogError(logString, 2, "CMainwork", "backToStartView");
			LogError(stackTrace, 2);
		}
		else if (type == LogType.Error)
		{
			LogError(logString);
			LogError(stackTrace, 2);
		}
	}

	/// <summary>
	/// IsActive is checked before ToString, so an inactive console skips the conversion; a null obj
	/// throws on ToString.
	/// </summary>
	public static void LogOjbect(object obj)
	{
		if(IsActive == false)
			return;
		
		Log(obj.ToString());
	}

	public static void LogOjbectError(object obj)
	{
		LogError(obj.ToString());
	}

	/// <summary>
	/// Builds "Log: msg\n". If the buffer is already over 10000 characters it keeps only the part
	/// from index 5000, so 10020 characters become 5020 before the new line is added. The buffer
	/// can therefore pass the cap by one message, the cut can fall mid-line, and the counter still
	/// counts trimmed messages.
	/// </summary>
	public static void Log(string msg, int channel = 1)
	{
		if(IsActive == false)
			return;
		string str = "Log: " + msg + '\n';
		if(msg_log.Length > max_log_msg_lenght)
		{
			msg_log = msg_log.Substring(max_log_msg_lenght / 2);
		}
		msg_log += str;
		count_msg_log += 1;
		
		if(IsLogNet == true)
		{
			udpSender.sendTo(str, channel);
		}
	}

	/// <summary>
	/// Uses the same trim-then-append rule as Log, on the warning buffer, with channel 3 by
	/// default.
	/// </summary>
	public static void LogWarn(string msg, int channel = 3)
	{
		if(IsActive == false)
			return;
		if(msg_warn.Length > max_log_msg_lenght)
		{
			msg_warn = msg_warn.Substring(max_log_msg_lenght / 2);
		}
		string str = "Warn: " + msg + '\n';
		msg_warn += str;
		count_msg_warn += 1;

		if(IsLogNet == true)
		{
			udpSender.sendTo(str, channel);
		}
	}
	
	/// <summary>
	/// Records even while IsActive is false. A non-empty msg_func first calls
	/// CMessageBox.show_error_box with "OK", msg_go and msg_func, and then the text is trimmed and
	/// appended like Log.
	/// </summary>
	public static void LogError(string msg, int channel = 2, string msg_go = "", string msg_func = "")
	{
		//red message box for error
		if(msg_func != string.Empty)
		{			
			CMessageBox.show_error_box("OK", msg_go, msg_func);
		}

		string str = "Error: " + msg + '\n';
		if(msg_error.Length > max_log_msg_lenght)
		{
			msg_error = msg_error.Substring(max_log_msg_lenght / 2);
		}
		msg_error += str;
		count_msg_error += 1;

		if(IsLogNet == true)
		{
			udpSender.sendTo(str, channel);
		}
	}

	/// <summary>
	/// channel is not passed on, so the line goes out on Log's default channel 1.
	/// </summary>
	public static void LogMsg(string msg, int channel = 4)
	{
		Log(msg);
	}

	//for java call
	public void LogJava(string msg)
	{
		if(IsActive == false)
			return;

		Log("<Call form Jav> :"+msg);
	}

	//assetbundle and resourcepool's use 
	private string get_buffer_bag()
	{
		string str = "[AssetBundle]------------------------------------\n";
		str += msg_abbag + "\n";
		str += "[ResourcePool]------------------------------------\n";
		str += msg_gcbag + "\n";
		return str;
	}
	
	//use for monitor the resource
	public string get_res_unrelease_msg()
	{
		string str = "[Effect]------------------------------------\n";
		str += msg_res_unrelease_efx + "\n";
		str += "[Audio]------------------------------------\n";
		str += msg_res_unrelease_wav + "\n";
		return str;
	}

	public void AddInfoTrack(string key, string msg)
	{
		add_track(key, msg);
	}

	/// <summary>
	/// Updates or adds the key under the lock, then rebuilds the whole "key: value" text so the
	/// monitor board reads one ready string. For example, add_track("a","1") then
	/// add_track("b","2") yields "a: 1\nb: 2\n", in the dictionary's enumeration order.
	/// </summary>
	public static void add_track(string key, string msg)
	{
		lock(m_dicMsgTrackInfo)
		{
			if(m_dicMsgTrackInfo.ContainsKey(key) == true)
			{
				m_dicMsgTrackInfo[key] = msg;
			}
			else
			{
				m_dicMsgTrackInfo.Add(key, msg);
			}
			m_msg_track_info = string.Empty;
			foreach(KeyValuePair<string, string> kvp in m_dicMsgTrackInfo)
			{
				m_msg_track_info = m_msg_track_info + kvp.Key + ": " + kvp.Value + '\n';
			}
		}
	}

	/// <summary>
	/// Called from Update every 120 frames while playing with the GC log enabled; it only sends
	/// when network logging is on.
	/// </summary>
	private void updateGCBag()
	{
		if(IsActive == false)
			return;

		if(IsLogNet)
		{
			udpSender.sendTo(get_buffer_bag(), 5);
		}
	}

	public static void set_res_debug_track(string str)
	{
		msg_res_debug_track = str;
	}

	/// <summary>
	/// Each update_* method copies a snapshot string from its manager only while IsActive; when
	/// inactive, the previous value stays.
	/// </summary>
	public static void update_msg_abbag()
	{
		if(IsActive)
		{
			msg_abbag = CAssetBundleManager.get_ab_list_info();
		}
	}

	public static void update_msg_gcbag()
	{
		if(IsActive)
		{
			msg_gcbag = CResourcePool.logGarbagebagMember;
		}
	}
	
	public static void update_res_unrelease_efx()
	{
		if(IsActive)
		{
			msg_res_unrelease_efx = CEfxManager.getInstance().get_lst_str();
		}
	}

	public static void update_res_unrelease_wav()
	{
		if(IsActive)
		{
			msg_res_unrelease_wav = CSoundsManager.getInstance().get_sound_lst_str();
		}
	}

	public static void update_gc_use()
	{
		if(IsActive)
		{
			// Passing true lets a full collection run before measuring, so this call can pause the
			// frame; the byte count is stored as text.
			m_cs_gc_count = string.Empty + GC.GetTotalMemory(true);
		}
	}

	/// <summary>
	/// Appends txt plus a newline to the buffer named ioName, creating the buffer on first use;
	/// nothing reaches disk until saveIOLog.
	/// </summary>
	public static void logIO(string txt, string ioName = "debug_log")
	{
		if(IsActive == false)
			return;
		if(dic_ioLog.ContainsKey(ioName) == true)
		{
			dic_ioLog[ioName] = dic_ioLog[ioName] + txt + '\n';
		}
		else
		{
			dic_ioLog.Add(ioName, txt + '\n');
		}
	}

	/// <summary>
	/// Writes each buffer to PATH_PERSISIONTENTDATA/&lt;name&gt;.txt. StreamWriter(path) overwrites
	/// the file, and copying line by line ends each line with the platform newline. A failure is
	/// sent to LogError and the loop moves on to the next buffer.
	/// </summary>
	private void saveIOLog()
	{
		foreach(KeyValuePair<string, string> kvp in dic_ioLog)
		{
			//log to file				
			string content = kvp.Value;
			if(content != null)
			{
				try{
					string path = GlobalPath.PATH_PERSISIONTENTDATA + "/" + kvp.Key + ".txt";
					FileInfo fi = new FileInfo(path);
					if(fi.Exists == false)
					{
						fi.Create().Close();
					}
					StreamWriter sw = new StreamWriter(path);
					StringReader sr = new StringReader(content);
					string line = null;
					while((line = sr.ReadLine()) != null)
					{
						sw.WriteLine(line);
					}
					sw.Close();
					sw.Dispose();
				}catch (Exception e)
				{
					LogError("LogIO Error:" + e.Message);
				}
			}
		}
	}

	/// <summary>
	/// Flushes every logIO buffer to disk whenever Unity reports a pause.
	/// </summary>
	void OnApplicationPause()
	{
		saveIOLog();
	}

	private static int FPS = 0;

	/// <summary>
	/// Samples every 30th frame from that one frame's unscaled delta, truncated toward zero: a
	/// delta of 0.016 s gives 62.
	/// </summary>
	private void update_FPS()
	{
		if(Time.frameCount % 30 == 0)
		{
			FPS = (int)(1.0f / Time.unscaledDeltaTime);
		}
	}

	/// <summary>
	/// FPS is updated before the IsActive check, so the window value stays current.
	/// </summary>
	void Update()
	{
		update_FPS();

		if(IsActive == false)
			return;
		if(Application.isPlaying && m_enable_gc_log)
		{
			if(Time.frameCount % 120 == 0)
			{
				updateGCBag();
			}
		}
	}

	/// <summary>
	/// Off until active_gc_log(true) is called.
	/// </summary>
	private bool m_enable_gc_log = false;

	public void active_gc_log(bool b)
	{
		m_enable_gc_log = b;
	}

	/// <summary>
	/// Sends straight through udpSender without touching buffers or counters, and without checking
	/// IsActive.
	/// </summary>
	public static void LogNet(string msg, int channal = 1)
	{
		if(IsLogNet == true)
		{
			udpSender.sendTo(msg + '\n', channal);					
		}
	}

	/// <summary>
	/// Takes the pointer position through UICamera's ray origin and spawns the
	/// "deafult_finger_point" prefab there with z forced to 0. If Resources finds no prefab,
	/// nothing is shown. It gives the user feedback when a gesture stage completes.
	/// </summary>
	private void show_finger_point_efx()
	{
		Vector3 touch_pos = UICamera.currentCamera.ScreenPointToRay(InputMotion.DevicePosition).origin;
		
		GameObject finger_point_obj = Resources.Load<GameObject>("deafult_finger_point");
		if(finger_point_obj != null)
		{	
			GameObject finger_point_obj_clone = (GameObject)GameObject.Instantiate(finger_point_obj, new Vector3(touch_pos.x,touch_pos.y,0), Quaternion.identity);			
		}
	}

	private bool is_press_interval = false;
	private bool is_press_first = false;
	private bool is_press_second = false;
	private bool is_press_third = false;
	private bool is_press_forth = false;
	private bool is_check_first = false;
	private bool is_check_second = false;
	private bool is_check_third = false;
	private bool is_check_forth = false;

	private int press_state = 0;
	/// <summary>
	/// Environment.TickCount in milliseconds at the last press start or stage completion; all four
	/// gesture stages share it.
	/// </summary>
	private float t_time_start = 0;
	
	/// <summary>
	/// Checks one stage of the unlock gesture. A press-down inside the quadrant picked by
	/// ajust_type starts a hold and stamps t_time_start. Releasing cancels the hold, while holding
	/// past 4000 ms marks the stage checked, restamps the time and shows the finger effect.
	/// interval is the time since the previous stamp.
	/// </summary>
	private void check_press(ref bool is_press, ref bool is_check, int ajust_type, float interval = 0)
	{
		if(InputMotion.DeviceInputDown(0, true))
		{
			// Any press-down counts here, wherever it lands: finishing one stage and then touching
			// again 2.5 s later clears every stage. The first stage passes the default interval of
			// 0, so it never resets.
			if(interval > 2000)
			{
				state_reset();
				return;
			}
			bool bol = false;
			// Quadrants: 0 needs x below half width and y above half height; 1 needs x above and y
			// below; 2 needs both below; 3 needs both above. A point exactly on a midline matches
			// none.
			if(ajust_type == 0)
			{
				if(InputMotion.DevicePosition.x < Screen.width / 2 && InputMotion.DevicePosition.y > Screen.height / 2)
				{
					bol = true;
				}
			}
			else if(ajust_type == 1)
			{				
				if(InputMotion.DevicePosition.x > Screen.width / 2 && InputMotion.DevicePosition.y < Screen.height / 2)
				{
					bol = true;
				}
			}
			else if(ajust_type == 2)
			{
				if(InputMotion.DevicePosition.x < Screen.width / 2 && InputMotion.DevicePosition.y < Screen.height / 2)
				{
					bol = true;
				}
			}
			else if(ajust_type == 3)
			{
				if(InputMotion.DevicePosition.x > Screen.width / 2 && InputMotion.DevicePosition.y > Screen.height / 2)
				{
					bol = true;
				}
			}
			if(bol == true)
			{
				is_press = true;
				t_time_start = Environment.TickCount;
			}
		}
		if(is_press == true)
		{
			if(InputMotion.DeviceInputUp(0, true))
			{
				is_press = false;
			}
			else if(Mathf.Abs(Environment.TickCount - t_time_start) > 4000)
			{
				t_time_start = Environment.TickCount;
				is_check = true;
				show_finger_point_efx();
			}
		}
	}

	/// <summary>
	/// Clears every press and check flag; IsActive is left as it is.
	/// </summary>
	private void state_reset()
	{
		is_press_first = false;
		is_press_second = false;
		is_press_third = false;
		is_press_forth = false;
		
		is_check_first = false;
		is_check_second = false;
		is_check_third = false;
		is_check_forth = false;
	}
	
	/// <summary>
	/// Polls the stages in order, each later one only after the previous is checked, passing the
	/// time since the last stamp. For example: hold quadrant 0 for 4 s, then within 2 s press
	/// quadrant 1 and hold 4 s, then quadrants 2 and 3 the same way. Once all four are set,
	/// IsActive becomes true; the flags are not cleared afterwards.
	/// </summary>
	private IEnumerator show_debug_trigger()
	{
		while(true)
		{
			if(is_check_first == false)
			{
				check_press(ref is_press_first, ref is_check_first, 0);
			}
			if(is_check_first == true)
			{
				check_press(ref is_press_second, ref is_check_second, 1, Mathf.Abs(Environment.TickCount - t_time_start));
			}
			if(is_check_second == true)
			{
				check_press(ref is_press_third, ref is_check_third, 2, Mathf.Abs(Environment.TickCount - t_time_start));
			}
			if(is_check_third == true)
			{
				check_press(ref is_press_forth, ref is_check_forth, 3, Mathf.Abs(Environment.TickCount - t_time_start));
			}
			
			if(is_check_first == true && is_check_second == true && is_check_third == true && is_check_forth == true)
			{
				IsActive = true;
			}
			yield return null;
		}
	}

	/// <summary>
	/// Exposes DebugTreeView's game channel constant under this class.
	/// </summary>
	public static class DEBUG_TYPE { public const int GAME = DebugTreeView.CHANNEL.CHANNEL_GAME; }

	private static float m_start_mark_time = 0;

	/// <summary>
	/// Returns the milliseconds since the previous call and restarts the mark, so calls at ticks
	/// 1000 and 1250 give 250 on the second. The first call measures from 0 and returns the raw
	/// tick count. The line "info  &gt;&gt;&gt;  duration" is logged only for a non-empty info.
	/// </summary>
	public static float Mark_Duration(string info = "")
	{
		float duration = Mathf.Abs(Environment.TickCount - m_start_mark_time);
		m_start_mark_time = Environment.TickCount;
		if(info != string.Empty)
		{
			Log(info + "  >>>  " + duration);
		}
		return duration;
	}

	/// <summary>
	/// Kept static and reassigned from GUILayout.Window each frame so a dragged position persists.
	/// </summary>
	public static Rect rect_win_Console = new Rect(1f, 1f, 120f, 40f);
	public static bool IngoreAppVersion = false;
	/// <summary>
	/// In the NORMAL state it lays out three columns, starting at 0, 21% and 42% of the screen
	/// width.
	/// </summary>
	void OnGUI ()
	{
		if (IsActive == false)
			return;
		if(IsHide == true)
		{
			if(boardState == BoardState.NORMAL)
			{
				GUILayout.BeginArea(new Rect(0, 0, Screen.width * 0.2f, Screen.height));
				draw_network_setting_board();
				GUILayout.EndArea();
				
				GUILayout.BeginArea(new Rect(Screen.width * 0.21f, 0, Screen.width * 0.2f, Screen.height));
				darw_setting_board();
				GUILayout.EndArea();

				GUILayout.BeginArea(new Rect(Screen.width * 0.42f, 0, Screen.width * 0.67f, Screen.height));
				draw_log_board();
				GUILayout.EndArea();
			}
			else if(boardState == BoardState.RESOURCE)
			{
				draw_resource_board();
			}
			else if(boardState == BoardState.SETTINGFILEBOARD)
			{
				draw_settingfile_board();
			}
			else
			{
				draw_monitor_board();
			}
		}
		else
		{
			// Window id 1; the title shows the value last sampled by update_FPS.
			rect_win_Console = GUILayout.Window(1, rect_win_Console, win_Console, string.Format("FPS: {0}", FPS));
		}
	}

	private void win_Console(int id)
	{
		GUILayout.Label("NTick:" + DebugConsole.ThreadTicker);
		if(GUILayout.Button("Console", GUILayout.Width(100), GUILayout.Height(40)))
		{
			// Flips between the small window and the full boards, and posts the new IsHide value
			// to the main side.
			IsHide = !IsHide;
			CMessageTranslator.getInstance().passToMainDirect("DEBUG_DISPLAY_CONSOLE", IsHide);
		}
		// DragWindow with no rectangle makes the whole window draggable.
		GUI.DragWindow();
	}

	/// <summary>
	/// Draws a button row for a C# collection and the cache clears. Below it, the left column shows
	/// memory strings and track info, and the right column shows the buffer bag in a 10-point font.
	/// </summary>
	void draw_monitor_board()
	{
		GUILayout.BeginHorizontal();
		if(GUILayout.Button("Return", GUILayout.Width(200), GUILayout.Height(35)))
		{
			boardState = BoardState.NORMAL;
		}
		GUILayout.Space(15);

		if(GUILayout.Button("Call C# GC", GUILayout.Width(120), GUILayout.Height(40)))
		{
			GC.Collect();
			// Re-reads memory after the collection so the box shows the result.
			update_gc_use();
		}
		GUILayout.Space(8);
		
		if(GUILayout.Button("Clear Res buffer", GUILayout.Width(120), GUILayout.Height(40)))
		{
			CResourceManager.cleanCache();
		}
		GUILayout.Space(8);
		
		if(GUILayout.Button("CLear AB buffer", GUILayout.Width(120), GUILayout.Height(40)))
		{
			CAssetBundleManager.getInstance().unloadBuffer();
		}
		GUILayout.Space(8);

		if(GUILayout.Button("Clear Pool buffer", GUILayout.Width(120), GUILayout.Height(40)))
		{
			CResourcePool.getInstance().clearPool();
		}
		GUILayout.EndHorizontal();

		GUILayout.BeginArea(new Rect(0, 45, Screen.width * 0.3f, Screen.height));

		GUILayout.Space(8);
		GUILayout.Box("C# Memery: " + m_cs_gc_count, GUILayout.Width(250), GUILayout.Height(25));
		GUILayout.Box("Lua Net Memery: " + msg_lua_net_mem_used, GUILayout.Width(250), GUILayout.Height(25));
		GUILayout.Box("Lua Main Memery: " + msg_lua_main_mem_used, GUILayout.Width(250), GUILayout.Height(25));
		// This changes the shared skin and is not restored, so boxes drawn after it stay top-left
		// aligned.
		GUI.skin.box.alignment = TextAnchor.UpperLeft;
		GUILayout.Box(m_msg_track_info, GUILayout.Height(Screen.height));
		
		GUILayout.EndArea();
		
		GUILayout.BeginArea(new Rect(Screen.width * 0.31f, 45, Screen.width * 0.3f, Screen.height));
		
		// The font size is saved and restored so only the buffer-bag box uses size 10.
		int font_size_bak = GUI.skin.box.fontSize;
		GUI.skin.box.fontSize = 10;
		GUILayout.Box(get_buffer_bag(), GUILayout.Height(Screen.height));
		GUI.skin.box.fontSize = font_size_bak;
		GUILayout.EndArea();
	}

	/// <summary>
	/// Draws three columns: the buffer bag, the unreleased effect and audio lists, and the text set
	/// through set_res_debug_track.
	/// </summary>
	void draw_resource_board()
	{
		if(GUILayout.Button("Return", GUILayout.Width(200), GUILayout.Height(35)))
		{
			boardState = BoardState.NORMAL;
		}

		GUI.skin.box.alignment = TextAnchor.UpperLeft;
		
		//msg resource release tips 1st
		GUILayout.BeginArea(new Rect(0, 31, Screen.width * 0.25f, Screen.height));
		GUILayout.Space(8);
		
		GUILayout.Box(get_buffer_bag(), GUILayout.Height(Screen.height));

		GUILayout.Space(8);
		GUILayout.EndArea();

		//msg resource release tips 2nd
		GUILayout.BeginArea(new Rect(Screen.width * 0.25f, 31, Screen.width * 0.25f, Screen.height));
		GUILayout.Space(8);
		
		GUILayout.Box(get_res_unrelease_msg(), GUILayout.Height(Screen.height));

		GUILayout.Space(8);
		GUILayout.EndArea();

		//msg resource release tips 3rd
		GUILayout.BeginArea(new Rect(Screen.width * 0.5f, 31, Screen.width * 0.45f, Screen.height));
		GUILayout.Space(8);
		
		GUILayout.Box(msg_res_debug_track, GUILayout.Height(Screen.height));
		
		GUILayout.Space(8);
		GUILayout.EndArea();
	}

	/// <summary>
	/// An empty argument leaves that value as it was, so main and net memory can be updated
	/// separately; calls are ignored while inactive.
	/// </summary>
	public static void set_lua_memery_msg(string main_msg = "", string net_msg = "")
	{
		if(IsActive == false)
			return;
		if(net_msg != string.Empty)
		{
			msg_lua_net_mem_used = net_msg;
		}
		if(main_msg != string.Empty)
		{
			msg_lua_main_mem_used = main_msg;
		}
	}
	
	/// <summary>
	/// Each frame, empty DEBUG_* values are filled from GlobalConfigure so saved values appear on
	/// first draw. Edits stay in mDEBUG_PARAM until Session Login writes all three back and posts
	/// "DEBUG_QUICK_LOGIN_SERVER".
	/// </summary>
	private void darw_setting_board()
	{
		GUILayout.BeginHorizontal();
		GUILayout.Label("IP & Port");
		if(DEBUG_IP == string.Empty)
		{
			DEBUG_IP = GlobalConfigure.get_value("DEBUG_IP");
		}
		if(DEBUG_PORT == string.Empty)
		{
			DEBUG_PORT = GlobalConfigure.get_value("DEBUG_PORT");
		}
		if(DEBUG_SESSION == string.Empty)
		{
			DEBUG_SESSION = GlobalConfigure.get_value("DEBUG_SESSION");
		}
		DEBUG_IP = GUILayout.TextArea(DEBUG_IP, GUILayout.MinWidth(100), GUILayout.MinHeight(25));
		GUILayout.Space(4);
		DEBUG_PORT = GUILayout.TextArea(DEBUG_PORT, GUILayout.MinWidth(60), GUILayout.MinHeight(25));
		GUILayout.EndHorizontal();
		GUILayout.Space(4);
		GUILayout.BeginHorizontal();

		GUILayout.Label("Session");
		DEBUG_SESSION = GUILayout.TextArea(DEBUG_SESSION, GUILayout.MinWidth(200), GUILayout.MinHeight(50));
		GUILayout.EndHorizontal();

		if(GUILayout.Button("Session Login", GUILayout.Width(160), GUILayout.Height(40)))
		{
			GlobalConfigure.set_value("DEBUG_IP", DEBUG_IP);
			GlobalConfigure.set_value("DEBUG_PORT", DEBUG_PORT);
			GlobalConfigure.set_value("DEBUG_SESSION", DEBUG_SESSION);

			CMessageTranslator.getInstance().passToNet("DEBUG_QUICK_LOGIN_SERVER");
		}
		GUILayout.Space(8);

		GUILayout.BeginHorizontal();		
		// Turning network logging on points udpSender at net_log_ip on port 8001. The IP field is
		// drawn only while logging is off, so the address cannot change while sending.
		if(GUILayout.Button(tag_log_net, GUILayout.Width(100), GUILayout.Height(40)))
		{
			IsLogNet = !IsLogNet;
			if(IsLogNet == true)
			{
				if(udpSender == null)
				{
					udpSender = new UDPMsgSender();
				}
				udpSender.setUPDClient(net_log_ip, 8001);
				tag_log_net = "Close NetLog";
			}
			else
			{
				tag_log_net = "Set NetLog";
			}
		}
		if(IsLogNet == false)
		{
			// The field reads the stored NET_LOG_IP each frame and writes it back on change, so
			// the typed address lives in GlobalConfigure.
			net_log_ip = GUILayout.TextArea(GlobalConfigure.get_value("NET_LOG_IP"), GUILayout.MinWidth(80), GUILayout.MinHeight(25));
			if(GUI.changed == true)
			{
				GlobalConfigure.set_value("NET_LOG_IP", net_log_ip);
			}
		}
		GUILayout.EndHorizontal();

		GUILayout.BeginHorizontal();
		GUILayout.Space(8);
		if(GUILayout.Button("Local Board", GUILayout.MinWidth(80), GUILayout.MinHeight(40)))
		{
			CMessageTranslator.getInstance().passToMainDirect("OPEN_LOGIN_VIEW", "0");
		}
		GUILayout.Space(8);
		if(GUILayout.Button("SDK Board", GUILayout.MinWidth(80), GUILayout.MinHeight(40)))
		{
			CMessageTranslator.getInstance().passToMainDirect("OPEN_LOGIN_VIEW", "1");
		}
		GUILayout.EndHorizontal();
		
		GUILayout.Space(8);
		
		GUILayout.Space(8);
		if(GUILayout.Button("resource watch board", GUILayout.Height(40)))
		{
			boardState = BoardState.RESOURCE;
		}
		
		GUILayout.Space(8);
		if(GUILayout.Button("memery watch board", GUILayout.Height(40)))
		{
			boardState = BoardState.MONITOR;
		}

		GUILayout.Space(8);
		if(GUILayout.Button("ingore App Version:" + DebugConsole.IngoreAppVersion, GUILayout.Height(40)))
		{
			IngoreAppVersion = ! IngoreAppVersion;
		}
		
		GUILayout.Space(8);
		if(GUILayout.Button("goto login scene", GUILayout.Height(40)))
		{
			CMessageBox.close();
			// Closes any open message box before loading build scene 1.
			Application.LoadLevel(1);
		}
	}
	
	/// <summary>
	/// Three colored tabs with counts set logMsgType, and the chosen buffer fills the remaining
	/// height, which is Screen.height minus 45. GUI.color is reset to white at the end so later
	/// drawing is not tinted.
	/// </summary>
	void draw_log_board()
	{
		int gui_btn_height = 40;
		GUILayout.BeginHorizontal();
		GUI.color = Color.white;
		if(GUILayout.Button(string.Format("Log ( {0} )", count_msg_log), GUILayout.Height(gui_btn_height)))
		{
			logMsgType = LogMsgType.NORMAL;
		}
		GUILayout.Space(4);

		//red log 
		GUI.color = Color.red;
		if(GUILayout.Button(string.Format("Error ( {0} )", count_msg_error), GUILayout.Height(gui_btn_height)))
		{
			logMsgType = LogMsgType.ERROR;
		}
		GUILayout.Space(4);
		
		GUI.color = Color.yellow;
		if(GUILayout.Button(string.Format("Warn ( {0} )", count_msg_warn), GUILayout.Height(gui_btn_height)))
		{
			logMsgType = LogMsgType.WARN;
		}
		GUILayout.Space(4);
		//restore color
		GUI.color = Color.white;
		GUILayout.EndHorizontal();
		
		if(logMsgType == LogMsgType.NORMAL)
		{
			GUI.color = Color.white;
			GUILayout.TextArea(msg_log, GUILayout.Height(Screen.height - gui_btn_height - 5));
		}
		else if (logMsgType == LogMsgType.ERROR)
		{
			GUI.color = Color.red;
			GUILayout.TextArea(msg_error, GUILayout.Height(Screen.height - gui_btn_height - 5));
		}
		else if (logMsgType == LogMsgType.WARN)
		{
			GUI.color = Color.yellow;
			GUILayout.TextArea(msg_warn, GUILayout.Height(Screen.height - gui_btn_height - 5));
		}
		GUI.color = Color.white;
	}

	private string m_strSettingFile = string.Empty;

	private void openSettingFile()
	{
		// The text is cleared first, then both files are loaded one after the other, so each
		// press starts again from the package copies.
		m_strSettingFile = string.Empty;
		StartCoroutine(iOpenSettingFile());
	}

	/// <summary>
	/// Each yield return StartCoroutine waits for the load, so settings.ini text always comes
	/// before vendor_settings.ini. Both are trimmed and joined with no separator, so "a=1\n" and
	/// "b=2\n" give "a=1b=2".
	/// </summary>
	private IEnumerator iOpenSettingFile()
	{
		yield return StartCoroutine(iOpenStringInPackage(GlobalPath.PATH_STREAMINGASSETS + "/settings.ini"));
		yield return StartCoroutine(iOpenStringInPackage(GlobalPath.PATH_STREAMINGASSETS + "/vendor_settings.ini"));
	}

	/// <summary>
	/// The text area edits m_strSettingFile; the user-file buttons load it from, or save it to,
	/// FILE_PATH/userSetting.ini.
	/// </summary>
	void draw_settingfile_board()
	{		
		GUILayout.BeginHorizontal();
		if(GUILayout.Button("Return", GUILayout.Width(200), GUILayout.Height(35)))
		{
			boardState = BoardState.NORMAL;
		}
		
		//Open Package SettingFile
		GUILayout.Space(8);
		if(GUILayout.Button("Reset SettingFile", GUILayout.Width(200), GUILayout.Height(35)))
		{
			openSettingFile();
		}
		
		if(GUILayout.Button("Open UserSettingFile", GUILayout.Width(200), GUILayout.Height(35)))
		{
			m_strSettingFile = OpenStringInFile(GlobalPath.FILE_PATH + "/userSetting.ini");
		}
		if (GUILayout.Button("Save UserSettingFile", GUILayout.Width(200), GUILayout.Height(35)))
		{
			SaveStringToFile(GlobalPath.FILE_PATH + "/userSetting.ini", m_strSettingFile);
		}
		GUILayout.Space(4);
		GUILayout.EndHorizontal();
		
		GUILayout.Space(12);
		if(GUILayout.Button("Map SettingFile", GUILayout.Width(200), GUILayout.Height(35)))
		{
			// Sends the current text to SDKEnter, parses it into GlobalPath.Settings, and reads
			// Network_Selection from the parsed values.
			SDKEnter.staticCall("MappingSettingsByU3D", m_strSettingFile, string.Empty);
			GlobalPath.Settings.open_string(m_strSettingFile);
			GlobalPath.Network_Selection = GlobalPath.Settings.getString("network_selections", "default_settings", "debug_network_settings");
		}		
		GUILayout.Space(4);
		GUI.backgroundColor = Color.gray;
		m_strSettingFile = GUILayout.TextArea(m_strSettingFile, GUILayout.Width(Screen.width));
	}

	/// <summary>
	/// Draws the left column of the normal layout: close and clear buttons, settings-file name,
	/// guide and language messages, and restart.
	/// </summary>
	void draw_network_setting_board()
	{
		if(GUILayout.Button("Close Console", GUILayout.Height(50)))
		{
			IsHide = false;
			CMessageTranslator.getInstance().passToMainDirect("DEBUG_DISPLAY_CONSOLE", IsHide);
		}
		GUILayout.Space(16);

		// Resets the three shown buffers, msg_luacall and the counters; track info, snapshots and
		// logIO buffers are kept.
		if(GUILayout.Button("Clear Log", GUILayout.Height(50)))
		{
			msg_log = string.Empty;
			msg_error = string.Empty;
			msg_luacall = string.Empty;
			msg_warn = string.Empty;
			count_msg_log = 0;
			count_msg_warn = 0;
			count_msg_error = 0;
		}		
		GUILayout.Space(30);

		// Filled lazily from the saved USER_SETTINGS_INI, or "settings.ini" when none is saved.
		// Because it is only refilled when empty, typed text persists between frames.
		if(string.IsNullOrEmpty(strLBSetting))
		{
			strLBSetting = GlobalConfigure.get_value("USER_SETTINGS_INI");
			if(string.IsNullOrEmpty(strLBSetting))
			{
				strLBSetting = "settings.ini";
			}
		}
		GUILayout.BeginHorizontal();
		GUILayout.Label("配置文件名称:");
		strLBSetting = GUILayout.TextField(strLBSetting);
		GUILayout.EndHorizontal();
		// Only stores the name; the yellow notice tells the user a restart is needed.
		if(GUILayout.Button("载入配置文件", GUILayout.Height(40)))
		{
			GlobalConfigure.set_value("USER_SETTINGS_INI", strLBSetting);
			strSettingWarnning = "配置文件已经载入,需重新启动游戏才能生效";
		}
		// Stores an empty name, which brings back the default file on the next fill.
		if(GUILayout.Button("还原默认配置文件", GUILayout.Height(40)))
		{
			GlobalConfigure.set_value("USER_SETTINGS_INI", string.Empty);
			strSettingWarnning = "配置文件已经还原,需重新启动游戏才能生效";
		}
		if(string.IsNullOrEmpty(strSettingWarnning) == false)
		{
			GUI.color = Color.yellow;
			GUILayout.Label(strSettingWarnning);
			GUI.color = Color.white;
		}

		GUILayout.Space(30);
		if(GUILayout.Button("停止强制引导", GUILayout.Height(40)))
		{
			CMessageTranslator.getInstance().passToNet("GUIDE_MASK_STATE_CHANGE");
		}

		GUILayout.BeginHorizontal();
		if(GUILayout.Button("切换简体中文", GUILayout.Height(40)))
		{
			// The language buttons post DEBUG_CHANGE_LANGUAGE with 1 or 2.
			CMessageTranslator.getInstance().passToNet("DEBUG_CHANGE_LANGUAGE", 1);
		}
		if(GUILayout.Button("切换英文", GUILayout.Height(40)))
		{
			CMessageTranslator.getInstance().passToNet("DEBUG_CHANGE_LANGUAGE", 2);
		}
		GUILayout.EndHorizontal();

		GUILayout.Space(8);
		
		GUILayout.Space(24);
		GUI.backgroundColor = Color.green;
		if(GUILayout.Button("Game Restart", GUILayout.Height(40)))
		{
			// On scene 0 it asks the CGameVersion object to clear its version list, and
			// DontRequireReceiver keeps SendMessage quiet if no method handles it. On any other
			// scene CMainwork goes back to the start view.
			if(SceneManager.GetActiveScene().buildIndex == 0)
			{
				CGameVersion.getInstance().gameObject.SendMessage("clear_version_list", SendMessageOptions.DontRequireReceiver);
			}
			else
			{
				CMainwork.getInstance().backToStartView();
			}
		}
		GUI.backgroundColor = Color.white;
	}

	/// <summary>
	/// Static, so the typed file name outlives the component.
	/// </summary>
	private static string strLBSetting = string.Empty;

	private string strSettingWarnning = string.Empty;

	/// <summary>
	/// Loads through WWW and appends the trimmed text to m_strSettingFile. On an error the text is
	/// left unchanged and the error goes to the error buffer.
	/// </summary>
	private IEnumerator iOpenStringInPackage(string Path)
	{
		WWW www = new WWW(Path);
		yield return www;

		if(string.IsNullOrEmpty(www.error))
		{
			m_strSettingFile = m_strSettingFile + www.text.Trim();
		}
		else
		{
			LogError(www.error);
		}
	}

	/// <summary>
	/// Public entry for the same load; it appends rather than replaces.
	/// </summary>
	public void OpenStringInPackage(string Path)
	{
		StartCoroutine(iOpenStringInPackage(Path));
	}

	/// <summary>
	/// Overwrites the file with info. Errors go to Debug.LogError, which HandleLog also records
	/// once Start has registered it.
	/// </summary>
	public static void SaveStringToFile(string path, string info)
	{
		try
		{
			StreamWriter sw = new StreamWriter(path);
			sw.Write(info);
			sw.Close();
		}catch (Exception e)
		{
			Debug.LogError(e.Message);
		}
	}

	/// <summary>
	/// Returns the whole file, or an empty string on any failure, so callers cannot tell a missing
	/// file from an empty one.
	/// </summary>
	public static string OpenStringInFile(string path)
	{
		try
		{
			StreamReader sr = new StreamReader(path);
			string txt = sr.ReadToEnd();
			sr.Close();
			return txt;
		}catch (Exception e)
		{
			Debug.LogError(e.Message);
		}
		return string.Empty;
	}
}
