/*
 * Exposes voice-file operations to Lua as C# callbacks registered under the "VoiceFile" name. Each
 * callback reads its arguments from the Lua stack, forwards them to CVoiceFile and pushes any
 * result back. File contents do not cross into Lua as raw bytes: fileToBytes stores a packed
 * buffer in CLuaGlobalBufferFilter and returns an integer key, and BytesToFile takes such a key to
 * find the buffer to write. So BytesToFile needs a key that is already stored.
 */
using UnityEngine;
using System;
using System.IO;
using LuaInterface;

public class CLuaVoiceFile
{

    /// <summary>
    /// Pairs each callback with the name Lua sees; Register hands the whole table to
    /// CLuaCLRCommon.Register.
    /// </summary>
    private static object[,] register_sub = new object[,] 
    {
            {new LuaCSFunction(getPathVoiceCache),"getPathVoiceCache"},
            {new LuaCSFunction(fileToBytes),"fileToBytes"},
            {new LuaCSFunction(BytesToFile),"BytesToFile"},
            {new LuaCSFunction(checkFileExists), "checkFileExists"},
            {new LuaCSFunction(checkDirectoryAndCreate), "checkDirectoryAndCreate"},
	        {new LuaCSFunction(clearVoiceCache), "clearVoiceCache"},
    };
    public static void Register(IntPtr L)
    {
        CLuaCLRCommon.Register(L, register_sub, "VoiceFile");
    }



    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int getPathVoiceCache(IntPtr L)
    {
        LuaDLL.lua_pushstring(L, CVoiceFile.getPathVoiceCache());
        // Following the Lua C API convention, the returned count tells Lua how many values were
        // pushed, here the single path string.
        return 1;
    }

  
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int fileToBytes(IntPtr L)
    {
        // A missing argument reads as an empty string, which takes the else branch and returns
        // nil.
        string strFile = CLuaCLRCommon.get_lua_string(L, 1, string.Empty);

        if (strFile != string.Empty)
        {
            byte[] bytes = CVoiceFile.fileToBytes(strFile);
            CBytesBuffer buffer = new CBytesBuffer();
            buffer.write(bytes, bytes.Length);
            buffer.pack();

            // Lua keeps only this key and later passes it as the first argument to BytesToFile.
            int key = CLuaGlobalBufferFilter.add(buffer);

            LuaDLL.lua_pushnumber(L, key);
        }
        else
        {
            LuaDLL.lua_pushnil(L);
        }

        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int BytesToFile(IntPtr L)
    {
        // A missing key reads as -1, and then nothing is written and no error is logged.
        int key = (int)CLuaCLRCommon.get_lua_number(L, 1, -1);

        if (key != -1)
        {
            CBytesBuffer byteBuffer = CLuaGlobalBufferFilter.getBytesBuffer(key);
            string strSaveFile = CLuaCLRCommon.get_lua_string(L, 2, string.Empty);
            // A missing buffer or an empty path is logged with the Lua traceback instead of
            // throwing, and no file is written.
            if (byteBuffer == null)
            {
                Debug.LogError("Voice Data is Missing : " + LuaStatic.getTraceback(L));
            }
            else if (strSaveFile == string.Empty)
            {
                Debug.LogError("Save File is Nil : " + LuaStatic.getTraceback(L));
            }
            else
            {
                CVoiceFile.BytesToFile(byteBuffer.getRawData(), strSaveFile);
            }
        }

        // No values are pushed, so Lua gets no success result back.
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int checkFileExists(IntPtr L)
    {
        string strSaveFile = CLuaCLRCommon.get_lua_string(L, 1, string.Empty);
        LuaDLL.lua_pushboolean(L, CVoiceFile.checkFileExists(strSaveFile));
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int checkDirectoryAndCreate(IntPtr L)
    {
        string value = CLuaCLRCommon.get_lua_string(L, 1, string.Empty);
        CVoiceFile.checkDirectoryAndCreate(value);
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int clearVoiceCache(IntPtr L)
    {
        CVoiceFile.clearVoiceCache();
        return 0;
    }
}
