using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// Game paths and the settings file (StreamingAssets/Settings.ini, or a user file named by
/// GlobalConfigure USER_SETTINGS_INI). Folders have no trailing slash unless noted.
/// </summary>
public class GlobalPath
{
	private const string SETTINGS_INI = "Settings.ini";

	public const string TAG_EFFECT = "efx";
	public const string TAG_AVATAR = "ava";
	public const string TAG_OBJECT = "obj";
	public const string TAG_SCENE = "sce";
	public const string TAG_CONFIGURE = "cfg";
	public const string TAG_TEX = "tex";
	public const string TAG_SKY = "sky";
	public const string TAG_UI = "ui";
	public const string TAG_WAV = "wav";
	public const string TAG_RES = "res";
	public const string TAG_ANIM = "anim";

	public static string Extension;				// with the dot
	public static string PATH_PERSISIONTENTDATA;	// Application.persistentDataPath
	public static string PATH_STREAMINGASSETS;		// WWW url of StreamingAssets (file:///...)
	public static string PATH_DATA;				// the package holding assets/<pkg>.zip
	public static string Network_Selection;		// Settings section of the chosen network
	public static string USER_SERVER_SESSION = string.Empty;
	public static string FILE_PATH;				// installed game data (update target)
	public static string FILE_CACHE_PATH;			// trailing slash: update downloads and unzip
	public static string PATH_LUA;					// trailing slash: main.lua, network.lua
	public static string PATH_LUA_SHARE;			// trailing slash
	public static string PATH_LUA_COMMON;			// trailing slash
	public static string PATH_LUA_DATA;			// trailing slash
	public static string PATH_LUA_ASSETBUNDLE;		// trailing slash: part packs' bundles, <part>/<tag>/
	public static string PATH_ASSETBUNDLE;
	public static string PATH_AVATAR;
	public static string PATH_OBJECT;
	public static string PATH_SCENE;
	public static string PATH_EFFECT;
	public static string PATH_WAV;
	public static string PATH_TEX;
	public static string PATH_RES;
	public static string PATH_SKY;
	public static string PATH_UI;
	public static string PATH_CONFIGURE;
	public static string PATH_ANIM;
	public static string PATH_VOICE_CACHE;

	private static IniFile m_settings = new IniFile();

	static GlobalPath()
	{
		apply_settings();
	}

	public GlobalPath() { }

	public static IniFile Settings
	{
		get { return m_settings; }
	}

	// Update server url prefix, always with a trailing slash.
	public static string ASSET_UPGRADE_PATH
	{
		get { return with_slash(Settings.getString(Network_Selection, "HTTP_ASSET_UPGRADE", string.Empty)); }
	}

	// Name of the app version file, both in StreamingAssets and on the update server.
	public static string APK_NAME_VER
	{
		get { return CAPKName.getName(); }
	}

	public static Dictionary<string, string> getSelectionSection()
	{
		return Settings.getSection(Network_Selection);
	}

	public static string GetBackupUpgradeURL()
	{
		return with_slash(Settings.getString(Network_Selection, "HTTP_ASSET_UPGRADE_BACKUP", string.Empty));
	}

	public static string GetBackupUpgradeURLHostName()
	{
		Uri uri;
		return Uri.TryCreate(GetBackupUpgradeURL(), UriKind.Absolute, out uri) ? uri.Host : string.Empty;
	}

	// The backup url with its host replaced by ip (one of the backup host's addresses).
	public static string ParseBackupUpgradeURL(string ip)
	{
		Uri uri;
		if (string.IsNullOrEmpty(ip) || !Uri.TryCreate(GetBackupUpgradeURL(), UriKind.Absolute, out uri))
			return ASSET_UPGRADE_PATH;
		UriBuilder builder = new UriBuilder(uri);
		builder.Host = ip;
		return builder.Uri.AbsoluteUri;
	}

	public static string GetPlatformName()
	{
#if UNITY_ANDROID
		return "android";
#elif UNITY_IPHONE
		return "ios";
#else
		return "pc";
#endif
	}

	public static IEnumerator init_global_path()
	{
		apply_settings();
		WWW www = new WWW(PATH_STREAMINGASSETS + "/" + SETTINGS_INI);
		yield return www;
		if (!string.IsNullOrEmpty(www.error))
		{
			Debug.LogError("GlobalPath: cannot read " + SETTINGS_INI + ": " + www.error);
			Settings.clean();
		}
		else
		{
			Settings.open_string(www.text);
		}
		apply_settings();
	}

	// ini: settings text, or the name of a settings file in FILE_PATH or StreamingAssets (or a
	// full path). It replaces Settings.ini; when it cannot be read, Settings.ini is used.
	public static IEnumerator init_user_path(string ini)
	{
		if (string.IsNullOrEmpty(ini))
		{
			yield return init_global_path();
			yield break;
		}
		apply_settings();
		string text = null;
		if (ini.IndexOf('\n') >= 0 || ini.IndexOf('=') >= 0)
		{
			text = ini;
		}
		else if (File.Exists(Path.Combine(FILE_PATH, ini)))
		{
			text = File.ReadAllText(Path.Combine(FILE_PATH, ini));
		}
		else
		{
			WWW www = new WWW(PATH_STREAMINGASSETS + "/" + ini);
			yield return www;
			if (string.IsNullOrEmpty(www.error))
				text = www.text;
		}

		if (text == null)
		{
			Debug.LogError(string.Format("GlobalPath: user settings [{0}] not found, using {1}", ini, SETTINGS_INI));
			yield return init_global_path();
			yield break;
		}
		Settings.open_string(text);
		apply_settings();
	}

	// Fills every path from the engine's folders.
	private static void apply_settings()
	{
		Network_Selection = Settings.getString("network_selections", "default_settings", "debug_network_settings");
		Extension = ".assetbundle";

		PATH_PERSISIONTENTDATA = Application.persistentDataPath;
		PATH_STREAMINGASSETS = to_www_url(Application.streamingAssetsPath);
		PATH_DATA = Application.dataPath;
		FILE_PATH = PATH_PERSISIONTENTDATA;
		FILE_CACHE_PATH = FILE_PATH + "/cache/";

		PATH_LUA = Application.streamingAssetsPath + "/lua/";
		PATH_LUA_SHARE = PATH_LUA + "share/";
		PATH_LUA_COMMON = PATH_LUA + "common/";
		PATH_LUA_DATA = PATH_LUA + "data/";

		PATH_ASSETBUNDLE = FILE_PATH + "/assetbundle";
		PATH_LUA_ASSETBUNDLE = PATH_ASSETBUNDLE + "/";
		PATH_AVATAR = PATH_ASSETBUNDLE + "/" + TAG_AVATAR;
		PATH_OBJECT = PATH_ASSETBUNDLE + "/" + TAG_OBJECT;
		PATH_SCENE = PATH_ASSETBUNDLE + "/" + TAG_SCENE;
		PATH_EFFECT = PATH_ASSETBUNDLE + "/" + TAG_EFFECT;
		PATH_WAV = PATH_ASSETBUNDLE + "/" + TAG_WAV;
		PATH_TEX = PATH_ASSETBUNDLE + "/" + TAG_TEX;
		PATH_RES = PATH_ASSETBUNDLE + "/" + TAG_RES;
		PATH_SKY = PATH_ASSETBUNDLE + "/" + TAG_SKY;
		PATH_UI = PATH_ASSETBUNDLE + "/" + TAG_UI;
		PATH_CONFIGURE = PATH_ASSETBUNDLE + "/" + TAG_CONFIGURE;
		PATH_ANIM = PATH_ASSETBUNDLE + "/" + TAG_ANIM;

		PATH_VOICE_CACHE = FILE_PATH + "/voice";
	}

	private static string with_slash(string path)
	{
		return path.Length == 0 || path.EndsWith("/") ? path : path + "/";
	}

	private static string to_www_url(string path)
	{
		if (string.IsNullOrEmpty(path)) return string.Empty;
		path = path.Replace('\\', '/');
		return "file://" + (path.StartsWith("/") ? path : "/" + path);
	}
}
