/*
 * Exposes DebugConsole logging and its active flag to Lua as the global table DebugConsole, which
 * Register builds on a given state. Each callback reads its arguments with the CLuaCLRCommon
 * readers, using defaults for missing or mistyped ones. It forwards them to the matching
 * DebugConsole member and returns its count of Lua results.
 */
using UnityEngine;
using System;
using LuaInterface;
public class CLuaDebug
{
    /// <summary>
    /// Each row pairs a callback with the name it gets in the Lua table, and Register walks the
    /// rows in order.
    /// </summary>
    private static object[,] register_sub = new object[,]
    {
        {new LuaCSFunction(Log), 	    "Log"},
        {new LuaCSFunction(LogWarn), 	 "LogWarn"},
        {new LuaCSFunction(LogError), 	 "LogError"},
        {new LuaCSFunction(LogMsg), 	 "LogMsg"},
        {new LuaCSFunction(logIO), 	 "logIO"},
        {new LuaCSFunction(LogNet), 	 "LogNet"},
        {new LuaCSFunction(set_res_debug_track), 	 "set_res_debug_track"},
        {new LuaCSFunction(add_track), 	 "add_track"},
        {new LuaCSFunction(setActive), 	"setActive"},
        {new LuaCSFunction(getActive), 	"getActive"},
    };
    
    public static void Register(IntPtr L)
    {
        CLuaCLRCommon.Register(L, register_sub, "DebugConsole");
    }
	
	/// <summary>
	/// Marks the static method as a native callback so Lua can call it in ahead-of-time builds. The
	/// arguments are a message and then an optional priority, which the int cast truncates.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    public static int Log(IntPtr L)
    {
        string log = CLuaCLRCommon.get_lua_string(L, 1, string.Empty);
        int priory = (int)CLuaCLRCommon.get_lua_number(L, 2, 1.0);
		
		DebugConsole.Log(log, priory);
        return 0;
    }
	
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    public static int LogWarn(IntPtr L)
    {
        string log = CLuaCLRCommon.get_lua_string(L, 1, string.Empty);
        // The default priority differs per level: 3 here, 2 for errors, 4 for messages, and 1 for
        // plain and network logs.
        int priory = (int)CLuaCLRCommon.get_lua_number(L, 2, 3.0);
		
		DebugConsole.LogWarn(log, priory);
        return 0;
    }
	
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    public static int LogError(IntPtr L)
    {
        string log = CLuaCLRCommon.get_lua_string(L, 1, string.Empty);
        int priory = (int)CLuaCLRCommon.get_lua_number(L, 2, 2.0);
        // Class name and method name come from slots 3 and 4 and default to empty strings.
        string classname = CLuaCLRCommon.get_lua_string(L, 3, string.Empty);
        string method = CLuaCLRCommon.get_lua_string(L, 4, string.Empty);
		
		DebugConsole.LogError(log, priory, classname, method);
        return 0;
    }
	
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    public static int LogMsg(IntPtr L)
    {
        string log = CLuaCLRCommon.get_lua_string(L, 1, string.Empty);
        int priory = (int)CLuaCLRCommon.get_lua_number(L, 2, 4.0);
		
		DebugConsole.LogMsg(log, priory);
        return 0;
    }
	
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    public static int logIO(IntPtr L)
    {
        string log = CLuaCLRCommon.get_lua_string(L, 1, string.Empty);
        // Without a second string argument, "debug_log" is passed as the file name.
        string fileName = CLuaCLRCommon.get_lua_string(L, 2, "debug_log");
		
		DebugConsole.logIO(log, fileName);
        return 0;
    }
	
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    public static int LogNet(IntPtr L)
    {

		string log = CLuaCLRCommon.get_lua_string(L, 1, string.Empty);
        int priory = (int)CLuaCLRCommon.get_lua_number(L, 2, 1.0);
		
		DebugConsole.LogNet(log, priory);
        return 0;
    }
	
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    public static int set_res_debug_track(IntPtr L)
    {
        string lua_warn = CLuaCLRCommon.get_lua_string( L, 1, string.Empty);
		
		DebugConsole.set_res_debug_track(lua_warn);
        return 0;
    }
	
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    public static int add_track(IntPtr L)
    {
        string source_path = CLuaCLRCommon.get_lua_string(L, 1, string.Empty);
        string target_path = CLuaCLRCommon.get_lua_string(L, 2, string.Empty);

        DebugConsole.add_track(source_path, target_path);
        return 0;
    }
	
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    public static int setActive(IntPtr L)
    {
        // The current state is the default, so calling setActive without a boolean leaves it
        // unchanged.
        bool isActive = CLuaCLRCommon.get_lua_boolean(L, 1, DebugConsole.IsActive);

        DebugConsole.IsActive = isActive;
        return 0;
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    public static int getActive(IntPtr L)
    {
        // Returns one result, the current flag.
        LuaDLL.lua_pushboolean(L, DebugConsole.IsActive);
        return 1;
    }
}
