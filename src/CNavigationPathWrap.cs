/*
 * Exposes the CNavigationPath MonoBehaviour to Lua under the same name, with one read-only
 * Destination property plus methods for speed, acceleration, position, destination and activation.
 * Register passes the callbacks to LuaScriptMgr.RegisterLib. Each callback checks the Lua stack,
 * takes the instance from slot 1 as self, forwards to the C# method, and returns the number of
 * values it pushed. Methods with a completion argument accept either a Lua function, wrapped in an
 * EVENT_ELEMENT closure that calls back into the same Lua state, or a value convertible to that
 * delegate.
 */
using System;
using LuaInterface;

public class CNavigationPathWrap
{
	public CNavigationPathWrap() { }
	private static Type classType = typeof(CNavigationPath);

	public static void Register(IntPtr L)
	{
		LuaMethod[] regs = new LuaMethod[]
		{
			new LuaMethod("getInstance", getInstance),
			new LuaMethod("clearCallback", clearCallback),
			new LuaMethod("setSpeed", setSpeed),
			new LuaMethod("setPos", setPos),
			new LuaMethod("setAcceleration", setAcceleration),
			new LuaMethod("getTransform", getTransform),
			new LuaMethod("stop", stop),
			new LuaMethod("setDestination", setDestination),
			new LuaMethod("setNavDestination", setNavDestination),
			new LuaMethod("setActive", setActive),
			new LuaMethod("New", _CreateCNavigationPath),
			new LuaMethod("GetClassType", GetClassType),
			new LuaMethod("__eq", Lua_Eq),
		};

		// Destination has a getter and a null setter, so Lua can read it but not assign it.
		LuaField[] fields = new LuaField[]
		{
			 new LuaField("Destination", get_Destination, null),
		};

		LuaScriptMgr.RegisterLib(L, "CNavigationPath", typeof(CNavigationPath), regs, fields, typeof(UnityEngine.MonoBehaviour));
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateCNavigationPath(IntPtr L)
	{
		// There is no Lua constructor; getInstance supplies the object instead.
		LuaDLL.luaL_error(L, "CNavigationPath class does not have a constructor function");
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetClassType(IntPtr L)
	{
		LuaScriptMgr.Push(L, classType);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_Destination(IntPtr L)
	{
		// The getter does no argument-count or self check, so a missing object is handled by hand
		// below.
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		CNavigationPath obj = (CNavigationPath)o;

		// The two errors separate reading Destination off a plain Lua table, where the member does
		// not exist, from reading it off a value that maps to no object. luaL_error raises a Lua
		// error in both cases.
		if (obj == null)
		{
			LuaTypes t = LuaDLL.lua_type(L, 1);

			if (t == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name Destination");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index Destination on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.Destination);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int getInstance(IntPtr L)
	{
		// This is a static call, so the stack must hold no arguments.
		LuaScriptMgr.CheckArgsCount(L, 0);
		CNavigationPath o = CNavigationPath.getInstance();
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int clearCallback(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		CNavigationPath obj = (CNavigationPath)LuaScriptMgr.GetUnityObjectSelf(L, 1, "CNavigationPath");
		obj.clearCallback();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int setSpeed(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		CNavigationPath obj = (CNavigationPath)LuaScriptMgr.GetUnityObjectSelf(L, 1, "CNavigationPath");
		float arg0 = (float)LuaScriptMgr.GetNumber(L, 2);
		obj.setSpeed(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int setPos(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		CNavigationPath obj = (CNavigationPath)LuaScriptMgr.GetUnityObjectSelf(L, 1, "CNavigationPath");
		UnityEngine.Vector3 arg0 = LuaScriptMgr.GetVector3(L, 2);
		obj.setPos(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int setAcceleration(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		CNavigationPath obj = (CNavigationPath)LuaScriptMgr.GetUnityObjectSelf(L, 1, "CNavigationPath");
		float arg0 = (float)LuaScriptMgr.GetNumber(L, 2);
		obj.setAcceleration(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int getTransform(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		CNavigationPath obj = (CNavigationPath)LuaScriptMgr.GetUnityObjectSelf(L, 1, "CNavigationPath");
		UnityEngine.Transform o = obj.getTransform();
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int stop(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		CNavigationPath obj = (CNavigationPath)LuaScriptMgr.GetUnityObjectSelf(L, 1, "CNavigationPath");
		obj.stop();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int setDestination(IntPtr L)
	{
		// The slot count picks the overload. m:setDestination(a, b) gives 3 and passes two
		// Vector3s, 4 adds a float, and 5 adds the callback at slot 5. Other counts raise the
		// error at the end.
		int count = LuaDLL.lua_gettop(L);

		if (count == 3)
		{
			CNavigationPath obj = (CNavigationPath)LuaScriptMgr.GetUnityObjectSelf(L, 1, "CNavigationPath");
			UnityEngine.Vector3 arg0 = LuaScriptMgr.GetVector3(L, 2);
			UnityEngine.Vector3 arg1 = LuaScriptMgr.GetVector3(L, 3);
			obj.setDestination(arg0, arg1);
			return 0;
		}
		else if (count == 4)
		{
			CNavigationPath obj = (CNavigationPath)LuaScriptMgr.GetUnityObjectSelf(L, 1, "CNavigationPath");
			UnityEngine.Vector3 arg0 = LuaScriptMgr.GetVector3(L, 2);
			UnityEngine.Vector3 arg1 = LuaScriptMgr.GetVector3(L, 3);
			float arg2 = (float)LuaScriptMgr.GetNumber(L, 4);
			obj.setDestination(arg0, arg1, arg2);
			return 0;
		}
		else if (count == 5)
		{
			CNavigationPath obj = (CNavigationPath)LuaScriptMgr.GetUnityObjectSelf(L, 1, "CNavigationPath");
			UnityEngine.Vector3 arg0 = LuaScriptMgr.GetVector3(L, 2);
			UnityEngine.Vector3 arg1 = LuaScriptMgr.GetVector3(L, 3);
			float arg2 = (float)LuaScriptMgr.GetNumber(L, 4);
			EVENT_ELEMENT arg3 = null;
			LuaTypes funcType5 = LuaDLL.lua_type(L, 5);

			// A value in slot 5 that is not a function is converted directly to EVENT_ELEMENT.
			if (funcType5 != LuaTypes.LUA_TFUNCTION)
			{
				 arg3 = (EVENT_ELEMENT)LuaScriptMgr.GetNetObject(L, 5, typeof(EVENT_ELEMENT));
			}
			else
			{
				LuaFunction func = LuaScriptMgr.GetLuaFunction(L, 5);
				// Runs later from C#. It pushes param0 as the only argument to the Lua function in
				// a protected call, and EndPCall resets the stack to the recorded top.
				arg3 = (param0) =>
				{
					int top = func.BeginPCall();
					LuaScriptMgr.PushVarObject(L, param0);
					func.PCall(top, 1);
					func.EndPCall(top);
				};
			}

			obj.setDestination(arg0, arg1, arg2, arg3);
			return 0;
		}
		
		LuaDLL.luaL_error(L, "invalid arguments to method: CNavigationPath.setDestination");
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int setNavDestination(IntPtr L)
	{
		// Exactly four slots are required: self, a target Vector3, a number, and the callback at
		// slot 4.
		LuaScriptMgr.CheckArgsCount(L, 4);
		CNavigationPath obj = (CNavigationPath)LuaScriptMgr.GetUnityObjectSelf(L, 1, "CNavigationPath");
		UnityEngine.Vector3 arg0 = LuaScriptMgr.GetVector3(L, 2);
		float arg1 = (float)LuaScriptMgr.GetNumber(L, 3);
		EVENT_ELEMENT arg2 = null;
		LuaTypes funcType4 = LuaDLL.lua_type(L, 4);

		if (funcType4 != LuaTypes.LUA_TFUNCTION)
		{
			 arg2 = (EVENT_ELEMENT)LuaScriptMgr.GetNetObject(L, 4, typeof(EVENT_ELEMENT));
		}
		else
		{
			LuaFunction func = LuaScriptMgr.GetLuaFunction(L, 4);
			arg2 = (param0) =>
			{
				int top = func.BeginPCall();
				LuaScriptMgr.PushVarObject(L, param0);
				func.PCall(top, 1);
				func.EndPCall(top);
			};
		}

		obj.setNavDestination(arg0, arg1, arg2);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int setActive(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		CNavigationPath obj = (CNavigationPath)LuaScriptMgr.GetUnityObjectSelf(L, 1, "CNavigationPath");
		// Slot 2 is read as a Lua boolean.
		bool arg0 = LuaScriptMgr.GetBoolean(L, 2);
		obj.setActive(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Lua_Eq(IntPtr L)
	{
		// Same rule as CMotion's __eq: operands that are not UnityEngine.Object become null, and
		// Unity's == treats a destroyed object as null.
		LuaScriptMgr.CheckArgsCount(L, 2);
		UnityEngine.Object obj1 = LuaScriptMgr.GetLuaObject(L, 1) as UnityEngine.Object;
		UnityEngine.Object obj2 = LuaScriptMgr.GetLuaObject(L, 2) as UnityEngine.Object;
		bool o = obj1 == obj2;
		LuaScriptMgr.Push(L, o);	
		return 1;
	}
}
