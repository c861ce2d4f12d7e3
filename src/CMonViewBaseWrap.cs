/*
 * Exposes CMonViewBase to Lua under the name CMonViewBase, following the same pattern as the
 * manager wrapper: each callback converts Lua stack values, forwards them to the component and
 * pushes any result. Every method here is an instance method whose receiver at index 1 is fetched
 * as a Unity object, so each argument count includes it. Scripts cannot create instances through
 * New, and dataDic can be read but has no setter. Equality between wrapped components goes through
 * Unity's object comparison via __eq.
 */
using UnityEngine;
using LuaInterface;
using System;
using System.Collections.Generic;

public class CMonViewBaseWrap
{
	private static Type classType = typeof(CMonViewBase);

	public static void Register(IntPtr L)
	{
		// Besides the ordinary methods, __eq installs a metamethod, so == between two wrapped
		// views calls Lua_Eq.
		LuaMethod[] members = new LuaMethod[]
		{
			new LuaMethod("init", init),
			new LuaMethod("sendEvent", sendEvent),
			new LuaMethod("updateUIInputByUser", updateUIInputByUser),
			new LuaMethod("createOneProperty", createOneProperty),
			new LuaMethod("delOneProperty", delOneProperty),
			new LuaMethod("userControlValue", userControlValue),
			new LuaMethod("updatePanelDepth", updatePanelDepth),
			new LuaMethod("New", _CreateCMonViewBase),
			new LuaMethod("GetClassType", GetClassType),
			new LuaMethod("__eq", Lua_Eq)
		};

		// dataDic is registered with a null setter, so it is read-only from Lua; the other three
		// fields have both accessors.
		LuaField[] fields = new LuaField[]
		{
			new LuaField("m_lstUIPanel", get_m_lstUIPanel, set_m_lstUIPanel),
			new LuaField("m_strFileName", get_m_strFileName, set_m_strFileName),
			new LuaField("cRefreshView", get_cRefreshView, set_cRefreshView),
			new LuaField("dataDic", get_dataDic, null),
		};

		// MonoBehaviour is named as the base type of the registered class.
		LuaScriptMgr.RegisterLib(L, "CMonViewBase", typeof(CMonViewBase), members, fields, typeof(UnityEngine.MonoBehaviour));
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateCMonViewBase(IntPtr L)
	{
		// Components are not constructed through New; calling it always raises a Lua error.
		LuaDLL.luaL_error(L, "CMonViewBase class does not have a constructor function");
		return 0;
	}

	/// <summary>
	/// Push the type of CMonViewBase class to lua stack.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetClassType(IntPtr L)
	{
		LuaScriptMgr.Push(L, classType);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_m_lstUIPanel(IntPtr L)
	{
		// Receiver at index 1. If it doesn't resolve to a CMonViewBase, a table receiver reports
		// an unknown member, and any other value reports indexing a nil value.
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		CMonViewBase obj = (CMonViewBase)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name m_lstUIPanel");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index m_lstUIPanel on a nil value");
			}
		}

		// Reference-type fields (this list and dataDic) are pushed with PushObject, while the
		// string and component fields use Push.
		LuaScriptMgr.PushObject(L, obj.m_lstUIPanel);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_m_strFileName(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		CMonViewBase obj = (CMonViewBase)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name m_strFileName");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index m_strFileName on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.m_strFileName);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_cRefreshView(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		CMonViewBase obj = (CMonViewBase)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name cRefreshView");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index cRefreshView on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.cRefreshView);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_dataDic(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		CMonViewBase obj = (CMonViewBase)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name dataDic");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index dataDic on a nil value");
			}
		}

		LuaScriptMgr.PushObject(L, obj.dataDic);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_m_lstUIPanel(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		CMonViewBase obj = (CMonViewBase)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name m_lstUIPanel");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index m_lstUIPanel on a nil value");
			}
		}

		// The value at index 3 must convert to a List<UIPanel> .NET object.
		obj.m_lstUIPanel = (List<UIPanel>)LuaScriptMgr.GetNetObject(L, 3, typeof(List<UIPanel>));
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_m_strFileName(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		CMonViewBase obj = (CMonViewBase)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name m_strFileName");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index m_strFileName on a nil value");
			}
		}

		// Uses GetString, whereas the methods below read their string arguments with GetLuaString.
		obj.m_strFileName = LuaScriptMgr.GetString(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_cRefreshView(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		CMonViewBase obj = (CMonViewBase)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name cRefreshView");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index cRefreshView on a nil value");
			}
		}

		// The new value must be a CRefreshView Unity object.
		obj.cRefreshView = (CRefreshView)LuaScriptMgr.GetUnityObject(L, 3, typeof(CRefreshView));
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int init(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		// GetUnityObjectSelf checks the receiver at index 1 against the registered name; the count
		// of 1 means init takes no arguments.
		CMonViewBase obj = (CMonViewBase)LuaScriptMgr.GetUnityObjectSelf(L, 1, "CMonViewBase");
		obj.init();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int sendEvent(IntPtr L)
	{
		// Six slots: the receiver, a string, a Transform, an untyped value, a number truncated to
		// int, and a string. That is one fewer than the manager's sendEvent, which has an extra
		// leading string.
		LuaScriptMgr.CheckArgsCount(L, 6);
		CMonViewBase obj = (CMonViewBase)LuaScriptMgr.GetUnityObjectSelf(L, 1, "CMonViewBase");
		string arg0 = LuaScriptMgr.GetLuaString(L, 2);
		Transform arg1 = (Transform)LuaScriptMgr.GetUnityObject(L, 3, typeof(Transform));
		object arg2 = LuaScriptMgr.GetVarObject(L, 4);
		int arg3 = (int)LuaScriptMgr.GetNumber(L, 5);
		string arg4 = LuaScriptMgr.GetLuaString(L, 6);
		obj.sendEvent(arg0, arg1, arg2, arg3, arg4);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int updateUIInputByUser(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 3);
		CMonViewBase obj = (CMonViewBase)LuaScriptMgr.GetUnityObjectSelf(L, 1, "CMonViewBase");
		// Same conversions as the manager's updateUIInputByUser, without its leading string.
		IUpdateControl arg0 = (IUpdateControl)LuaScriptMgr.GetNetObject(L, 2, typeof(IUpdateControl));
		object arg1 = LuaScriptMgr.GetVarObject(L, 3);
		obj.updateUIInputByUser(arg0, arg1);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int createOneProperty(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 4);
		CMonViewBase obj = (CMonViewBase)LuaScriptMgr.GetUnityObjectSelf(L, 1, "CMonViewBase");
		// The property name is a string; the two values after it are passed as untyped objects in
		// the given order.
		string arg0 = LuaScriptMgr.GetLuaString(L, 2);
		object arg1 = LuaScriptMgr.GetVarObject(L, 3);
		object arg2 = LuaScriptMgr.GetVarObject(L, 4);
		obj.createOneProperty(arg0, arg1, arg2);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int delOneProperty(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		CMonViewBase obj = (CMonViewBase)LuaScriptMgr.GetUnityObjectSelf(L, 1, "CMonViewBase");
		string arg0 = LuaScriptMgr.GetLuaString(L, 2);
		obj.delOneProperty(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int userControlValue(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 3);
		CMonViewBase obj = (CMonViewBase)LuaScriptMgr.GetUnityObjectSelf(L, 1, "CMonViewBase");
		string arg0 = LuaScriptMgr.GetLuaString(L, 2);
		object arg1 = LuaScriptMgr.GetVarObject(L, 3);
		obj.userControlValue(arg0, arg1);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int updatePanelDepth(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		CMonViewBase obj = (CMonViewBase)LuaScriptMgr.GetUnityObjectSelf(L, 1, "CMonViewBase");
		// The depth arrives as a Lua number and is truncated to int, so 2.9 becomes 2.
		int arg0 = (int)LuaScriptMgr.GetNumber(L, 2);
		obj.updatePanelDepth(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Lua_Eq(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		// Both operands are cast with as, so any value that isn't a UnityEngine.Object becomes
		// null. Unity's == then compares them, and it also treats a destroyed object as equal to
		// null, so two non-Unity values compare equal.
		UnityEngine.Object left = LuaScriptMgr.GetLuaObject(L, 1) as UnityEngine.Object;
		UnityEngine.Object right = LuaScriptMgr.GetLuaObject(L, 2) as UnityEngine.Object;
		bool o = left == right;
		LuaScriptMgr.Push(L, o);
		return 1;
	}
}
