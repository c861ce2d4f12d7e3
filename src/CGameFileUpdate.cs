/*
 * Downloads asset package zips, checks each against an expected MD5, unpacks it through the native
 * FYPatchDLL unzipper into a cache folder, and applies a "version" manifest of add, modify and
 * delete entries to the game's file folder. The public start_* methods run the heavy work on a
 * CMyThread worker while a coroutine waits for it, then pass a boolean to the caller's callback.
 * The steps inside one install run in a fixed order: unzip into the cache, read the manifest into
 * m_dic_files and m_lst_folders, create folders, apply the file entries, then delete the cache.
 * Progress and status live in static fields that the worker and the native unzip callbacks write
 * and the update view reads every frame.
 */
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using AOT;
using UnityEngine;

public class CGameFileUpdate : MonoBehaviour
{
	/// <summary>
	/// Status text shown by the update view; the worker overwrites it at each stage.
	/// </summary>
	public static string info_updtefile_tag = string.Empty;
	private static CGameFileUpdate g_instance;
	/// <summary>
	/// Replaced on each download_zip call, so the progress and speed getters read whichever
	/// downloader was created last.
	/// </summary>
	private static WebDownloader downloader;
	

	/// <summary>
	/// Manifest file entries keyed by relative path, filled by create_update_file_dic and consumed
	/// by handle_zipfile.
	/// </summary>
	private Dictionary<string, FILE_TYPE> m_dic_files;
	/// <summary>
	/// Manifest folder entries, created by check_folder before any file is written.
	/// </summary>
	private List<string> m_lst_folders;

	private int zip_unzip_per_frame = 5;
	private int zip_handle_per_frame = 40;
	private static float progress_single = 0;
	private static float zip_progress_download = 0;// 服务器返回的下载进度
	private static float zip_progress_total = 0;
	private static float zip_progress_single = 0;
	private static float zip_progress_handle = 0;
	private static string zip_progress_file = string.Empty;
	private static float zip_progress_base = 0;
	/// <summary>
	/// Millisecond TickCount mark shared by every set_duration_start/get_duration_over pair, so a
	/// nested start moves it for the outer measurement too.
	/// </summary>
	private static int m_start_mark_time = 0;

	/// <summary>
	/// Signature matched by the two static native progress callbacks.
	/// </summary>
	private delegate string CALLBACK_UNZIP_PROGRESS(int p1, int p2, string filename);

	private enum FILE_TYPE
	{
		MODIFY, DELETE, ADD, UNKNOW
	};

	// 获取 下载进度
	public static float Download_Progress_ZIP
	{
		// Reads the live downloader's progress, or 0 before any download has started.
		get {
			if (downloader != null)
				return downloader.Progress;// 服务器返回的下载进度
			return 0;
		}
	}

	// 获取 下载速度
	public static float Download_Speed
	{
		// Returns -1 when no downloader exists; the update view treats any negative value as "not
		// downloading" and hides the speed text.
		get {
			if (downloader != null)
				return downloader.Speed;
			return -1f;
		}
	}

	/// <summary>
	/// Once a downloader exists this reports its progress, so progress_single set during unzip and
	/// file handling only shows before the first download.
	/// </summary>
	public static float Single_Progress { get { 
			if (downloader != null)
				return downloader.Progress;// 服务器返回的下载进度
			return progress_single; } }
	/// <summary>
	/// Average of three stages: for example, download 1, unzip total 1 and handling 0.5 give 2.5 /
	/// 3 ≈ 0.83.
	/// </summary>
	public static float Total_Progress { get { return (Download_Progress_ZIP + zip_progress_total + zip_progress_handle) / 3; } }
	/// <summary>
	/// Average of unzip and file-handling progress, used by the view while the base game installs.
	/// </summary>
	public static float Install_Progress { get { return (zip_progress_total + zip_progress_handle) / 2; } }
	private string unzip_password {get { return string.Empty; }}
	/// <summary>
	/// 4096 * 100 = 409600 bytes, handed to fy_unzip_init.
	/// </summary>
	private int unzip_buffersize { get { return 4096 * 100; } }

	// 字符串 到 FILE_TYPE 枚举类型
	private FILE_TYPE stringToEnum(string str)
	{
		// Maps the manifest's first column; anything other than A, D or M becomes UNKNOW, which
		// handle_zipfile skips.
		switch (str)
		{
		case "A":
			return FILE_TYPE.ADD;
		case "D":
			return FILE_TYPE.DELETE;
		case "M":
			return FILE_TYPE.MODIFY;
		default:
			return FILE_TYPE.UNKNOW;
		}
	}

	// 获取唯一实例
	public static CGameFileUpdate getInstance()
	{
		if (g_instance == null)
		{
			g_instance = new CGameFileUpdate();
		}
		return g_instance;
	}

	private void Awake() {
		// clear memory on start
		System.GC.Collect();
		Resources.UnloadUnusedAssets();
		// The scene component replaces any earlier instance and becomes what getInstance returns.
		g_instance = this;
	}

	/// <summary>
	/// Puts the progress fields back to zero; thread_update_file does the same for each package.
	/// </summary>
	public static void ResetProgress()
	{
		progress_single = 0;
		zip_progress_download = 0;
		zip_progress_total = 0;
		zip_progress_single = 0;
		zip_progress_handle = 0;
		zip_progress_base = 0;
	}

	// 设置 最大下载速度
	public static void SetMaxSpeed(int maxSpeed)
	{
		if (downloader != null)
		{
			downloader.setMaxSpeed(maxSpeed);
		}
	}

	// 创建 更新文件 字典<file , modify type>
	public int create_update_file_dic(string path)
	{
		// The first line is skipped, and each later line is split on spaces into a type code, an
		// entry kind ("d" folder or "f" file) and a relative path. For example, "M f data/a.txt"
		// stores data/a.txt as MODIFY, and "A d data" queues the folder data. Returns 1 when the
		// file is missing or empty, leaving the previous collections untouched, and 0 otherwise.
		FileInfo t_file = new FileInfo(path);
		if (!t_file.Exists)
		{
			DebugConsole.LogWarn(string.Format("unzip :zip file [{0}] not exist! ", path));
			return 1;
		}

		StreamReader sr = t_file.OpenText();
		string context = sr.ReadToEnd();
		sr.Dispose();
		sr.Close();
		if (context == null || context == string.Empty)
		{
			return 1;
		}

		m_dic_files = new Dictionary<string, FILE_TYPE>();
		m_lst_folders = new List<string>();
		StringReader text = new StringReader(context);
		string newLine = string.Empty;
		// The header line is read only to move past it.
		string first = text.ReadLine();
		while ((newLine = text.ReadLine()) != null)
		{
			if (newLine != string.Empty)
			{
				string[] line_item = newLine.Split(new[] {' '}, StringSplitOptions.RemoveEmptyEntries);

				// Lines with fewer than three tokens are ignored.
				if (line_item.Length < 3) continue;

				if (line_item[1] == "d")
				{
					m_lst_folders.Add(line_item[2]);
				}
				else if (line_item[1] == "f")
				{
                    // For a duplicate file path the first entry wins, unless the later line is an
                    // add, which overrides it.
                    if (m_dic_files.ContainsKey(line_item[2]))
                    {
                        if (line_item[0] == "A")
                        {
                            m_dic_files[line_item[2]] = stringToEnum(line_item[0]);
                        }
                    }
                    else
                    {
						m_dic_files.Add(line_item[2], stringToEnum(line_item[0]));
                    }
				}
			}
		}
        return 0;
	}

	// 检察 文件是否存在
	private bool check_file_exist(string path)
	{
		FileInfo tFile = new FileInfo(path);
		if (tFile.Length > 0)
		{
			return tFile.Exists;
		}

		tFile.Delete();
		return false;
	}




	// 安装 游戏
	private int install_zip(string ZipFilePath)
	{
		// Returns 0 on success, -3 when the zip is missing, the unzip error code when unpacking
		// fails, and -4 when the manifest can't be read, in which case the cache is removed first.
		// The zips handled here sit inside the cache folder, so the final cleanup deletes them
		// too.
		DebugConsole.Log("install_zip -- begin install zipfile : " + ZipFilePath);
		string zipfilePath = GlobalPath.FILE_CACHE_PATH;
		string filePath = GlobalPath.FILE_PATH + "/";
        int ret = 0;

		FileInfo t_file = new FileInfo(ZipFilePath);
		if (!t_file.Exists)
		{
			DebugConsole.LogWarn(string.Format("install_unzip -- zip file{0} not exist! ", ZipFilePath));
			return -3;
		}

		info_updtefile_tag = GlobalLanguage.LAN_Install_Game;

        if ((ret = unzip_file(ZipFilePath, zipfilePath)) != 0)
        {
            return ret;
        }
		DebugConsole.Log ("install_zip -- loading version");
        // Reads the manifest named "version" that was unpacked from the zip.
        if(create_update_file_dic(zipfilePath + "version") != 0)
		{
			deleteCacheFolder(new DirectoryInfo(zipfilePath));
			return -4;
		}

		// Folders are created before the file entries so that moves and patches have a parent
		// directory.
		check_folder(filePath);

		DebugConsole.Log("install_zip -- handling zipfile");
        // handle_zipfile returns nothing, so failures on single files don't change the 0 result.
        handle_zipfile(zipfilePath, filePath);

		// clean cache file
		DebugConsole.Log("install_zip -- delete cache folder");
		deleteCacheFolder(new DirectoryInfo(zipfilePath));

		DebugConsole.Log ("install_zip -- install game thread end");
		return 0;
	}

	private int thread_intall_game(object e)
	{
		// 阶段点，方便log分析
		CHttpHelper.SendInformationPoint(3.7f);

		string zipFile = GlobalPath.FILE_CACHE_PATH + e.ToString();
		string cachefolder = GlobalPath.FILE_CACHE_PATH;
		
		DebugConsole.Log ("running in thread");
		string filePath = GlobalPath.PATH_DATA;
		string fileName = "assets/" + e.ToString();

        info_updtefile_tag = GlobalLanguage.LAN_Init_Asset; 
		CHttpHelper.SendInformationPoint(4.0f);

		// Extracts only the entry "assets/<pkg>" from the archive at PATH_DATA into the cache;
		// that extracted zip is then installed like an update.
		unzip_file(filePath, cachefolder, true, fileName);
		zipFile = cachefolder + e.ToString();
		CHttpHelper.SendInformationPoint(5.0f);

		// unzip_file resets the shared mark again, so the duration reported on success counts from
		// that later point.
		set_duration_start("intall_game_unzip_base start");

		// 解压 游戏文件
		int iInstallRet = install_zip(zipFile);
		// A failure sends the install code, and a success sends the elapsed milliseconds.
		if (iInstallRet != 0)
		{
			CHttpHelper.SendInformationPoint(5.2f, "0", iInstallRet.ToString());
		}
		else
		{
			CHttpHelper.SendInformationPoint(5.1f, "0", get_duration_over("intall_game_unzip_base start").ToString());
		}
		return iInstallRet;
	}

	// 启动 安装游戏协程
	public void start_install_game(string pkgName, EVENT_ELEMENT callback)
	{
		CHttpHelper.SendInformationPoint(3.5f);
		StartCoroutine(coroutine_start_install_game(pkgName, callback));
	}

	// 安装游戏协程
	IEnumerator coroutine_start_install_game(string pkgName, EVENT_ELEMENT callback)
	{
		CHttpHelper.SendInformationPoint(3.6f);
		DebugConsole.Log ("start_install_game begin");
		// The worker's int result becomes thread.retcode once check_run_end finishes.
		CMyThread thread = new CMyThread();
		thread.start(thread_intall_game, pkgName);
		yield return StartCoroutine(thread.check_run_end());

		CHttpHelper.SendInformationPoint(6.0f);
		if (callback != null)
		{
			// Passes false when the install returned 0 and true for any error code, the opposite
			// sense of the update coroutine's callback.
			callback((thread.retcode == 0) ? false : true);
		}

		DebugConsole.Log ("start_install_game end");
	}

	// 启动 更新游戏资源协程
	public void start_update_file(List<string> zipList, EVENT_ELEMENT callback)
	{
		CHttpHelper.SendInformationPoint(9.0f);
		StartCoroutine(coroutine_start_update_file(zipList, callback));
	}

	// 更新游戏资源协程
	IEnumerator coroutine_start_update_file(List<string> zipList, EVENT_ELEMENT callback)
	{
		DebugConsole.Log ("start_update_file");
		CHttpHelper.SendInformationPoint(9.1f);
		CMyThread thread = new CMyThread();
		thread.start(thread_update_file, zipList);
		yield return StartCoroutine(thread.check_run_end());

		// 阶段点，方便log分析
		if (thread.retcode == 0)
		{
			CHttpHelper.SendInformationPoint(12f);
		}
		else
		{
			CHttpHelper.SendInformationPoint(13f, "0", thread.retcode.ToString());
		}

		if (callback != null)
		{
			// true means every package was downloaded, verified and installed.
			callback((thread.retcode == 0) ? true : false);
		}

		DebugConsole.Log ("start_update_file end");
	}

	// 检查 缓存文件夹的存在
	private void checkCacheFolder(string url)
	{
		DirectoryInfo folder = new DirectoryInfo(url);
		if (!folder.Exists)
		{
			folder.Create();
		}
	}

	// 获取 包名
	private string getPKGName(string text)
	{
		// Returns the text before the last slash: "base/ui/pack" gives "base/ui", and a name with
		// no slash gives an empty string.
		int index = text.LastIndexOf('/');
		if (index > -1)
		{
			return text.Substring(0, index);
		}
		return string.Empty;
	}

	// 线程 更新文件
	private int thread_update_file(object obj)
	{
		CHttpHelper.SendInformationPoint(9.2f);
		// Each entry is a relative package name without extension; the same name addresses both
		// the server file and the cache file.
		List<string> zipList = obj as List<string>;
		string webPath = GlobalPath.ASSET_UPGRADE_PATH;
		string cachezipPath = GlobalPath.FILE_CACHE_PATH;


		int iRet = 0;
		int conut = 0;
		// Failed downloads and MD5 mismatches decrement i, so the loop retries the same package;
		// only an install error leaves the loop early.
		for (int i = 0; i < zipList.Count; i++)
		{
			string pkgName = getPKGName(zipList[i]);
			// Per-package reset so the bars start from zero for each package.
			zip_progress_download = 0;
			zip_progress_total = 0;
			progress_single = 0;
			zip_progress_handle = 0;

			// 下载游戏
			string webNewPath = webPath + zipList[i] + ".zip";
			string cacheZip = cachezipPath + zipList[i] + ".zip";

			info_updtefile_tag = GlobalLanguage.LAN_Start_Download + string.Format("  [{0}/{1}]  ", i + 1, zipList.Count);

			checkCacheFolder(cachezipPath);

			iRet = download_zip(webNewPath, cachezipPath);
			if (iRet != 0)
			{
				CHttpHelper.SendInformationPoint(10.1f, "0", string.Format("{0} | {1}", zipList[i], iRet.ToString()));

				DebugConsole.Log(string.Format("download zip file[{0}] fail at path:{1}", zipList[i], webNewPath));

				string tmp = zipList[i];
				// Retries this package on the next pass.
				i--;
				// After more than ten consecutive failures, the partial zip is deleted and webPath
				// switches to a backup host's address when one answers. Only a verified download
				// clears the counter, so every later failure also takes this branch.
				if (++conut > 10)
				{
					FileInfo file = new FileInfo(cacheZip);
					if (file.Exists)
					{
						file.Delete();
                        DebugConsole.LogError("Delete Fail of download zip at:" + cacheZip, 2, string.Empty, string.Empty);
					}

					// 如果主站点下载失败，则尝试从备用站点找一个可用ip下载
					string newIP = string.Empty;
					if (CHttpHelper.GetQuickIPInHost(GlobalPath.GetBackupUpgradeURLHostName(), ref newIP))
					{
						webPath = GlobalPath.ParseBackupUpgradeURL(newIP);
						DebugConsole.LogError("New webassetPath:" + webPath, 2, string.Empty, string.Empty);
					}
					else
					{
						DebugConsole.LogError("Not Backup ULR to Download Asset:" + webNewPath, 2, string.Empty, string.Empty);
					}
				}
				else
				{
					UnityEngine.Debug.LogError(string.Format("TryTime({0}) Try to DownLoad file<{1}.zip> at: {2}", conut, tmp, webNewPath));
				}
			}
			else
			{
				// 检查文件MD5，检查 如果不一致则可能是文件没下载完整或者服务装包被修改
				string newMd5 = Helper.GetMD5HashFromFile(cacheZip);
				string oldMd5 = CGameVersion.GetMd5BaseFileName(zipList[i]);

				// An empty expected MD5 skips the check. A mismatch deletes the file, retries the
				// package and switches to the backup host like a download failure, but doesn't
				// count toward the ten-failure limit.
				if (newMd5 != oldMd5 && oldMd5 != string.Empty)
				{
					UnityEngine.Debug.LogError(string.Format("Upgrade file md5 Not Different , Use Backup ULR for Download>> file:{0}  currentFileMD5:{1}  webFileMdD5:{2} ",zipList[i],newMd5,oldMd5));
					CHttpHelper.SendInformationPoint(10.2f, "0", string.Format("{0} | {1} | {2} | {3}", iRet.ToString(), zipList[i], newMd5, oldMd5));

					FileInfo file = new FileInfo(cacheZip);
					if (file.Exists)
					{
						file.Delete();
					}

					i -= 1;//重新下载该资源

					string newIP = string.Empty;
					if (CHttpHelper.GetQuickIPInHost(GlobalPath.GetBackupUpgradeURLHostName(), ref newIP))
					{
						DebugConsole.LogError("Get Quick IP Adress In MD5 Test Fial:" + newIP, 2, string.Empty, string.Empty);
						webPath = GlobalPath.ParseBackupUpgradeURL(newIP);
					}
					else
					{
						DebugConsole.LogError("Not Backup ULR to Download Asset:" + webNewPath, 2, string.Empty, string.Empty);
					}
				}
				else
				{
					CHttpHelper.SendInformationPoint(10.0f);
					// A verified download points webPath back at the primary server and clears the
					// failure count for the next package.
					webPath = GlobalPath.ASSET_UPGRADE_PATH;

					conut = 0;

					// An install error aborts the whole list and returns the install code.
					iRet = install_zip(cacheZip);
					if (iRet != 0)
					{
						CHttpHelper.SendInformationPoint(11.1f, "0", iRet.ToString());
						return iRet;
					}
					else
					{
						CHttpHelper.SendInformationPoint(11.0f);
					}
				}
			}
		}
		if(zipList.Count == 0)
		{
			info_updtefile_tag = GlobalLanguage.LAN_Ugrade_Finish;
		}
		// Final values make both bars read complete; zip_progress_total is set to 2 here.
		zip_progress_total = 2f;
		zip_progress_download = 1f;
		progress_single = 1f;
		zip_progress_handle = 1;
		info_updtefile_tag = GlobalLanguage.LAN_Start_Init;
		return 0;
	}

	/// <summary>
	/// Creates a new downloader and stores it in the static field so the getters report on it, then
	/// waits on SyncDownLoad; a nonzero result is logged and returned.
	/// </summary>
	int download_zip(string web_path, string savefilepath)
	{
		int retcode = 0;
		downloader = new WebDownloader();
		DebugConsole.Log("DownLoad Asset:" + web_path, 1);
		downloader.download(web_path, savefilepath, false);
		if ((retcode = downloader.SyncDownLoad(this, true)) != 0)
		{
			DebugConsole.LogError(downloader.GetErrMsg());
		}
		return retcode;
	}

	// 删除 缓存文件夹
	private int deleteCacheFolder(DirectoryInfo di)
	{
		// Removes depth-first: files, then each subfolder recursively, then the folder itself; a
		// missing folder returns 0.
		if (!di.Exists) return 0;

		FileInfo[] fs = di.GetFiles();
		for (int j = 0; j < fs.Length; j++)
		{
			fs[j].Delete();
		}

		DirectoryInfo[] dis = di.GetDirectories();
		for (int i = 0; i < dis.Length; i++)
		{
			deleteCacheFolder(dis[i]);
		}

		di.Delete();
		return 0;
	}

	// 检查 文件夹的存在
	private void check_folder(string headPath)
	{
		// Uses the folder list from create_update_file_dic, so it must follow a successful
		// manifest read.
		if (m_lst_folders == null || m_lst_folders.Count <= 0) return;
		for (int i = 0; i < m_lst_folders.Count; i++)
		{
			// Entries that resolve outside headPath, such as "../x", are logged and skipped.
			if (!is_inside_folder(headPath, m_lst_folders[i]))
			{
				DebugConsole.LogWarn(string.Format("check folder :folder [{0}] is outside [{1}]! ", m_lst_folders[i], headPath));
				continue;
			}
			DirectoryInfo folder = new DirectoryInfo(headPath + m_lst_folders[i]);
			if (!folder.Exists)
			{
				folder.Create();
			}
		}
	}

	/// <summary>
	/// The attribute marks these static methods as callable from native code in AOT (IL2CPP)
	/// builds.
	/// </summary>
	[MonoPInvokeCallback(typeof(CALLBACK_UNZIP_PROGRESS))]
	public static void on_unzip_progress(int p1, int p2, string filename)
	{

		// Native progress arrives in units of 1/10000, so p1 = 2500 becomes 0.25.
		zip_progress_total = (float)p1 / 10000;
		zip_progress_single = (float)p2 / 10000;
		progress_single = zip_progress_single;
		zip_progress_file = filename;
	}

	[MonoPInvokeCallback(typeof(CALLBACK_UNZIP_PROGRESS))]
	public static void on_unzip_base_prgoress(int p1, int p2, string filename)
	{


		// Used while extracting the embedded package; it only sets zip_progress_total to -1, which
		// lowers Install_Progress during that extraction.
		zip_progress_total = -1;

	}

	private static void set_duration_start(string info)
	{
		DebugConsole.Log(info);
		m_start_mark_time = System.Environment.TickCount;
	}

	private static int get_duration_over(string info)
	{

		// TickCount is in milliseconds, and Math.Abs keeps the result non-negative.
		int _dur_time = Math.Abs(System.Environment.TickCount - m_start_mark_time);
		DebugConsole.Log(info + "  >>>  " + _dur_time );
		return _dur_time;
	}

	// 解压 游戏文件
	private int unzip_file(string zipfilePath, string unzipfolderPath, bool unzip_apk_file = false, string fileName = "")
	{
		// Returns 0 on success, -10 when the native handle can't be created, the fy_unzip_find
		// code when the named entry isn't found, or the negative code that ended extraction.
		DebugConsole.Log("unzip_file in cocourent mode");

		int iRet = 0;
		DirectoryInfo udFolder = new DirectoryInfo(unzipfolderPath);
		if (!udFolder.Exists)
		{
			udFolder.Create();
		}

		IntPtr handle = FYPatchDLL.fy_unzip_init(zipfilePath, unzipfolderPath,
		                                        unzip_password, unzip_buffersize);
		if (handle == IntPtr.Zero)
		{
			DebugConsole.Log(string.Format("unzip_file error1 : {0}", FYPatchDLL.fy_unzip_get_errmsg_wrap()));
			return -10;
		}


		FYPatchDLL.EVENT_PROGRESS_FUNC func = on_unzip_progress;

		// In single-entry mode the archive is first positioned on fileName, and progress goes to
		// the base callback instead.
		if (unzip_apk_file)
		{
			// 统计 解压时间
			set_duration_start("fy_unzip_find start");
			func = on_unzip_base_prgoress;
			info_updtefile_tag = GlobalLanguage.LAN_Start_Install_Game;

			iRet = FYPatchDLL.fy_unzip_find(handle, fileName, 1);
			if(iRet != 0)
			{
				// The handle is released on this early return as well as at the end.
				FYPatchDLL.fy_unzip_cleanup(handle);
				DebugConsole.Log(string.Format("unzip error2 : {0} {1}", iRet, fileName));
				CHttpHelper.SendInformationPoint(4.12f, "0", iRet.ToString());
				return iRet;
			}

			CHttpHelper.SendInformationPoint(4.11f, "0", get_duration_over("fy_unzip_find over").ToString());

		}

		int count = 0;
		set_duration_start("fy_unzip_next_wrap start");

		// fy_unzip_next_wrap returns a positive value while entries remain, 0 when finished and a
		// negative value on error.
		while ((iRet = FYPatchDLL.fy_unzip_next_wrap(handle, func)) > 0)
		{
			if (++count > zip_unzip_per_frame)
			{
				// 由于做DLL接口适配， 这里不能再yreturn了
			}
		}

		get_duration_over("fy_unzip_next_wrap over");

		if (iRet < 0)
		{
			DebugConsole.Log(string.Format("unzip error 3: {0}", FYPatchDLL.fy_unzip_get_errmsg_wrap ()));
			if (unzip_apk_file)
			{
				CHttpHelper.SendInformationPoint(4.22f, "0", iRet.ToString());
			}
		}
		else
		{
			if (unzip_apk_file)
			{
				// Measured again from the mark set before the extraction loop.
				CHttpHelper.SendInformationPoint(4.21f, "0", get_duration_over("fy_unzip_next_wrap over").ToString());
			}
		}
		FYPatchDLL.fy_unzip_cleanup(handle);
		// Single progress always ends at 1. Total progress ends at 1 only for ordinary zips; in
		// single-entry mode it keeps whatever the base callback set.
		progress_single = 1f;
		zip_progress_single = 1f;
		if (!unzip_apk_file)
		{
			zip_progress_total = 1f;
		}
		return iRet;
	}

	// 处理文件
	private void handle_zipfile(string cachefolderPath, string filefolderPath)
	{
		int count = 0;
		int handleCount = 0;
		int filecount = m_dic_files.Count;
		foreach (KeyValuePair<string, FILE_TYPE> filepair in m_dic_files)
        {
			// 要添加.patch后缀
            string tempFile = filepair.Key.Replace('/', '#') + ".patch";

			FILE_TYPE fileType = filepair.Value;
			// Paths that escape the target folder are downgraded to UNKNOW and skipped, but they
			// still count toward progress.
			if (!is_inside_folder(filefolderPath, filepair.Key))
			{
				DebugConsole.LogWarn(string.Format("handle file :file [{0}] is outside [{1}]! ", filepair.Key, filefolderPath));
				fileType = FILE_TYPE.UNKNOW;
			}

			switch (fileType)
			{
				case FILE_TYPE.MODIFY:
					handle_file_modify(cachefolderPath + tempFile, filefolderPath + filepair.Key);
					break;
				case FILE_TYPE.ADD:
					handle_file_add(cachefolderPath + tempFile, filefolderPath + filepair.Key);
					break;
				case FILE_TYPE.DELETE:
					handle_file_delete(filefolderPath + filepair.Key);
					break;
				default:
					break;
			}
			count++;
			handleCount++;
			// Fraction of manifest entries processed: 30 of 120 gives 0.25.
			progress_single = (float)handleCount / (float)filecount;
			zip_progress_handle = progress_single;
			//! 由于做DDL接口适配 不能再yield return阻塞
            if (++count >= zip_handle_per_frame)
			{
				count = 0;
			}
		}
		// Set to 1 even when the manifest had no file entries.
		zip_progress_handle = progress_single = 1;
	}

	// 处理文件 添加
	private int handle_file_add(string cacheFilePath, string filePath)
	{
		// Returns 1 when the cache patch is missing and 0 otherwise, even when patching logs an
		// error.
		FileInfo cacheFile = new FileInfo(cacheFilePath);
		if (!cacheFile.Exists)
		{
			DebugConsole.LogWarn(string.Format("file add :cache file [{0}] not exist! ", cacheFilePath));
			return 1;
		}

		FileInfo target = new FileInfo(filePath);
		if (target.Exists)
		{
			// Any existing target is removed before the new content is written.
			target.Delete();
		}

		// Lua entries go through patch_encfile when CSecure has a user key and through patch_file
		// otherwise; every other entry is moved into place as it is.
		if (check_lua_file(cacheFilePath) )
		{
			if (CSecure.getUserKey() != string.Empty)
			{
				if (FYPatchDLL.patch_encfile(filePath, filePath, cacheFilePath, CSecure.getUserKey())
				    !=0)
				{
					DebugConsole.LogError("handle_file_add->patch_encfile : " + cacheFilePath + FYPatchDLL.geterror_msg_wrap(), 2, string.Empty, string.Empty);
				}
			}
			else if (FYPatchDLL.patch_file(filePath, filePath, cacheFilePath)
			    != 0)
			{
				DebugConsole.LogError("handle_file_add->patch_file : " + cacheFilePath + FYPatchDLL.geterror_msg_wrap(), 2, string.Empty, string.Empty);
			}
		}
		else
		{
			// MoveTo takes the file out of the cache, so the later cache cleanup no longer sees
			// it.
			cacheFile.MoveTo(filePath);
		}
		return 0;
	}

	// 处理文件 删除
	private int handle_file_delete(string filePath)
	{
		// Returns 1 and only warns when the file is already gone.
		FileInfo file = new FileInfo(filePath);
		if (!file.Exists)
		{
			DebugConsole.LogWarn(string.Format("file delete :file [{0}] not exist! ", filePath));
			return 1;
		}

		// 删除文件
		file.Delete();
		return 0;
	}

	// 处理 文件 变更
	private int handle_file_modify(string cacheFilePath, string targetFilePath)
	{
		// Unlike handle_file_add, this doesn't delete the target first and always patches in
		// place: through patch_encfile for Lua entries with a user key, and patch_file for
		// everything else. Exceptions are logged, and the method still returns 0.
		FileInfo cacheFile = new FileInfo(cacheFilePath);
		if (!cacheFile.Exists)
		{
			DebugConsole.LogWarn(string.Format("file modify :cache file [{0}] not exist! ", cacheFilePath));
			return 1;
		}

		try
		{
			if (check_lua_file(cacheFilePath) 
				&& CSecure.getUserKey() != string.Empty)
			{
				 if (FYPatchDLL.patch_encfile(targetFilePath, targetFilePath, cacheFilePath, CSecure.getUserKey())
				     != 0)
				{
					DebugConsole.LogError("handle_file_modify->patch_file : " + cacheFilePath + FYPatchDLL.geterror_msg_wrap(), 2, string.Empty, string.Empty);
				}
			}
			else if (FYPatchDLL.patch_file(targetFilePath, targetFilePath, cacheFilePath)
			    != 0)
			{
				 	DebugConsole.LogError("handle_file_modify->patch_file : " + cacheFilePath + FYPatchDLL.geterror_msg_wrap(), 2, string.Empty, string.Empty);
			}
		}
		catch (Exception e)
		{
			DebugConsole.LogError(e.Message, 2, string.Empty, string.Empty);
		}
		return 0;
	}

	// 检查 路径是否在目标文件夹内
	private bool is_inside_folder(string folderPath, string relativePath)
	{
		try
		{
			// The root gets exactly one trailing separator, so a sibling like "/game2" doesn't
			// pass as inside "/game"; an exception from GetFullPath counts as outside.
			string root = Path.GetFullPath(folderPath).TrimEnd('/', '\\') + Path.DirectorySeparatorChar;
			string full = Path.GetFullPath(folderPath + relativePath);
			return full.StartsWith(root, StringComparison.Ordinal);
		}
		catch (Exception)
		{
			return false;
		}
	}

	// 检察是否lua文件
	private bool check_lua_file(string filePath)
	{
		// Matches ".lua" anywhere in the path, which includes cache names like
		// "ui#main.lua.patch".
		int iRet = filePath.IndexOf(".lua");
		return iRet != -1 ? true : false;
	}

}
