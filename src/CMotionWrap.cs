/*
 * Exposes the CMotion MonoBehaviour to Lua scripts under the global name CMotion. Register builds
 * a table of static C# callbacks and passes it to LuaScriptMgr.RegisterLib. Each callback reads
 * its arguments off the Lua stack, with the CMotion instance as self in slot 1, calls the matching
 * C# method, and returns how many values it pushed. Overloads are chosen by stack height. A
 * completion argument can be a Lua function, which is wrapped in an EVENT_ELEMENT closure, or a
 * value that is already convertible to that delegate.
 */
using System;
using LuaInterface;

public class CMotionWrap
{
	public CMotionWrap() { }
	/// <summary>
	/// Type object that GetClassType hands back to Lua.
	/// </summary>
	private static Type classType = typeof(CMotion);

	/// <summary>
	/// Must run on a live Lua state before any script touches CMotion. MonoBehaviour is passed as
	/// the base type, so the Lua-side class is registered with that type as its parent.
	/// </summary>
	public static void Register(IntPtr L)
	{
		// Maps Lua-visible names to the static callbacks below. __eq is the metamethod Lua invokes
		// for == between two CMotion values.
		LuaMethod[] regs = new LuaMethod[]
		{
			new LuaMethod("getInstance", getInstance),
			new LuaMethod("addPositionMotion", addPositionMotion),
			new LuaMethod("addParabolaMotion", addParabolaMotion),
			new LuaMethod("addScaleMotion", addScaleMotion),
			new LuaMethod("addEulerMotion", addEulerMotion),
			new LuaMethod("clear", clear),
			new LuaMethod("New", _CreateCMotion),
			new LuaMethod("GetClassType", GetClassType),
			new LuaMethod("__eq", Lua_Eq),
		};

		// Empty, so no field or property of CMotion can be read or written from Lua.
		LuaField[] fields = new LuaField[]
		{
		};

		LuaScriptMgr.RegisterLib(L, "CMotion", typeof(CMotion), regs, fields, typeof(UnityEngine.MonoBehaviour));
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateCMotion(IntPtr L)
	{
		// Raises a Lua error, so New cannot create a CMotion. Among these bindings, only
		// getInstance hands one out.
		LuaDLL.luaL_error(L, "CMotion class does not have a constructor function");
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetClassType(IntPtr L)
	{
		LuaScriptMgr.Push(L, classType);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int getInstance(IntPtr L)
	{
		// This is a static call (dot, not colon), so the stack must hold no arguments.
		LuaScriptMgr.CheckArgsCount(L, 0);
		CMotion o = CMotion.getInstance();
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int addPositionMotion(IntPtr L)
	{
		// The stack height includes self, so m:addPositionMotion(t, v, 1.5) gives 4 and takes the
		// three-argument overload. A count of 5 adds a float, 6 adds the completion callback, and
		// 7 adds an arbitrary value at slot 7. Any other count falls through to the error at the
		// end.
		int count = LuaDLL.lua_gettop(L);

		if (count == 4)
		{
			CMotion obj = (CMotion)LuaScriptMgr.GetUnityObjectSelf(L, 1, "CMotion");
			UnityEngine.Transform arg0 = (UnityEngine.Transform)LuaScriptMgr.GetUnityObject(L, 2, typeof(UnityEngine.Transform));
			UnityEngine.Vector3 arg1 = LuaScriptMgr.GetVector3(L, 3);
			float arg2 = (float)LuaScriptMgr.GetNumber(L, 4);
			obj.addPositionMotion(arg0, arg1, arg2);
			return 0;
		}
		else if (count == 5)
		{
			CMotion obj = (CMotion)LuaScriptMgr.GetUnityObjectSelf(L, 1, "CMotion");
			UnityEngine.Transform arg0 = (UnityEngine.Transform)LuaScriptMgr.GetUnityObject(L, 2, typeof(UnityEngine.Transform));
			UnityEngine.Vector3 arg1 = LuaScriptMgr.GetVector3(L, 3);
			float arg2 = (float)LuaScriptMgr.GetNumber(L, 4);
			float arg3 = (float)LuaScriptMgr.GetNumber(L, 5);
			obj.addPositionMotion(arg0, arg1, arg2, arg3);
			return 0;
		}
		else if (count == 6)
		{
			CMotion obj = (CMotion)LuaScriptMgr.GetUnityObjectSelf(L, 1, "CMotion");
			UnityEngine.Transform arg0 = (UnityEngine.Transform)LuaScriptMgr.GetUnityObject(L, 2, typeof(UnityEngine.Transform));
			UnityEngine.Vector3 arg1 = LuaScriptMgr.GetVector3(L, 3);
			float arg2 = (float)LuaScriptMgr.GetNumber(L, 4);
			float arg3 = (float)LuaScriptMgr.GetNumber(L, 5);
			EVENT_ELEMENT arg4 = null;
			// Slot 6 may hold a Lua function or a value already convertible to EVENT_ELEMENT, and
			// only a Lua function needs wrapping.
			LuaTypes funcType6 = LuaDLL.lua_type(L, 6);

			if (funcType6 != LuaTypes.LUA_TFUNCTION)
			{
				 arg4 = (EVENT_ELEMENT)LuaScriptMgr.GetNetObject(L, 6, typeof(EVENT_ELEMENT));
			}
			else
			{
				LuaFunction func = LuaScriptMgr.GetLuaFunction(L, 6);
				// The closure captures L and func and runs later, when CMotion invokes the
				// delegate. BeginPCall records the stack top, param0 is pushed as the single
				// argument, and PCall runs the function in protected mode. EndPCall then restores
				// the stack to top.
				arg4 = (param0) =>
				{
					int top = func.BeginPCall();
					LuaScriptMgr.PushVarObject(L, param0);
					func.PCall(top, 1);
					func.EndPCall(top);
				};
			}

			obj.addPositionMotion(arg0, arg1, arg2, arg3, arg4);
			return 0;
		}
		else if (count == 7)
		{
			CMotion obj = (CMotion)LuaScriptMgr.GetUnityObjectSelf(L, 1, "CMotion");
			UnityEngine.Transform arg0 = (UnityEngine.Transform)LuaScriptMgr.GetUnityObject(L, 2, typeof(UnityEngine.Transform));
			UnityEngine.Vector3 arg1 = LuaScriptMgr.GetVector3(L, 3);
			float arg2 = (float)LuaScriptMgr.GetNumber(L, 4);
			float arg3 = (float)LuaScriptMgr.GetNumber(L, 5);
			EVENT_ELEMENT arg4 = null;
			LuaTypes funcType6 = LuaDLL.lua_type(L, 6);

			if (funcType6 != LuaTypes.LUA_TFUNCTION)
			{
				 arg4 = (EVENT_ELEMENT)LuaScriptMgr.GetNetObject(L, 6, typeof(EVENT_ELEMENT));
			}
			else
			{
				LuaFunction func = LuaScriptMgr.GetLuaFunction(L, 6);
				arg4 = (param0) =>
				{
					int top = func.BeginPCall();
					LuaScriptMgr.PushVarObject(L, param0);
					func.PCall(top, 1);
					func.EndPCall(top);
				};
			}

			// Any Lua value is accepted here and read as a plain object through GetVarObject.
			object arg5 = LuaScriptMgr.GetVarObject(L, 7);
			obj.addPositionMotion(arg0, arg1, arg2, arg3, arg4, arg5);
			return 0;
		}
		
		// Reached for any stack height outside 4 to 7. For example, m:addPositionMotion(t, v)
		// gives 3 and ends here.
		LuaDLL.luaL_error(L, "invalid arguments to method: CMotion.addPositionMotion");
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int addParabolaMotion(IntPtr L)
	{
		// Exactly six slots are required: self, Transform, Vector3, two numbers, and the callback.
		// Unlike addPositionMotion there is no shorter form, so the callback slot cannot be left
		// out.
		LuaScriptMgr.CheckArgsCount(L, 6);
		CMotion obj = (CMotion)LuaScriptMgr.GetUnityObjectSelf(L, 1, "CMotion");
		UnityEngine.Transform arg0 = (UnityEngine.Transform)LuaScriptMgr.GetUnityObject(L, 2, typeof(UnityEngine.Transform));
		UnityEngine.Vector3 arg1 = LuaScriptMgr.GetVector3(L, 3);
		float arg2 = (float)LuaScriptMgr.GetNumber(L, 4);
		float arg3 = (float)LuaScriptMgr.GetNumber(L, 5);
		EVENT_ELEMENT arg4 = null;
		LuaTypes funcType6 = LuaDLL.lua_type(L, 6);

		if (funcType6 != LuaTypes.LUA_TFUNCTION)
		{
			 arg4 = (EVENT_ELEMENT)LuaScriptMgr.GetNetObject(L, 6, typeof(EVENT_ELEMENT));
		}
		else
		{
			LuaFunction func = LuaScriptMgr.GetLuaFunction(L, 6);
			arg4 = (param0) =>
			{
				int top = func.BeginPCall();
				LuaScriptMgr.PushVarObject(L, param0);
				func.PCall(top, 1);
				func.EndPCall(top);
			};
		}

		obj.addParabolaMotion(arg0, arg1, arg2, arg3, arg4);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int addScaleMotion(IntPtr L)
	{
		// Same dispatch as addPositionMotion but one float shorter. Four slots select the basic
		// form, 5 puts the callback at slot 5, and 6 adds a value read from slot 6.
		int count = LuaDLL.lua_gettop(L);

		if (count == 4)
		{
			CMotion obj = (CMotion)LuaScriptMgr.GetUnityObjectSelf(L, 1, "CMotion");
			UnityEngine.Transform arg0 = (UnityEngine.Transform)LuaScriptMgr.GetUnityObject(L, 2, typeof(UnityEngine.Transform));
			UnityEngine.Vector3 arg1 = LuaScriptMgr.GetVector3(L, 3);
			float arg2 = (float)LuaScriptMgr.GetNumber(L, 4);
			obj.addScaleMotion(arg0, arg1, arg2);
			return 0;
		}
		else if (count == 5)
		{
			CMotion obj = (CMotion)LuaScriptMgr.GetUnityObjectSelf(L, 1, "CMotion");
			UnityEngine.Transform arg0 = (UnityEngine.Transform)LuaScriptMgr.GetUnityObject(L, 2, typeof(UnityEngine.Transform));
			UnityEngine.Vector3 arg1 = LuaScriptMgr.GetVector3(L, 3);
			float arg2 = (float)LuaScriptMgr.GetNumber(L, 4);
			EVENT_ELEMENT arg3 = null;
			LuaTypes funcType4 = LuaDLL.lua_type(L, 5);

			if (funcType4 != LuaTypes.LUA_TFUNCTION)
			{
				 arg3 = (EVENT_ELEMENT)LuaScriptMgr.GetNetObject(L, 5, typeof(EVENT_ELEMENT));
			}
			else
			{
				LuaFunction func = LuaScriptMgr.GetLuaFunction(L, 5);
				arg3 = (param0) =>
				{
					int top = func.BeginPCall();
					LuaScriptMgr.PushVarObject(L, param0);
					func.PCall(top, 1);
					func.EndPCall(top);
				};
			}

			obj.addScaleMotion(arg0, arg1, arg2, arg3);
			return 0;
		}
		else if (count == 6)
		{
			CMotion obj = (CMotion)LuaScriptMgr.GetUnityObjectSelf(L, 1, "CMotion");
			UnityEngine.Transform arg0 = (UnityEngine.Transform)LuaScriptMgr.GetUnityObject(L, 2, typeof(UnityEngine.Transform));
			UnityEngine.Vector3 arg1 = LuaScriptMgr.GetVector3(L, 3);
			float arg2 = (float)LuaScriptMgr.GetNumber(L, 4);
			EVENT_ELEMENT arg3 = null;
			LuaTypes funcType4 = LuaDLL.lua_type(L, 5);

			if (funcType4 != LuaTypes.LUA_TFUNCTION)
			{
				 arg3 = (EVENT_ELEMENT)LuaScriptMgr.GetNetObject(L, 5, typeof(EVENT_ELEMENT));
			}
			else
			{
				LuaFunction func = LuaScriptMgr.GetLuaFunction(L, 5);
				arg3 = (param0) =>
				{
					int top = func.BeginPCall();
					LuaScriptMgr.PushVarObject(L, param0);
					func.PCall(top, 1);
					func.EndPCall(top);
				};
			}

			object arg4 = LuaScriptMgr.GetVarObject(L, 6);
			obj.addScaleMotion(arg0, arg1, arg2, arg3, arg4);
			return 0;
		}
		
		LuaDLL.luaL_error(L, "invalid arguments to method: CMotion.addScaleMotion");
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int addEulerMotion(IntPtr L)
	{
		// The count is fixed at five slots, with the callback always at slot 5.
		LuaScriptMgr.CheckArgsCount(L, 5);
		CMotion obj = (CMotion)LuaScriptMgr.GetUnityObjectSelf(L, 1, "CMotion");
		UnityEngine.Transform arg0 = (UnityEngine.Transform)LuaScriptMgr.GetUnityObject(L, 2, typeof(UnityEngine.Transform));
		UnityEngine.Vector3 arg1 = LuaScriptMgr.GetVector3(L, 3);
		float arg2 = (float)LuaScriptMgr.GetNumber(L, 4);
		EVENT_ELEMENT arg3 = null;
		LuaTypes funcType5 = LuaDLL.lua_type(L, 5);

		if (funcType5 != LuaTypes.LUA_TFUNCTION)
		{
			 arg3 = (EVENT_ELEMENT)LuaScriptMgr.GetNetObject(L, 5, typeof(EVENT_ELEMENT));
		}
		else
		{
			LuaFunction func = LuaScriptMgr.GetLuaFunction(L, 5);
			arg3 = (param0) =>
			{
				int top = func.BeginPCall();
				LuaScriptMgr.PushVarObject(L, param0);
				func.PCall(top, 1);
				func.EndPCall(top);
			};
		}

		obj.addEulerMotion(arg0, arg1, arg2, arg3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int clear(IntPtr L)
	{
		// Only self may be on the stack.
		LuaScriptMgr.CheckArgsCount(L, 1);
		CMotion obj = (CMotion)LuaScriptMgr.GetUnityObjectSelf(L, 1, "CMotion");
		obj.clear();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Lua_Eq(IntPtr L)
	{
		// Both operands go through "as UnityEngine.Object", so a value of any other type becomes
		// null and two such values compare equal. The comparison then uses Unity's overloaded ==,
		// under which a destroyed object equals null.
		LuaScriptMgr.CheckArgsCount(L, 2);
		UnityEngine.Object obj1 = LuaScriptMgr.GetLuaObject(L, 1) as UnityEngine.Object;
		UnityEngine.Object obj2 = LuaScriptMgr.GetLuaObject(L, 2) as UnityEngine.Object;
		bool o = obj1 == obj2;
		LuaScriptMgr.Push(L, o);	
		return 1;
	}
}
