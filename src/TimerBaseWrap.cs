/*
 * Exposes the TimerBase class to Lua scripts through LuaInterface. Register lists the callable
 * methods and the properties with their getter and setter callbacks, then hands them to
 * LuaScriptMgr.RegisterLib under the name "TimerBase". Each callback reads its arguments from the
 * Lua stack of state L and pushes any result back onto it. It returns how many values it pushed.
 */
using System;
using LuaInterface;

public class TimerBaseWrap
{
	public TimerBaseWrap() {}
	/// <summary>
	/// Cached once so GetClassType can push the same Type object on every call.
	/// </summary>
	private static System.Type classType = typeof(TimerBase);

	public static void Register(System.IntPtr L)
	{
		// Lua-callable methods; "New" maps to the constructor wrapper, so scripts build timers
		// with TimerBase.New(...).
		LuaMethod[] regs = new LuaMethod[]
		{
			new LuaMethod("onUpdate", onUpdate),
			new LuaMethod("release", release),
			new LuaMethod("New", _CreateTimerBase),
			new LuaMethod("GetClassType", GetClassType),
		};

		// Properties given a null setter, such as ID or Duration, get no write callback from this
		// table, so Lua can only read them.
		LuaField[] fields = new LuaField[]
		{
			new LuaField("IsActive", get_IsActive, set_IsActive),
			new LuaField("IsOver", get_IsOver, set_IsOver),
			new LuaField("ID", get_ID, null),
			new LuaField("Duration", get_Duration, null),
			new LuaField("Times", get_Times, null),
			new LuaField("Current", get_Current, null),
			new LuaField("CurrentTimes", get_CurrentTimes, null),
		};

		LuaScriptMgr.RegisterLib(L, "TimerBase", typeof(TimerBase), regs, fields, typeof(object));
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateTimerBase(IntPtr L)
	{
		// New accepts exactly five arguments (ID, duration, listener, loop flag, repeat count);
		// any other count goes to the error branch.
		int count = LuaDLL.lua_gettop(L);

		if (count == 5)
		{
			int _ID = (int)LuaScriptMgr.GetNumber(L, 1);
			float _duration = (float)LuaScriptMgr.GetNumber(L, 2);
			EVENT_ELEMENT _lis = null;
			// Argument 3 may be either a Lua function or an EVENT_ELEMENT that already exists on
			// the .NET side.
			LuaTypes funcType2 = LuaDLL.lua_type(L, 3);

			if (funcType2 != LuaTypes.LUA_TFUNCTION)
			{
				 _lis = (EVENT_ELEMENT)LuaScriptMgr.GetNetObject(L, 3, typeof(EVENT_ELEMENT));
			}
			else
			{
				LuaFunction func = LuaScriptMgr.GetLuaFunction(L, 3);
				// The Lua function is wrapped in a delegate that captures func and L. On each call
				// it pushes its single argument and makes a protected call with one argument,
				// bracketed by BeginPCall and EndPCall.
				_lis = (param0)=>
				{
					var fun1 = func.BeginPCall();
					LuaScriptMgr.PushVarObject(L,param0);
					func.PCall(fun1,1);
					func.EndPCall(fun1);
				};
			}

			 bool _isLoop = LuaScriptMgr.GetBoolean(L, 4);
			 // For example, TimerBase.New(1, 0.5, f, true, 3) yields ID 1, duration 0.5f, listener
			 // f, loop true and times 3. Lua numbers are doubles and are narrowed here by casts.
			 int _times = (int)LuaScriptMgr.GetNumber(L, 5);
			 TimerBase obj = new TimerBase(_ID,_duration,_lis,_isLoop,_times);
			 LuaScriptMgr.PushObject(L, obj);
			 // One return value: the new TimerBase pushed on the stack.
			 return 1;
		}
		else
		{
			LuaDLL.luaL_error(L, "invalid arguments to method: TimerBase.New");
			return 0;
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetClassType(IntPtr L)
	{
		LuaScriptMgr.Push(L, classType);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_IsActive(IntPtr L)
	{
		// Getter pattern shared by every property: slot 1 holds the instance. If it is not a
		// TimerBase, the error text depends on whether slot 1 was a Lua table (an unknown member)
		// or something else (indexing nil).
		object obj = LuaScriptMgr.GetLuaObject(L, 1);
		TimerBase _TimerBase = (TimerBase)obj;

		if(_TimerBase == null) 
		{
			LuaTypes funcType = LuaDLL.lua_type(L, 1);
			if (funcType == LuaTypes.LUA_TTABLE)
			{
				 LuaDLL.luaL_error(L, "unknown member name IsActive");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index IsActive on a nil value");
			}
		}

		// Pushes the property value and reports one result.
		LuaScriptMgr.Push(L, _TimerBase.IsActive);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_IsOver(IntPtr L)
	{
		object obj = LuaScriptMgr.GetLuaObject(L, 1);
		TimerBase _TimerBase = (TimerBase)obj;

		if(_TimerBase == null) 
		{
			LuaTypes funcType = LuaDLL.lua_type(L, 1);
			if (funcType == LuaTypes.LUA_TTABLE)
			{
				 LuaDLL.luaL_error(L, "unknown member name IsOver");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index IsOver on a nil value");
			}
		}

		// Same shape as get_IsActive, for IsOver.
		LuaScriptMgr.Push(L, _TimerBase.IsOver);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_ID(IntPtr L)
	{
		object obj = LuaScriptMgr.GetLuaObject(L, 1);
		TimerBase _TimerBase = (TimerBase)obj;

		if(_TimerBase == null) 
		{
			LuaTypes funcType = LuaDLL.lua_type(L, 1);
			if (funcType == LuaTypes.LUA_TTABLE)
			{
				 LuaDLL.luaL_error(L, "unknown member name ID");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index ID on a nil value");
			}
		}

		// ID is read-only from Lua; Register gives it no setter.
		LuaScriptMgr.Push(L, _TimerBase.ID);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_Duration(IntPtr L)
	{
		object obj = LuaScriptMgr.GetLuaObject(L, 1);
		TimerBase _TimerBase = (TimerBase)obj;

		if(_TimerBase == null) 
		{
			LuaTypes funcType = LuaDLL.lua_type(L, 1);
			if (funcType == LuaTypes.LUA_TTABLE)
			{
				 LuaDLL.luaL_error(L, "unknown member name Duration");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index Duration on a nil value");
			}
		}

		// Duration is the float passed as argument 2 to New.
		LuaScriptMgr.Push(L, _TimerBase.Duration);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_Times(IntPtr L)
	{
		object obj = LuaScriptMgr.GetLuaObject(L, 1);
		TimerBase _TimerBase = (TimerBase)obj;

		if(_TimerBase == null) 
		{
			LuaTypes funcType = LuaDLL.lua_type(L, 1);
			if (funcType == LuaTypes.LUA_TTABLE)
			{
				 LuaDLL.luaL_error(L, "unknown member name Times");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index Times on a nil value");
			}
		}

		// Times is the count passed as argument 5 to New.
		LuaScriptMgr.Push(L, _TimerBase.Times);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_Current(IntPtr L)
	{
		object obj = LuaScriptMgr.GetLuaObject(L, 1);
		TimerBase _TimerBase = (TimerBase)obj;

		if(_TimerBase == null) 
		{
			LuaTypes funcType = LuaDLL.lua_type(L, 1);
			if (funcType == LuaTypes.LUA_TTABLE)
			{
				 LuaDLL.luaL_error(L, "unknown member name Current");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index Current on a nil value");
			}
		}

		LuaScriptMgr.Push(L, _TimerBase.Current);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_CurrentTimes(IntPtr L)
	{
		object obj = LuaScriptMgr.GetLuaObject(L, 1);
		TimerBase _TimerBase = (TimerBase)obj;

		if(_TimerBase == null) 
		{
			LuaTypes funcType = LuaDLL.lua_type(L, 1);
			if (funcType == LuaTypes.LUA_TTABLE)
			{
				 LuaDLL.luaL_error(L, "unknown member name CurrentTimes");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index CurrentTimes on a nil value");
			}
		}

		// CurrentTimes is exposed read-only, like the others registered with a null setter.
		LuaScriptMgr.Push(L, _TimerBase.CurrentTimes);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_IsActive(IntPtr L)
	{
		object obj = LuaScriptMgr.GetLuaObject(L, 1);
		TimerBase _TimerBase = (TimerBase)obj;

		if(_TimerBase == null) 
		{
			LuaTypes funcType = LuaDLL.lua_type(L, 1);
			if (funcType == LuaTypes.LUA_TTABLE)
			{
				 LuaDLL.luaL_error(L, "unknown member name IsActive");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index IsActive on a nil value");
			}
		}

		// Setters read the new value from slot 3, after the instance in slot 1 and the key in slot
		// 2.
		_TimerBase.IsActive = LuaScriptMgr.GetBoolean(L, 3);
		// Setters push nothing, so they report zero results.
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_IsOver(IntPtr L)
	{
		object obj = LuaScriptMgr.GetLuaObject(L, 1);
		TimerBase _TimerBase = (TimerBase)obj;

		if(_TimerBase == null) 
		{
			LuaTypes funcType = LuaDLL.lua_type(L, 1);
			if (funcType == LuaTypes.LUA_TTABLE)
			{
				 LuaDLL.luaL_error(L, "unknown member name IsOver");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index IsOver on a nil value");
			}
		}

		// Same slot-3 rule as set_IsActive.
		_TimerBase.IsOver = LuaScriptMgr.GetBoolean(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int onUpdate(IntPtr L)
	{
		// Exactly one argument is required, the timer itself, normally passed by calling
		// timer:onUpdate() with colon syntax.
		LuaScriptMgr.CheckArgsCount(L, 1);
		TimerBase obj = (TimerBase)LuaScriptMgr.GetNetObjectSelf(L, 1, "TimerBase");
		// Forwards to TimerBase.onUpdate; nothing is returned to Lua.
		obj.onUpdate();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int release(IntPtr L)
	{
		// Same one-argument self check as onUpdate.
		LuaScriptMgr.CheckArgsCount(L, 1);
		TimerBase obj = (TimerBase)LuaScriptMgr.GetNetObjectSelf(L, 1, "TimerBase");
		// Forwards to TimerBase.release.
		obj.release();
		return 0;
	}
}
