/*
 * Exposes AvatarMarkPoint to Lua scripts. Register hands LuaScriptMgr a table of method bindings
 * and field accessors under the Lua name AvatarMarkPoint. Each binding is a static callback that
 * reads its arguments from the Lua stack, calls the matching instance member and pushes any result
 * back. Instance callbacks take the target object from stack slot 1, where Lua's colon-call syntax
 * puts it, and read the real arguments from slot 2 onward. Register must run before a script can
 * call AvatarMarkPoint.New or any bound method.
 */
using System;
using LuaInterface;

public class AvatarMarkPointWrap
{
	/// <summary>
	/// Builds the name-to-callback tables and registers them in one call, so a Lua name only works
	/// if it appears in regs or fields here.
	/// </summary>
	public static void Register(IntPtr L)
	{
		// Each entry pairs the name Lua scripts use with the static callback below; "New" maps to
		// _CreateAvatarMarkPoint rather than a same-named method.
		LuaMethod[] regs = new LuaMethod[]
		{
			new LuaMethod("onAwake", onAwake),
			new LuaMethod("setModel", setModel),
			new LuaMethod("reSize", reSize),
			new LuaMethod("changeMarkPointToAbsPath", changeMarkPointToAbsPath),
			new LuaMethod("getMarkPoint", getMarkPoint),
			new LuaMethod("getMarkPointPosition", getMarkPointPosition),
			new LuaMethod("getMarkPointEuler", getMarkPointEuler),
			new LuaMethod("unserialMarkPointPath", unserialMarkPointPath),
			new LuaMethod("addMarkPoint", addMarkPoint),
			new LuaMethod("attachToMarkPoint", attachToMarkPoint),
			new LuaMethod("addWidgetToMarkPoint", addWidgetToMarkPoint),
			new LuaMethod("removeWidgetInMarkPoint", removeWidgetInMarkPoint),
			new LuaMethod("clearMarkPointWidgets", clearMarkPointWidgets),
			new LuaMethod("clearAllWidgets", clearAllWidgets),
			new LuaMethod("reset", reset),
			new LuaMethod("addObjectToMarkPoint", addObjectToMarkPoint),
			new LuaMethod("removeObjectInMarkPoint", removeObjectInMarkPoint),
			new LuaMethod("clearMarkPointObjects", clearMarkPointObjects),
			new LuaMethod("clearAllMarkPointObject", clearAllMarkPointObject),
			new LuaMethod("release", release),
			new LuaMethod("New", _CreateAvatarMarkPoint),
			new LuaMethod("GetClassType", GetClassType),
		};

		// Lua field access on an instance is routed to these getter and setter pairs instead of
		// touching the C# object directly.
		LuaField[] fields = new LuaField[]
		{
			new LuaField("lstMarkPointAbsPath", get_lstMarkPointAbsPath, set_lstMarkPointAbsPath),
			new LuaField("lstMarkPoint", get_lstMarkPoint, set_lstMarkPoint),
		};

		// The last argument passes System.Object as the base type, so no other wrapped class's
		// members are pulled into the Lua view of AvatarMarkPoint.
		LuaScriptMgr.RegisterLib(L, "AvatarMarkPoint", typeof(AvatarMarkPoint), regs, fields, typeof(System.Object));
	}

	/// <summary>
	/// Constructor for Lua: it accepts no arguments and returns the new object as its one result.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int _CreateAvatarMarkPoint(IntPtr L)
	{
		// lua_gettop gives the number of values on the stack, which is the argument count of the
		// call.
		int count = LuaDLL.lua_gettop(L);

		if (count == 0)
		{
			AvatarMarkPoint obj = new AvatarMarkPoint();
			LuaScriptMgr.PushObject(L, obj);
			return 1;
		}
		else
		{
			// Any argument at all, even nil, makes the count nonzero and raises this Lua error
			// instead of building an object.
			LuaDLL.luaL_error(L, "invalid arguments to method: AvatarMarkPoint.New");
		}

		return 0;
	}

	/// <summary>
	/// Cached once so GetClassType pushes the same Type object on every call.
	/// </summary>
	static Type classType = typeof(AvatarMarkPoint);

	/// <summary>
	/// Lets Lua code get the System.Type of AvatarMarkPoint, for example to pass to other bound
	/// APIs that expect a type.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetClassType(IntPtr L)
	{
		LuaScriptMgr.Push(L, classType);
		return 1;
	}

	/// <summary>
	/// Field getter: slot 1 holds the instance being indexed and slot 2 the key, which is ignored
	/// because the callback is bound to one field.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_lstMarkPointAbsPath(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		AvatarMarkPoint obj = (AvatarMarkPoint)o;

		// A null instance gets a specific message: a Lua table in slot 1 means the field name was
		// looked up on a plain table, anything else means the script indexed nil.
		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name lstMarkPointAbsPath");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index lstMarkPointAbsPath on a nil value");
			}
		}

		// luaL_error in the Lua C API does not return normally, so this line runs only with a
		// non-null obj.
		LuaScriptMgr.PushObject(L, obj.lstMarkPointAbsPath);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_lstMarkPoint(IntPtr L)
	{
		// Same pattern as get_lstMarkPointAbsPath, for the GameObject list.
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		AvatarMarkPoint obj = (AvatarMarkPoint)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name lstMarkPoint");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index lstMarkPoint on a nil value");
			}
		}

		LuaScriptMgr.PushObject(L, obj.lstMarkPoint);
		return 1;
	}

	/// <summary>
	/// Field setter: Lua's assignment passes instance, key and new value, so the value is read from
	/// slot 3.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_lstMarkPointAbsPath(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		AvatarMarkPoint obj = (AvatarMarkPoint)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name lstMarkPointAbsPath");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index lstMarkPointAbsPath on a nil value");
			}
		}

		// The value must convert to List<string>; the whole list reference is replaced, not merged
		// with the old one.
		obj.lstMarkPointAbsPath = (System.Collections.Generic.List<System.String>)LuaScriptMgr.GetNetObject(L, 3, typeof(System.Collections.Generic.List<System.String>));
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_lstMarkPoint(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		AvatarMarkPoint obj = (AvatarMarkPoint)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name lstMarkPoint");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index lstMarkPoint on a nil value");
			}
		}

		// Same as the path-list setter, but the value must be a List<GameObject>.
		obj.lstMarkPoint = (System.Collections.Generic.List<UnityEngine.GameObject>)LuaScriptMgr.GetNetObject(L, 3, typeof(System.Collections.Generic.List<UnityEngine.GameObject>));
		return 0;
	}

	/// <summary>
	/// The Lua method bindings below share one shape: check the argument count, take self from slot
	/// 1, convert the rest and forward to the instance.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int onAwake(IntPtr L)
	{
		// The count includes self, so 2 means one real argument, as in mp:onAwake(go).
		LuaScriptMgr.CheckArgsCount(L, 2);
		AvatarMarkPoint obj = (AvatarMarkPoint)LuaScriptMgr.GetNetObjectSelf(L, 1, "AvatarMarkPoint");
		UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaScriptMgr.GetUnityObject(L, 2, typeof(UnityEngine.GameObject));
		obj.onAwake(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int setModel(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		AvatarMarkPoint obj = (AvatarMarkPoint)LuaScriptMgr.GetNetObjectSelf(L, 1, "AvatarMarkPoint");
		UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaScriptMgr.GetUnityObject(L, 2, typeof(UnityEngine.GameObject));
		obj.setModel(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int reSize(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		AvatarMarkPoint obj = (AvatarMarkPoint)LuaScriptMgr.GetNetObjectSelf(L, 1, "AvatarMarkPoint");
		// Lua numbers come back as double, so the cast to float can lose precision; for example
		// 0.1 becomes about 0.100000001.
		float arg0 = (float)LuaScriptMgr.GetNumber(L, 2);
		obj.reSize(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int changeMarkPointToAbsPath(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		AvatarMarkPoint obj = (AvatarMarkPoint)LuaScriptMgr.GetNetObjectSelf(L, 1, "AvatarMarkPoint");
		// The flag is read from slot 2 and passed straight to the instance method.
		System.Boolean arg0 = LuaScriptMgr.GetBoolean(L, 2);
		obj.changeMarkPointToAbsPath(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int getMarkPoint(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		AvatarMarkPoint obj = (AvatarMarkPoint)LuaScriptMgr.GetNetObjectSelf(L, 1, "AvatarMarkPoint");
		// The returned GameObject is pushed as the single Lua result, so the callback returns 1.
		string arg0 = LuaScriptMgr.GetLuaString(L, 2);
		UnityEngine.GameObject o = obj.getMarkPoint(arg0);
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int getMarkPointPosition(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		AvatarMarkPoint obj = (AvatarMarkPoint)LuaScriptMgr.GetNetObjectSelf(L, 1, "AvatarMarkPoint");
		string arg0 = LuaScriptMgr.GetLuaString(L, 2);
		// The Vector3 result is pushed as one value; the same holds for the Euler variant below.
		UnityEngine.Vector3 o = obj.getMarkPointPosition(arg0);
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int getMarkPointEuler(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		AvatarMarkPoint obj = (AvatarMarkPoint)LuaScriptMgr.GetNetObjectSelf(L, 1, "AvatarMarkPoint");
		string arg0 = LuaScriptMgr.GetLuaString(L, 2);
		UnityEngine.Vector3 o = obj.getMarkPointEuler(arg0);
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int unserialMarkPointPath(IntPtr L)
	{
		// Four slots: self, a Transform, then two strings passed in the same order to
		// unserialMarkPointPath.
		LuaScriptMgr.CheckArgsCount(L, 4);
		AvatarMarkPoint obj = (AvatarMarkPoint)LuaScriptMgr.GetNetObjectSelf(L, 1, "AvatarMarkPoint");
		UnityEngine.Transform arg0 = (UnityEngine.Transform)LuaScriptMgr.GetUnityObject(L, 2, typeof(UnityEngine.Transform));
		string arg1 = LuaScriptMgr.GetLuaString(L, 3);
		string arg2 = LuaScriptMgr.GetLuaString(L, 4);
		obj.unserialMarkPointPath(arg0, arg1, arg2);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int addMarkPoint(IntPtr L)
	{
		// Three slots: self, a GameObject and a mark point name string.
		LuaScriptMgr.CheckArgsCount(L, 3);
		AvatarMarkPoint obj = (AvatarMarkPoint)LuaScriptMgr.GetNetObjectSelf(L, 1, "AvatarMarkPoint");
		UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaScriptMgr.GetUnityObject(L, 2, typeof(UnityEngine.GameObject));
		string arg1 = LuaScriptMgr.GetLuaString(L, 3);
		obj.addMarkPoint(arg0, arg1);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int attachToMarkPoint(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 3);
		AvatarMarkPoint obj = (AvatarMarkPoint)LuaScriptMgr.GetNetObjectSelf(L, 1, "AvatarMarkPoint");
		UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaScriptMgr.GetUnityObject(L, 2, typeof(UnityEngine.GameObject));
		string arg1 = LuaScriptMgr.GetLuaString(L, 3);
		obj.attachToMarkPoint(arg0, arg1);
		return 0;
	}

	/// <summary>
	/// Overloaded method: the C# instance has two addWidgetToMarkPoint signatures, chosen here by
	/// the Lua types of slots 2 and 3.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int addWidgetToMarkPoint(IntPtr L)
	{
		int count = LuaDLL.lua_gettop(L);

		// The GameObject form is tested first, so a call whose second argument matches GameObject
		// always takes this branch.
		if (count == 3 && LuaScriptMgr.CheckTypes(L, 1, typeof(AvatarMarkPoint), typeof(UnityEngine.GameObject), typeof(string)))
		{
			AvatarMarkPoint obj = (AvatarMarkPoint)LuaScriptMgr.GetNetObjectSelf(L, 1, "AvatarMarkPoint");
			// CheckTypes has already checked slot 2, so it is read with GetLuaObject and cast
			// directly.
			UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaScriptMgr.GetLuaObject(L, 2);
			string arg1 = LuaScriptMgr.GetString(L, 3);
			obj.addWidgetToMarkPoint(arg0, arg1);
			return 0;
		}
		else if (count == 3 && LuaScriptMgr.CheckTypes(L, 1, typeof(AvatarMarkPoint), typeof(string), typeof(string)))
		{
			AvatarMarkPoint obj = (AvatarMarkPoint)LuaScriptMgr.GetNetObjectSelf(L, 1, "AvatarMarkPoint");
			string arg0 = LuaScriptMgr.GetString(L, 2);
			string arg1 = LuaScriptMgr.GetString(L, 3);
			obj.addWidgetToMarkPoint(arg0, arg1);
			return 0;
		}
		else
		{
			// Reached for any other count or type mix, for example two arguments or a number in
			// slot 2.
			LuaDLL.luaL_error(L, "invalid arguments to method: AvatarMarkPoint.addWidgetToMarkPoint");
		}

		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int removeWidgetInMarkPoint(IntPtr L)
	{
		// Three slots: self and two strings, forwarded in order to removeWidgetInMarkPoint.
		LuaScriptMgr.CheckArgsCount(L, 3);
		AvatarMarkPoint obj = (AvatarMarkPoint)LuaScriptMgr.GetNetObjectSelf(L, 1, "AvatarMarkPoint");
		string arg0 = LuaScriptMgr.GetLuaString(L, 2);
		string arg1 = LuaScriptMgr.GetLuaString(L, 3);
		obj.removeWidgetInMarkPoint(arg0, arg1);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int clearMarkPointWidgets(IntPtr L)
	{
		// Clears widgets for the one mark point named in slot 2.
		LuaScriptMgr.CheckArgsCount(L, 2);
		AvatarMarkPoint obj = (AvatarMarkPoint)LuaScriptMgr.GetNetObjectSelf(L, 1, "AvatarMarkPoint");
		string arg0 = LuaScriptMgr.GetLuaString(L, 2);
		obj.clearMarkPointWidgets(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int clearAllWidgets(IntPtr L)
	{
		// Only self is on the stack; any extra argument fails the count check.
		LuaScriptMgr.CheckArgsCount(L, 1);
		AvatarMarkPoint obj = (AvatarMarkPoint)LuaScriptMgr.GetNetObjectSelf(L, 1, "AvatarMarkPoint");
		obj.clearAllWidgets();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int reset(IntPtr L)
	{
		// Takes only self; the instance reset runs with no arguments.
		LuaScriptMgr.CheckArgsCount(L, 1);
		AvatarMarkPoint obj = (AvatarMarkPoint)LuaScriptMgr.GetNetObjectSelf(L, 1, "AvatarMarkPoint");
		obj.reset();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int addObjectToMarkPoint(IntPtr L)
	{
		// Mirrors addMarkPoint's arguments: a GameObject then a mark point name.
		LuaScriptMgr.CheckArgsCount(L, 3);
		AvatarMarkPoint obj = (AvatarMarkPoint)LuaScriptMgr.GetNetObjectSelf(L, 1, "AvatarMarkPoint");
		UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaScriptMgr.GetUnityObject(L, 2, typeof(UnityEngine.GameObject));
		string arg1 = LuaScriptMgr.GetLuaString(L, 3);
		obj.addObjectToMarkPoint(arg0, arg1);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int removeObjectInMarkPoint(IntPtr L)
	{
		// Three slots: self and two strings, forwarded in order to removeObjectInMarkPoint.
		LuaScriptMgr.CheckArgsCount(L, 3);
		AvatarMarkPoint obj = (AvatarMarkPoint)LuaScriptMgr.GetNetObjectSelf(L, 1, "AvatarMarkPoint");
		string arg0 = LuaScriptMgr.GetLuaString(L, 2);
		string arg1 = LuaScriptMgr.GetLuaString(L, 3);
		obj.removeObjectInMarkPoint(arg0, arg1);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int clearMarkPointObjects(IntPtr L)
	{
		// Clears objects for the one mark point named in slot 2.
		LuaScriptMgr.CheckArgsCount(L, 2);
		AvatarMarkPoint obj = (AvatarMarkPoint)LuaScriptMgr.GetNetObjectSelf(L, 1, "AvatarMarkPoint");
		string arg0 = LuaScriptMgr.GetLuaString(L, 2);
		obj.clearMarkPointObjects(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int clearAllMarkPointObject(IntPtr L)
	{
		// Clears objects across all mark points; takes only self.
		LuaScriptMgr.CheckArgsCount(L, 1);
		AvatarMarkPoint obj = (AvatarMarkPoint)LuaScriptMgr.GetNetObjectSelf(L, 1, "AvatarMarkPoint");
		obj.clearAllMarkPointObject();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int release(IntPtr L)
	{
		// Takes only self and forwards to the instance release method.
		LuaScriptMgr.CheckArgsCount(L, 1);
		AvatarMarkPoint obj = (AvatarMarkPoint)LuaScriptMgr.GetNetObjectSelf(L, 1, "AvatarMarkPoint");
		obj.release();
		return 0;
	}
}
