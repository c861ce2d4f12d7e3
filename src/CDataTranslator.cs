/*
 * Splits delimited strings, either plainly or into a fixed number of fields.
 */
using System;

/**
 * 字符串拆分工具
 */
public class CDataTranslator
{
    // 按 sep 拆分; 空串返回 null
    public static string[] StringToArray(string text, char sep)
    {
        if (string.IsNullOrEmpty(text))
            return null;
        return text.Split(sep);
    }

    // 拆成正好 count 段: 多出的部分留在最后一段, 不足的补 ""
    public static string[] StringToCountArray(string text, int count, char sep)
    {
        string[] ret = new string[Math.Max(count, 0)];
        // For example, "a,b,c,d" with count 3 gives a, b, "c,d"; "a" gives a, "", "". A count of 0
        // or less yields an empty array.
        string[] parts = string.IsNullOrEmpty(text) ? new string[0] : text.Split(new char[] { sep }, Math.Max(count, 1));
        for (int i = 0; i < ret.Length; i++)
            ret[i] = i < parts.Length ? parts[i] : string.Empty;
        return ret;
    }
}
