/*
 * Checks the app and asset-package versions against a remote server and installs or downloads
 * package updates. The server list `version.txt` is parsed into the static map
 * `mDicUpdateFileList`, which goes from pack name to its ordered entries; every later step reads
 * that map. The usual order is: `start_checkAppVersion`, then `start_get_assets_update_list` to
 * fill the map, then `start_install` to unpack newer bundled zips, then `start_update` to download
 * what each pack still lacks. Installed versions are read from files under `GlobalPath.FILE_PATH`,
 * with `"-1"` meaning the file is absent. The downloads themselves go to `CGameFileUpdate`.
 */
using System;
using System.IO;
using System.Collections;
using UnityEngine;

using System.Collections.Generic;

public class CGameVersion : MonoBehaviour {

	/// <summary>
	/// Singleton set by the first component to run `Awake`; `getInstance` returns null before that.
	/// </summary>
	private static CGameVersion g_instance;

	private static System.Collections.Generic.List<Update_File_Info> assets_update_list;
	private static List<string> update_list;

	private string local_base_version = "0";
	private string local_apk_version = "0";
	private string web_base_version = string.Empty;
	private string web_apk_version = string.Empty;
	/// <summary>
	/// Installed base version, read in `Start` and again in `resfresh`; it is `"-1"` when no base
	/// version file exists.
	/// </summary>
	private static string base_version_current = "0";

	/// <summary>
	/// Threshold for asking the user before a download: the summed sizes are divided by 1024*1024
	/// and truncated before they are compared with this value.
	/// </summary>
	public static int size_advice = 2;

	private static EVENT_ELEMENT start_update_callback = null;

	public static CGameVersion getInstance()
	{
		return g_instance;
	}
	
	public static string Version_Current{
		get{
			return base_version_current;
		}
	}

	public static void SetMaxSpeed(int maxSpeed)
	{
		CGameFileUpdate.SetMaxSpeed(maxSpeed);
	}
	
	void Start()
	{
		base_version_current = get_base_version_current();
	}
	
	/// <summary>
	/// Raises the awake event.
	/// </summary>
	void Awake()
	{
		// The first instance wins; later instances neither replace it nor destroy themselves.
		if(g_instance == null)
		{
			g_instance = this;
		}
	}


	public void start_checkAppVersion(EVENT_ELEMENT callback)
	{
		StartCoroutine(check_for_app_version(callback));
	}
	
	public void start_get_assets_update_list(EVENT_ELEMENT callback)
	{
		StartCoroutine(check_for_assets_update_list(callback));
	}
	
	public void start_install(EVENT_ELEMENT callback_check_install,  EVENT_ELEMENT callback_after_install)
	{
		StartCoroutine(check_for_install(callback_check_install, callback_after_install));
	}

	public void start_update(EVENT_ELEMENT callback)
	{
		// A snapshot of the pack names, so the chain works over a fixed array; the static
		// `checkUpdateIdx` is reset here because `invoke_update_file` advances it across
		// callbacks.
		string[] keys = new string[mDicUpdateFileList.Count];
		mDicUpdateFileList.Keys.CopyTo(keys, 0);
	
		checkUpdateIdx = 0;

		invoke_update_file(keys, callback);
	}

	public void start_install_partPackage(string partName, EVENT_ELEMENT callback, bool needAdvice)
	{
		StartCoroutine(coroutine_start_update(partName, get_part_version_current(partName), callback, needAdvice));
	}
	
	public bool checkPartPackageInUpdateFile(string partName)
	{
		if(mDicUpdateFileList != null && mDicUpdateFileList.ContainsKey(partName))
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// True only when the installed version of the pack matches one of the versions the server
	/// lists for it.
	/// </summary>
	public bool checkPartPackageExist(string partName)
	{
		if(mDicUpdateFileList.ContainsKey(partName))
		{
			string current_version = get_part_version_current(partName);
			if(current_version != "-1")
			{
				foreach(Update_File_Info info in mDicUpdateFileList[partName])
				{
					if(info.version == current_version)
					{
						return true;
					}
				}
			}
		}
		return false;
	}

	/// <summary>
	/// Walks the packs one at a time, using `checkUpdateIdx` as the shared cursor. Each pack's
	/// completion callback moves the cursor on and calls this method again. The first false result
	/// stops the chain and reports false. Running past the last key reports true.
	/// </summary>
	private void invoke_update_file(string[] keyToPackage, EVENT_ELEMENT callback)
	{
		if(checkUpdateIdx < keyToPackage.Length)
		{
			DebugConsole.Log("Invoke Update File For :"+keyToPackage[checkUpdateIdx], 1);
			EVENT_ELEMENT part_update_callback = new EVENT_ELEMENT(delegate(object e) {
				if(!(bool)e)
				{
					if(callback != null)
						callback.Invoke(false);
					return;
				}
				checkUpdateIdx ++ ;
				invoke_update_file(keyToPackage, callback);
			});
			string current_part_version = get_part_version_current(keyToPackage[checkUpdateIdx]);
			string part_name = keyToPackage[checkUpdateIdx];

			// A non-base pack with no version file on disk was never installed, so it is skipped
			// and not downloaded; the base pack is always processed.
			if(part_name != "base" && current_part_version == "-1")
			{
				DebugConsole.Log("Do not need to update Part Asset PKG:"+part_name, 1);
				checkUpdateIdx ++;
				invoke_update_file(keyToPackage, callback);
			}
			else
			{
				StartCoroutine(coroutine_start_update(part_name, current_part_version, part_update_callback, true));
			}
		}
		else
		{
			if(callback != null)
			{
				callback.Invoke(true);
			}
		}
	}
	
	/// <summary>
	/// Returns the given default for any string `int.Parse` rejects, including null and empty.
	/// </summary>
	int parseString(string str, int deafult)
	{
		try
		{
			return int.Parse(str);
		}
		catch
		{
			return deafult;
		}
	}

	IEnumerator check_for_app_version(EVENT_ELEMENT callbak)
	{
		// Check For Apk Version
		string path_apk_version = GlobalPath.ASSET_UPGRADE_PATH+GlobalPath.APK_NAME_VER + "?param=" + UnityEngine.Random.Range(0, int.MaxValue);
		DebugConsole.Log("apk version url:"+path_apk_version, 1);
		// The random query parameter gives each request a different URL. If this request fails,
		// `web_apk_version` stays empty and the comparison below fails.
		WWW www_apk_name = new WWW(path_apk_version);
		yield return www_apk_name;
		if(!string.IsNullOrEmpty(www_apk_name.error))
		{
			DebugConsole.LogError("apk version error:"+www_apk_name.error + " >> " + path_apk_version);
			CHttpHelper.SendInformationPoint(7.22f, "0", www_apk_name.error);
		}
		else
		{
			web_apk_version =  www_apk_name.text.Trim();
			CHttpHelper.SendInformationPoint(7.21f);
		}
		DebugConsole.Log("web_apk_version: " + web_apk_version, 1);
		DebugConsole.Log("VEDNOR_VER_FILE_NAME  : " + GlobalPath.APK_NAME_VER, 1);
		
		WWW www_stream_apk = new WWW(GlobalPath.PATH_STREAMINGASSETS + "/" + GlobalPath.APK_NAME_VER);
		yield return www_stream_apk;
		// `local_apk_version` stays `"0"` when the bundled version file can't be read.
		if(string.IsNullOrEmpty(www_stream_apk.error))
		{
			local_apk_version = www_stream_apk.text.Trim();
		}
		DebugConsole.Log("local_apk_version: " + local_apk_version, 1);
		
		// The comparison is by exact string, not by number: local "3" and web "3 " differ only
		// before trimming, and both are trimmed. `DebugConsole.IngoreAppVersion` bypasses the
		// check.
		if (local_apk_version != web_apk_version &&!DebugConsole.IngoreAppVersion)
		{
			callbak.Invoke(false);
			CHttpHelper.SendInformationPoint(8.1f, string.Empty + local_apk_version +";"+ web_apk_version);
			yield break;
		}
		callbak.Invoke(true);
	}
	
	
	/// <summary>
	/// Pack name mapped to its entries in server-file order; `getNeedUpdateList` relies on that
	/// order to find what follows the installed version.
	/// </summary>
	private static Dictionary<string, List<Update_File_Info>> mDicUpdateFileList = new Dictionary<string, List<Update_File_Info>>();
	
	[NoToLua]
	public IEnumerator check_for_assets_update_list(EVENT_ELEMENT callback)
	{
		{//Check For Game Assets File statistics files
			
			CHttpHelper.SendInformationPoint(7.1f);
			
			CGameFileUpdate.info_updtefile_tag = GlobalLanguage.LAN_Check_Version;
			
			string www_assets_version_list = GlobalPath.ASSET_UPGRADE_PATH + "version.txt" + "?param=" + UnityEngine.Random.Range(0, int.MaxValue);
			// A per-network setting can replace the default URL built above.
			www_assets_version_list = GlobalPath.Settings.getString(GlobalPath.Network_Selection, "HTTP_ASSET_VERSION", www_assets_version_list);
			DebugConsole.Log("asset version url:"+www_assets_version_list, 1);
			
			WWW www_assets_version = new WWW(www_assets_version_list);
			yield return www_assets_version;
			if (!string.IsNullOrEmpty(www_assets_version.error))
			{
				CHttpHelper.SendInformationPoint(7.32f, "0", www_assets_version.error);
				DebugConsole.LogError("www_assets_version error:"+ www_assets_version.error+">>"+GlobalPath.ASSET_UPGRADE_PATH);
				callback.Invoke(false);
				yield break;
			}
			DebugConsole.Log("Web Asset Version File: " + www_assets_version.text, 1);
			
			CHttpHelper.SendInformationPoint(8);
			
			// Replaces the map's contents, so all earlier entries are gone once this returns.
			parseUpdateText(www_assets_version.text, mDicUpdateFileList);
			
			if(callback != null)
			{
				callback.Invoke(true);
			}
			DebugConsole.Log("check_for_assets_update_list success ", 1);
		}
	}
	
	/// <summary>
	/// Goes through the packs one per loop pass. A pack is installed from its bundled zip when the
	/// bundled `.rev` version is higher than the installed one. The loop waits each frame until
	/// that install reports back.
	/// </summary>
	IEnumerator check_for_install(EVENT_ELEMENT callback_check_install, EVENT_ELEMENT callback_after_install)
	{
		CHttpHelper.SendInformationPoint(3.3f);
		
		string[] keyToPackage = new string[mDicUpdateFileList.Count];
		mDicUpdateFileList.Keys.CopyTo(keyToPackage, 0);
	
		for(int i = 0; i < keyToPackage.Length; i++)
		{
			string pkgName = keyToPackage[i];
			
			string filePath = string.Empty;
			
			filePath = GlobalPath.PATH_STREAMINGASSETS+ "/" + pkgName+".rev";
			
			// A pack with no `.rev` file in StreamingAssets is skipped entirely.
			WWW www_stream_base = new WWW(filePath);
			yield return www_stream_base;
			string local_pkg_version = "0";
			if ( string.IsNullOrEmpty(www_stream_base.error)) 
			{		
				local_pkg_version = www_stream_base.text.Trim();
			}
			else
			{
				DebugConsole.LogError(string.Format("PKG REV File {0} May Not Exist", pkgName));
				continue;
			}
			
			string current_pkg_version = get_part_version_current(pkgName);
			DebugConsole.Log(string.Format("current_pgk_version[{0}]:{1} " ,pkgName,current_pkg_version));
			DebugConsole.Log(string.Format("local_pkg_version[{0}]:{1} ", pkgName,local_pkg_version));
			
			// A missing installed version parses to -1 and a bad bundled one to 0. So a pack that
			// was never installed and ships rev "0" still installs, because -1 < 0.
			int int_current_pkg_version = parseString(current_pkg_version, -1);
			int int_local_pkg_version = parseString(local_pkg_version, 0);
			
			bool isloop = true;

			EVENT_ELEMENT pkg_install_callback = delegate(object e)
			{
				isloop = false;
				DebugConsole.Log(string.Format("PKG[{0}] inistall Finish ", pkgName));
			};
			
			// `callback_check_install` fires once for each pack that needs installing, before its
			// install starts.
			if(int_current_pkg_version < int_local_pkg_version)
			{
				callback_check_install.Invoke(true);
				
				CGameFileUpdate.getInstance().start_install_game(pkgName+".zip", pkg_install_callback);
			}
			else
			{
				pkg_install_callback(null);
			}
			
			// `isloop` is cleared only by the callback, either right away in the else branch or
			// when `start_install_game` finishes.
			while(isloop)
			{
				yield return null;
			}
			
		}
		
		// Called once every pack has been handled, whatever the install results were.
		callback_after_install(true);
	}
	
	public void resfresh()
	{
		base_version_current = get_base_version_current();
	}
	
	private string get_base_version_current()
	{
		return get_current_assetpackege_version("version");
	}
	
	//Return -1 For No Current File
	private string get_part_version_current(string partName)
	{
		// The base pack's version is stored in the file "version"; any other pack uses
		// "<name>_version".
		if( partName == "base")
		{
			return get_current_assetpackege_version("version");
		} 
		else
		{
			return get_current_assetpackege_version(partName + "_version");
		}
	}
	
	//Return -1 For No Current File
	private string get_current_assetpackege_version(string verFileName)
	{
		// Returns the trimmed file contents, or `"-1"` if the file doesn't exist.
		FileInfo local_assets_version_file = new FileInfo(GlobalPath.FILE_PATH+"/" + verFileName);
		
		if (local_assets_version_file.Exists)
		{
			StreamReader sw = local_assets_version_file.OpenText();
			string version = sw.ReadToEnd().Trim();
			sw.Close();
			return version;
		}
		else
		{
			return "-1";
		}
	}
	
	IEnumerator coroutine_start_update(string baseName, string baseVersion, EVENT_ELEMENT callback, bool needAdvice)
	{
		int size = 0;
		// `size` is accumulated in the units of `file_size` by `getNeedUpdateList`.
		List<string> needupdateList = getNeedUpdateList(baseName, baseVersion, mDicUpdateFileList, ref size);
		
		// A null list means bad arguments or a pack missing from the map, and is reported as
		// failure.
		if(needupdateList == null)
		{
			if(callback != null)
			{
				callback.Invoke(false);
			}
			yield break;
		}
		
		// An empty list means the pack is already at the server's last version.
		if(needupdateList.Count == 0)
		{
			if(callback != null)
			{
				callback.Invoke(true);
			}
			yield break;
		}
		
		
		
		// Truncating division: 3,500,000 becomes 3, which is above the default `size_advice` of 2
		// and so triggers the prompt when `needAdvice` is set.
		size = (int)(size/(1024.0f*1024.0f));
		if (size > size_advice && needAdvice)
		{
			EventDelegate.Callback showboxcallback = delegate()
			{
				// The download starts only if the user confirms the message box; otherwise
				// `callback` is never invoked.
				CGameFileUpdate.getInstance().start_update_file(needupdateList, callback);
			};
			
			CMessageBox.show(string.Format(GlobalLanguage.LAN_UPDATE_TIPS, size), GlobalLanguage.LAN_Start_Update, showboxcallback);
		}
		else
		{
			CGameFileUpdate.getInstance().start_update_file(needupdateList, callback);
		}
	}
	
	private void version_start_update_file()
	{
		if(update_list != null)
		{
			CGameFileUpdate.getInstance().start_update_file(update_list, start_update_callback);
		}
	}
	
	private void clear_version_list()
	{
		CMessageBox.close();
	}
	#region Utility
	
	/// <summary>
	/// Maps an update name back to its MD5. "ui_5" looks up pack "ui", version "5". A name without
	/// '_', such as "12", is the base pack's version "12". Unknown names give an empty string.
	/// </summary>
	public static string GetMd5BaseFileName(string fileName)
	{
		if(string.IsNullOrEmpty(fileName) || mDicUpdateFileList == null)
		{
			return string.Empty;
		}
		
		string partName = string.Empty;
		string version = string.Empty;
		
		if(fileName.IndexOf('_') >= 0)
		{
			string[] splitBaseName = CDataTranslator.StringToCountArray(fileName, 2, '_');
			partName = splitBaseName[0].Trim();
			version = splitBaseName[1].Trim();
			
		}
		else
		{
			partName = "base";
			version = fileName.Trim();
		}
		
		if(mDicUpdateFileList.ContainsKey(partName))
		{
			List<Update_File_Info> list =  mDicUpdateFileList[partName];
			
			for(int i = 0; i < list.Count; i++)
			{
				if(list[i].version == version)
				{
					return list[i].file_md5;
				}
			}
		}
		
		return string.Empty;
	}
	
	/// <summary>
	/// Shared cursor for `invoke_update_file`; it is static, so all instances share it.
	/// </summary>
	private static int checkUpdateIdx = 0;
	
	private void parseUpdateText(string text, Dictionary<string, List<Update_File_Info>> mdic)
	{
		// With empty text the method returns before clearing, so the existing map is kept.
		if(string.IsNullOrEmpty(text) || mdic == null)
		{
			return ;
		}
		mdic.Clear();
		StringReader sr = new StringReader(text);
		string temp_str = string.Empty;
	
		string baseName = string.Empty;
		while ((temp_str = sr.ReadLine()) != null)
		{
			temp_str = temp_str.Trim();
			if (temp_str != string.Empty)
			{
				// A line with '=' and a non-empty left side starts a new pack section. Lines that
				// come before any section are ignored. A repeated pack name makes `Dictionary.Add`
				// throw.
				if(temp_str.IndexOf("=") >= 0)
				{
					string[] splitString = CDataTranslator.StringToCountArray(temp_str, 2, '=');
					if(!string.IsNullOrEmpty(splitString[0].Trim()))
					{
						baseName = splitString[0].Trim();
						mdic.Add(baseName, new List<Update_File_Info>());
						continue;
					}
				}
				
				if(!string.IsNullOrEmpty(baseName))
				{
					// The file path is the text between the first '-' and the last ':' of the
					// line.
					string file_path = temp_str.Substring(temp_str.IndexOf('-')+1);
					file_path = file_path.Substring(0, file_path.LastIndexOf(':'));
					
					// The second and third comma-separated fields of the line are its version and
					// its MD5.
					string[]  splitString = CDataTranslator.StringToCountArray(temp_str, 3, ',');
					int version = parseString(splitString[1].Trim(), 0);
					string md5 = splitString[2].Trim();
					
					mdic[baseName].Add(Update_File_Info.create(file_path, version, md5));
				}
			}
		}
		sr.Close();
	}
	
	/// <summary>
	/// Returns the update names that come after `baseCurrentVersion` in the pack's list, adding
	/// their sizes to `size`. With versions 1, 2, 3 and current "2", only "3" is returned (or
	/// "ui_3" for pack "ui").
	/// </summary>
	private List<string> getNeedUpdateList(string baseName, string baseCurrentVersion, Dictionary<string, List<Update_File_Info>> mdic, ref int size)
	{
		if(string.IsNullOrEmpty(baseName) || string.IsNullOrEmpty(baseCurrentVersion) || mdic == null)
		{
			DebugConsole.LogError("getNeedUpdateList Param Error:" + baseName+"  |  " + baseCurrentVersion);
			return null;
		}
		
		// A pack missing from the server list is bad input too.
		if(!mdic.ContainsKey(baseName))
		{
			DebugConsole.LogError("Update Map Did not contain Key:" + baseName);
			return null;
		}
		
		List<Update_File_Info> list = mdic[baseName];
		List<string> map = new List<string>();
		bool bStart = false;
		string message = string.Format("Need Update Map List [{0}][{1}]:\n", baseName, baseCurrentVersion);
	
		for(int i = 0; i < list.Count; i++)
		{
			if(bStart)
			{
				size += list[i].file_size;
				message +=string.Format("\t{0} | {1}", list[i].version , list[i].file_size);
				if(baseName == "base")
				{
					map.Add(list[i].version);
				}
				else
				{
					map.Add(baseName +"_" + list[i].version);
				}
			}
			else if(list[i].version == baseCurrentVersion)
			{
				bStart = true;
			}
		}
		// If the current version isn't in the list (for example `"-1"`), every entry is returned:
		// versions 1, 2, 3 with current "7" yield all three.
		if(!bStart)
		{
			for(int i = 0; i < list.Count; i++)
			{
				message +=string.Format("\t{0} | {1}", list[i].version , list[i].file_size);
				size += list[i].file_size;
				if(baseName == "base")
				{
					map.Add(list[i].version);
				}
				else
				{
					map.Add(baseName +"_" + list[i].version);
				}
			}
		}
		
		DebugConsole.Log(message);
		
		return map;
	}
	#endregion
}
