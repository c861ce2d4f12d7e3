/*
 * Drives a simpler startup update flow built on a key=value version table in `version.txt`.
 * `Awake` loads the local table, creating it from `sourceVersion` if it is missing. Then `Update`
 * waits for the first double-tap and starts the web check. If the server's version matches, the
 * game scene loads. Otherwise the server table is diffed against the local one into update and
 * delete tables, and `CAssetUpdateManager` starts. `m_isGettingVersion` blocks overlapping checks,
 * and each error offers a retry through `checkForWebVersion`.
 */
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The CVersionManager manage the version of the game,and if it needs update the game.
/// </summary>
public class CVersionManager : MonoBehaviour {
	/// <summary>
	/// 当前版本号
	/// </summary>
	public UILabel label;
	/// <summary>
	/// 提示信息
	/// </summary>
	public UILabel label_info;
	/// <summary>
	/// 本地资源版本表
	/// </summary>
	public Dictionary<string,string> table_localAssetVer;
	public Dictionary<string,string> table_webAssetVer;
	public Dictionary<string,string> table_updateAsset;
	public Dictionary<string,string> table_deleteAsset;
	
	private List<string> list_assetToLoad;
	private List<string> list_assetToDelete;
	
	/// <summary>
	/// 原始版本
	/// </summary>
	public string sourceVersion = "1.00";
	
	/// <summary>
	/// Set while a web check is in flight; every exit path of the coroutines clears it.
	/// </summary>
	private bool m_isGettingVersion= false;
	/// <summary>
	/// 最新版本
	/// </summary>
	private string m_web_version = string.Empty;
	private string m_current_version = string.Empty;
	
	/// <summary>
	/// 本地版本
	/// </summary>
	public string CurrentVersion
	{
		get{return m_current_version;}
	}
	
	public List<string> ListAssetToLoad{
		get{return list_assetToLoad;}
	}
	public List<string> ListAssetToDelete{
		get{return list_assetToDelete;}
	}
	
	public static CVersionManager Instance;
	public bool isStart = false;
	
	void Awake()
	{
		if (Instance == null)
		{
			Instance=this;
		}
		
		// Runs in `Awake` so `CurrentVersion` and `table_localAssetVer` are ready before `Start`
		// and `Update`.
		m_current_version = getCurrentVersion();
		
		if(label != null)
		{
			label.text = "version_"+ m_current_version;
		}
	}
	
	void Start()
	{
		DebugConsole.Log ("正在检查更新");
		UIDownLoadSlider.Instance.setActive (false);
	}
	
	void Update()
	{
		CTimer.getInstance().onUpdate();
		// `isStart` makes the first double-tap the only one that starts a check.
		if(!isStart && InputMotion.DeviceInputDoubleDown(0))
		{
			isStart = true;
			label_info.gameObject.SetActive(false);
			checkForWebVersion();
		}
	}

	public string getCurrentVersion()
	{
		FileInfo file = new FileInfo(GlobalPath.FILE_PATH + "/version.txt");
		string curVersion = sourceVersion;
		
		table_localAssetVer = new Dictionary<string,string>();
		//开始读取本地版本文件
		if(file.Exists){
			// An existing file must contain a "version" key; otherwise the dictionary indexer
			// below throws.
			StreamReader sr = new StreamReader(file.FullName);
			StringReader sr2 = new StringReader(sr.ReadToEnd());
			
			table_localAssetVer = CFileTable.getFileTable(sr2);
			curVersion = table_localAssetVer["version"];
			
			sr2.Close();
			sr2.Dispose();
			sr.Close();
			sr.Dispose();
		}
		else{
			// The first run writes "version=<sourceVersion>" so that later runs read the same
			// table.
			StreamWriter sw = file.CreateText();
			sw.WriteLine("version=" + sourceVersion);
			table_localAssetVer.Add("version",sourceVersion);
			
			curVersion = sourceVersion;
			sw.Close();
			sw.Dispose();
		}
		
		return curVersion;
	}
	
	public void checkForWebVersion()
	{
		// Repeated calls, such as from the retry buttons, do nothing while a check is running.
		if(m_isGettingVersion){
			return;
		}
		m_isGettingVersion = true;
		string _path = GlobalPath.ASSET_UPGRADE_PATH + "version/version.php";

		StartCoroutine(IcheckForWebVersion(_path));

	}
	
	private IEnumerator IcheckForWebVersion(string _path)
	{
		
		WWW www= new WWW(_path);
		yield return www;

		if(www.error != null)
		{
			m_isGettingVersion = false;
			DebugConsole.Log(www.error);
			CMessageBox.getInstance().showMessageBox("请求错误：无法获取版本号","重新获取",new EventDelegate.Callback(checkForWebVersion));
			www.Dispose();
		}else if(www.text == string.Empty){
			m_isGettingVersion = false;
			www.Dispose();
			CMessageBox.getInstance().showMessageBox("版本错误:空的版本号","重新获取",new EventDelegate.Callback(checkForWebVersion));
		}else{
			m_web_version = www.text;
			
			DebugConsole.Log("最新版本:"+m_web_version);

			//检查版本
			if(CurrentVersion!=m_web_version){
				// Any text different from `CurrentVersion`, newer or older, triggers an update.
				DebugConsole.Log("正在请求更新....");
				StartCoroutine(downloadAssetTable(GlobalPath.ASSET_UPGRADE_PATH+"version/version.txt"));
			}else{
				m_isGettingVersion = false;
				// Equal versions clear the guard and load scene 1 through `CTimer`.
				CTimer.getInstance().addTimer(1, StartGame);
			}
			www.Dispose();
		}
		
	}

	void StartGame(object e)
	{
		Application.LoadLevel(1);
	}

	private IEnumerator downloadAssetTable(string _path_file)
	{
		WWW www = new WWW(_path_file);
		yield return www;
		if(www.error != null)
		{
			m_isGettingVersion = false;
			DebugConsole.Log(www.error);
			CMessageBox.getInstance().showMessageBox("更新错误：无法获取更新列表","重新请求",new EventDelegate.Callback(checkForWebVersion));
			www.Dispose();
		}else{
			// The flag is cleared once the table is built, before the asset update runs.
			if(www.text != string.Empty)
			{
				updateVersionTable(www.text);

				m_isGettingVersion = false;//检查完成
				DebugConsole.Log("开始更新资源");
				UIDownLoadSlider.Instance.setActive(true);
				CAssetUpdateManager.getInstance().startAssetUpdate();
			}else{
				m_isGettingVersion = false;
				CMessageBox.getInstance().showMessageBox("更新错误：空的更新列表 ","重新请求",new EventDelegate.Callback(checkForWebVersion));
			}
			
			www.Dispose();
		}
		
	}

	private void updateVersionTable(string _versiontabletext)
	{
		// With local {version=1, a=1, b=1} and web {version=2, a=2, c=1}, `table_updateAsset`
		// becomes {a=2, c=1} and `table_deleteAsset` becomes {b=1}.
		table_webAssetVer = new Dictionary<string,string>();
		StringReader _sr = new StringReader(_versiontabletext.Trim());
		table_webAssetVer = CFileTable.getFileTable(_sr);
		_sr.Close();
		
		table_deleteAsset = new Dictionary<string,string>();
		table_updateAsset = new Dictionary<string,string>();

		foreach(KeyValuePair<string,string> item in table_webAssetVer)
		{
			string key = item.Key;
			string webVersion = item.Value;
			key.Trim();
			webVersion.Trim();
			// The "version" key never goes into the update table.
			if(key == "version")
			{
				continue;
			}
			if(table_localAssetVer.ContainsKey(key) )
			{
				string localVersion=table_localAssetVer[key];
				if(localVersion != webVersion){
					table_updateAsset.Add(key,webVersion);
				}
			}else{
				table_updateAsset.Add(key,webVersion);
			}
			
		}
		
		//检查要删除的文件
		foreach(KeyValuePair<string,string> item in table_localAssetVer)
		{
			// Local keys missing from the web table, including "version" if the server table lacks
			// it, are queued for deletion.
			string key=item.Key;
			 string localVersion=item.Value;
			key.Trim();
			localVersion.Trim();
			if(!table_webAssetVer.ContainsKey(key) )
			{
				table_deleteAsset.Add(key,localVersion);
			}
		}
	}
	
	public void updateLocalVersion( )
	{
		if(table_localAssetVer != null)
		{
			FileInfo file = new FileInfo(GlobalPath.FILE_PATH + "/version.txt");
			// `CreateText` truncates the file, so the whole table is rewritten from
			// `table_localAssetVer` as key=value lines.
			StreamWriter sw = file.CreateText();
			foreach(KeyValuePair<string,string> item in table_localAssetVer)
			{
				string key = item.Key;
				string version = item.Value;
				string line = key +"="+ version;
				sw.WriteLine(line);
			}
			sw.Close();
			sw.Dispose();
		}
	}
}
