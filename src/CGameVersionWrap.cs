/*
 * Exposes CGameVersion, a MonoBehaviour reached through getInstance, to Lua. The wrappers forward
 * calls such as start_checkAppVersion, start_install, the part-package checks and
 * GetMd5BaseFileName, plus the static size_advice field and Version_Current. Several methods take
 * EVENT_ELEMENT callbacks. A Lua function in that position is wrapped in a C# closure that calls
 * back into Lua with one argument; any other value is converted by GetNetObject. Each wrapper only
 * unpacks the stack, calls CGameVersion and pushes any result.
 */
using System;
using LuaInterface;
using UnityEngine;

public class CGameVersionWrap
{
	public CGameVersionWrap()
	{
	}

	private static Type classType = typeof(CGameVersion);

	public static void Register(IntPtr L)
	{
		LuaMethod[] regs = new LuaMethod[]{
			new LuaMethod("getInstance", getInstance),
			new LuaMethod("SetMaxSpeed", SetMaxSpeed),
			new LuaMethod("start_checkAppVersion", start_checkAppVersion),
			new LuaMethod("start_get_assets_update_list", start_get_assets_update_list),
			new LuaMethod("start_install", start_install),
			new LuaMethod("start_update", start_update),
			new LuaMethod("start_install_partPackage", start_install_partPackage),
			new LuaMethod("checkPartPackageInUpdateFile", checkPartPackageInUpdateFile),
			new LuaMethod("checkPartPackageExist", checkPartPackageExist),
			new LuaMethod("resfresh", resfresh),
			new LuaMethod("GetMd5BaseFileName", GetMd5BaseFileName),
			new LuaMethod("New", _CreateCGameVersion),
			new LuaMethod("GetClassType", GetClassType),
			new LuaMethod("__eq", Lua_Eq),
		};

		LuaField[] fields = new LuaField[]{
			new LuaField("size_advice", get_size_advice, set_size_advice),
			new LuaField("Version_Current", get_Version_Current, null),
		};

		LuaScriptMgr.RegisterLib(L, "CGameVersion", typeof(CGameVersion), regs, fields, typeof(MonoBehaviour));
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int _CreateCGameVersion(IntPtr L)
	{
		// CGameVersion is not constructed from Lua; New only raises an error.
		LuaDLL.luaL_error(L, "CGameVersion class does not have a constructor function");
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int GetClassType(IntPtr L)
	{
		LuaScriptMgr.Push(L, classType);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_size_advice(IntPtr L)
	{
		LuaScriptMgr.Push(L, CGameVersion.size_advice);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_Version_Current(IntPtr L)
	{
		LuaScriptMgr.Push(L, CGameVersion.Version_Current);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_size_advice(IntPtr L)
	{
		// Static field. The value in slot 3 is truncated to int, so 1.5 becomes 1.
		CGameVersion.size_advice = (int)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int getInstance(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 0);
		CGameVersion o = CGameVersion.getInstance();
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int SetMaxSpeed(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		// SetMaxSpeed is static, so its argument is in slot 1. CGameVersion.SetMaxSpeed(3.7)
		// passes 3.
		int arg0 = (int)LuaScriptMgr.GetNumber(L, 1);
		CGameVersion.SetMaxSpeed(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int start_checkAppVersion(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		CGameVersion obj = (CGameVersion)LuaScriptMgr.GetUnityObjectSelf(L, 1, "CGameVersion");
		EVENT_ELEMENT arg0 = null;
		LuaTypes funcType2 = LuaDLL.lua_type(L, 2);

		// A value in slot 2 that is not a Lua function, nil included, goes through GetNetObject as
		// an EVENT_ELEMENT. A Lua function is wrapped in a closure instead.
		if (funcType2 != LuaTypes.LUA_TFUNCTION)
		{
			 arg0 = (EVENT_ELEMENT)LuaScriptMgr.GetNetObject(L, 2, typeof(EVENT_ELEMENT));
		}
		else
		{
			LuaFunction func = LuaScriptMgr.GetLuaFunction(L, 2);

			// The closure captures L and func, so it calls into the same Lua state whenever
			// CGameVersion invokes it, which may be after this wrapper has returned. BeginPCall
			// returns the stack top, param0 is pushed, PCall(top, 1) runs the function with that
			// one argument, and EndPCall(top) closes the pair.
			arg0 = (param0) =>
			{
				int top = func.BeginPCall();

				LuaScriptMgr.PushVarObject(L, param0);
				func.PCall(top, 1);
				func.EndPCall(top);
			};
		}

		obj.start_checkAppVersion(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int start_get_assets_update_list(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		CGameVersion obj = (CGameVersion)LuaScriptMgr.GetUnityObjectSelf(L, 1, "CGameVersion");
		EVENT_ELEMENT arg0 = null;
		LuaTypes funcType2 = LuaDLL.lua_type(L, 2);

		if (funcType2 != LuaTypes.LUA_TFUNCTION)
		{
			 arg0 = (EVENT_ELEMENT)LuaScriptMgr.GetNetObject(L, 2, typeof(EVENT_ELEMENT));
		}
		else
		{
			LuaFunction func = LuaScriptMgr.GetLuaFunction(L, 2);

			arg0 = (param0) =>
			{
				int top = func.BeginPCall();

				LuaScriptMgr.PushVarObject(L, param0);
				func.PCall(top, 1);
				func.EndPCall(top);
			};
		}

		obj.start_get_assets_update_list(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int start_install(IntPtr L)
	{
		// The callbacks in slots 2 and 3 are unpacked independently, so one can be a Lua function
		// while the other is a C# delegate or nil.
		LuaScriptMgr.CheckArgsCount(L, 3);
		CGameVersion obj = (CGameVersion)LuaScriptMgr.GetUnityObjectSelf(L, 1, "CGameVersion");
		EVENT_ELEMENT arg0 = null;
		LuaTypes funcType2 = LuaDLL.lua_type(L, 2);

		if (funcType2 != LuaTypes.LUA_TFUNCTION)
		{
			 arg0 = (EVENT_ELEMENT)LuaScriptMgr.GetNetObject(L, 2, typeof(EVENT_ELEMENT));
		}
		else
		{
			LuaFunction func = LuaScriptMgr.GetLuaFunction(L, 2);

			arg0 = (param0) =>
			{
				int top = func.BeginPCall();

				LuaScriptMgr.PushVarObject(L, param0);
				func.PCall(top, 1);
				func.EndPCall(top);
			};
		}

		EVENT_ELEMENT arg1 = null;
		LuaTypes funcType3 = LuaDLL.lua_type(L, 3);

		if (funcType3 != LuaTypes.LUA_TFUNCTION)
		{
			 arg1 = (EVENT_ELEMENT)LuaScriptMgr.GetNetObject(L, 3, typeof(EVENT_ELEMENT));
		}
		else
		{
			LuaFunction func = LuaScriptMgr.GetLuaFunction(L, 3);

			arg1 = (param0) =>
			{
				int top = func.BeginPCall();

				LuaScriptMgr.PushVarObject(L, param0);
				func.PCall(top, 1);
				func.EndPCall(top);
			};
		}

		obj.start_install(arg0, arg1);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int start_update(IntPtr L)
	{
		// A single callback in slot 2, unpacked the same way as in start_checkAppVersion.
		LuaScriptMgr.CheckArgsCount(L, 2);
		CGameVersion obj = (CGameVersion)LuaScriptMgr.GetUnityObjectSelf(L, 1, "CGameVersion");
		EVENT_ELEMENT arg0 = null;
		LuaTypes funcType2 = LuaDLL.lua_type(L, 2);

		if (funcType2 != LuaTypes.LUA_TFUNCTION)
		{
			 arg0 = (EVENT_ELEMENT)LuaScriptMgr.GetNetObject(L, 2, typeof(EVENT_ELEMENT));
		}
		else
		{
			LuaFunction func = LuaScriptMgr.GetLuaFunction(L, 2);

			arg0 = (param0) =>
			{
				int top = func.BeginPCall();

				LuaScriptMgr.PushVarObject(L, param0);
				func.PCall(top, 1);
				func.EndPCall(top);
			};
		}

		obj.start_update(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int start_install_partPackage(IntPtr L)
	{
		// The slot order is receiver, string, callback, boolean: obj:start_install_partPackage(s,
		// fn, flag) fills slots 1 to 4.
		LuaScriptMgr.CheckArgsCount(L, 4);
		CGameVersion obj = (CGameVersion)LuaScriptMgr.GetUnityObjectSelf(L, 1, "CGameVersion");
		string arg0 = LuaScriptMgr.GetLuaString(L, 2);
		EVENT_ELEMENT arg1 = null;
		LuaTypes funcType3 = LuaDLL.lua_type(L, 3);

		if (funcType3 != LuaTypes.LUA_TFUNCTION)
		{
			 arg1 = (EVENT_ELEMENT)LuaScriptMgr.GetNetObject(L, 3, typeof(EVENT_ELEMENT));
		}
		else
		{
			LuaFunction func = LuaScriptMgr.GetLuaFunction(L, 3);

			arg1 = (param0) =>
			{
				int top = func.BeginPCall();

				LuaScriptMgr.PushVarObject(L, param0);
				func.PCall(top, 1);
				func.EndPCall(top);
			};
		}

		bool arg2 = LuaScriptMgr.GetBoolean(L, 4);
		obj.start_install_partPackage(arg0, arg1, arg2);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int checkPartPackageInUpdateFile(IntPtr L)
	{
		// checkPartPackageInUpdateFile and checkPartPackageExist have the same shape: a receiver
		// plus one string, returning one bool to Lua.
		LuaScriptMgr.CheckArgsCount(L, 2);
		CGameVersion obj = (CGameVersion)LuaScriptMgr.GetUnityObjectSelf(L, 1, "CGameVersion");
		string arg0 = LuaScriptMgr.GetLuaString(L, 2);
		bool o = obj.checkPartPackageInUpdateFile(arg0);
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int checkPartPackageExist(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		CGameVersion obj = (CGameVersion)LuaScriptMgr.GetUnityObjectSelf(L, 1, "CGameVersion");
		string arg0 = LuaScriptMgr.GetLuaString(L, 2);
		bool o = obj.checkPartPackageExist(arg0);
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int resfresh(IntPtr L)
	{
		// Receiver only. Nothing is pushed, so the Lua call yields no values.
		LuaScriptMgr.CheckArgsCount(L, 1);
		CGameVersion obj = (CGameVersion)LuaScriptMgr.GetUnityObjectSelf(L, 1, "CGameVersion");
		obj.resfresh();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int GetMd5BaseFileName(IntPtr L)
	{
		// Static, so the string argument is in slot 1, and the returned string is the one Lua
		// value.
		LuaScriptMgr.CheckArgsCount(L, 1);
		string arg0 = LuaScriptMgr.GetLuaString(L, 1);
		string o = CGameVersion.GetMd5BaseFileName(arg0);
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Lua_Eq(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		// Values that are not UnityEngine.Object become null through as. Unity's == then compares
		// them, counting destroyed objects as null.
		UnityEngine.Object obj1 = LuaScriptMgr.GetLuaObject(L, 1) as UnityEngine.Object;
		UnityEngine.Object obj2 = LuaScriptMgr.GetLuaObject(L, 2) as UnityEngine.Object;
		bool o = obj1 == obj2;
		LuaScriptMgr.Push(L, o);
		return 1;
	}
}
