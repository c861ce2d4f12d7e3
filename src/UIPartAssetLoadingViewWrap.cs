/*
 * Exposes UIPartAssetLoadingView to Lua scripts under the global name "UIPartAssetLoadingView".
 * Register pairs each Lua-visible name with a static callback and passes them to
 * LuaScriptMgr.RegisterLib, with MonoBehaviour as the base type. Each callback checks the argument
 * count, reads the target object from stack slot 1 and any extra argument from slot 2, then calls
 * the matching method. Its return value is the number of results it pushed back to Lua.
 */
using System;
using LuaInterface;
using UnityEngine;

public class UIPartAssetLoadingViewWrap
{
	public UIPartAssetLoadingViewWrap()
	{
	}

	/// <summary>
	/// Cached once and pushed by GetClassType, so Lua receives the same Type object on every call.
	/// </summary>
	private static Type classType = typeof(UIPartAssetLoadingView);

	public static void Register(IntPtr L)
	{
		LuaMethod[] array = new LuaMethod[]
		{
			new LuaMethod("getInstance", new LuaCSFunction(UIPartAssetLoadingViewWrap.getInstance)),
			new LuaMethod("SetTagInfo", new LuaCSFunction(UIPartAssetLoadingViewWrap.SetTagInfo)),
			new LuaMethod("Reset", new LuaCSFunction(UIPartAssetLoadingViewWrap.Reset)),
			new LuaMethod("Open", new LuaCSFunction(UIPartAssetLoadingViewWrap.Open)),
			new LuaMethod("Close", new LuaCSFunction(UIPartAssetLoadingViewWrap.Close)),
			new LuaMethod("New", new LuaCSFunction(UIPartAssetLoadingViewWrap._CreateUIPartAssetLoadingView)),
			new LuaMethod("GetClassType", new LuaCSFunction(UIPartAssetLoadingViewWrap.GetClassType)),
			new LuaMethod("__eq", new LuaCSFunction(UIPartAssetLoadingViewWrap.Lua_Eq))
		};
		// No fields or properties are exposed, so only the methods in the array are visible from
		// Lua.
		LuaField[] fields = new LuaField[0];
		LuaScriptMgr.RegisterLib(L, "UIPartAssetLoadingView", typeof(UIPartAssetLoadingView), array, fields, typeof(MonoBehaviour));
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int _CreateUIPartAssetLoadingView(IntPtr L)
	{
		// "New" is routed here, so calling it from Lua raises an error. Scripts obtain the view
		// through getInstance instead.
		LuaDLL.luaL_error(L, "UIPartAssetLoadingView class does not have a constructor function");
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int GetClassType(IntPtr L)
	{
		LuaScriptMgr.Push(L, UIPartAssetLoadingViewWrap.classType);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int getInstance(IntPtr L)
	{
		// Takes no arguments, so Lua calls it with dot syntax rather than colon syntax.
		LuaScriptMgr.CheckArgsCount(L, 0);
		UIPartAssetLoadingView uIPartAssetLoadingView = UIPartAssetLoadingView.getInstance();
		LuaScriptMgr.Push(L, uIPartAssetLoadingView);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int SetTagInfo(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		// Slot 1 is the receiver passed by a colon call, and slot 2 must hold the string argument.
		UIPartAssetLoadingView uIPartAssetLoadingView = (UIPartAssetLoadingView)LuaScriptMgr.GetUnityObjectSelf(L, 1, "UIPartAssetLoadingView");
		string lastName = LuaScriptMgr.GetLuaString(L, 2);
		uIPartAssetLoadingView.SetTagInfo(lastName);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int Reset(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		UIPartAssetLoadingView uIPartAssetLoadingView = (UIPartAssetLoadingView)LuaScriptMgr.GetUnityObjectSelf(L, 1, "UIPartAssetLoadingView");
		uIPartAssetLoadingView.Reset();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int Open(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		UIPartAssetLoadingView uIPartAssetLoadingView = (UIPartAssetLoadingView)LuaScriptMgr.GetUnityObjectSelf(L, 1, "UIPartAssetLoadingView");
		uIPartAssetLoadingView.Open();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int Close(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		UIPartAssetLoadingView uIPartAssetLoadingView = (UIPartAssetLoadingView)LuaScriptMgr.GetUnityObjectSelf(L, 1, "UIPartAssetLoadingView");
		uIPartAssetLoadingView.Close();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int Lua_Eq(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		// A value that is not a UnityEngine.Object becomes null through "as". Two such values
		// therefore compare equal.
		UnityEngine.Object left = LuaScriptMgr.GetLuaObject(L, 1) as UnityEngine.Object;
		UnityEngine.Object right = LuaScriptMgr.GetLuaObject(L, 2) as UnityEngine.Object;
		// Uses Unity's overloaded ==, so a destroyed object compares equal to null.
		bool b = left == right;
		LuaScriptMgr.Push(L, b);
		return 1;
	}
}
