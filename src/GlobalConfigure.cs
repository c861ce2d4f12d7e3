using UnityEngine;

/// <summary>
/// The player's own settings (debug server, chosen language, a settings file that replaces
/// Settings.ini under the key USER_SETTINGS_INI), kept in a file in the persistent data folder.
/// </summary>
public class GlobalConfigure
{
	private const string SETTING_FILE = "user_setting.ini";
	private const string SECTION = "user";

	// Seconds within which a second Escape (Android back) press counts as a double press.
	public static float EscapeTimeDistance = 2.0f;

	private static IniFile m_setting = null;

	public GlobalConfigure() { }

	private static string setting_file_path
	{
		get { return Application.persistentDataPath + "/" + SETTING_FILE; }
	}

	public static void init_user_setting_data()
	{
		IniFile ini = new IniFile();
		ini.open(setting_file_path);
		m_setting = ini;
	}

	// A key that was never set gives string.Empty.
	public static string get_value(string key)
	{
		if (m_setting == null) init_user_setting_data();
		return m_setting.getString(SECTION, key, string.Empty);
	}

	// Stored at once, so a value set in the debug console survives a restart.
	public static void set_value(string key, string value)
	{
		if (m_setting == null) init_user_setting_data();
		if (m_setting.getString(SECTION, key, null) == (value ?? string.Empty)) return;
		m_setting.setString(SECTION, key, value);
		save_setting();
	}

	public static void save_setting()
	{
		if (m_setting == null) return;
		try
		{
			m_setting.save();
		}
		catch (System.Exception e)
		{
			Debug.LogError("GlobalConfigure.save_setting: " + e.Message);
		}
	}
}
