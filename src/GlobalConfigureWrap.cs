/*
 * Exposes the static GlobalConfigure settings API to Lua under the global name GlobalConfigure.
 * Register builds tables of method and field callbacks and passes them to
 * LuaScriptMgr.RegisterLib. Each callback then reads its arguments from the Lua stack, forwards
 * them to GlobalConfigure and pushes any result back. Register must run on a Lua state before
 * scripts can use any of these names.
 */
using UnityEngine;
using LuaInterface;

public class GlobalConfigureWrap
{
    /// <summary>
    /// Stored once so that RegisterLib and GetClassType hand out the same Type object.
    /// </summary>
    private static System.Type classType = typeof(GlobalConfigure);

    public static void Register(System.IntPtr L)
    {
        LuaMethod[] regs =
        {
            new LuaMethod("get_value", get_value),
            new LuaMethod("set_value", set_value),
            new LuaMethod("save_setting", save_setting),
            new LuaMethod("init_user_setting_data", init_user_setting_data),
            new LuaMethod("New", _CreateGlobalConfigure),
			new LuaMethod("GetClassType", GetClassType),
        };

        // EscapeTimeDistance is the only field in this table, and it has both a getter and a
        // setter, so Lua can read it and assign to it.
        LuaField[] fields =
        {
            new LuaField("EscapeTimeDistance", get_EscapeTimeDistance, set_EscapeTimeDistance),
        };

        LuaScriptMgr.RegisterLib(L, "GlobalConfigure", classType, regs, fields, typeof(System.Object));
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int _CreateGlobalConfigure(System.IntPtr L)
    {
        int count = LuaDLL.lua_gettop(L);

        // New takes no arguments, and any argument count above zero is reported as a Lua error
        // instead of constructing an object.
        if (count == 0)
        {
            GlobalConfigure obj = new GlobalConfigure();
            LuaScriptMgr.PushObject(L, obj);
            return 1;
        }
        else
        {
			LuaDLL.luaL_error(L, "invalid arguments to method: GlobalConfigure.New");
			return 0;
        }
    }

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int GetClassType(System.IntPtr L)
	{
		LuaScriptMgr.Push(L, classType);
		return 1;
	}

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int get_EscapeTimeDistance(System.IntPtr L)
    {
        LuaScriptMgr.Push(L, GlobalConfigure.EscapeTimeDistance);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int set_EscapeTimeDistance(System.IntPtr L)
    {
        // In a field assignment the value sits in stack slot 3, after the table and the key. It
        // arrives as a Lua number (a double) and is narrowed to float.
        GlobalConfigure.EscapeTimeDistance = (float)LuaScriptMgr.GetNumber(L, 3);
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int get_value(System.IntPtr L)
    {
        // The argument count must match exactly, so these static functions have to be called with
        // a dot. A colon call adds a self argument and fails this check.
        LuaScriptMgr.CheckArgsCount(L, 1);
        string skey = LuaScriptMgr.GetLuaString(L, 1);
        string o = GlobalConfigure.get_value(skey);
        LuaScriptMgr.Push(L, o);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int set_value(System.IntPtr L)
    {
        LuaScriptMgr.CheckArgsCount(L, 2);
        string skey = LuaScriptMgr.GetLuaString(L, 1);
        string svalue = LuaScriptMgr.GetLuaString(L, 2);
        GlobalConfigure.set_value(skey, svalue);
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int save_setting(System.IntPtr L)
    {
        LuaScriptMgr.CheckArgsCount(L, 0);
        GlobalConfigure.save_setting();
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int init_user_setting_data(System.IntPtr L)
    {
        LuaScriptMgr.CheckArgsCount(L, 0);
        GlobalConfigure.init_user_setting_data();
        return 0;
    }
}
