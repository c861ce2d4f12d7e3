/*
 * Reads INI text into a section-to-key-to-value map, answers typed lookups from it, and writes it
 * back out. The open overloads record a file path and all parse through open_string, which
 * replaces the whole map. save uses the recorded path and serialize to write the file. Every
 * public read or write locks the map itself, and getOrAdd relies on its callers holding that lock.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

/// <summary>
/// INI key/value store: "[section]" headers, "key=value" lines, comments starting with ; or #.
/// Keys before the first header go to the section "". Calls are locked: CheckPointMgr uses its
/// file from a worker thread.
/// </summary>
public class IniFile
{
	private Dictionary<string, Dictionary<string, string>> m_sections = new Dictionary<string, Dictionary<string, string>>();
	private string m_path = null;	// file given to open(), written back by save()

	public IniFile() { }

	public void open_string(string text)
	{
		lock (m_sections)
		{
			// Opening replaces everything rather than merging; null or empty text leaves the store
			// empty.
			m_sections.Clear();
			if (string.IsNullOrEmpty(text)) return;
			string section = string.Empty;
			foreach (string raw in text.Split('\n'))
			{
				// Trim also removes the '\r' of CRLF line endings.
				string line = raw.Trim();
				if (line.Length == 0 || line[0] == ';' || line[0] == '#') continue;
				if (line[0] == '[' && line[line.Length - 1] == ']')
				{
					section = line.Substring(1, line.Length - 2).Trim();
					getOrAdd(section);
					continue;
				}
				int idx = line.IndexOf('=');
				// Lines without '=' and lines that start with '=' (an empty key) are skipped. Only
				// the first '=' splits the line, so "a=b=c" gives key a and value "b=c". A
				// repeated key keeps the last value, and inline comments stay part of the value.
				if (idx <= 0) continue;
				getOrAdd(section)[line.Substring(0, idx).Trim()] = line.Substring(idx + 1).Trim();
			}
		}
	}

	public void open(StreamReader reader)
	{
		// The path is kept only when the reader wraps a file stream; otherwise save() has nowhere
		// to write.
		FileStream fs = reader.BaseStream as FileStream;
		if (fs != null) m_path = fs.Name;
		open_string(reader.ReadToEnd());
	}

	public void open(FileStream stream)
	{
		m_path = stream.Name;
		open_string(new StreamReader(stream).ReadToEnd());
	}

	// A missing file gives an empty store; save() then creates it.
	public void open(string path)
	{
		m_path = path;
		open_string(File.Exists(path) ? File.ReadAllText(path) : null);
	}

	public string getString(string section, string key, string def)
	{
		lock (m_sections)
		{
			Dictionary<string, string> sec;
			string value;
			// A null section or key gives def instead of throwing.
			if (section != null && key != null && m_sections.TryGetValue(section, out sec) && sec.TryGetValue(key, out value))
				return value;
			return def;
		}
	}

	public void setString(string section, string key, string value)
	{
		lock (m_sections)
		{
			// A null value is stored as an empty string. A null section throws from the
			// dictionary.
			getOrAdd(section)[key] = value ?? string.Empty;
		}
	}

	public int getInt(string section, string key, int def)
	{
		int value;
		// A missing key reaches TryParse as null and gives def, and so does text such as "12abc".
		return int.TryParse(getString(section, key, null), out value) ? value : def;
	}

	public void setInt(string section, string key, int value)
	{
		setString(section, key, value.ToString());
	}

	public bool checkSection(string section)
	{
		lock (m_sections)
		{
			return section != null && m_sections.ContainsKey(section);
		}
	}

	// The section's own dictionary (changes write through), or null when there is none.
	public Dictionary<string, string> getSection(string section)
	{
		lock (m_sections)
		{
			Dictionary<string, string> sec;
			return section != null && m_sections.TryGetValue(section, out sec) ? sec : null;
		}
	}

	public void setSection(string section, Dictionary<string, string> values)
	{
		lock (m_sections)
		{
			// A copy is stored, so later changes to values do not reach the store, unlike the live
			// dictionary that getSection returns.
			m_sections[section] = values != null ? new Dictionary<string, string>(values) : new Dictionary<string, string>();
		}
	}

	public string serialize()
	{
		StringBuilder sb = new StringBuilder();
		lock (m_sections)
		{
			// Keys without a section must come before the first header.
			Dictionary<string, string> top;
			if (m_sections.TryGetValue(string.Empty, out top)) appendSection(sb, string.Empty, top);
			// If the unnamed section were written after a header, reading the file again would put
			// its keys into that section.
			foreach (KeyValuePair<string, Dictionary<string, string>> sec in m_sections)
				if (sec.Key.Length > 0) appendSection(sb, sec.Key, sec.Value);
		}
		return sb.ToString();
	}

	public void clean()
	{
		lock (m_sections)
		{
			m_sections.Clear();
		}
	}

	public void save()
	{
		if (string.IsNullOrEmpty(m_path))
		{
			UnityEngine.Debug.LogWarning("IniFile.save(): no file was opened");
			return;
		}
		save(m_path);
	}

	public void save(string path)
	{
		// GetFullPath lets a bare file name resolve against the current directory, so
		// GetDirectoryName still returns a folder.
		string dir = Path.GetDirectoryName(Path.GetFullPath(path));
		if (!Directory.Exists(dir)) Directory.CreateDirectory(dir);
		// The whole file is rewritten from the map, so comments and blank lines from the text that
		// was read are lost.
		File.WriteAllText(path, serialize());
	}

	private static void appendSection(StringBuilder sb, string name, Dictionary<string, string> sec)
	{
		if (name.Length > 0) sb.Append('[').Append(name).Append("]\n");
		foreach (KeyValuePair<string, string> kv in sec)
			sb.Append(kv.Key).Append('=').Append(kv.Value).Append('\n');
		sb.Append('\n');
	}

	private Dictionary<string, string> getOrAdd(string section)
	{
		Dictionary<string, string> sec;
		// No lock is taken here; every caller already holds the lock on m_sections.
		if (!m_sections.TryGetValue(section, out sec))
		{
			sec = new Dictionary<string, string>();
			m_sections[section] = sec;
		}
		return sec;
	}
}
