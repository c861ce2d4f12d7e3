using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Texts in the app's language. StreamingAssets/Language.ini holds one section per language
/// ([en], [zh], ...) of key=text lines; the LAN_* fields take the texts of the current language
/// and show their own key until the table is loaded.
/// </summary>
public class GlobalLanguage
{
	private const string LANGUAGE_FILE = "Language.ini";
	private const string DEFAULT_LANGUAGE = "en";

	public static string LAN_Check_Version;
	public static string LAN_Start_Download;
	public static string LAN_Start_UnZip;
	public static string LAN_Start_Ugrade;
	public static string LAN_Ugrade_Finish;
	public static string LAN_Start_Init;
	public static string LAN_Ugrade_File_Count;
	public static string LAN_Double_Click_Update;
	public static string LAN_Start_Install_Game;
	public static string LAN_Install_Game;
	public static string LAN_Init_Asset;
	public static string LAN_MainWork_UI;
	public static string LAN_MainWork_Resource;
	public static string LAN_MainWork_NetThread;
	public static string LAN_MainWork_MainThread;
	public static string LAN_MainWork_Finish;
	public static string LAN_TAG_MainWork_Loading;
	public static string LAN_ERROR_Script_Exception;
	public static string LAN_ERROR_Socket_Exception;
	public static string LAN_ERROR_Error;
	public static string LAN_APK_OLD_ERROR;
	public static string LAN_UPDATE_TIPS;		// {0}: download size in MB
	public static string LAN_Confirm;
	public static string LAN_Start_Update;

	private static IniFile m_tables = new IniFile();
	private static string m_language = DEFAULT_LANGUAGE;
	private static Dictionary<string, string> m_table = new Dictionary<string, string>();

	static GlobalLanguage()
	{
		apply_table();
	}

	public GlobalLanguage() { }

	// key -> text of the current language
	public static object Table
	{
		get { return m_table; }
	}

	// Whether the current language has a text for key.
	public static bool LType(string key)
	{
		return key != null && m_table.ContainsKey(key);
	}

	// The text for key, or key itself when there is none.
	public static string LValue(string key)
	{
		string value;
		return key != null && m_table.TryGetValue(key, out value) ? value : key;
	}

	public static string getAppLanguage()
	{
		return m_language;
	}

	// The language the player chose (GlobalConfigure LANGUAGE), else Settings' app language.
	public static void setAppLanualge()
	{
		string lan = GlobalConfigure.get_value("LANGUAGE");
		if (string.IsNullOrEmpty(lan))
			lan = GlobalPath.Settings.getString("app settings", "language", DEFAULT_LANGUAGE);
		m_language = lan;
		apply_table();
	}

	public static void setAppLanualge(string lan)
	{
		if (string.IsNullOrEmpty(lan)) return;
		m_language = lan;
		GlobalConfigure.set_value("LANGUAGE", lan);
		apply_table();
	}

	public static IEnumerator InitLanguageTable()
	{
		WWW www = new WWW(GlobalPath.PATH_STREAMINGASSETS + "/" + LANGUAGE_FILE);
		yield return www;
		if (!string.IsNullOrEmpty(www.error))
		{
			Debug.LogError("GlobalLanguage: cannot read " + LANGUAGE_FILE + ": " + www.error);
			yield break;
		}
		m_tables.open_string(www.text);
		apply_table();
	}

	// Takes the current language's section (the default language's when it has none) into
	// Table and the LAN_* fields.
	private static void apply_table()
	{
		Dictionary<string, string> sec = m_tables.getSection(m_language) ?? m_tables.getSection(DEFAULT_LANGUAGE);
		m_table = sec != null ? new Dictionary<string, string>(sec) : new Dictionary<string, string>();
		foreach (FieldInfo field in typeof(GlobalLanguage).GetFields(BindingFlags.Public | BindingFlags.Static))
		{
			if (field.FieldType == typeof(string) && field.Name.StartsWith("LAN_"))
				field.SetValue(null, LValue(field.Name));
		}
	}
}
