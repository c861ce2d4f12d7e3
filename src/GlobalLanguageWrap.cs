/*
 * Makes GlobalLanguage's static text lookups and language selection callable from Lua as the
 * global GlobalLanguage. Register pairs each Lua name with a callback defined here and passes both
 * tables to LuaScriptMgr.RegisterLib. Each callback then checks the argument count on the Lua
 * stack, reads any string arguments, calls the matching GlobalLanguage member and pushes its
 * result. A callback returns the number of values it left for Lua: 1 for getters and queries, 0
 * for actions. Register must run on a state before scripts use any of these names.
 */
using UnityEngine;
using LuaInterface;

public class GlobalLanguageWrap
{
    /// <summary>
    /// Stored once and reused by RegisterLib and GetClassType, so both expose the same Type.
    /// </summary>
    private static System.Type classType = typeof(GlobalLanguage);

    public static void Register(System.IntPtr L)
    {
        // Each string is the exact name Lua scripts call. Renaming one here breaks every script
        // that uses the old name, even if the C# member stays the same.
        LuaMethod[] regs =
        {
            new LuaMethod("LType", LType),
            new LuaMethod("LValue", LValue),
            new LuaMethod("setAppLanualge", setAppLanualge),
            new LuaMethod("getAppLanguage", getAppLanguage),
            new LuaMethod("InitLanguageTable", InitLanguageTable),
            new LuaMethod("New", _CreateGlobalLanguage),
			new LuaMethod("GetClassType", GetClassType),
        };

        // Every field gets a null setter, so Lua can read these values through their getters but
        // has no assignment callback for them.
        LuaField[] fields =
        {
            new LuaField("LAN_Check_Version", get_LAN_Check_Version, null),
            new LuaField("LAN_Start_Download", get_LAN_Start_Download, null),
            new LuaField("LAN_Start_UnZip", get_LAN_Start_UnZip, null),
            new LuaField("LAN_Start_Ugrade", get_LAN_Start_Ugrade, null),
            new LuaField("LAN_Ugrade_Finish", get_LAN_Ugrade_Finish, null),
            new LuaField("LAN_Start_Init", get_LAN_Start_Init, null),
            new LuaField("LAN_Ugrade_File_Count", get_LAN_Ugrade_File_Count, null),
            new LuaField("LAN_Double_Click_Update", get_LAN_Double_Click_Update, null),
            new LuaField("LAN_Start_Install_Game", get_LAN_Start_Install_Game, null),
            new LuaField("LAN_Install_Game", get_LAN_Install_Game, null),
            new LuaField("LAN_Init_Asset", get_LAN_Init_Asset, null),
            new LuaField("LAN_MainWork_UI", get_LAN_MainWork_UI, null),
            new LuaField("LAN_MainWork_Resource", get_LAN_MainWork_Resource, null),
            new LuaField("LAN_MainWork_NetThread", get_LAN_MainWork_NetThread, null),
            new LuaField("LAN_MainWork_MainThread", get_LAN_MainWork_MainThread, null),
            new LuaField("LAN_MainWork_Finish", get_LAN_MainWork_Finish, null),
            new LuaField("LAN_TAG_MainWork_Loading", get_LAN_TAG_MainWork_Loading, null),
            new LuaField("LAN_ERROR_Script_Exception", get_LAN_ERROR_Script_Exception, null),
            new LuaField("LAN_ERROR_Socket_Exception", get_LAN_ERROR_Socket_Exception, null),
            new LuaField("LAN_ERROR_Error", get_LAN_ERROR_Error, null),
            new LuaField("LAN_APK_OLD_ERROR", get_LAN_APK_OLD_ERROR, null),
            new LuaField("LAN_UPDATE_TIPS", get_LAN_UPDATE_TIPS, null),
            new LuaField("LAN_Confirm", get_LAN_Confirm, null),
            new LuaField("LAN_Start_Update", get_LAN_Start_Update, null),
            new LuaField("Table", get_Table, null),
        };

        // RegisterLib binds regs and fields under the Lua name GlobalLanguage. A wrapper method
        // that is not listed in one of those arrays can never be reached from Lua.
        LuaScriptMgr.RegisterLib(L, "GlobalLanguage", classType, regs, fields, typeof(System.Object));
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int _CreateGlobalLanguage(System.IntPtr L)
    {
        int count = LuaDLL.lua_gettop(L);

        // Construction takes no arguments; passing any makes the call raise a Lua error and return
        // nothing.
        if (count == 0)
        {
            GlobalLanguage obj = new GlobalLanguage();
            LuaScriptMgr.PushObject(L, obj);
            return 1;
        }
        else
        {
			LuaDLL.luaL_error(L, "invalid arguments to method: GlobalLanguage.New");
			return 0;
        }
    }

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int GetClassType(System.IntPtr L)
	{
		// Returns the C# Type object itself to Lua as a single value, not its name as a string.
		LuaScriptMgr.Push(L, classType);
		return 1;
	}

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int get_LAN_Check_Version(System.IntPtr L)
    {
        // Each LAN_ getter reads the static value at the moment Lua asks for it, so a change made
        // in C# after registration shows up on the next Lua read.
        LuaScriptMgr.Push(L, GlobalLanguage.LAN_Check_Version);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int get_LAN_Start_Download(System.IntPtr L)
    {
        LuaScriptMgr.Push(L, GlobalLanguage.LAN_Start_Download);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int get_LAN_Start_UnZip(System.IntPtr L)
    {
        LuaScriptMgr.Push(L, GlobalLanguage.LAN_Start_UnZip);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int get_LAN_Start_Ugrade(System.IntPtr L)
    {
        LuaScriptMgr.Push(L, GlobalLanguage.LAN_Start_Ugrade);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int get_LAN_Ugrade_Finish(System.IntPtr L)
    {
        LuaScriptMgr.Push(L, GlobalLanguage.LAN_Ugrade_Finish);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int get_LAN_Start_Init(System.IntPtr L)
    {
        LuaScriptMgr.Push(L, GlobalLanguage.LAN_Start_Init);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int get_LAN_Ugrade_File_Count(System.IntPtr L)
    {
        LuaScriptMgr.Push(L, GlobalLanguage.LAN_Ugrade_File_Count);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int get_LAN_Double_Click_Update(System.IntPtr L)
    {
        LuaScriptMgr.Push(L, GlobalLanguage.LAN_Double_Click_Update);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int get_LAN_Start_Install_Game(System.IntPtr L)
    {
        LuaScriptMgr.Push(L, GlobalLanguage.LAN_Start_Install_Game);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int get_LAN_Install_Game(System.IntPtr L)
    {
        LuaScriptMgr.Push(L, GlobalLanguage.LAN_Install_Game);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int get_LAN_Init_Asset(System.IntPtr L)
    {
        LuaScriptMgr.Push(L, GlobalLanguage.LAN_Init_Asset);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int get_LAN_MainWork_UI(System.IntPtr L)
    {
        LuaScriptMgr.Push(L, GlobalLanguage.LAN_MainWork_UI);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int get_LAN_MainWork_Resource(System.IntPtr L)
    {
        LuaScriptMgr.Push(L, GlobalLanguage.LAN_MainWork_Resource);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int get_LAN_MainWork_NetThread(System.IntPtr L)
    {
        LuaScriptMgr.Push(L, GlobalLanguage.LAN_MainWork_NetThread);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int get_LAN_MainWork_MainThread(System.IntPtr L)
    {
        LuaScriptMgr.Push(L, GlobalLanguage.LAN_MainWork_MainThread);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int get_LAN_MainWork_Finish(System.IntPtr L)
    {
        LuaScriptMgr.Push(L, GlobalLanguage.LAN_MainWork_Finish);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int get_LAN_TAG_MainWork_Loading(System.IntPtr L)
    {
        LuaScriptMgr.Push(L, GlobalLanguage.LAN_TAG_MainWork_Loading);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int get_LAN_ERROR_Script_Exception(System.IntPtr L)
    {
        // The ERROR entries work like the others: no formatting or lookup happens here, and the
        // stored value is pushed as it is.
        LuaScriptMgr.Push(L, GlobalLanguage.LAN_ERROR_Script_Exception);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int get_LAN_ERROR_Socket_Exception(System.IntPtr L)
    {
        LuaScriptMgr.Push(L, GlobalLanguage.LAN_ERROR_Socket_Exception);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int get_LAN_ERROR_Error(System.IntPtr L)
    {
        LuaScriptMgr.Push(L, GlobalLanguage.LAN_ERROR_Error);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int get_LAN_APK_OLD_ERROR(System.IntPtr L)
    {
        LuaScriptMgr.Push(L, GlobalLanguage.LAN_APK_OLD_ERROR);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int get_LAN_UPDATE_TIPS(System.IntPtr L)
    {
        LuaScriptMgr.Push(L, GlobalLanguage.LAN_UPDATE_TIPS);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int get_LAN_Confirm(System.IntPtr L)
    {
        LuaScriptMgr.Push(L, GlobalLanguage.LAN_Confirm);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int get_LAN_Start_Update(System.IntPtr L)
    {
        // This is the last of the LAN_ getters. A new one needs both a method here and a matching
        // LuaField entry in Register, or Lua will not see it.
        LuaScriptMgr.Push(L, GlobalLanguage.LAN_Start_Update);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int get_Table(System.IntPtr L)
    {
        // Table is pushed with PushObject, the same call the constructor uses for new objects,
        // rather than the Push used for the LAN_ values.
        LuaScriptMgr.PushObject(L, GlobalLanguage.Table);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int LType(System.IntPtr L)
    {
        // Exactly one argument is required, so a colon-style call that also passes self fails this
        // check.
        LuaScriptMgr.CheckArgsCount(L, 1);
        string key = LuaScriptMgr.GetLuaString(L, 1);
        bool o = GlobalLanguage.LType(key);
        LuaScriptMgr.Push(L, o);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int LValue(System.IntPtr L)
    {
        LuaScriptMgr.CheckArgsCount(L, 1);
        string key = LuaScriptMgr.GetLuaString(L, 1);
        // Whatever string GlobalLanguage.LValue returns for the key is pushed unchanged; handling
        // of unknown keys is left to LValue.
        string o = GlobalLanguage.LValue(key);
        LuaScriptMgr.Push(L, o);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int setAppLanualge(System.IntPtr L)
    {
        // The overload is chosen by argument count alone. Zero arguments call the parameterless
        // setAppLanualge, one calls the string overload, and anything more is a Lua error.
        int count = LuaDLL.lua_gettop(L);

        if (count == 0)
        {
            GlobalLanguage.setAppLanualge();
            return 0;
        }
        else if (count == 1)
        {
            string lanType = LuaScriptMgr.GetLuaString(L, 1);
            GlobalLanguage.setAppLanualge(lanType);
            return 0;
        }
        else
        {
			// Calls with two or more arguments end here. The message names the Lua-facing method
			// so the script error points at the failing call.
			LuaDLL.luaL_error(L, "invalid arguments to method: GlobalLanguage.setAppLanualge");
			return 0;
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int getAppLanguage(System.IntPtr L)
    {
        // Takes no arguments and leaves exactly one string on the stack for Lua.
        LuaScriptMgr.CheckArgsCount(L, 0);
        string o = GlobalLanguage.getAppLanguage();
        LuaScriptMgr.Push(L, o);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int InitLanguageTable(System.IntPtr L)
    {
        LuaScriptMgr.CheckArgsCount(L, 0);
        // The enumerator is handed back to Lua instead of being iterated here, so this wrapper
        // never advances it. Stepping it is left to whoever receives it.
        System.Collections.IEnumerator o = GlobalLanguage.InitLanguageTable();
        LuaScriptMgr.Push(L, o);
        return 1;
    }
}
