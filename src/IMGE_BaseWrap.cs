/*
 * Binds the IMGE_Base type to Lua under the name IMGE_Base, registered with MonoBehaviour as the
 * type passed after its tables. Three methods are forwarded to the object, and three members are
 * exposed as get/set field pairs. __eq lets Lua compare wrapped objects, and New cannot create
 * instances from Lua. The field accessors look for the object in stack slot 1 and raise a Lua
 * error when none is found instead of touching the member.
 */
using System;
using UnityEngine;
using LuaInterface;

public class IMGE_BaseWrap
{
	static Type classType = typeof(IMGE_Base);

	public static void Register(IntPtr L)
	{
		LuaMethod[] regs = new LuaMethod[]
		{			
			new LuaMethod("initMaterial", initMaterial),
			new LuaMethod("setActive", setActive),
			new LuaMethod("setRenderTextureSize", setRenderTextureSize),
			new LuaMethod("New", _CreateIMGE_Base),
			new LuaMethod("GetClassType", GetClassType),
			new LuaMethod("__eq", Lua_Eq),
		};

		LuaField[] fields = new LuaField[]
		{
			new LuaField("shaderName", get_shaderName, set_shaderName),
			new LuaField("m_isActive", get_m_isActive, set_m_isActive),
			new LuaField("size_tmpRenderTexture", get_size_tmpRenderTexture, set_size_tmpRenderTexture),
		};

		LuaScriptMgr.RegisterLib(L, "IMGE_Base", typeof(IMGE_Base), regs, fields, typeof(MonoBehaviour));
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateIMGE_Base(IntPtr L)
	{
		// New always raises a Lua error, so this type has no constructor reachable from Lua.
		LuaDLL.luaL_error(L, "IMGE_Base class does not have a constructor function");
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetClassType(IntPtr L)
	{
		LuaScriptMgr.Push(L, classType);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_shaderName(IntPtr L)
	{
		// Slot 1 holds the indexed object. When it maps to no object, the Lua type in that slot
		// picks the message: a table means a name this wrapper does not know, and anything else is
		// treated as indexing nil.
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		IMGE_Base obj = (IMGE_Base)o;

		if (obj == null)
		{
			LuaTypes t = LuaDLL.lua_type(L, 1);

			if (t == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name shaderName");
			else
				LuaDLL.luaL_error(L, "attempt to index shaderName on a nil value");
		}

		LuaScriptMgr.Push(L, obj.shaderName);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_m_isActive(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		IMGE_Base obj = (IMGE_Base)o;

		if (obj == null)
		{
			LuaTypes t = LuaDLL.lua_type(L, 1);

			if (t == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name m_isActive");
			else
				LuaDLL.luaL_error(L, "attempt to index m_isActive on a nil value");
		}

		LuaScriptMgr.Push(L, obj.m_isActive);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_size_tmpRenderTexture(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		IMGE_Base obj = (IMGE_Base)o;

		if (obj == null)
		{
			LuaTypes t = LuaDLL.lua_type(L, 1);

			if (t == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name size_tmpRenderTexture");
			else
				LuaDLL.luaL_error(L, "attempt to index size_tmpRenderTexture on a nil value");
		}

		// The member's int value is pushed as is; the matching setter converts the Lua number back
		// with an int cast.
		LuaScriptMgr.Push(L, obj.size_tmpRenderTexture);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_shaderName(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		IMGE_Base obj = (IMGE_Base)o;

		if (obj == null)
		{
			LuaTypes t = LuaDLL.lua_type(L, 1);

			if (t == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name shaderName");
			else
				LuaDLL.luaL_error(L, "attempt to index shaderName on a nil value");
		}

		// Setters read the new value from slot 3; slot 1 is the object and slot 2 is not read
		// here.
		obj.shaderName = LuaScriptMgr.GetString(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_m_isActive(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		IMGE_Base obj = (IMGE_Base)o;

		if (obj == null)
		{
			LuaTypes t = LuaDLL.lua_type(L, 1);

			if (t == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name m_isActive");
			else
				LuaDLL.luaL_error(L, "attempt to index m_isActive on a nil value");
		}

		obj.m_isActive = LuaScriptMgr.GetBoolean(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_size_tmpRenderTexture(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		IMGE_Base obj = (IMGE_Base)o;

		if (obj == null)
		{
			LuaTypes t = LuaDLL.lua_type(L, 1);

			if (t == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name size_tmpRenderTexture");
			else
				LuaDLL.luaL_error(L, "attempt to index size_tmpRenderTexture on a nil value");
		}

		// Lua numbers are doubles, so the cast truncates toward zero: 256.9 becomes 256 and -1.5
		// becomes -1.
		obj.size_tmpRenderTexture = (int)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int initMaterial(IntPtr L)
	{
		// Exactly one argument, the receiver, so Lua calls it as obj:initMaterial().
		LuaScriptMgr.CheckArgsCount(L, 1);
		IMGE_Base obj = (IMGE_Base)LuaScriptMgr.GetUnityObjectSelf(L, 1, "IMGE_Base");
		obj.initMaterial();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int setActive(IntPtr L)
	{
		// Two slots, the receiver and the flag, so obj:setActive(true) in Lua gives a count of 2.
		LuaScriptMgr.CheckArgsCount(L, 2);
		IMGE_Base obj = (IMGE_Base)LuaScriptMgr.GetUnityObjectSelf(L, 1, "IMGE_Base");
		System.Boolean arg0 = LuaScriptMgr.GetBoolean(L, 2);
		obj.setActive(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int setRenderTextureSize(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		IMGE_Base obj = (IMGE_Base)LuaScriptMgr.GetUnityObjectSelf(L, 1, "IMGE_Base");
		// The size goes through the same truncating cast as the field setter, so 512.5 arrives as
		// 512.
		System.Int32 arg0 = (System.Int32)LuaScriptMgr.GetNumber(L, 2);
		obj.setRenderTextureSize(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Lua_Eq(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		// Non-Unity values become null through as, so two such values compare equal;
		// UnityEngine.Object's == also treats a destroyed object as equal to null.
		UnityEngine.Object obj1 = LuaScriptMgr.GetLuaObject(L, 1) as UnityEngine.Object;
		UnityEngine.Object obj2 = LuaScriptMgr.GetLuaObject(L, 2) as UnityEngine.Object;
		bool o = obj1 == obj2;
		LuaScriptMgr.Push(L, o);
		return 1;
	}
}
