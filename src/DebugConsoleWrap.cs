/*
 * Exposes the DebugConsole component's static and instance members to Lua scripts through
 * LuaInterface. Register builds one table of named C# callbacks and one table of property
 * accessors, then passes both to LuaScriptMgr.RegisterLib. Each callback reads its arguments from
 * the Lua stack by position, forwards them to DebugConsole, pushes any result, and returns the
 * number of values it pushed. Static methods read their arguments starting at slot 1. Instance
 * methods take the DebugConsole object in slot 1 and read their real arguments from slot 2 on.
 * Field setters read the assigned value from slot 3.
 */
using System;
using LuaInterface;

public class DebugConsoleWrap
{
	/// <summary>
	/// Cached once so that GetClassType can push the same Type object on every call instead of
	/// evaluating typeof each time.
	/// </summary>
	static Type classType = typeof(DebugConsole);

	/// <summary>
	/// Must run against a given Lua state before any script can use the DebugConsole table. Until
	/// then, none of the callbacks below can be reached from Lua.
	/// </summary>
	public static void Register(IntPtr L)
	{
		// The strings are the exact names Lua code calls, spellings included, so renaming one
		// breaks every script that uses it. "New" maps to a callback that only raises an error,
		// and "__eq" supplies the equality metamethod.
		LuaMethod[] regs = new LuaMethod[]
		{
			new LuaMethod("getDebugParam", getDebugParam),
			new LuaMethod("setThreadTick", setThreadTick),
			new LuaMethod("setDebugParam", setDebugParam),
			new LuaMethod("getInstance", getInstance),
			new LuaMethod("getActive", getActive),
			new LuaMethod("setActive", setActive),
			new LuaMethod("HandleLog", HandleLog),
			new LuaMethod("LogOjbect", LogOjbect),
			new LuaMethod("LogOjbectError", LogOjbectError),
			new LuaMethod("Log", Log),
			new LuaMethod("LogWarn", LogWarn),
			new LuaMethod("LogError", LogError),
			new LuaMethod("LogMsg", LogMsg),
			new LuaMethod("LogJava", LogJava),
			new LuaMethod("get_res_unrelease_msg", get_res_unrelease_msg),
			new LuaMethod("AddInfoTrack", AddInfoTrack),
			new LuaMethod("set_res_debug_track", set_res_debug_track),
			new LuaMethod("update_msg_abbag", update_msg_abbag),
			new LuaMethod("update_msg_gcbag", update_msg_gcbag),
			new LuaMethod("update_res_unrelease_efx", update_res_unrelease_efx),
			new LuaMethod("update_res_unrelease_wav", update_res_unrelease_wav),
			new LuaMethod("update_gc_use", update_gc_use),
			new LuaMethod("logIO", logIO),
			new LuaMethod("active_gc_log", active_gc_log),
			new LuaMethod("LogNet", LogNet),
			new LuaMethod("Mark_Duration", Mark_Duration),
			new LuaMethod("set_lua_memery_msg", set_lua_memery_msg),
			new LuaMethod("OpenStringInPackage", OpenStringInPackage),
			new LuaMethod("SaveStringToFile", SaveStringToFile),
			new LuaMethod("OpenStringInFile", OpenStringInFile),
			new LuaMethod("New", _CreateDebugConsole),
			new LuaMethod("GetClassType", GetClassType),
			new LuaMethod("__eq", Lua_Eq),
		};

		// Each entry pairs a getter, which pushes one value, with a setter, which pushes nothing.
		// Both kinds act on DebugConsole's static members, so no instance is involved.
		LuaField[] fields = new LuaField[]
		{
			new LuaField("IsActive", get_IsActive, set_IsActive),
			new LuaField("IsHide", get_IsHide, set_IsHide),
			new LuaField("IsLogNet", get_IsLogNet, set_IsLogNet),
			new LuaField("ThreadTicker", get_ThreadTicker, set_ThreadTicker),
			new LuaField("rect_win_Console", get_rect_win_Console, set_rect_win_Console),
			new LuaField("IngoreAppVersion", get_IngoreAppVersion, set_IngoreAppVersion),
			new LuaField("DEBUG_IP", get_DEBUG_IP, set_DEBUG_IP),
			new LuaField("DEBUG_PORT", get_DEBUG_PORT, set_DEBUG_PORT),
			new LuaField("DEBUG_SESSION", get_DEBUG_SESSION, set_DEBUG_SESSION),
		};

		// DebugConsole is registered with MonoBehaviour as its base type, which matches its being
		// a Unity component rather than a plain object.
		LuaScriptMgr.RegisterLib(L, "DebugConsole", typeof(DebugConsole), regs, fields, typeof(UnityEngine.MonoBehaviour));
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateDebugConsole(IntPtr L)
	{
		// Raises a Lua error, so creating a DebugConsole from Lua always fails. Scripts must get
		// the object through getInstance instead.
		LuaDLL.luaL_error(L, "DebugConsole class does not have a constructor function");
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetClassType(IntPtr L)
	{
		LuaScriptMgr.Push(L, classType);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_IsActive(IntPtr L)
	{
		LuaScriptMgr.Push(L, DebugConsole.IsActive);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_IsHide(IntPtr L)
	{
		LuaScriptMgr.Push(L, DebugConsole.IsHide);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_IsLogNet(IntPtr L)
	{
		LuaScriptMgr.Push(L, DebugConsole.IsLogNet);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_ThreadTicker(IntPtr L)
	{
		LuaScriptMgr.Push(L, DebugConsole.ThreadTicker);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_rect_win_Console(IntPtr L)
	{
		// Rect is a struct, so this getter goes through PushValue while the others use Push.
		LuaScriptMgr.PushValue(L, DebugConsole.rect_win_Console);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_IngoreAppVersion(IntPtr L)
	{
		LuaScriptMgr.Push(L, DebugConsole.IngoreAppVersion);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_DEBUG_IP(IntPtr L)
	{
		LuaScriptMgr.Push(L, DebugConsole.DEBUG_IP);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_DEBUG_PORT(IntPtr L)
	{
		LuaScriptMgr.Push(L, DebugConsole.DEBUG_PORT);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_DEBUG_SESSION(IntPtr L)
	{
		LuaScriptMgr.Push(L, DebugConsole.DEBUG_SESSION);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_IsActive(IntPtr L)
	{
		// Slots 1 and 2 are not read here. The assigned value is taken from slot 3, and every
		// setter below follows the same layout.
		DebugConsole.IsActive = LuaScriptMgr.GetBoolean(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_IsHide(IntPtr L)
	{
		DebugConsole.IsHide = LuaScriptMgr.GetBoolean(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_IsLogNet(IntPtr L)
	{
		DebugConsole.IsLogNet = LuaScriptMgr.GetBoolean(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_ThreadTicker(IntPtr L)
	{
		// The Lua number is cast to long, and a C# cast truncates toward zero, so assigning 12.9
		// stores 12 and assigning -3.7 stores -3.
		DebugConsole.ThreadTicker = (long)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_rect_win_Console(IntPtr L)
	{
		// The value is fetched as an object of the requested type and then unboxed to Rect.
		// Anything that does not yield a Rect fails at the cast.
		DebugConsole.rect_win_Console = (UnityEngine.Rect)LuaScriptMgr.GetNetObject(L, 3, typeof(UnityEngine.Rect));
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_IngoreAppVersion(IntPtr L)
	{
		DebugConsole.IngoreAppVersion = LuaScriptMgr.GetBoolean(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_DEBUG_IP(IntPtr L)
	{
		DebugConsole.DEBUG_IP = LuaScriptMgr.GetString(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_DEBUG_PORT(IntPtr L)
	{
		DebugConsole.DEBUG_PORT = LuaScriptMgr.GetString(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_DEBUG_SESSION(IntPtr L)
	{
		DebugConsole.DEBUG_SESSION = LuaScriptMgr.GetString(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int getDebugParam(IntPtr L)
	{
		// Requires exactly one argument. Calls with more or fewer arguments are rejected before
		// DebugConsole is reached.
		LuaScriptMgr.CheckArgsCount(L, 1);
		string arg0 = LuaScriptMgr.GetLuaString(L, 1);
		string o = DebugConsole.getDebugParam(arg0);
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int setThreadTick(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		// Same truncating cast as the ThreadTicker setter: 1500.9 becomes 1500.
		long arg0 = (long)LuaScriptMgr.GetNumber(L, 1);
		DebugConsole.setThreadTick(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int setDebugParam(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		string arg0 = LuaScriptMgr.GetLuaString(L, 1);
		string arg1 = LuaScriptMgr.GetLuaString(L, 2);
		DebugConsole.setDebugParam(arg0, arg1);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int getInstance(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 0);
		DebugConsole o = DebugConsole.getInstance();
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int getActive(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 0);
		bool o = DebugConsole.getActive();
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int setActive(IntPtr L)
	{
		// Chooses between the two setActive overloads by the type of the single argument. A string
		// is tested first and a boolean second.
		int count = LuaDLL.lua_gettop(L);

		if (count == 1 && LuaScriptMgr.CheckTypes(L, 1, typeof(string)))
		{
			string arg0 = LuaScriptMgr.GetString(L, 1);
			DebugConsole.setActive(arg0);
			return 0;
		}
		else if (count == 1 && LuaScriptMgr.CheckTypes(L, 1, typeof(System.Boolean)))
		{
			bool arg0 = LuaDLL.lua_toboolean(L, 1);
			DebugConsole.setActive(arg0);
			return 0;
		}
		// Reached on any argument count other than one, or when that one argument is neither a
		// string nor a boolean.
		LuaDLL.luaL_error(L, "invalid arguments to method: DebugConsole.setActive");
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int HandleLog(IntPtr L)
	{
		// The count of four includes the DebugConsole object in slot 1, so the method itself
		// receives three arguments. In Lua that means a colon call, such as console:HandleLog(a,
		// b, t), or passing the object explicitly.
		LuaScriptMgr.CheckArgsCount(L, 4);
		DebugConsole obj = (DebugConsole)LuaScriptMgr.GetUnityObjectSelf(L, 1, "DebugConsole");
		string arg0 = LuaScriptMgr.GetLuaString(L, 2);
		string arg1 = LuaScriptMgr.GetLuaString(L, 3);
		// The log type arrives as a boxed object and is converted to the UnityEngine.LogType enum
		// by a cast.
		UnityEngine.LogType arg2 = (UnityEngine.LogType)LuaScriptMgr.GetNetObject(L, 4, typeof(UnityEngine.LogType));
		obj.HandleLog(arg0, arg1, arg2);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int LogOjbect(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		object arg0 = LuaScriptMgr.GetVarObject(L, 1);
		DebugConsole.LogOjbect(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int LogOjbectError(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		object arg0 = LuaScriptMgr.GetVarObject(L, 1);
		DebugConsole.LogOjbectError(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Log(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		string arg0 = LuaScriptMgr.GetLuaString(L, 1);
		// The second argument is truncated to int, so passing 2.7 gives 2. LogWarn, LogMsg,
		// LogError and LogNet convert theirs the same way.
		int arg1 = (int)LuaScriptMgr.GetNumber(L, 2);
		DebugConsole.Log(arg0, arg1);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int LogWarn(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		string arg0 = LuaScriptMgr.GetLuaString(L, 1);
		int arg1 = (int)LuaScriptMgr.GetNumber(L, 2);
		DebugConsole.LogWarn(arg0, arg1);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int LogError(IntPtr L)
	{
		// Unlike the other logging entry points, this one takes four arguments: a message, a
		// truncated integer, and two more strings.
		LuaScriptMgr.CheckArgsCount(L, 4);
		string arg0 = LuaScriptMgr.GetLuaString(L, 1);
		int arg1 = (int)LuaScriptMgr.GetNumber(L, 2);
		string arg2 = LuaScriptMgr.GetLuaString(L, 3);
		string arg3 = LuaScriptMgr.GetLuaString(L, 4);
		DebugConsole.LogError(arg0, arg1, arg2, arg3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int LogMsg(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		string arg0 = LuaScriptMgr.GetLuaString(L, 1);
		int arg1 = (int)LuaScriptMgr.GetNumber(L, 2);
		DebugConsole.LogMsg(arg0, arg1);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int LogJava(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		// This is an instance method, so the two counted arguments are the object and one string,
		// even though LogJava itself takes a single parameter.
		DebugConsole obj = (DebugConsole)LuaScriptMgr.GetUnityObjectSelf(L, 1, "DebugConsole");
		string arg0 = LuaScriptMgr.GetLuaString(L, 2);
		obj.LogJava(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_res_unrelease_msg(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		// Only the object is expected, so a dot call with no arguments fails the count check.
		DebugConsole obj = (DebugConsole)LuaScriptMgr.GetUnityObjectSelf(L, 1, "DebugConsole");
		string o = obj.get_res_unrelease_msg();
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int AddInfoTrack(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 3);
		DebugConsole obj = (DebugConsole)LuaScriptMgr.GetUnityObjectSelf(L, 1, "DebugConsole");
		string arg0 = LuaScriptMgr.GetLuaString(L, 2);
		string arg1 = LuaScriptMgr.GetLuaString(L, 3);
		obj.AddInfoTrack(arg0, arg1);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_res_debug_track(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		string arg0 = LuaScriptMgr.GetLuaString(L, 1);
		// A static call: the single string starts at slot 1 and no DebugConsole object is
		// expected.
		DebugConsole.set_res_debug_track(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int update_msg_abbag(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 0);
		// The update_* entry points take no arguments and push nothing. Passing any argument fails
		// the count check.
		DebugConsole.update_msg_abbag();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int update_msg_gcbag(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 0);
		DebugConsole.update_msg_gcbag();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int update_res_unrelease_efx(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 0);
		DebugConsole.update_res_unrelease_efx();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int update_res_unrelease_wav(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 0);
		DebugConsole.update_res_unrelease_wav();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int update_gc_use(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 0);
		DebugConsole.update_gc_use();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int logIO(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		string arg0 = LuaScriptMgr.GetLuaString(L, 1);
		string arg1 = LuaScriptMgr.GetLuaString(L, 2);
		DebugConsole.logIO(arg0, arg1);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int active_gc_log(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		// The boolean comes from slot 2 because slot 1 holds the DebugConsole object.
		DebugConsole obj = (DebugConsole)LuaScriptMgr.GetUnityObjectSelf(L, 1, "DebugConsole");
		bool arg0 = LuaScriptMgr.GetBoolean(L, 2);
		obj.active_gc_log(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int LogNet(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		string arg0 = LuaScriptMgr.GetLuaString(L, 1);
		int arg1 = (int)LuaScriptMgr.GetNumber(L, 2);
		DebugConsole.LogNet(arg0, arg1);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Mark_Duration(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		string arg0 = LuaScriptMgr.GetLuaString(L, 1);
		// The float returned by Mark_Duration is pushed back as a Lua number, so this callback
		// returns 1.
		float o = DebugConsole.Mark_Duration(arg0);
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_lua_memery_msg(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		string arg0 = LuaScriptMgr.GetLuaString(L, 1);
		string arg1 = LuaScriptMgr.GetLuaString(L, 2);
		DebugConsole.set_lua_memery_msg(arg0, arg1);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int OpenStringInPackage(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		// This is an instance method, unlike SaveStringToFile and OpenStringInFile below, which
		// are static. Lua callers must use a colon call here and dot calls for those two.
		DebugConsole obj = (DebugConsole)LuaScriptMgr.GetUnityObjectSelf(L, 1, "DebugConsole");
		string arg0 = LuaScriptMgr.GetLuaString(L, 2);
		obj.OpenStringInPackage(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SaveStringToFile(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		string arg0 = LuaScriptMgr.GetLuaString(L, 1);
		string arg1 = LuaScriptMgr.GetLuaString(L, 2);
		DebugConsole.SaveStringToFile(arg0, arg1);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int OpenStringInFile(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		string arg0 = LuaScriptMgr.GetLuaString(L, 1);
		string o = DebugConsole.OpenStringInFile(arg0);
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Lua_Eq(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		// A value that is not a UnityEngine.Object becomes null through 'as'. As a result, two
		// such values compare equal, because null == null is true.
		UnityEngine.Object obj1 = LuaScriptMgr.GetLuaObject(L, 1) as UnityEngine.Object;
		UnityEngine.Object obj2 = LuaScriptMgr.GetLuaObject(L, 2) as UnityEngine.Object;
		// This uses UnityEngine.Object's overloaded equality, so a destroyed object compares equal
		// to null, and to another destroyed object, rather than by plain reference.
		bool o = obj1 == obj2;
		LuaScriptMgr.Push(L, o);
		return 1;
	}
}
