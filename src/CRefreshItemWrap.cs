/*
 * Exposes CRefreshItem to Lua, with CBaseRefresh as its base type. Register passes the type name,
 * three callable functions and three string field accessors to LuaScriptMgr.RegisterLib. Getters
 * read the object from Lua stack slot 1 and push one value. Setters take the object from slot 1
 * and the new string from slot 3. A missing object raises a Lua error whose text depends on
 * whether slot 1 is a table, and New only raises an error.
 */
using System;
using LuaInterface;

public class CRefreshItemWrap
{
	public static void Register(IntPtr L)
	{
		// Registering __eq makes Lua's == on two wrapped items call Lua_Eq instead of Lua's
		// default identity test.
		LuaMethod[] regs = new LuaMethod[]{
			new LuaMethod("New", _CreateCRefreshItem),
			new LuaMethod("GetClassType", GetClassType),
			new LuaMethod("__eq", Lua_Eq),
		};

		LuaField[] fields = new LuaField[]{
			new LuaField("refreshEvent", get_refreshEvent, set_refreshEvent),
			new LuaField("itemType", get_itemType, set_itemType),
			new LuaField("className", get_className, set_className),
		};

		LuaScriptMgr.RegisterLib(L, "CRefreshItem", typeof(CRefreshItem), regs, fields, typeof(CBaseRefresh));
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateCRefreshItem(IntPtr L)
	{
		// luaL_error unwinds with a Lua error, so the return below is not reached in practice.
		LuaDLL.luaL_error(L, "CRefreshItem class does not have a constructor function");
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetClassType(IntPtr L)
	{
		LuaScriptMgr.Push(L, classType);
		return 1;
	}

	static Type classType = typeof(CRefreshItem);

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_refreshEvent(IntPtr L)
	{
		// Slot 1 is the object being indexed. A null result ends in luaL_error below, which does
		// not return, so obj is non-null by the time it is pushed.
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		CRefreshItem obj = (CRefreshItem)o;

		if (obj == null)
		{
			LuaTypes t = LuaDLL.lua_type(L, 1);

			// A table is reported as lacking the member, and any other type as an attempt to index
			// nil.
			if (t == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name refreshEvent");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index refreshEvent on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.refreshEvent);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_itemType(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		CRefreshItem obj = (CRefreshItem)o;

		if (obj == null)
		{
			LuaTypes t = LuaDLL.lua_type(L, 1);

			if (t == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name itemType");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index itemType on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.itemType);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_className(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		CRefreshItem obj = (CRefreshItem)o;

		if (obj == null)
		{
			LuaTypes t = LuaDLL.lua_type(L, 1);

			if (t == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name className");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index className on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.className);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_refreshEvent(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		CRefreshItem obj = (CRefreshItem)o;

		if (obj == null)
		{
			LuaTypes t = LuaDLL.lua_type(L, 1);

			if (t == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name refreshEvent");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index refreshEvent on a nil value");
			}
		}

		// Slot 3 holds the assigned value under Lua's object, key, value order, and it is read as
		// a string.
		obj.refreshEvent = LuaScriptMgr.GetString(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_itemType(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		CRefreshItem obj = (CRefreshItem)o;

		if (obj == null)
		{
			LuaTypes t = LuaDLL.lua_type(L, 1);

			if (t == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name itemType");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index itemType on a nil value");
			}
		}

		// itemType is stored as a string, the same as the other two fields.
		obj.itemType = LuaScriptMgr.GetString(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_className(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		CRefreshItem obj = (CRefreshItem)o;

		if (obj == null)
		{
			LuaTypes t = LuaDLL.lua_type(L, 1);

			if (t == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name className");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index className on a nil value");
			}
		}

		obj.className = LuaScriptMgr.GetString(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Lua_Eq(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		// Operands that are not UnityEngine.Object become null through as. The overloaded == also
		// counts a destroyed object as equal to null.
		UnityEngine.Object obj1 = LuaScriptMgr.GetLuaObject(L, 1) as UnityEngine.Object;
		UnityEngine.Object obj2 = LuaScriptMgr.GetLuaObject(L, 2) as UnityEngine.Object;
		bool o = obj1 == obj2;
		LuaScriptMgr.Push(L, o);
		return 1;
	}
}
