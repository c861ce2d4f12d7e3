/*
 * Exposes a CRayCastManager component to Lua scripts. Register passes a table of callable
 * functions and a table of field accessors to LuaScriptMgr.RegisterLib under the name
 * CRayCastManager, with MonoBehaviour as the base type. Each accessor takes the target object from
 * Lua stack slot 1 and raises a Lua error when it is missing. Getters push one value back, and
 * setters read the new value from slot 3. Lua functions given as ray-hit callbacks are wrapped
 * into EVENT_ELEMENT delegates that call back into Lua.
 */
using System;
using LuaInterface;

public class CRayCastManagerWrap
{
	public static void Register(IntPtr L)
	{
		// The strings are the keys Lua scripts use. New maps to a function that only raises an
		// error, so scripts reach the manager through getInstance rather than by constructing one.
		LuaMethod[] regs = new LuaMethod[]{
			new LuaMethod("getInstance", getInstance),
			new LuaMethod("addEventCall_RayHit", addEventCall_RayHit),
			new LuaMethod("getRayHit", getRayHit),
			new LuaMethod("New", _CreateCRayCastManager),
			new LuaMethod("GetClassType", GetClassType),
			new LuaMethod("__eq", Lua_Eq),
		};

		// Each field pairs a getter with a setter, so Lua code reads and assigns these members
		// like plain table fields.
		LuaField[] fields = new LuaField[]{
			new LuaField("rayDistance", get_rayDistance, set_rayDistance),
			new LuaField("ratePressTouch", get_ratePressTouch, set_ratePressTouch),
			new LuaField("IsActive", get_IsActive, set_IsActive),
			new LuaField("EventCall_RayHit", get_EventCall_RayHit, set_EventCall_RayHit),
		};

		LuaScriptMgr.RegisterLib(L, "CRayCastManager", typeof(CRayCastManager), regs, fields, typeof(UnityEngine.MonoBehaviour));
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateCRayCastManager(IntPtr L)
	{
		// luaL_error raises a Lua error and does not return normally, so the return below is not
		// reached when it fires.
		LuaDLL.luaL_error(L, "CRayCastManager class does not have a constructor function");
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetClassType(IntPtr L)
	{
		// Pushes the System.Type kept in classType as the single result.
		LuaScriptMgr.Push(L, classType);
		return 1;
	}

	static Type classType = typeof(CRayCastManager);

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_rayDistance(IntPtr L)
	{
		// Slot 1 holds the object being indexed.
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		CRayCastManager obj = (CRayCastManager)o;

		if (obj == null)
		{
			LuaTypes t = LuaDLL.lua_type(L, 1);

			// A table in slot 1 that maps to no object is reported as an unknown member, and any
			// other value as indexing nil. Either way luaL_error stops the call, so the push below
			// only runs with a non-null obj.
			if (t == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name rayDistance");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index rayDistance on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.rayDistance);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_ratePressTouch(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		CRayCastManager obj = (CRayCastManager)o;

		if (obj == null)
		{
			LuaTypes t = LuaDLL.lua_type(L, 1);

			if (t == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name ratePressTouch");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index ratePressTouch on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.ratePressTouch);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_IsActive(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		CRayCastManager obj = (CRayCastManager)o;

		if (obj == null)
		{
			LuaTypes t = LuaDLL.lua_type(L, 1);

			if (t == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name IsActive");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index IsActive on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.IsActive);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_EventCall_RayHit(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		CRayCastManager obj = (CRayCastManager)o;

		if (obj == null)
		{
			LuaTypes t = LuaDLL.lua_type(L, 1);

			if (t == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name EventCall_RayHit");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index EventCall_RayHit on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.EventCall_RayHit);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_rayDistance(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		CRayCastManager obj = (CRayCastManager)o;

		if (obj == null)
		{
			LuaTypes t = LuaDLL.lua_type(L, 1);

			if (t == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name rayDistance");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index rayDistance on a nil value");
			}
		}

		// Under Lua's assignment order the object sits in slot 1, the key in slot 2 and the new
		// value in slot 3. The Lua number is narrowed from double to float.
		obj.rayDistance = (float)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_ratePressTouch(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		CRayCastManager obj = (CRayCastManager)o;

		if (obj == null)
		{
			LuaTypes t = LuaDLL.lua_type(L, 1);

			if (t == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name ratePressTouch");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index ratePressTouch on a nil value");
			}
		}

		obj.ratePressTouch = (float)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_IsActive(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		CRayCastManager obj = (CRayCastManager)o;

		if (obj == null)
		{
			LuaTypes t = LuaDLL.lua_type(L, 1);

			if (t == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name IsActive");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index IsActive on a nil value");
			}
		}

		// GetBoolean reads slot 3 as the new flag value.
		obj.IsActive = LuaScriptMgr.GetBoolean(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_EventCall_RayHit(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		CRayCastManager obj = (CRayCastManager)o;

		if (obj == null)
		{
			LuaTypes t = LuaDLL.lua_type(L, 1);

			if (t == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name EventCall_RayHit");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index EventCall_RayHit on a nil value");
			}
		}

		// A value that is not a Lua function is taken as an existing EVENT_ELEMENT delegate. A Lua
		// function is wrapped so the C# side can invoke it.
		LuaTypes funcType4 = LuaDLL.lua_type(L, 3);

		if (funcType4 != LuaTypes.LUA_TFUNCTION)
		{
			 obj.EventCall_RayHit = (EVENT_ELEMENT)LuaScriptMgr.GetNetObject(L, 3, typeof(EVENT_ELEMENT));
		}
		else
		{
			LuaFunction func = LuaScriptMgr.ToLuaFunction(L, 3);
			// Each invocation pushes param0 onto the captured state L and runs the Lua function in
			// protected mode with that one argument. EndPCall then restores the stack to top. The
			// new delegate replaces whatever was assigned before.
			obj.EventCall_RayHit = (param0) =>
			{
				int top = func.BeginPCall();
				LuaScriptMgr.PushVarObject(L, param0);
				func.PCall(top, 1);
				func.EndPCall(top);
			};
		}

		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int getInstance(IntPtr L)
	{
		// getInstance takes no arguments, so any value passed from Lua fails this count check.
		LuaScriptMgr.CheckArgsCount(L, 0);
		CRayCastManager o = CRayCastManager.getInstance();
		LuaScriptMgr.Push(L, o);

		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int addEventCall_RayHit(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		// Exactly two stack values are required: self in slot 1 and the callback in slot 2.
		CRayCastManager obj = (CRayCastManager)LuaScriptMgr.GetUnityObjectSelf(L, 1, "CRayCastManager");
		EVENT_ELEMENT arg0 = null;
		LuaTypes funcType2 = LuaDLL.lua_type(L, 2);

		// Uses the same conversion as the EventCall_RayHit setter. A delegate object is used as
		// is, and a Lua function is wrapped into a delegate that pushes its one argument and calls
		// the function.
		if (funcType2 != LuaTypes.LUA_TFUNCTION)
		{
			arg0 = (EVENT_ELEMENT)LuaScriptMgr.GetNetObject(L, 2, typeof(EVENT_ELEMENT));
		}
		else
		{
			LuaFunction func = LuaScriptMgr.GetLuaFunction(L, 2);
			arg0 = (param0) =>
			{
				int top = func.BeginPCall();
				LuaScriptMgr.PushVarObject(L, param0);
				func.PCall(top, 1);
				func.EndPCall(top);
			};
		}

		obj.addEventCall_RayHit(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int getRayHit(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		CRayCastManager obj = (CRayCastManager)LuaScriptMgr.GetUnityObjectSelf(L, 1, "CRayCastManager");
		// The position in slot 2 is read as a Vector3 and passed to getRayHit. The result is typed
		// object, so PushVarObject picks its Lua form at runtime.
		UnityEngine.Vector3 arg0 = LuaScriptMgr.GetVector3(L, 2);
		object o = obj.getRayHit(arg0);
		LuaScriptMgr.PushVarObject(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Lua_Eq(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		// Both operands are cast with as, so a value that is not a UnityEngine.Object becomes
		// null. The comparison then uses UnityEngine.Object's overloaded ==, which also treats a
		// destroyed object as equal to null.
		UnityEngine.Object obj1 = LuaScriptMgr.GetLuaObject(L, 1) as UnityEngine.Object;
		UnityEngine.Object obj2 = LuaScriptMgr.GetLuaObject(L, 2) as UnityEngine.Object;
		bool o = obj1 == obj2;
		LuaScriptMgr.Push(L, o);
		return 1;
	}
}
