/*
 * Drives the launcher screen. Start loads paths and language, then a chain of CGameVersion
 * callbacks checks the app version, fetches the asset list, installs the base game and starts the
 * asset update; a successful update loads scene 1. Each failed check shows a message box whose
 * confirm button retries that step. Update polls CGameFileUpdate's static progress and status
 * every frame, and isCheckInstall and isStart switch the display between the install phase and the
 * update phase.
 */
using UnityEngine;
using System;
using System.Collections;

public class CGameUpdateView : MonoBehaviour
{
	#region Public Field
	public GameObject StartView;
	public UISlider slider_progress;
	public UISlider slider_progress_whole;
	public UILabel label_version;
	public UILabel label_info;
	#endregion

	#region Private Field
	private bool isStart = false;	// 进度条为一个进度条  为真表示到下一个阶段了
	/// <summary>
	/// Set by install_call_back; until then Update shows install progress only.
	/// </summary>
	private bool isCheckInstall = false;
	/// <summary>
	/// Makes the first update start automatically; later retries need a double tap.
	/// </summary>
	private bool firstStartUpdate = true;
	#endregion

	#region MonoBehaviour Method
	// main function
	private void Awake()
	{
		CHttpHelper.SendInformationPoint(3.1f);
		if (label_info != null)
			label_info.text = string.Empty;
		if (StartView != null)
		{
			// StartView survives scene loads and gets a CGameUIStartView, which registers itself
			// as the global start view.
			DontDestroyOnLoad(StartView);
			StartView.AddComponent<CGameUIStartView>();
		}

		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		Application.runInBackground = true;
	}

	private	IEnumerator  Start()
	{
		GlobalConfigure.init_user_setting_data();
		// A USER_SETTINGS_INI value replaces the default path setup with the given settings file.
		string user_settings_ini = GlobalConfigure.get_value("USER_SETTINGS_INI");
		if (!string.IsNullOrEmpty(user_settings_ini))
		{
			Debug.LogError(string.Format("Warnning!!!! Settings.ini has been Covered By User Settings [{0}]", user_settings_ini));
			yield return StartCoroutine(GlobalPath.init_user_path(user_settings_ini));
		}
		else
		{
			yield return StartCoroutine(GlobalPath.init_global_path());
		}

		yield return StartCoroutine(GlobalLanguage.InitLanguageTable());
		GlobalLanguage.setAppLanualge();

		DebugConsole.IsActive = GlobalPath.Settings.getString("debug_tools", "SHOW_LOG", "0") == "1"? true : false;
		LuaInterface.LuaStatic.CheckForDecryptAssert();
		StartAPPVersion();
		yield break;
	}

	public void StartAPPVersion()
	{
		#region 检查程序版本
		CGameVersion.getInstance().start_checkAppVersion(Callback_checkForAppVersion);
		#endregion
	}

	private void Callback_checkForAppVersion(object param)
	{
		// 如果 有新版本的APK
		if ((bool)param)
		{
			UpdateAssetsList();
		}
		else
		{
			EventDelegate.Callback func = delegate()
			{
				StartAPPVersion();
			};
			CMessageBox.show(GlobalLanguage.LAN_APK_OLD_ERROR, GlobalLanguage.LAN_Confirm, func);
		}
	}

	public void UpdateAssetsList()
	{
		CGameVersion.getInstance().start_get_assets_update_list(Callback_UpdateAssetsList);
	}

	private void Callback_UpdateAssetsList(object param)
	{
		#region 检查是否需要更新
		if ((bool)param)
		{
			StartCoroutine(start_install());
		}
		else
		{
			EventDelegate.Callback func = delegate()
			{
				UpdateAssetsList();
			};
			CMessageBox.show(GlobalLanguage.LAN_ERROR_Error, GlobalLanguage.LAN_Confirm, func);
		}
		#endregion
	}

	IEnumerator start_install()
	{
		CHttpHelper.SendInformationPoint(3.2f);
		// Both bars stay hidden until check_need_install reports that an install is needed.
		slider_progress.gameObject.SetActive(false);
		slider_progress_whole.gameObject.SetActive(false);
		yield return null;
		if (label_version != null)
		{
			label_version.text = "Version " + CGameVersion.Version_Current;
		}
		yield return null;
		CGameVersion.getInstance().start_install(check_need_install, install_call_back);
	}

	private void check_need_install(object e)
	{
		if ((bool)e)
		{
			if (slider_progress_whole != null)
				slider_progress_whole.gameObject.SetActive(true);
		}
	}

	// 安装回调
	private void install_call_back(object e)
	{
		// Refreshes the version after the install; setting isCheckInstall hands Update over to the
		// update phase.
		CGameVersion.getInstance().resfresh();
		if (label_version != null)
		{
			label_version.text = "Version " + CGameVersion.Version_Current;
		}
		isCheckInstall = true;
		if (slider_progress_whole != null)
			slider_progress_whole.gameObject.SetActive(false);
	}

    IEnumerator syan_start_update_lgc(float delay) {
        yield return new WaitForSeconds(delay);
        CHttpHelper.SendInformationPoint(7f);
        CGameVersion.getInstance().start_update(update_call_back);
        // isStart switches Update to showing download progress and speed.
        isStart = true;
    }


	// 更新回调
	private void update_call_back(object e)
	{
		CGameVersion.getInstance().resfresh();
		// true loads scene 1; false resets isStart so that a double tap in Update can retry.
		if ((bool)e)
		{
            if (label_info != null)
				label_info.text = GlobalLanguage.LAN_TAG_MainWork_Loading;
			Debug.Log("update finish --->>>");
			UnityEngine.SceneManagement.SceneManager.LoadScene(1);
		}
		else
		{
			isStart = false;
			if (label_info != null)
			{
				label_info.text = GlobalLanguage.LAN_Double_Click_Update;
			}
			if (slider_progress != null)
				slider_progress.gameObject.SetActive(false);
			if (slider_progress_whole != null)
				slider_progress_whole.gameObject.SetActive(false);
		}
	}

	public string get_web_speed(float bPersec)
	{
		// Picks the largest unit that stays at least 1: 500 gives "500 b/s", 2048 gives "2 kb/s"
		// and 3145728 gives "3mb/s".
		float kbPersec = bPersec / 1024;
		if (kbPersec < 1)
		{
			return System.Math.Round(bPersec, 2) + " b/s";
		}

		float mbPersec = kbPersec / 1024;
		if (mbPersec < 1)
		{
			return System.Math.Round(kbPersec, 2) + " kb/s";
		}
		return System.Math.Round(mbPersec, 2) + "mb/s";
	}

	// Update is called once per frame
	private void Update()
	{
		if (!isCheckInstall)
		{
			if (slider_progress_whole != null)
				slider_progress_whole.value = CGameFileUpdate.Install_Progress;

			if (label_info != null)
				label_info.text = CGameFileUpdate.info_updtefile_tag;
		}
		else
		{
			if (!isStart)
			{
				// The first pass schedules the update after 0.3 s; after that, only a double tap
				// restarts it.
				if(firstStartUpdate)
				{
					
					firstStartUpdate = false;
					StartCoroutine(syan_start_update_lgc(0.3f));
				}
				else if (InputMotion.DeviceInputDoubleDown(0))
				{
                    StartCoroutine(syan_start_update_lgc(0.0f));
				}
					
			}
			else
			{
				if (label_version != null)
				{
					label_version.text = "Version " + CGameVersion.Version_Current;
				}
				if (slider_progress != null)
				{
					// Each bar appears once its progress rises above zero.
					if (CGameFileUpdate.Single_Progress > 0 && !slider_progress.gameObject.activeSelf)
						slider_progress.gameObject.SetActive(true);
					slider_progress.value = CGameFileUpdate.Single_Progress;
				}
				if (slider_progress_whole != null)
				{
					if (CGameFileUpdate.Total_Progress > 0 && !slider_progress_whole.gameObject.activeSelf)
						slider_progress_whole.gameObject.SetActive(true);
					slider_progress_whole.value = CGameFileUpdate.Total_Progress;
				}
				if (label_info != null)
				{
					// 没在下载资源
					if (CGameFileUpdate.Download_Speed < 0)
					{
						label_info.text = CGameFileUpdate.info_updtefile_tag;
					}
					else
					{
						label_info.text = string.Format(string.Format("{0} ({1})", CGameFileUpdate.info_updtefile_tag, get_web_speed(CGameFileUpdate.Download_Speed)));
					}
				}
			}
		}
	}
	#endregion
}
