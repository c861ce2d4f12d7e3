using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// Applies CVersionManager's update tables: downloads each changed asset from the update server
/// (ASSET_UPGRADE_PATH + key) into FILE_PATH, deletes the assets the server no longer lists,
/// records each result in the local version table (updateLocalVersion) and then starts the game.
/// Runs as a coroutine on the CVersionManager.
/// </summary>
public class CAssetUpdateManager
{
	private static CAssetUpdateManager g_instance;
	private bool m_running = false;

	public static CAssetUpdateManager getInstance()
	{
		if (g_instance == null)
		{
			g_instance = new CAssetUpdateManager();
		}
		return g_instance;
	}

	public void startAssetUpdate()
	{
		CVersionManager vm = CVersionManager.Instance;
		if (m_running || vm == null)
			return;
		m_running = true;
		vm.StartCoroutine(updateAssets(vm));
	}

	private IEnumerator updateAssets(CVersionManager vm)
	{
		string folder = GlobalPath.FILE_PATH + "/";
		Dictionary<string, string> local = vm.table_localAssetVer;

		foreach (KeyValuePair<string, string> item in new List<KeyValuePair<string, string>>(vm.table_updateAsset))
		{
			WWW www = new WWW(GlobalPath.ASSET_UPGRADE_PATH + item.Key);
			yield return www;
			if (!string.IsNullOrEmpty(www.error))
			{
				DebugConsole.LogError("asset update: " + item.Key + " " + www.error);
				www.Dispose();
				m_running = false;
				CMessageBox.getInstance().showMessageBox("更新错误：资源下载失败", "重新请求", new EventDelegate.Callback(vm.checkForWebVersion));
				yield break;
			}
			string path = folder + item.Key;
			Directory.CreateDirectory(Path.GetDirectoryName(path));
			File.WriteAllBytes(path, www.bytes);
			www.Dispose();
			local[item.Key] = item.Value;
			vm.updateLocalVersion();
		}

		foreach (string key in vm.table_deleteAsset.Keys)
		{
			if (key == "version")
				continue;
			if (File.Exists(folder + key))
				File.Delete(folder + key);
			local.Remove(key);
		}

		string version;
		if (vm.table_webAssetVer.TryGetValue("version", out version))
			local["version"] = version;
		vm.updateLocalVersion();

		DebugConsole.Log("asset update finished: version " + version);
		UIDownLoadSlider.Instance.setActive(false);
		m_running = false;
		Application.LoadLevel(1);
	}
}
