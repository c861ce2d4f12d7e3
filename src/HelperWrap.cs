/*
 * Exposes the static helpers of Helper to Lua as a library named Helper: Register builds a table
 * of Lua-callable functions with no fields and hands it to LuaScriptMgr.RegisterLib. Each callback
 * reads its arguments from the Lua stack and picks an overload by how many there are. It then
 * calls Helper and returns how many results it pushed.
 */
using System;
using LuaInterface;

public class HelperWrap
{
	static Type classType = typeof(Helper);

	public static void Register(IntPtr L)
	{
		LuaMethod[] regs = new LuaMethod[]
		{			
			new LuaMethod("md5", md5),
			new LuaMethod("GetMD5HashFromFile", GetMD5HashFromFile),
			new LuaMethod("SendMessage", SendMessage),
			new LuaMethod("get_delegate", get_delegate),
			new LuaMethod("New", _CreateHelper),
			new LuaMethod("GetClassType", GetClassType),
		};

		LuaField[] fields = new LuaField[]
		{
		};

		LuaScriptMgr.RegisterLib(L, "Helper", typeof(Helper), regs, fields, typeof(System.Object));
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateHelper(IntPtr L)
	{
		int count = LuaDLL.lua_gettop(L);

		// New accepts no arguments; any count above zero falls through to the Lua error below.
		if (count == 0)
		{
			Helper obj = new Helper();
			LuaScriptMgr.PushObject(L, obj);
			return 1;
		}

		LuaDLL.luaL_error(L, "invalid arguments to method: Helper.New");
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetClassType(IntPtr L)
	{
		LuaScriptMgr.Push(L, classType);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int md5(IntPtr L)
	{
		int count = LuaDLL.lua_gettop(L);

		// The argument count alone picks the overload. One string calls Helper.md5(s) and two call
		// Helper.md5(s, t); zero, three or more raise the error below.
		if (count == 1)
		{
			System.String arg0 = LuaScriptMgr.GetLuaString(L, 1);
			System.String o = Helper.md5(arg0);
			LuaScriptMgr.Push(L, o);
			return 1;
		}
		else if (count == 2)
		{
			System.String arg0 = LuaScriptMgr.GetLuaString(L, 1);
			System.String arg1 = LuaScriptMgr.GetLuaString(L, 2);
			System.String o = Helper.md5(arg0, arg1);
			LuaScriptMgr.Push(L, o);
			return 1;
		}

		LuaDLL.luaL_error(L, "invalid arguments to method: Helper.md5");
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetMD5HashFromFile(IntPtr L)
	{
		// Exactly one argument, the path, is expected; the hash string is pushed back as the
		// single result.
		LuaScriptMgr.CheckArgsCount(L, 1);
		System.String arg0 = LuaScriptMgr.GetLuaString(L, 1);
		System.String o = Helper.GetMD5HashFromFile(arg0);
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SendMessage(IntPtr L)
	{
		int count = LuaDLL.lua_gettop(L);

		if (count == 2)
		{
			UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaScriptMgr.GetUnityObject(L, 1, typeof(UnityEngine.GameObject));
			System.String arg1 = LuaScriptMgr.GetLuaString(L, 2);
			Helper.SendMessage(arg0, arg1);
			// Returns 0 because nothing is pushed, so Lua sees no results.
			return 0;
		}
		else if (count == 3)
		{
			UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaScriptMgr.GetUnityObject(L, 1, typeof(UnityEngine.GameObject));
			System.String arg1 = LuaScriptMgr.GetLuaString(L, 2);
			System.String arg2 = LuaScriptMgr.GetLuaString(L, 3);
			Helper.SendMessage(arg0, arg1, arg2);
			return 0;
		}

		LuaDLL.luaL_error(L, "invalid arguments to method: Helper.SendMessage");
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_delegate(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		System.Object arg0 = LuaScriptMgr.GetVarObject(L, 1);
		EVENT_ELEMENT o = Helper.get_delegate(arg0);
		// The cast to Delegate makes Push take its delegate overload for the EVENT_ELEMENT
		// returned.
		LuaScriptMgr.Push(L, (System.Delegate)o);
		return 1;
	}
}
