/*
 * Exposes CViewManager to Lua scripts through LuaInterface. Register builds tables of named static
 * callbacks for methods and for property getters and setters, and passes them to
 * LuaScriptMgr.RegisterLib under the name "CViewManager" with MonoBehaviour as the base type. Each
 * callback reads its arguments from the Lua stack of state L, calls the matching CViewManager
 * member, pushes any result, and returns how many values it pushed. Instance methods take the
 * receiver in slot 1 and arguments from slot 2. The static members getInstance, createViewNode and
 * GenerateViewObjectList read their arguments starting at slot 1.
 */
using UnityEngine;
using System;
using LuaInterface;

public class CViewManagerWrap
{
	public CViewManagerWrap()
	{
	}

	/// <summary>
	/// Cached once and pushed by GetClassType, so Lua can obtain the .NET Type of CViewManager.
	/// </summary>
	static Type classType = typeof(CViewManager);

	public static void Register(IntPtr L)
	{
		// The string in each entry is the name Lua scripts use, and need not match the C# name.
		// "New" is bound to a callback that only raises an error, and "__eq" supplies the equality
		// metamethod.
		LuaMethod[] methods = new LuaMethod[]
		{
			new LuaMethod("setActive", setActive),
			new LuaMethod("set_ViewRectSize", set_ViewRectSize),
			new LuaMethod("setOffsetViewFactor", setOffsetViewFactor),
			new LuaMethod("setUpdateRate", setUpdateRate),
			new LuaMethod("setViewAngleRange", setViewAngleRange),
			new LuaMethod("getInstance", getInstance),
			new LuaMethod("setOcclusionViewList", setOcclusionViewList),
			new LuaMethod("clearOcclusionViewList", clearOcclusionViewList),
			new LuaMethod("addViewObject", addViewObject),
			new LuaMethod("findViewObject", findViewObject),
			new LuaMethod("removeViewObject", removeViewObject),
			new LuaMethod("clearView", clearView),
			new LuaMethod("createViewNode", createViewNode),
			new LuaMethod("GenerateViewObjectList", GenerateViewObjectList),
			new LuaMethod("New", _CreateCViewManager),
			new LuaMethod("GetClassType", GetClassType),
			new LuaMethod("__eq", Lua_Eq),
		};

		// Each entry pairs a getter and a setter callback for one CViewManager member, so Lua can
		// both read and assign it.
		LuaField[] fields = new LuaField[]
		{
			new LuaField("isActive", get_isActive, set_isActive),
			new LuaField("offset_cam_pos", get_offset_cam_pos, set_offset_cam_pos),
			new LuaField("viewLevel", get_viewLevel, set_viewLevel),
			new LuaField("viewRange", get_viewRange, set_viewRange),
		};

		// Until this call runs, none of the callbacks below is reachable from Lua.
		LuaScriptMgr.RegisterLib(L, "CViewManager", typeof(CViewManager), methods, fields, typeof(MonoBehaviour));
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateCViewManager(IntPtr L)
	{
		// Raises a Lua error instead of creating an object, so scripts must obtain the manager
		// another way, for example through getInstance.
		LuaDLL.luaL_error(L, "CViewManager class does not have a constructor function");
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetClassType(IntPtr L)
	{
		LuaScriptMgr.Push(L, classType);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_isActive(IntPtr L)
	{
		// The receiver is in slot 1 of the stack. If it does not resolve to a CViewManager, the
		// error message tells apart a Lua table that lacks this member from a nil receiver.
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		CViewManager obj = (CViewManager)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name isActive");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index isActive on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.isActive);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_offset_cam_pos(IntPtr L)
	{
		// Follows the same receiver check as get_isActive and pushes the Vector3 member.
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		CViewManager obj = (CViewManager)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name offset_cam_pos");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index offset_cam_pos on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.offset_cam_pos);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_viewLevel(IntPtr L)
	{
		// Follows the same receiver check and pushes the integer level.
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		CViewManager obj = (CViewManager)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name viewLevel");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index viewLevel on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.viewLevel);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_viewRange(IntPtr L)
	{
		// Follows the same receiver check and pushes the float range.
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		CViewManager obj = (CViewManager)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name viewRange");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index viewRange on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.viewRange);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_isActive(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		CViewManager obj = (CViewManager)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name isActive");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index isActive on a nil value");
			}
		}

		// Setters follow the Lua assignment layout of object, key and value, so slot 2 holds the
		// member name and the new value is read from slot 3.
		obj.isActive = LuaScriptMgr.GetBoolean(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_offset_cam_pos(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		CViewManager obj = (CViewManager)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name offset_cam_pos");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index offset_cam_pos on a nil value");
			}
		}

		// The value in slot 3 is read as a Vector3.
		obj.offset_cam_pos = LuaScriptMgr.GetVector3(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_viewLevel(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		CViewManager obj = (CViewManager)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name viewLevel");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index viewLevel on a nil value");
			}
		}

		// Lua numbers arrive as double, and the cast to Int32 truncates toward zero. For example,
		// 2.9 is stored as 2 and -2.9 as -2.
		obj.viewLevel = (Int32)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_viewRange(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		CViewManager obj = (CViewManager)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name viewRange");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index viewRange on a nil value");
			}
		}

		// The double is narrowed to float, so precision beyond float is lost.
		obj.viewRange = (float)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int setActive(IntPtr L)
	{
		// The count includes the receiver. A colon call such as mgr:setActive(true) passes two
		// values, the manager and the flag.
		LuaScriptMgr.CheckArgsCount(L, 2);
		// Resolves slot 1 as the Unity object that receives the call. The type name is passed to
		// this helper along with the stack index.
		CViewManager obj = (CViewManager)LuaScriptMgr.GetUnityObjectSelf(L, 1, "CViewManager");
		bool arg0 = LuaScriptMgr.GetBoolean(L, 2);
		obj.setActive(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_ViewRectSize(IntPtr L)
	{
		// Three values are expected: the receiver followed by two numbers, each narrowed to float
		// before the call.
		LuaScriptMgr.CheckArgsCount(L, 3);
		CViewManager obj = (CViewManager)LuaScriptMgr.GetUnityObjectSelf(L, 1, "CViewManager");
		float arg0 = (float)LuaScriptMgr.GetNumber(L, 2);
		float arg1 = (float)LuaScriptMgr.GetNumber(L, 3);
		obj.set_ViewRectSize(arg0, arg1);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int setOffsetViewFactor(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		CViewManager obj = (CViewManager)LuaScriptMgr.GetUnityObjectSelf(L, 1, "CViewManager");
		float arg0 = (float)LuaScriptMgr.GetNumber(L, 2);
		obj.setOffsetViewFactor(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int setUpdateRate(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		CViewManager obj = (CViewManager)LuaScriptMgr.GetUnityObjectSelf(L, 1, "CViewManager");
		float arg0 = (float)LuaScriptMgr.GetNumber(L, 2);
		obj.setUpdateRate(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int setViewAngleRange(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		CViewManager obj = (CViewManager)LuaScriptMgr.GetUnityObjectSelf(L, 1, "CViewManager");
		float arg0 = (float)LuaScriptMgr.GetNumber(L, 2);
		obj.setViewAngleRange(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int getInstance(IntPtr L)
	{
		// No values are allowed, so this must be called with a dot, as CViewManager.getInstance(),
		// not with a colon.
		LuaScriptMgr.CheckArgsCount(L, 0);
		CViewManager o = CViewManager.getInstance();
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int setOcclusionViewList(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		CViewManager obj = (CViewManager)LuaScriptMgr.GetUnityObjectSelf(L, 1, "CViewManager");
		// Slot 2 must hold a .NET List<BaseViewObject> object, fetched through GetNetObject with
		// that exact generic type.
		System.Collections.Generic.List<BaseViewObject> arg0 = (System.Collections.Generic.List<BaseViewObject>)LuaScriptMgr.GetNetObject(L, 2, typeof(System.Collections.Generic.List<BaseViewObject>));
		obj.setOcclusionViewList(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int clearOcclusionViewList(IntPtr L)
	{
		// Takes only the receiver.
		LuaScriptMgr.CheckArgsCount(L, 1);
		CViewManager obj = (CViewManager)LuaScriptMgr.GetUnityObjectSelf(L, 1, "CViewManager");
		obj.clearOcclusionViewList();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int addViewObject(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		CViewManager obj = (CViewManager)LuaScriptMgr.GetUnityObjectSelf(L, 1, "CViewManager");
		// The view object is fetched from slot 2 as a BaseViewObject .NET object.
		BaseViewObject arg0 = (BaseViewObject)LuaScriptMgr.GetNetObject(L, 2, typeof(BaseViewObject));
		obj.addViewObject(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int findViewObject(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		CViewManager obj = (CViewManager)LuaScriptMgr.GetUnityObjectSelf(L, 1, "CViewManager");
		// The Lua string in slot 2 is the lookup key. PushObject then hands the found
		// BaseViewObject back to Lua.
		string arg0 = LuaScriptMgr.GetLuaString(L, 2);
		BaseViewObject o = obj.findViewObject(arg0);
		LuaScriptMgr.PushObject(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int removeViewObject(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		CViewManager obj = (CViewManager)LuaScriptMgr.GetUnityObjectSelf(L, 1, "CViewManager");
		// Uses the same string key as findViewObject, but pushes nothing back.
		string arg0 = LuaScriptMgr.GetLuaString(L, 2);
		obj.removeViewObject(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int clearView(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		CViewManager obj = (CViewManager)LuaScriptMgr.GetUnityObjectSelf(L, 1, "CViewManager");
		obj.clearView();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int createViewNode(IntPtr L)
	{
		// This is static, so there is no receiver. Slots 1 to 3 hold the GameObject, an array of
		// MeshFilter and a Matrix4x4 that is unboxed from a .NET object.
		LuaScriptMgr.CheckArgsCount(L, 3);
		GameObject arg0 = (GameObject)LuaScriptMgr.GetUnityObject(L, 1, typeof(GameObject));
		MeshFilter[] arg1 = LuaScriptMgr.GetArrayObject<MeshFilter>(L, 2);
		Matrix4x4 arg2 = (Matrix4x4)LuaScriptMgr.GetNetObject(L, 3, typeof(Matrix4x4));
		BaseViewObject o = CViewManager.createViewNode(arg0, arg1, arg2);
		LuaScriptMgr.PushObject(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GenerateViewObjectList(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		// This is static and takes one Transform from slot 1. Nothing is returned to Lua.
		Transform arg0 = (Transform)LuaScriptMgr.GetUnityObject(L, 1, typeof(Transform));
		CViewManager.GenerateViewObjectList(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Lua_Eq(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		// The as casts turn any value that is not a Unity object into null, and the comparison
		// then uses the UnityEngine.Object equality operator. For example, two plain Lua values
		// both become null and compare as true.
		UnityEngine.Object arg0 = LuaScriptMgr.GetLuaObject(L, 1) as UnityEngine.Object;
		UnityEngine.Object arg1 = LuaScriptMgr.GetLuaObject(L, 2) as UnityEngine.Object;
		bool o = arg0 == arg1;
		LuaScriptMgr.Push(L, o);
		return 1;
	}
}
