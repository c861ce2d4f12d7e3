/*
 * Static helpers: MD5 hex digests of strings and files, null-checked SendMessage wrappers that
 * tolerate missing receivers, and a bridge that turns a Lua function object into an EVENT_ELEMENT.
 */
using UnityEngine;
using System.Security.Cryptography;
using System;
using System.Text;
using System.IO;


public class Helper
{
    public static string md5(string str)
    {
        return md5(str, string.Empty);
    }

    public static string md5(string str, string param)
    {
        // Hashes the UTF-8 bytes of str followed by param. BitConverter gives uppercase pairs with
        // dashes, which are stripped to leave 32 hex characters.
        byte[] data = Encoding.UTF8.GetBytes(str + param);
        MD5 csp = new MD5CryptoServiceProvider();
        byte[] result = csp.ComputeHash(data);
        return BitConverter.ToString(result).Replace("-", string.Empty);
    }

    public static string GetMD5HashFromFile(string fileName)
    {

        try
        {


            FileInfo file = new FileInfo(fileName);

            if (!file.Exists)
            {
                return string.Empty;
            }

            // FileShare.ReadWrite lets the file be hashed while other handles have it open for
            // writing.
            FileStream fs = new FileStream(fileName, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.ReadWrite);

            MD5 csp = new MD5CryptoServiceProvider();

            byte[] byte_sources = csp.ComputeHash(fs);

            fs.Close();

            // Built with lowercase x2, unlike md5 above, which is uppercase; compare the two
            // case-insensitively.
            StringBuilder sb_md5 = new StringBuilder();
            for (int i = 0; i < byte_sources.Length; i++)
            {
                //格式化为两位16进制字符串
                sb_md5.Append(byte_sources[i].ToString("x2"));

            }
            return sb_md5.ToString();

        }
        catch (Exception ex)
        {
            // Any failure is logged and returns an empty string, the same result as a missing
            // file.
            DebugConsole.LogError("GetMD5HashFromFile() fail,error:" + ex.Message);
            return string.Empty;
        }
    }
    

    public static void SendMessage(GameObject go, string method)
    {
        if (go != null)
            go.SendMessage(method,SendMessageOptions.DontRequireReceiver);
    }

    public static void SendMessage(GameObject go, string method, string param)
    {
        if (go != null)
            go.SendMessage(method, param, SendMessageOptions.DontRequireReceiver);
    }




    public static EVENT_ELEMENT get_delegate(object luafunction)
    {
        return CLuaCLRCommon.get_lua_delegate(luafunction);
    }
}
