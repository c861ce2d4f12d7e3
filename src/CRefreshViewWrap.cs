/*
 * Exposes CRefreshView to Lua: Register hands a table of method callbacks and one field accessor
 * pair to LuaScriptMgr.RegisterLib under the name CRefreshView, with CBaseRefresh as the parent
 * type. Each callback takes the receiver from stack slot 1 and its arguments from the later slots,
 * calls the C# instance, and returns the number of values it pushed back to Lua. Lua cannot
 * construct the class, so instances must already exist on the C# side.
 */
using System;
using System.Collections.Generic;
using LuaInterface;
public class CRefreshViewWrap
{
	private static Type classType = typeof(CRefreshView);
	public static void Register(IntPtr L)
	{
		LuaMethod[] regs = new LuaMethod[]
		{
			new LuaMethod("addUpdateInfo", addUpdateInfo),
			new LuaMethod("removeEvent", removeEvent),
			new LuaMethod("removeEventList", removeEventList),
			new LuaMethod("refresh", refresh),
			new LuaMethod("New", _CreateCRefreshView),
			new LuaMethod("GetClassType", GetClassType),
			new LuaMethod("__eq", Lua_Eq),
		};

		LuaField[] fields = new LuaField[]
		{
			new LuaField("dicUpdateInfo", get_dicUpdateInfo, set_dicUpdateInfo),
		};

		LuaScriptMgr.RegisterLib(L, "CRefreshView", typeof(CRefreshView), regs, fields, typeof(CBaseRefresh));
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateCRefreshView(IntPtr L)
	{
		// New is mapped here so that a Lua call to CRefreshView.New raises a Lua error instead of
		// creating an object.
		LuaDLL.luaL_error(L, "CRefreshView class does not have a constructor function");
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetClassType(IntPtr L)
	{
		LuaScriptMgr.Push(L, classType);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_dicUpdateInfo(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		CRefreshView self = (CRefreshView)o;

		// A null receiver is reported in one of two ways: a plain Lua table in slot 1 means the
		// field was looked up on something that is not a wrapped CRefreshView, and any other value
		// is reported as indexing nil.
		if (self == null)
		{
			LuaTypes t = LuaDLL.lua_type(L, 1);

			if (t == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name dicUpdateInfo");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index dicUpdateInfo on a nil value");
			}
		}

		LuaScriptMgr.PushObject(L, self.dicUpdateInfo);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_dicUpdateInfo(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		CRefreshView self = (CRefreshView)o;

		if (self == null)
		{
			LuaTypes t = LuaDLL.lua_type(L, 1);

			if (t == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name dicUpdateInfo");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index dicUpdateInfo on a nil value");
			}
		}

		// The new value is read from slot 3 because a Lua field assignment passes receiver, key
		// and value in that order; it must convert to the nested string-keyed dictionary type.
		self.dicUpdateInfo = (Dictionary<string, Dictionary<string, object>>)LuaScriptMgr.GetNetObject(L, 3, typeof(Dictionary<string, Dictionary<string, object>>));
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int addUpdateInfo(IntPtr L)
	{
		// Exactly four slots are required, the receiver plus three arguments, so Lua must use
		// colon syntax; view:addUpdateInfo(a, b, v) gives a count of 4.
		LuaScriptMgr.CheckArgsCount(L, 4);
		CRefreshView obj = (CRefreshView)LuaScriptMgr.GetUnityObjectSelf(L, 1, "CRefreshView");
		string arg0 = LuaScriptMgr.GetLuaString(L, 2);
		string arg1 = LuaScriptMgr.GetLuaString(L, 3);
		object arg2 = LuaScriptMgr.GetVarObject(L, 4);
		obj.addUpdateInfo(arg0, arg1, arg2);

		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int removeEvent(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 3);
		CRefreshView obj = (CRefreshView)LuaScriptMgr.GetUnityObjectSelf(L, 1, "CRefreshView");
		string arg0 = LuaScriptMgr.GetLuaString(L, 2);
		UnityEngine.Component arg1 = (UnityEngine.Component)LuaScriptMgr.GetUnityObject(L, 3, typeof(UnityEngine.Component));
		obj.removeEvent(arg0, arg1);

		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int removeEventList(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		CRefreshView obj = (CRefreshView)LuaScriptMgr.GetUnityObjectSelf(L, 1, "CRefreshView");
		string arg0 = LuaScriptMgr.GetLuaString(L, 2);
		obj.removeEventList(arg0);

		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int refresh(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 3);
		CRefreshView obj = (CRefreshView)LuaScriptMgr.GetUnityObjectSelf(L, 1, "CRefreshView");
		string arg0 = LuaScriptMgr.GetLuaString(L, 2);
		object[] arg1 = LuaScriptMgr.GetArrayObject<System.Object>(L, 3);
		obj.refresh(arg0, arg1);

		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Lua_Eq(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		UnityEngine.Object arg0 = LuaScriptMgr.GetLuaObject(L, 1) as UnityEngine.Object;
		UnityEngine.Object arg1 = LuaScriptMgr.GetLuaObject(L, 2) as UnityEngine.Object;
		// Both operands go through UnityEngine.Object's equality operator; an operand that is not
		// a UnityEngine.Object becomes null after the as-cast, so two such operands compare equal.
		bool o = arg0 == arg1;
		LuaScriptMgr.Push(L, o);
		return 1;
	}
}
