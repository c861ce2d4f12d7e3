/*
 * Exposes the CCameraMotion component to Lua scripts. Register binds Lua names to the static
 * callbacks below and publishes IsAnimation under the table name CCameraMotion. Each callback
 * follows the Lua C-function convention: it reads the receiver from stack slot 1 and arguments
 * from the slots after it, forwards them to the matching CCameraMotion member, and returns how
 * many values it pushed. Overloads are chosen by stack size, and a colon call from Lua counts the
 * receiver as one of those values.
 */
using System;
using LuaInterface;

public class CCameraMotionWrap {
	public static void Register(IntPtr L) {
		// Each entry maps a Lua-visible name to a callback, and __eq becomes the metamethod Lua
		// uses for == between wrapped objects.
		LuaMethod[] regs_cs = new LuaMethod[]{
			new LuaMethod("getInstance", getInstance),
			new LuaMethod("setShakeMotion", setShakeMotion),
			new LuaMethod("setAnimation", setAnimation),
			new LuaMethod("stopAnimation", stopAnimation),
			new LuaMethod("playCameraAnimation", playCameraAnimation),
			new LuaMethod("setViewBetween", setViewBetween),
			new LuaMethod("New", _CreateCCameraMotion),
			new LuaMethod("GetClassType", GetClassType),
			new LuaMethod("__eq", Lua_Eq),
		};

		// The setter slot is null, so Lua can read IsAnimation but cannot assign it.
		LuaField[] fields_cs = new LuaField[]{
			new LuaField("IsAnimation", get_IsAnimation, null),
		};

		// MonoBehaviour is passed as the parent type of the registered CCameraMotion library.
		LuaScriptMgr.RegisterLib(L, "CCameraMotion", typeof(CCameraMotion), regs_cs, fields_cs, typeof(UnityEngine.MonoBehaviour));
	}

	static Type classType = typeof(CCameraMotion);

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateCCameraMotion(IntPtr L) {
		// New raises a Lua error instead of constructing anything, so Lua obtains instances
		// through getInstance.
		LuaDLL.luaL_error(L, "CCameraMotion class does not have a constructor function");
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetClassType(IntPtr L) {
		LuaScriptMgr.Push(L, classType);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_IsAnimation(IntPtr L) {
		// Slot 1 holds the object being indexed, and the error text depends on whether that value
		// is a table or something else such as nil.
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		CCameraMotion obj = (CCameraMotion)o;
		if (obj == null) {
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE) {
				LuaDLL.luaL_error(L, "unknown member name IsAnimation");
			} else {
				LuaDLL.luaL_error(L, "attempt to index IsAnimation on a nil value");
			}
		}

		// Returns 1 because exactly one value, the boolean, is left on the stack for Lua.
		LuaScriptMgr.Push(L, obj.IsAnimation);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int getInstance(IntPtr L) {
		LuaScriptMgr.CheckArgsCount(L, 0);
		CCameraMotion obj = CCameraMotion.getInstance();
		LuaScriptMgr.Push(L, obj);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int setShakeMotion(IntPtr L) {
		// Picks the overload from the stack size. A count of 1 is the receiver alone, 2 adds a
		// string, and 4 adds three numbers. For example, obj:setShakeMotion(0.5, 1, 2) leaves 4
		// values and takes the numeric branch, while a count of 3 falls through to the error.
		int count = LuaDLL.lua_gettop(L);

		if (count == 1) {
			CCameraMotion obj = (CCameraMotion)LuaScriptMgr.GetUnityObjectSelf(L, 1, "CCameraMotion");
			obj.setShakeMotion();
			return 0;
		} else if (count == 2) {
			CCameraMotion obj = (CCameraMotion)LuaScriptMgr.GetUnityObjectSelf(L, 1, "CCameraMotion");
			System.String arg0 = LuaScriptMgr.GetLuaString(L, 2);
			obj.setShakeMotion(arg0);
			return 0;
		} else if (count == 4) {
			CCameraMotion obj = (CCameraMotion)LuaScriptMgr.GetUnityObjectSelf(L, 1, "CCameraMotion");
			// Lua numbers arrive as doubles and are narrowed to float for the C# overload.
			float arg0 = (float)LuaScriptMgr.GetNumber(L, 2);
			float arg1 = (float)LuaScriptMgr.GetNumber(L, 3);
			float arg2 = (float)LuaScriptMgr.GetNumber(L, 4);
			obj.setShakeMotion(arg0, arg1, arg2);
			return 0;
		}
		LuaDLL.luaL_error(L, "invalid arguments to method: CCameraMotion.setShakeMotion");
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int setAnimation(IntPtr L) {
		LuaScriptMgr.CheckArgsCount(L, 2);
		CCameraMotion obj = (CCameraMotion)LuaScriptMgr.GetUnityObjectSelf(L, 1, "CCameraMotion");
		UnityEngine.Animation arg0 = (UnityEngine.Animation)LuaScriptMgr.GetUnityObject(L, 2, typeof(UnityEngine.Animation));
		obj.setAnimation(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int stopAnimation(IntPtr L) {
		LuaScriptMgr.CheckArgsCount(L, 1);
		CCameraMotion obj = (CCameraMotion)LuaScriptMgr.GetUnityObjectSelf(L, 1, "CCameraMotion");
		obj.stopAnimation();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int playCameraAnimation(IntPtr L) {
		// Stack sizes 5, 6 and 7 select the four-, five- and six-argument overloads. The string,
		// two Vector3 values and number are read the same way in every branch, and any other count
		// is rejected below.
		int count = LuaDLL.lua_gettop(L);

		if (count == 5) {
			CCameraMotion obj = (CCameraMotion)LuaScriptMgr.GetUnityObjectSelf(L, 1, "CCameraMotion");
			System.String arg0 = LuaScriptMgr.GetLuaString(L, 2);
			UnityEngine.Vector3 arg1 = LuaScriptMgr.GetVector3(L, 3);
			UnityEngine.Vector3 arg2 = LuaScriptMgr.GetVector3(L, 4);
			float arg3 = (float)LuaScriptMgr.GetNumber(L, 5);
			obj.playCameraAnimation(arg0, arg1, arg2, arg3);
			return 0;
		} else if (count == 6) {
			CCameraMotion obj = (CCameraMotion)LuaScriptMgr.GetUnityObjectSelf(L, 1, "CCameraMotion");
			System.String arg0 = LuaScriptMgr.GetLuaString(L, 2);
			UnityEngine.Vector3 arg1 = LuaScriptMgr.GetVector3(L, 3);
			UnityEngine.Vector3 arg2 = LuaScriptMgr.GetVector3(L, 4);
			float arg3 = (float)LuaScriptMgr.GetNumber(L, 5);
			System.Boolean arg4 = LuaScriptMgr.GetBoolean(L, 6);
			obj.playCameraAnimation(arg0, arg1, arg2, arg3, arg4);
			return 0;
		} else if (count == 7) {
			CCameraMotion obj = (CCameraMotion)LuaScriptMgr.GetUnityObjectSelf(L, 1, "CCameraMotion");
			System.String arg0 = LuaScriptMgr.GetLuaString(L, 2);
			UnityEngine.Vector3 arg1 = LuaScriptMgr.GetVector3(L, 3);
			UnityEngine.Vector3 arg2 = LuaScriptMgr.GetVector3(L, 4);
			float arg3 = (float)LuaScriptMgr.GetNumber(L, 5);
			System.Boolean arg4 = LuaScriptMgr.GetBoolean(L, 6);
			// Slot 7 may hold a Lua function or an existing EVENT_ELEMENT value, and a
			// non-function is converted with GetNetObject.
			EVENT_ELEMENT arg5=null;LuaTypes funcType3 = LuaDLL.lua_type(L, 7);

			if (funcType3 != LuaTypes.LUA_TFUNCTION)
			{
				 arg5 = (EVENT_ELEMENT)LuaScriptMgr.GetNetObject(L, 7, typeof(EVENT_ELEMENT));
			}
			else
			{
				// A Lua function is wrapped in a C# closure that captures this state and the
				// function reference, so the delegate calls back into Lua whenever it is invoked.
				LuaFunction func = LuaScriptMgr.GetLuaFunction(L, 7);
				arg5 = (param0) =>
					    {
						// Each invocation pushes param0 as the single argument, calls the function
						// with that one argument, and then EndPCall cleans up back to the saved
						// top.
						int top = func.BeginPCall();
						LuaScriptMgr.PushVarObject(L, param0);
						func.PCall(top, 1);
						func.EndPCall(top);
				};
			}

			
			obj.playCameraAnimation(arg0, arg1, arg2, arg3, arg4, arg5);
			return 0;
		}
		LuaDLL.luaL_error(L, "invalid arguments to method: CCameraMotion.playCameraAnimation");
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int setViewBetween(IntPtr L) {
		// Exactly six values are required: the receiver, two GameObjects and three numbers.
		LuaScriptMgr.CheckArgsCount(L, 6);
		CCameraMotion obj = (CCameraMotion)LuaScriptMgr.GetUnityObjectSelf(L, 1, "CCameraMotion");
		UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaScriptMgr.GetUnityObject(L, 2, typeof(UnityEngine.GameObject));
		UnityEngine.GameObject arg1 = (UnityEngine.GameObject)LuaScriptMgr.GetUnityObject(L, 3, typeof(UnityEngine.GameObject));
		float arg2 = (float)LuaScriptMgr.GetNumber(L, 4);
		float arg3 = (float)LuaScriptMgr.GetNumber(L, 5);
		float arg4 = (float)LuaScriptMgr.GetNumber(L, 6);
		obj.setViewBetween(arg0, arg1, arg2, arg3, arg4);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Lua_Eq(IntPtr L) {
		// Both operands are cast with as, so any value that is not a UnityEngine.Object becomes
		// null, and two such values compare equal. UnityEngine.Object's overloaded == also treats
		// a destroyed object as equal to null.
		LuaScriptMgr.CheckArgsCount(L, 2);
		UnityEngine.Object obj1 = LuaScriptMgr.GetLuaObject(L, 1) as UnityEngine.Object;
		UnityEngine.Object obj2 = LuaScriptMgr.GetLuaObject(L, 2) as UnityEngine.Object;
		bool o = obj1 == obj2;
		LuaScriptMgr.Push(L, o);
		return 1;
	}
}
