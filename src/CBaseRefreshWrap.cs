/*
 * Exposes the CBaseRefresh MonoBehaviour to Lua. Register builds a table of Lua-callable methods
 * and three field accessors and passes them to LuaScriptMgr.RegisterLib under the name
 * CBaseRefresh, so it must run on a Lua state before scripts can use any of these entries. Each
 * callback follows the Lua C-function convention: it reads its arguments from the stack at L,
 * forwards them to the CBaseRefresh instance in slot 1, pushes any result and returns how many
 * values it pushed. Method wrappers first check the exact argument count. Field getters and
 * setters instead fetch slot 1 themselves and raise a Lua error when it holds no instance.
 */
using System;
using System.Collections.Generic;
using LuaInterface;
using UnityEngine;

public class CBaseRefreshWrap
{
	/// <summary>
	/// Pushed by GetClassType so scripts can obtain the System.Type of the wrapped class.
	/// </summary>
	private static Type classType = typeof(CBaseRefresh);

	public static void Register(System.IntPtr L)
	{
		// Maps Lua-visible names to static callbacks. "New" points to a stub that only raises an
		// error, and "__eq" installs Lua_Eq as the equality metamethod.
		LuaMethod[] methods = new LuaMethod[]
		{
			new LuaMethod("addEvent", new LuaCSFunction(CBaseRefreshWrap.addEvent)),
			new LuaMethod("delComponent", new LuaCSFunction(CBaseRefreshWrap.delComponent)),
			new LuaMethod("getComponentList", new LuaCSFunction(CBaseRefreshWrap.getComponentList)),
			new LuaMethod("getComponent", new LuaCSFunction(CBaseRefreshWrap.getComponent)),
			new LuaMethod("getAllEventComponent", new LuaCSFunction(CBaseRefreshWrap.getAllEventComponent)),
			new LuaMethod("clear", new LuaCSFunction(CBaseRefreshWrap.clear)),
			new LuaMethod("getStaticLanguageComponent", new LuaCSFunction(CBaseRefreshWrap.getStaticLanguageComponent)),
			new LuaMethod("setStaticLanguage", new LuaCSFunction(CBaseRefreshWrap.setStaticLanguage)),
			new LuaMethod("addStaticLanguage", new LuaCSFunction(CBaseRefreshWrap.addStaticLanguage)),
			new LuaMethod("New", new LuaCSFunction(CBaseRefreshWrap._CreateCBaseRefresh)),
			new LuaMethod("GetClassType", new LuaCSFunction(CBaseRefreshWrap.GetClassType)),
			new LuaMethod("__eq", new LuaCSFunction(CBaseRefreshWrap.Lua_Eq))
		};
		// Each entry pairs a getter and a setter callback for one member of CBaseRefresh. Both
		// callbacks take the instance from stack slot 1.
		LuaField[] fields = new LuaField[]
		{
			new LuaField("strFileName", new LuaCSFunction(CBaseRefreshWrap.get_strFileName), new LuaCSFunction(CBaseRefreshWrap.set_strFileName)),
			new LuaField("strViewName", new LuaCSFunction(CBaseRefreshWrap.get_strViewName), new LuaCSFunction(CBaseRefreshWrap.set_strViewName)),
			new LuaField("lstHasEvent", new LuaCSFunction(CBaseRefreshWrap.get_lstHasEvent), new LuaCSFunction(CBaseRefreshWrap.set_lstHasEvent))
		};
		// The wrapped type is registered with MonoBehaviour given as its base type.
		LuaScriptMgr.RegisterLib(L, "CBaseRefresh", typeof(CBaseRefresh), methods, fields, typeof(MonoBehaviour));
	}

	/// <summary>
	/// MonoPInvokeCallback lets a static method be handed to native Lua as a function pointer under
	/// ahead-of-time compilation. Every callback in this class carries it.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int _CreateCBaseRefresh(IntPtr L)
	{
		// luaL_error raises a Lua error, so calling CBaseRefresh.New from a script fails with this
		// message instead of creating an instance.
		LuaDLL.luaL_error(L, "CBaseRefresh class does not have a constructor function");
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int GetClassType(IntPtr L)
	{
		LuaScriptMgr.Push(L, CBaseRefreshWrap.classType);
		// Returns 1 because exactly one value, the Type, was pushed.
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_strFileName(IntPtr L)
	{
		// Slot 1 is the object being indexed. A null from GetLuaObject stays null through the cast
		// and leads to the error branch below.
		object luaObject = LuaScriptMgr.GetLuaObject(L, 1);
		CBaseRefresh cBaseRefresh = (CBaseRefresh)luaObject;
		if (cBaseRefresh == null)
		{
			// The message depends on what slot 1 holds. A Lua table gets "unknown member name",
			// while nil or any other value gets "attempt to index ... on a nil value".
			LuaTypes luaTypes = LuaDLL.lua_type(L, 1);
			if (luaTypes == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name strFileName");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index strFileName on a nil value");
			}
		}
		LuaScriptMgr.Push(L, cBaseRefresh.strFileName);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_strViewName(IntPtr L)
	{
		object luaObject = LuaScriptMgr.GetLuaObject(L, 1);
		CBaseRefresh cBaseRefresh = (CBaseRefresh)luaObject;
		if (cBaseRefresh == null)
		{
			LuaTypes luaTypes = LuaDLL.lua_type(L, 1);
			if (luaTypes == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name strViewName");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index strViewName on a nil value");
			}
		}
		LuaScriptMgr.Push(L, cBaseRefresh.strViewName);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_lstHasEvent(IntPtr L)
	{
		object luaObject = LuaScriptMgr.GetLuaObject(L, 1);
		CBaseRefresh cBaseRefresh = (CBaseRefresh)luaObject;
		if (cBaseRefresh == null)
		{
			LuaTypes luaTypes = LuaDLL.lua_type(L, 1);
			if (luaTypes == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name lstHasEvent");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index lstHasEvent on a nil value");
			}
		}
		// The list is pushed with PushObject, the same call that getComponentList and
		// getAllEventComponent use for their lists.
		LuaScriptMgr.PushObject(L, cBaseRefresh.lstHasEvent);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_strFileName(IntPtr L)
	{
		object luaObject = LuaScriptMgr.GetLuaObject(L, 1);
		CBaseRefresh cBaseRefresh = (CBaseRefresh)luaObject;
		if (cBaseRefresh == null)
		{
			LuaTypes luaTypes = LuaDLL.lua_type(L, 1);
			if (luaTypes == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name strFileName");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index strFileName on a nil value");
			}
		}
		// The new value is read from slot 3, and slot 2 is left unread. The setter returns 0
		// because it pushes nothing back.
		cBaseRefresh.strFileName = LuaScriptMgr.GetString(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_strViewName(IntPtr L)
	{
		object luaObject = LuaScriptMgr.GetLuaObject(L, 1);
		CBaseRefresh cBaseRefresh = (CBaseRefresh)luaObject;
		if (cBaseRefresh == null)
		{
			LuaTypes luaTypes = LuaDLL.lua_type(L, 1);
			if (luaTypes == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name strViewName");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index strViewName on a nil value");
			}
		}
		cBaseRefresh.strViewName = LuaScriptMgr.GetString(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_lstHasEvent(IntPtr L)
	{
		object luaObject = LuaScriptMgr.GetLuaObject(L, 1);
		CBaseRefresh cBaseRefresh = (CBaseRefresh)luaObject;
		if (cBaseRefresh == null)
		{
			LuaTypes luaTypes = LuaDLL.lua_type(L, 1);
			if (luaTypes == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name lstHasEvent");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index lstHasEvent on a nil value");
			}
		}
		// GetNetObject is asked for a List<Component>, and the result replaces the whole list on
		// the instance.
		cBaseRefresh.lstHasEvent = (List<Component>)LuaScriptMgr.GetNetObject(L, 3, typeof(List<Component>));
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int addEvent(IntPtr L)
	{
		// Three slots are required: the instance, an event name string and a Component, in that
		// order.
		LuaScriptMgr.CheckArgsCount(L, 3);
		// GetUnityObjectSelf is given the class name "CBaseRefresh" along with slot 1.
		CBaseRefresh cBaseRefresh = (CBaseRefresh)LuaScriptMgr.GetUnityObjectSelf(L, 1, "CBaseRefresh");
		string luaString = LuaScriptMgr.GetLuaString(L, 2);
		// The value read from slot 3 is requested as a Component and cast through object before
		// being passed on with the name from slot 2.
		Component component = (Component)(object)LuaScriptMgr.GetUnityObject(L, 3, typeof(Component));
		cBaseRefresh.addEvent(luaString, component);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int delComponent(IntPtr L)
	{
		// Two slots are required: the instance and the Component to pass to delComponent.
		LuaScriptMgr.CheckArgsCount(L, 2);
		CBaseRefresh cBaseRefresh = (CBaseRefresh)LuaScriptMgr.GetUnityObjectSelf(L, 1, "CBaseRefresh");
		Component component = (Component)(object)LuaScriptMgr.GetUnityObject(L, 2, typeof(Component));
		cBaseRefresh.delComponent(component);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int getComponentList(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		CBaseRefresh cBaseRefresh = (CBaseRefresh)LuaScriptMgr.GetUnityObjectSelf(L, 1, "CBaseRefresh");
		string luaString = LuaScriptMgr.GetLuaString(L, 2);
		// The list for the name in slot 2 is pushed as a .NET object through PushObject.
		List<Component> componentList = cBaseRefresh.getComponentList(luaString);
		LuaScriptMgr.PushObject(L, componentList);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int getComponent(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		CBaseRefresh cBaseRefresh = (CBaseRefresh)LuaScriptMgr.GetUnityObjectSelf(L, 1, "CBaseRefresh");
		string luaString = LuaScriptMgr.GetLuaString(L, 2);
		Component component = cBaseRefresh.getComponent(luaString);
		// The cast to UnityEngine.Object selects the Push overload for Unity objects.
		LuaScriptMgr.Push(L, (UnityEngine.Object)component);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int getAllEventComponent(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		CBaseRefresh cBaseRefresh = (CBaseRefresh)LuaScriptMgr.GetUnityObjectSelf(L, 1, "CBaseRefresh");
		// Only the instance is taken. The returned List<IUpdateControl> goes back through
		// PushObject, like the other lists in this class.
		List<IUpdateControl> allEventComponent = cBaseRefresh.getAllEventComponent();
		LuaScriptMgr.PushObject(L, allEventComponent);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int clear(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		CBaseRefresh cBaseRefresh = (CBaseRefresh)LuaScriptMgr.GetUnityObjectSelf(L, 1, "CBaseRefresh");
		// Takes no arguments beyond the instance and pushes nothing, hence the return of 0.
		cBaseRefresh.clear();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int getStaticLanguageComponent(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		CBaseRefresh cBaseRefresh = (CBaseRefresh)LuaScriptMgr.GetUnityObjectSelf(L, 1, "CBaseRefresh");
		string luaString = LuaScriptMgr.GetLuaString(L, 2);
		// Looks up a component by the string in slot 2 and pushes it as a Unity object, just as
		// getComponent does.
		Component staticLanguageComponent = cBaseRefresh.getStaticLanguageComponent(luaString);
		LuaScriptMgr.Push(L, (UnityEngine.Object)staticLanguageComponent);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int setStaticLanguage(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 3);
		CBaseRefresh cBaseRefresh = (CBaseRefresh)LuaScriptMgr.GetUnityObjectSelf(L, 1, "CBaseRefresh");
		string luaString = LuaScriptMgr.GetLuaString(L, 2);
		// The two strings from slots 2 and 3 are passed to setStaticLanguage in that same order.
		string luaString2 = LuaScriptMgr.GetLuaString(L, 3);
		cBaseRefresh.setStaticLanguage(luaString, luaString2);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int addStaticLanguage(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		CBaseRefresh cBaseRefresh = (CBaseRefresh)LuaScriptMgr.GetUnityObjectSelf(L, 1, "CBaseRefresh");
		// Slot 2 must hold the Component that is handed to addStaticLanguage.
		Component component = (Component)(object)LuaScriptMgr.GetUnityObject(L, 2, typeof(Component));
		cBaseRefresh.addStaticLanguage(component);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int Lua_Eq(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		// Values that are not UnityEngine.Object become null through "as". Unity's overloaded ==
		// then compares the two, so a destroyed object compares equal to null.
		UnityEngine.Object x = LuaScriptMgr.GetLuaObject(L, 1) as UnityEngine.Object;
		UnityEngine.Object y = LuaScriptMgr.GetLuaObject(L, 2) as UnityEngine.Object;
		LuaScriptMgr.Push(L, x == y);
		return 1;
	}
}
