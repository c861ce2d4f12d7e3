/*
 * Exposes CGameUIStartView, a MonoBehaviour, to Lua with a static getInstance, an instance Close
 * and an __eq metamethod, and registers no fields. New only raises a Lua error, so scripts reach
 * the view through getInstance.
 */
using System;
using LuaInterface;
using UnityEngine;

public class CGameUIStartViewWrap
{
	public CGameUIStartViewWrap()
	{
	}

	private static Type classType = typeof(CGameUIStartView);

	public static void Register(IntPtr L)
	{
		LuaMethod[] regs = new LuaMethod[]{
			new LuaMethod("getInstance", getInstance),
			new LuaMethod("Close", Close),
			new LuaMethod("New", _CreateCGameUIStartView),
			new LuaMethod("GetClassType", GetClassType),
			new LuaMethod("__eq", Lua_Eq),
		};

		LuaField[] fields = new LuaField[]{
		};

		LuaScriptMgr.RegisterLib(L, "CGameUIStartView", typeof(CGameUIStartView), regs, fields, typeof(MonoBehaviour));
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int _CreateCGameUIStartView(IntPtr L)
	{
		LuaDLL.luaL_error(L, "CGameUIStartView class does not have a constructor function");
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int GetClassType(IntPtr L)
	{
		LuaScriptMgr.Push(L, classType);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int getInstance(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 0);
		CGameUIStartView o = CGameUIStartView.getInstance();
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int Close(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		// Close is called with a colon, so slot 1 is the view, and the count of 1 allows no
		// further arguments.
		CGameUIStartView obj = (CGameUIStartView)LuaScriptMgr.GetUnityObjectSelf(L, 1, "CGameUIStartView");
		obj.Close();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Lua_Eq(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		// Both operands are cast with as, so any value that is not a UnityEngine.Object becomes
		// null. Unity's overloaded == then treats a destroyed object as equal to null, and two
		// non-Unity values compare as true.
		UnityEngine.Object obj1 = LuaScriptMgr.GetLuaObject(L, 1) as UnityEngine.Object;
		UnityEngine.Object obj2 = LuaScriptMgr.GetLuaObject(L, 2) as UnityEngine.Object;
		bool o = obj1 == obj2;
		LuaScriptMgr.Push(L, o);
		return 1;
	}
}
