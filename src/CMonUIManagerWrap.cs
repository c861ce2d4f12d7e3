/*
 * Exposes CMonUIManager to Lua. Register builds a table of Lua-callable names bound to static
 * callbacks and field accessors, then passes it to LuaScriptMgr.RegisterLib under the name
 * CMonUIManager. Each callback reads its arguments from the Lua stack and converts them to .NET
 * types. It then forwards the call to CMonUIManager, pushes any result and returns the number of
 * values pushed. Static members (getInstance, the view-base registry, the two dictionaries and the
 * screen size) take arguments from stack index 1. Instance members expect the manager itself at
 * index 1, with their arguments after it.
 */
using UnityEngine;
using LuaInterface;
using System;
using System.Collections.Generic;

public class CMonUIManagerWrap
{
	/// <summary>
	/// Type object handed to Lua by GetClassType, computed once when the class is first used.
	/// </summary>
	private static Type classType = typeof(CMonUIManager);

	public static void Register(IntPtr L)
	{
		// Each entry pairs the name a script calls with the callback run for it; New is routed to
		// the constructor wrapper and GetClassType to the type getter.
		LuaMethod[] members = new LuaMethod[]
		{
			new LuaMethod("getInstance", getInstance),
			new LuaMethod("GetViewBase", GetViewBase),
			new LuaMethod("AddViewBase", AddViewBase),
			new LuaMethod("RemoveViewBase", RemoveViewBase),
			new LuaMethod("ForeachViewBases", ForeachViewBases),
			new LuaMethod("getAtlas", getAtlas),
			new LuaMethod("setAtlas", setAtlas),
			new LuaMethod("copyUI", copyUI),
			new LuaMethod("destoryGridItem", destoryGridItem),
			new LuaMethod("sendEvent", sendEvent),
			new LuaMethod("updateUIInputByUser", updateUIInputByUser),
			new LuaMethod("ScreenPointToPositionPoint", ScreenPointToPositionPoint),
			new LuaMethod("GetShowPlace", GetShowPlace),
			new LuaMethod("release", release),
			new LuaMethod("SaveFile", SaveFile),
			new LuaMethod("onUpdate", onUpdate),
			new LuaMethod("onLateUpdate", onLateUpdate),
			new LuaMethod("New", _CreateCMonUIManager),
			new LuaMethod("GetClassType", GetClassType),
		};

		// Every field here has both a getter and a setter, so all five are writable from Lua;
		// m_goRoot is per instance, while the other four are static members of CMonUIManager.
		LuaField[] fields = new LuaField[]
		{
			new LuaField("m_dicUIAtlasSet", get_m_dicUIAtlasSet, set_m_dicUIAtlasSet),
			new LuaField("m_dicViewBase", get_m_dicViewBase, set_m_dicViewBase),
			new LuaField("m_goRoot", get_m_goRoot, set_m_goRoot),
			new LuaField("ScreenWidth", get_ScreenWidth, set_ScreenWidth),
			new LuaField("ScreenHeight", get_ScreenHeight, set_ScreenHeight),
		};

		// The last argument passes object as the base type of the registered class.
		LuaScriptMgr.RegisterLib(L, "CMonUIManager", typeof(CMonUIManager), members, fields, typeof(object));
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateCMonUIManager(IntPtr L)
	{
		// Only the parameterless form is accepted: CMonUIManager.New() builds a manager, while New
		// with any argument raises a Lua error.
		int count = LuaDLL.lua_gettop(L);

		if (count == 0)
		{
			CMonUIManager obj = new CMonUIManager();
			LuaScriptMgr.PushObject(L, obj);
			return 1;
		}
		else
		{
			LuaDLL.luaL_error(L, "invalid arguments to method: CMonUIManager.New");
			return 0;
		}
	}

	/// <summary>
	/// Push the type of CMonUIManager class to lua stack.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetClassType(IntPtr L)
	{
		LuaScriptMgr.Push(L, classType);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_m_dicUIAtlasSet(IntPtr L)
	{
		// Static field: the stack is not read, so reading it through an instance or through the
		// class table yields the same dictionary.
		LuaScriptMgr.PushObject(L, CMonUIManager.m_dicUIAtlasSet);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_m_dicViewBase(IntPtr L)
	{
		LuaScriptMgr.PushObject(L, CMonUIManager.m_dicViewBase);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_m_goRoot(IntPtr L)
	{
		// Instance field, so the receiver sits at stack index 1. A null result means either a Lua
		// table lacking this member or a nil receiver, and the two cases raise different error
		// messages.
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		CMonUIManager obj = (CMonUIManager)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name m_goRoot");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index m_goRoot on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.m_goRoot);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_ScreenWidth(IntPtr L)
	{
		// The static int is pushed back as a Lua number.
		LuaScriptMgr.Push(L, CMonUIManager.ScreenWidth);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_ScreenHeight(IntPtr L)
	{
		LuaScriptMgr.Push(L, CMonUIManager.ScreenHeight);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_m_dicUIAtlasSet(IntPtr L)
	{
		// As in every setter here, the new value is read from stack index 3; static setters never
		// look at the receiver slot.
		CMonUIManager.m_dicUIAtlasSet = (Dictionary<string,UIAtlas>)LuaScriptMgr.GetNetObject(L, 3, typeof(Dictionary<string,UIAtlas>));
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_m_dicViewBase(IntPtr L)
	{
		CMonUIManager.m_dicViewBase = (Dictionary<string,CMonViewBase>)LuaScriptMgr.GetNetObject(L, 3, typeof(Dictionary<string,CMonViewBase>));
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_m_goRoot(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		CMonUIManager obj = (CMonUIManager)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name m_goRoot");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index m_goRoot on a nil value");
			}
		}

		// The value is converted as a Unity GameObject before assignment.
		obj.m_goRoot = (GameObject)LuaScriptMgr.GetUnityObject(L, 3, typeof(GameObject));
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_ScreenWidth(IntPtr L)
	{
		// Lua numbers are doubles and the cast truncates toward zero, so setting 1279.9 stores
		// 1279.
		CMonUIManager.ScreenWidth = (int)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_ScreenHeight(IntPtr L)
	{
		CMonUIManager.ScreenHeight = (int)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int getInstance(IntPtr L)
	{
		// Static method with no receiver, so passing any argument at all fails the count check.
		LuaScriptMgr.CheckArgsCount(L, 0);
		CMonUIManager o = CMonUIManager.getInstance();
		LuaScriptMgr.PushObject(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetViewBase(IntPtr L)
	{
		// The key string is read from index 1 because this call has no receiver.
		LuaScriptMgr.CheckArgsCount(L, 1);
		string arg0 = LuaScriptMgr.GetLuaString(L, 1);
		CMonViewBase o = CMonUIManager.GetViewBase(arg0);
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int AddViewBase(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		string arg0 = LuaScriptMgr.GetLuaString(L, 1);
		// The view is fetched as a Unity object, so a CMonViewBase component must be passed, not a
		// plain Lua table.
		CMonViewBase arg1 = (CMonViewBase)LuaScriptMgr.GetUnityObject(L, 2, typeof(CMonViewBase));
		CMonUIManager.AddViewBase(arg0, arg1);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int RemoveViewBase(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		string arg0 = LuaScriptMgr.GetLuaString(L, 1);
		CMonUIManager.RemoveViewBase(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ForeachViewBases(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		EVENT_ELEMENT arg0 = null;
		// Index 1 may hold either a Lua function or an existing EVENT_ELEMENT delegate object; the
		// type check picks the conversion.
		LuaTypes funcType = LuaDLL.lua_type(L, 1);

		if (funcType != LuaTypes.LUA_TFUNCTION)
		{
			 arg0 = (EVENT_ELEMENT)LuaScriptMgr.GetNetObject(L, 1, typeof(EVENT_ELEMENT));
		}
		else
		{
			LuaFunction func = LuaScriptMgr.GetLuaFunction(L, 1);
			// Wraps the Lua function in an EVENT_ELEMENT delegate. Each invocation pushes its
			// single argument and runs the function through a protected call with one argument.
			// EndPCall(top) then resets the stack to the depth BeginPCall recorded.
			arg0 = (param0) => 
			{
				int top = func.BeginPCall();
				LuaScriptMgr.PushVarObject(L, param0);
				func.PCall(top, 1);
				func.EndPCall(top);
			};
		}

		// Control passes to CMonUIManager.ForeachViewBases with the delegate; nothing is pushed
		// back to Lua.
		CMonUIManager.ForeachViewBases(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int getAtlas(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		// Instance method: the manager at index 1 is checked by name, and the count of 2 includes
		// it, so a script calls mgr:getAtlas(name).
		CMonUIManager obj = (CMonUIManager)LuaScriptMgr.GetNetObjectSelf(L, 1, "CMonUIManager");
		string arg0 = LuaScriptMgr.GetLuaString(L, 2);
		UIAtlas o = obj.getAtlas(arg0);
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int setAtlas(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		CMonUIManager obj = (CMonUIManager)LuaScriptMgr.GetNetObjectSelf(L, 1, "CMonUIManager");
		// The atlas is passed as a Unity object of type UIAtlas; there is no key argument.
		UIAtlas arg0 = (UIAtlas)LuaScriptMgr.GetUnityObject(L, 2, typeof(UIAtlas));
		obj.setAtlas(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int copyUI(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		CMonUIManager obj = (CMonUIManager)LuaScriptMgr.GetNetObjectSelf(L, 1, "CMonUIManager");
		GameObject arg0 = (GameObject)LuaScriptMgr.GetUnityObject(L, 2, typeof(GameObject));
		GameObject o = obj.copyUI(arg0);
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int destoryGridItem(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		CMonUIManager obj = (CMonUIManager)LuaScriptMgr.GetNetObjectSelf(L, 1, "CMonUIManager");
		GameObject arg0 = (GameObject)LuaScriptMgr.GetUnityObject(L, 2, typeof(GameObject));
		obj.destoryGridItem(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int sendEvent(IntPtr L)
	{
		// Seven slots: the receiver plus six arguments. Index 5 is taken as an untyped value, and
		// index 6 is truncated to int.
		LuaScriptMgr.CheckArgsCount(L, 7);
		CMonUIManager obj = (CMonUIManager)LuaScriptMgr.GetNetObjectSelf(L, 1, "CMonUIManager");
		string arg0 = LuaScriptMgr.GetLuaString(L, 2);
		string arg1 = LuaScriptMgr.GetLuaString(L, 3);
		Transform arg2 = (Transform)LuaScriptMgr.GetUnityObject(L, 4, typeof(Transform));
		object arg3 = LuaScriptMgr.GetVarObject(L, 5);
		int arg4 = (int)LuaScriptMgr.GetNumber(L, 6);
		string arg5 = LuaScriptMgr.GetLuaString(L, 7);
		obj.sendEvent(arg0, arg1, arg2, arg3, arg4, arg5);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int updateUIInputByUser(IntPtr L)
	{
		// Index 3 must convert to an IUpdateControl .NET object; index 4 is passed on as whatever
		// .NET value it maps to.
		LuaScriptMgr.CheckArgsCount(L, 4);
		CMonUIManager obj = (CMonUIManager)LuaScriptMgr.GetNetObjectSelf(L, 1, "CMonUIManager");
		string arg0 = LuaScriptMgr.GetLuaString(L, 2);
		IUpdateControl arg1 = (IUpdateControl)LuaScriptMgr.GetNetObject(L, 3, typeof(IUpdateControl));
		object arg2 = LuaScriptMgr.GetVarObject(L, 4);
		obj.updateUIInputByUser(arg0, arg1, arg2);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ScreenPointToPositionPoint(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		CMonUIManager obj = (CMonUIManager)LuaScriptMgr.GetNetObjectSelf(L, 1, "CMonUIManager");
		// A Vector3 is read from index 2, and the converted Vector3 result is pushed back.
		Vector3 arg0 = LuaScriptMgr.GetVector3(L, 2);
		Vector3 o = obj.ScreenPointToPositionPoint(arg0);
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetShowPlace(IntPtr L)
	{
		// Overloads are picked by stack size alone. mgr:GetShowPlace(pos, a, b) gives 4 slots
		// (receiver, Vector3, Vector2, Vector2) and takes the vector overload. Passing seven
		// numbers gives 8 slots and takes the float overload. Any other count raises an error.
		int count = LuaDLL.lua_gettop(L);

		if (count == 4)
		{
			CMonUIManager obj = (CMonUIManager)LuaScriptMgr.GetNetObjectSelf(L, 1, "CMonUIManager");
			Vector3 arg0 = LuaScriptMgr.GetVector3(L, 2);
			Vector2 arg1 = LuaScriptMgr.GetVector2(L, 3);
			Vector2 arg2 = LuaScriptMgr.GetVector2(L, 4);
			Vector3 o = obj.GetShowPlace(arg0,arg1,arg2);
			LuaScriptMgr.Push(L, o);
			return 1;
		}
		else if (count == 8)
		{
			CMonUIManager obj = (CMonUIManager)LuaScriptMgr.GetNetObjectSelf(L, 1, "CMonUIManager");
			float arg0 = (float)LuaScriptMgr.GetNumber(L, 2);
			float arg1 = (float)LuaScriptMgr.GetNumber(L, 3);
			float arg2 = (float)LuaScriptMgr.GetNumber(L, 4);
			float arg3 = (float)LuaScriptMgr.GetNumber(L, 5);
			float arg4 = (float)LuaScriptMgr.GetNumber(L, 6);
			float arg5 = (float)LuaScriptMgr.GetNumber(L, 7);
			float arg6 = (float)LuaScriptMgr.GetNumber(L, 8);
			Vector3 o = obj.GetShowPlace(arg0,arg1,arg2,arg3,arg4,arg5,arg6);
			LuaScriptMgr.Push(L, o);
			return 1;
		}
		else
		{
			LuaDLL.luaL_error(L, "invalid arguments to method: CMonUIManager.GetShowPlace");
			return 0;
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int release(IntPtr L)
	{
		// Only the receiver is allowed, so mgr:release() with extra arguments fails the count
		// check.
		LuaScriptMgr.CheckArgsCount(L, 1);
		CMonUIManager obj = (CMonUIManager)LuaScriptMgr.GetNetObjectSelf(L, 1, "CMonUIManager");
		obj.release();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SaveFile(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 3);
		CMonUIManager obj = (CMonUIManager)LuaScriptMgr.GetNetObjectSelf(L, 1, "CMonUIManager");
		// The strings at indices 2 and 3 go to SaveFile in that order.
		string arg0 = LuaScriptMgr.GetLuaString(L, 2);
		string arg1 = LuaScriptMgr.GetLuaString(L, 3);
		obj.SaveFile(arg0,arg1);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int onUpdate(IntPtr L)
	{
		// onUpdate and onLateUpdate only forward to the manager; nothing in this wrapper schedules
		// them, so a caller has to invoke them itself.
		LuaScriptMgr.CheckArgsCount(L, 1);
		CMonUIManager obj = (CMonUIManager)LuaScriptMgr.GetNetObjectSelf(L, 1, "CMonUIManager");
		obj.onUpdate();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int onLateUpdate(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		CMonUIManager obj = (CMonUIManager)LuaScriptMgr.GetNetObjectSelf(L, 1, "CMonUIManager");
		obj.onLateUpdate();
		return 0;
	}
}
