/*
 * Exposes the CBattleGridMgr MonoBehaviour to Lua with three methods, a class-type getter and an
 * equality metamethod, and no fields. getInstance is the only callback here that needs no
 * instance: it pushes the result of CBattleGridMgr.getInstance(). Scripts then pass that object as
 * self (slot 1) to getCurrentBattleGridField and loadBattleGridField.
 */
using LuaInterface;

public class CBattleGridMgrWrap
{
	private static System.Type classType = typeof(CBattleGridMgr);

	public static void Register(System.IntPtr L)
	{
		LuaMethod[] methods = new LuaMethod[]
		{
			new LuaMethod("getCurrentBattleGridField", new LuaCSFunction(CBattleGridMgrWrap.getCurrentBattleGridField)),
			new LuaMethod("loadBattleGridField", new LuaCSFunction(CBattleGridMgrWrap.loadBattleGridField)),
			new LuaMethod("getInstance", new LuaCSFunction(CBattleGridMgrWrap.getInstance)),
			new LuaMethod("New", new LuaCSFunction(CBattleGridMgrWrap._CreateCBattleGridMgr)),
			new LuaMethod("GetClassType", new LuaCSFunction(CBattleGridMgrWrap.GetClassType)),
			new LuaMethod("__eq", new LuaCSFunction(CBattleGridMgrWrap.Lua_Eq)),
		};
		// The field array is empty, so no properties of CBattleGridMgr are reachable from Lua.
		LuaField[] fields = new LuaField[0];
		LuaScriptMgr.RegisterLib(L, "CBattleGridMgr", typeof(CBattleGridMgr), methods, fields, typeof(UnityEngine.MonoBehaviour));
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int _CreateCBattleGridMgr(System.IntPtr L)
	{
		// Raises a Lua error, so CBattleGridMgr.New cannot create an instance from a script.
		LuaDLL.luaL_error(L, "CBattleGridMgr class does not have a constructor function");
		return 0;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int GetClassType(System.IntPtr L)
	{
		LuaScriptMgr.Push(L, classType);
		return 1;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int getCurrentBattleGridField(System.IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		CBattleGridMgr cBattleGridMgr = (CBattleGridMgr)LuaScriptMgr.GetUnityObjectSelf(L, 1, "CBattleGridMgr");
		CBattleGridField currentBattleGridField = cBattleGridMgr.getCurrentBattleGridField();
		// The cast selects the Push overload for Unity objects.
		LuaScriptMgr.Push(L, (UnityEngine.Object)currentBattleGridField);
		return 1;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int loadBattleGridField(System.IntPtr L)
	{
		// Requires the instance plus one string, which is passed to loadBattleGridField. The
		// callback returns 0 because nothing is pushed.
		LuaScriptMgr.CheckArgsCount(L, 2);
		CBattleGridMgr cBattleGridMgr = (CBattleGridMgr)LuaScriptMgr.GetUnityObjectSelf(L, 1, "CBattleGridMgr");
		string luaString = LuaScriptMgr.GetLuaString(L, 2);
		cBattleGridMgr.loadBattleGridField(luaString);
		return 0;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int getInstance(System.IntPtr L)
	{
		// Requires exactly zero arguments, so it is called as CBattleGridMgr.getInstance() without
		// self.
		LuaScriptMgr.CheckArgsCount(L, 0);
		CBattleGridMgr battleGridMgr = CBattleGridMgr.getInstance();
		LuaScriptMgr.Push(L, (UnityEngine.Object)battleGridMgr);
		return 1;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int Lua_Eq(System.IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		UnityEngine.Object x = LuaScriptMgr.GetLuaObject(L, 1) as UnityEngine.Object;
		UnityEngine.Object y = LuaScriptMgr.GetLuaObject(L, 2) as UnityEngine.Object;
		// Uses Unity's overloaded ==. Non-Unity values have already become null through "as".
		bool flag = x == y;
		LuaScriptMgr.Push(L, flag);
		return 1;
	}
}
