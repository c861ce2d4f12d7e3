/*
 * Exposes the CCopyTarget component to Lua. Register publishes copy and clear as methods, and
 * refreshEvent and className as readable and assignable fields, under the name CCopyTarget. Field
 * getters and setters read the object from stack slot 1 and raise a Lua error when it is absent.
 * Method callbacks check an exact argument count before forwarding to the component.
 */
using System;
using LuaInterface;

public class CCopyTargetWrap {
	public static void Register(IntPtr L) {
		LuaMethod[] regs_cs = new LuaMethod[]{
			new LuaMethod("copy", copy),
			new LuaMethod("clear", clear),
			new LuaMethod("New", _CreateCCopyTarget),
			new LuaMethod("GetClassType", GetClassType),
			new LuaMethod("__eq", Lua_Eq),
		};

		// Both fields have a getter and a setter, so Lua can read and assign them.
		LuaField[] fields_cs = new LuaField[]{
			new LuaField("refreshEvent", get_refreshEvent, set_refreshEvent),
			new LuaField("className", get_className, set_className),
		};

		LuaScriptMgr.RegisterLib(L, "CCopyTarget", typeof(CCopyTarget), regs_cs, fields_cs, typeof(UnityEngine.MonoBehaviour));
	}

	static Type classType = typeof(CCopyTarget);

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateCCopyTarget(IntPtr L) {
		// New raises a Lua error rather than constructing an instance.
		LuaDLL.luaL_error(L, "CCopyTarget class does not have a constructor function");
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetClassType(IntPtr L) {
		LuaScriptMgr.Push(L, classType);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_refreshEvent(IntPtr L) {
		// The error message separates a table receiver (unknown member) from a nil or other
		// non-object value.
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		CCopyTarget obj = (CCopyTarget)o;
		if (obj == null) {
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE) {
				LuaDLL.luaL_error(L, "unknown member name refreshEvent");
			} else {
				LuaDLL.luaL_error(L, "attempt to index refreshEvent on a nil value");
			}
		}

		// One value is pushed, so the getter returns 1.
		LuaScriptMgr.Push(L, obj.refreshEvent);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_className(IntPtr L) {
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		CCopyTarget obj = (CCopyTarget)o;
		if (obj == null) {
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE) {
				LuaDLL.luaL_error(L, "unknown member name className");
			} else {
				LuaDLL.luaL_error(L, "attempt to index className on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.className);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_refreshEvent(IntPtr L) {
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		CCopyTarget obj = (CCopyTarget)o;
		if (obj == null) {
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE) {
				LuaDLL.luaL_error(L, "unknown member name refreshEvent");
			} else {
				LuaDLL.luaL_error(L, "attempt to index refreshEvent on a nil value");
			}
		}

		// The setter takes the assigned value from slot 3 and reads it as a string, while slot 1
		// holds the object.
		obj.refreshEvent = LuaScriptMgr.GetString(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_className(IntPtr L) {
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		CCopyTarget obj = (CCopyTarget)o;
		if (obj == null) {
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE) {
				LuaDLL.luaL_error(L, "unknown member name className");
			} else {
				LuaDLL.luaL_error(L, "attempt to index className on a nil value");
			}
		}

		// Uses the same slot layout as set_refreshEvent: the object is in slot 1 and the new
		// string is in slot 3.
		obj.className = LuaScriptMgr.GetString(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int copy(IntPtr L) {
		// Exactly three values are required: the receiver, then two Transforms, which are passed
		// to copy in stack order.
		LuaScriptMgr.CheckArgsCount(L, 3);
		CCopyTarget obj = (CCopyTarget)LuaScriptMgr.GetUnityObjectSelf(L, 1, "CCopyTarget");
		UnityEngine.Transform arg0 = (UnityEngine.Transform)LuaScriptMgr.GetUnityObject(L, 2, typeof(UnityEngine.Transform));
		UnityEngine.Transform arg1 = (UnityEngine.Transform)LuaScriptMgr.GetUnityObject(L, 3, typeof(UnityEngine.Transform));
		obj.copy(arg0, arg1);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int clear(IntPtr L) {
		// Only the receiver is accepted, because clear takes no arguments.
		LuaScriptMgr.CheckArgsCount(L, 1);
		CCopyTarget obj = (CCopyTarget)LuaScriptMgr.GetUnityObjectSelf(L, 1, "CCopyTarget");
		obj.clear();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Lua_Eq(IntPtr L) {
		// Equality works as in CCameraMotionWrap: values that are not UnityEngine.Object become
		// null before the overloaded == comparison.
		LuaScriptMgr.CheckArgsCount(L, 2);
		UnityEngine.Object obj1 = LuaScriptMgr.GetLuaObject(L, 1) as UnityEngine.Object;
		UnityEngine.Object obj2 = LuaScriptMgr.GetLuaObject(L, 2) as UnityEngine.Object;
		bool o = obj1 == obj2;
		LuaScriptMgr.Push(L, o);
		return 1;
	}
}
