/*
 * Parses key=value lines into a dictionary.
 */
using System.Collections.Generic;
using System.IO;

/**
 * key=value 文本表
 */
public class CFileTable
{
    // 每行一个 key=value; 空行和不含 '=' 的行跳过, 重复的 key 以后者为准
    public static Dictionary<string, string> getFileTable(StringReader reader)
    {
        Dictionary<string, string> table = new Dictionary<string, string>();
        string line;
        while ((line = reader.ReadLine()) != null)
        {
            // Only the first '=' splits the line, so "k = x=y" gives key "k" and value "x=y"; a
            // line starting with '=' is skipped.
            int idx = line.IndexOf('=');
            if (idx <= 0)
                continue;
            string key = line.Substring(0, idx).Trim();
            if (key != string.Empty)
                table[key] = line.Substring(idx + 1).Trim();
        }
        return table;
    }
}
