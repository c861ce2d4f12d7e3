/*
 * Binds IMGE_Bloom to Lua under the name IMGE_Bloom, registered with IMGE_Base as the type passed
 * after its tables; IMGE_BaseWrap registers that type under its own name. It adds two float fields
 * and a tween method to the shared pattern of a rejecting New, GetClassType and __eq. The tween
 * wrapper is where a Lua function can cross into C#, wrapped as an EVENT_ELEMENT delegate.
 */
using System;
using UnityEngine;
using LuaInterface;

public class IMGE_BloomWrap
{
	static Type classType = typeof(IMGE_Bloom);

	public static void Register(IntPtr L)
	{
		LuaMethod[] regs = new LuaMethod[]
		{			
			new LuaMethod("tween", tween),
			new LuaMethod("New", _CreateIMGE_Bloom),
			new LuaMethod("GetClassType", GetClassType),
			new LuaMethod("__eq", Lua_Eq),
		};

		LuaField[] fields = new LuaField[]
		{
			new LuaField("intensity_bloom", get_intensity_bloom, set_intensity_bloom),
			new LuaField("Intensity", get_Intensity, set_Intensity),
		};

		LuaScriptMgr.RegisterLib(L, "IMGE_Bloom", typeof(IMGE_Bloom), regs, fields, typeof(IMGE_Base));
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateIMGE_Bloom(IntPtr L)
	{
		LuaDLL.luaL_error(L, "IMGE_Bloom class does not have a constructor function");
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetClassType(IntPtr L)
	{
		LuaScriptMgr.Push(L, classType);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_intensity_bloom(IntPtr L)
	{
		// Same null handling as the base wrapper's getters: a table in slot 1 means an unknown
		// member, and anything else means indexing nil.
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		IMGE_Bloom obj = (IMGE_Bloom)o;

		if (obj == null)
		{
			LuaTypes t = LuaDLL.lua_type(L, 1);

			if (t == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name intensity_bloom");
			else
				LuaDLL.luaL_error(L, "attempt to index intensity_bloom on a nil value");
		}

		LuaScriptMgr.Push(L, obj.intensity_bloom);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_Intensity(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		IMGE_Bloom obj = (IMGE_Bloom)o;

		if (obj == null)
		{
			LuaTypes t = LuaDLL.lua_type(L, 1);

			if (t == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name Intensity");
			else
				LuaDLL.luaL_error(L, "attempt to index Intensity on a nil value");
		}

		LuaScriptMgr.Push(L, obj.Intensity);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_intensity_bloom(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		IMGE_Bloom obj = (IMGE_Bloom)o;

		if (obj == null)
		{
			LuaTypes t = LuaDLL.lua_type(L, 1);

			if (t == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name intensity_bloom");
			else
				LuaDLL.luaL_error(L, "attempt to index intensity_bloom on a nil value");
		}

		// Lua numbers are doubles, so the value is narrowed to float before storing.
		obj.intensity_bloom = (float)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_Intensity(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		IMGE_Bloom obj = (IMGE_Bloom)o;

		if (obj == null)
		{
			LuaTypes t = LuaDLL.lua_type(L, 1);

			if (t == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name Intensity");
			else
				LuaDLL.luaL_error(L, "attempt to index Intensity on a nil value");
		}

		// Intensity and intensity_bloom are separate members here, each with its own accessor
		// pair.
		obj.Intensity = (float)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int tween(IntPtr L)
	{
		// Overloads are chosen by stack size including the receiver. A count of 4 means self plus
		// three floats, and 6 adds an int and a callback; any other count raises the error below.
		int count = LuaDLL.lua_gettop(L);

		if (count == 4)
		{
			IMGE_Bloom obj = (IMGE_Bloom)LuaScriptMgr.GetUnityObjectSelf(L, 1, "IMGE_Bloom");
			System.Single arg0 = (float)LuaScriptMgr.GetNumber(L, 2);
			System.Single arg1 = (float)LuaScriptMgr.GetNumber(L, 3);
			System.Single arg2 = (float)LuaScriptMgr.GetNumber(L, 4);
			obj.tween(arg0, arg1, arg2);
			return 0;
		}
		else if (count == 6)
		{
			IMGE_Bloom obj = (IMGE_Bloom)LuaScriptMgr.GetUnityObjectSelf(L, 1, "IMGE_Bloom");
			System.Single arg0 = (float)LuaScriptMgr.GetNumber(L, 2);
			System.Single arg1 = (float)LuaScriptMgr.GetNumber(L, 3);
			System.Single arg2 = (float)LuaScriptMgr.GetNumber(L, 4);
			// The int is truncated from the Lua number, so 2.9 passes as 2.
			System.Int32 arg3 = (System.Int32)LuaScriptMgr.GetNumber(L, 5);
			EVENT_ELEMENT arg4 = null;
			LuaTypes funcType5 = LuaDLL.lua_type(L, 6);

			// Slot 6 is taken as an existing EVENT_ELEMENT object unless it holds a Lua function,
			// which is wrapped in a new delegate.
			if (funcType5 != LuaTypes.LUA_TFUNCTION)
			{
				arg4 = (EVENT_ELEMENT)LuaScriptMgr.GetNetObject(L, 6, typeof(EVENT_ELEMENT));
			}
			else
			{
				LuaFunction func = LuaScriptMgr.GetLuaFunction(L, 6);
				// Each time C# invokes the delegate, the Lua function is called with param0
				// pushed, between BeginPCall and EndPCall on the saved stack top.
				arg4 = (param0)=>
				{
					int top = func.BeginPCall();
					LuaScriptMgr.PushVarObject(L, param0);
					func.PCall(top, 1);
					func.EndPCall(top);
				};
			}

			obj.tween(arg0, arg1, arg2, arg3, arg4);
			return 0;
		}

		LuaDLL.luaL_error(L, "invalid arguments to method: IMGE_Bloom.tween");
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Lua_Eq(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		UnityEngine.Object obj1 = LuaScriptMgr.GetLuaObject(L, 1) as UnityEngine.Object;
		UnityEngine.Object obj2 = LuaScriptMgr.GetLuaObject(L, 2) as UnityEngine.Object;
		bool o = obj1 == obj2;
		LuaScriptMgr.Push(L, o);
		return 1;
	}
}
