/*
 * Exposes UIWidgetContainer to Lua scripts through LuaScriptMgr. Register collects method
 * callbacks and getter/setter pairs for two string fields, then registers them under the name
 * "UIWidgetContainer" with MonoBehaviour as the base type. Each callback reads its arguments from
 * the Lua stack at L and casts slot 1 to the container. It then pushes a result and returns 1, or
 * returns 0 when there is nothing to push. Lua code cannot create instances, because "New" raises
 * an error.
 */
using System;
using LuaInterface;
using UnityEngine;

public class UIWidgetContainerWrap
{
	/// <summary>
	/// Cached once and pushed to Lua by GetClassType.
	/// </summary>
	private static Type classType = typeof(UIWidgetContainer);

	public static void Register(IntPtr L)
	{
		// These strings are the names Lua scripts call. "__eq" is the Lua equality metamethod, so
		// == between two wrapped objects in Lua runs Lua_Eq.
		LuaMethod[] regs = new LuaMethod[]
		{
			new LuaMethod("setBaseRefresh", new LuaCSFunction(UIWidgetContainerWrap.setBaseRefresh)),
			new LuaMethod("recoverObject", new LuaCSFunction(UIWidgetContainerWrap.recoverObject)),
			new LuaMethod("New", new LuaCSFunction(UIWidgetContainerWrap._CreateUIWidgetContainer)),
			new LuaMethod("GetClassType", new LuaCSFunction(UIWidgetContainerWrap.GetClassType)),
			new LuaMethod("__eq", new LuaCSFunction(UIWidgetContainerWrap.Lua_Eq))
		};

		// Each entry pairs the getter Lua uses to read the field with the setter it uses to assign
		// it.
		LuaField[] fields = new LuaField[]
		{
			new LuaField("refreshEvent", new LuaCSFunction(UIWidgetContainerWrap.get_refreshEvent), 
	            new LuaCSFunction(UIWidgetContainerWrap.set_refreshEvent)),
			new LuaField("className", new LuaCSFunction(UIWidgetContainerWrap.get_className), 
	            new LuaCSFunction(UIWidgetContainerWrap.set_className))
		};

        // Passing MonoBehaviour as the base type links this library to the one registered for that
        // type.
        LuaScriptMgr.RegisterLib(L, "UIWidgetContainer", typeof(UIWidgetContainer), regs, 
            fields, typeof(MonoBehaviour));
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int _CreateUIWidgetContainer(IntPtr L)
	{
		// luaL_error raises a Lua error, so scripts calling New get this message instead of an
		// object.
		LuaDLL.luaL_error(L, "UIWidgetContainer class does not have a constructor function");
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int GetClassType(IntPtr L)
	{
		LuaScriptMgr.Push(L, UIWidgetContainerWrap.classType);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_refreshEvent(IntPtr L)
	{
		object luaObject = LuaScriptMgr.GetLuaObject(L, 1);
		UIWidgetContainer uIWidgetContainer = (UIWidgetContainer)luaObject;
		if (uIWidgetContainer == null)
		{
			// The cast yielded null, so the type of slot 1 picks the message. A table means Lua
			// looked up a name this wrapper doesn't know, and any other value is reported as
			// indexing nil.
			LuaTypes luaTypes = LuaDLL.lua_type(L, 1);
			if (luaTypes == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name refreshEvent");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index refreshEvent on a nil value");
			}
		}
		// Pushes the field's string, and returning 1 tells Lua there is one result.
		LuaScriptMgr.Push(L, uIWidgetContainer.refreshEvent);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_className(IntPtr L)
	{
		object luaObject = LuaScriptMgr.GetLuaObject(L, 1);
		UIWidgetContainer uIWidgetContainer = (UIWidgetContainer)luaObject;
		if (uIWidgetContainer == null)
		{
			LuaTypes luaTypes = LuaDLL.lua_type(L, 1);
			if (luaTypes == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name className");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index className on a nil value");
			}
		}
		LuaScriptMgr.Push(L, uIWidgetContainer.className);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_refreshEvent(IntPtr L)
	{
		object luaObject = LuaScriptMgr.GetLuaObject(L, 1);
		UIWidgetContainer uIWidgetContainer = (UIWidgetContainer)luaObject;
		if (uIWidgetContainer == null)
		{
			LuaTypes luaTypes = LuaDLL.lua_type(L, 1);
			if (luaTypes == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name refreshEvent");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index refreshEvent on a nil value");
			}
		}
		// Slot 2 holds the field name, so the new value is read from slot 3 as a string.
		uIWidgetContainer.refreshEvent = LuaScriptMgr.GetString(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_className(IntPtr L)
	{
		object luaObject = LuaScriptMgr.GetLuaObject(L, 1);
		UIWidgetContainer uIWidgetContainer = (UIWidgetContainer)luaObject;
		if (uIWidgetContainer == null)
		{
			LuaTypes luaTypes = LuaDLL.lua_type(L, 1);
			if (luaTypes == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name className");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index className on a nil value");
			}
		}
		// Reads the new value from slot 3 as a string, the same way set_refreshEvent does.
		uIWidgetContainer.className = LuaScriptMgr.GetString(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int setBaseRefresh(IntPtr L)
	{
		// Expects exactly two arguments: the container in slot 1 and the CBaseRefresh to pass on
		// in slot 2.
		LuaScriptMgr.CheckArgsCount(L, 2);
		UIWidgetContainer uIWidgetContainer = (UIWidgetContainer)LuaScriptMgr.GetUnityObjectSelf(L, 1, "UIWidgetContainer");
		CBaseRefresh cBaseRefresh = (CBaseRefresh)LuaScriptMgr.GetUnityObject(L, 2, typeof(CBaseRefresh));
		uIWidgetContainer.setBaseRefresh(cBaseRefresh);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int recoverObject(IntPtr L)
	{
		// Only the container itself is expected, since recoverObject takes no arguments.
		LuaScriptMgr.CheckArgsCount(L, 1);
		UIWidgetContainer uIWidgetContainer = (UIWidgetContainer)LuaScriptMgr.GetUnityObjectSelf(L, 1, "UIWidgetContainer");
		uIWidgetContainer.recoverObject();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int Lua_Eq(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		UnityEngine.Object @object = LuaScriptMgr.GetLuaObject(L, 1) as UnityEngine.Object;
		UnityEngine.Object object2 = LuaScriptMgr.GetLuaObject(L, 2) as UnityEngine.Object;
		// Uses UnityEngine.Object's == operator. A value that isn't a Unity object becomes null
		// through "as", so two such values compare equal.
		bool o = @object == object2;
		LuaScriptMgr.Push(L, o);
		return 1;
	}
}
