/*
 * Exposes CFaceManager to Lua. Register builds a table of method callbacks and a table of field
 * getter/setter pairs, then passes both to LuaScriptMgr.RegisterLib under the name "CFaceManager",
 * with System.Object as the base type. Each callback takes the Lua state, reads its arguments from
 * the Lua stack, calls into CFaceManager, pushes any result and returns how many values it pushed,
 * following the Lua C-function convention. Instance members read the target object from stack slot
 * 1. The static fields startAscii, oneFaceLen, allFace and faceChangeFrame never read slot 1; they
 * read or write the class directly, so their values are shared by all instances.
 */
using System;
using System.Collections.Generic;
using LuaInterface;

public class CFaceManagerWrap
{
	public CFaceManagerWrap()
	{
	}

	/// <summary>
	/// Cached Type that GetClassType hands back to Lua.
	/// </summary>
	private static Type classType = typeof(CFaceManager);

	public static void Register(IntPtr L)
	{
		// The strings are the names Lua scripts call. "New" maps to the constructor wrapper, and
		// the rest map to the same-named callbacks below.
		LuaMethod[] regs = new LuaMethod[]{
			new LuaMethod("getInstance", getInstance),
			new LuaMethod("getFaceList", getFaceList),
			new LuaMethod("initFace", initFace),
			new LuaMethod("Chr", Chr),
			new LuaMethod("getFaceData", getFaceData),
			new LuaMethod("New", _CreateCFaceManager),
			new LuaMethod("GetClassType", GetClassType),
		};

		// Each entry pairs a getter with a setter. A Lua read of the named member goes to the
		// first delegate and an assignment goes to the second.
		LuaField[] fields = new LuaField[]{
			new LuaField("maxFaceLen", get_maxFaceLen, set_maxFaceLen),
			new LuaField("lstFace", get_lstFace, set_lstFace),
			new LuaField("startAscii", get_startAscii, set_startAscii),
			new LuaField("oneFaceLen", get_oneFaceLen, set_oneFaceLen),
			new LuaField("allFace", get_allFace, set_allFace),
			new LuaField("faceChangeFrame", get_faceChangeFrame, set_faceChangeFrame),
		};

		LuaScriptMgr.RegisterLib(L, "CFaceManager", typeof(CFaceManager), regs, fields, typeof(System.Object));
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int _CreateCFaceManager(IntPtr L)
	{
		// Only the parameterless constructor is exposed. CFaceManager.New(1) leaves a stack count
		// of 1 and raises a Lua error instead of creating an object.
		int count = LuaDLL.lua_gettop(L);

		if (count == 0)
		{
			CFaceManager obj = new CFaceManager();
			LuaScriptMgr.PushObject(L, obj);
			return 1;
		}
		else
		{
			LuaDLL.luaL_error(L, "invalid arguments to method: CFaceManager.New");
		}

		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int GetClassType(IntPtr L)
	{
		LuaScriptMgr.Push(L, classType);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_maxFaceLen(IntPtr L)
	{
		// Slot 1 holds the instance being indexed. If it resolves to null, the error text depends
		// on whether slot 1 is a Lua table or some other value such as nil.
		object obj = LuaScriptMgr.GetLuaObject(L, 1);
		CFaceManager luaField = (CFaceManager)obj;

		if (luaField == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name maxFaceLen");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index maxFaceLen on a nil value");
			}
		}

		LuaScriptMgr.Push(L, luaField.maxFaceLen);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_lstFace(IntPtr L)
	{
		object obj = LuaScriptMgr.GetLuaObject(L, 1);
		CFaceManager luaField = (CFaceManager)obj;

		if (luaField == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name lstFace");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index lstFace on a nil value");
			}
		}

		// lstFace is a List<int[]>, so it goes through PushObject rather than the numeric Push
		// overload used for maxFaceLen.
		LuaScriptMgr.PushObject(L, luaField.lstFace);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_startAscii(IntPtr L)
	{
		// A static field needs no instance, so slot 1 is ignored. The same value comes back
		// whether Lua indexes the class or an object.
		LuaScriptMgr.Push(L, CFaceManager.startAscii);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_oneFaceLen(IntPtr L)
	{
		LuaScriptMgr.Push(L, CFaceManager.oneFaceLen);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_allFace(IntPtr L)
	{
		LuaScriptMgr.Push(L, CFaceManager.allFace);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_faceChangeFrame(IntPtr L)
	{
		LuaScriptMgr.Push(L, CFaceManager.faceChangeFrame);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_maxFaceLen(IntPtr L)
	{
		object obj = LuaScriptMgr.GetLuaObject(L, 1);
		CFaceManager luaField = (CFaceManager)obj;

		if (luaField == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name maxFaceLen");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index maxFaceLen on a nil value");
			}
		}

		// The new value is in slot 3, after the instance in slot 1. Lua's number is truncated
		// toward zero, so 7.9 stores 7 and -7.9 stores -7.
		luaField.maxFaceLen = (int)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_lstFace(IntPtr L)
	{
		object obj = LuaScriptMgr.GetLuaObject(L, 1);
		CFaceManager luaField = (CFaceManager)obj;

		if (luaField == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name lstFace");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index lstFace on a nil value");
			}
		}

		// The whole list is replaced: lstFace becomes whatever slot 3 converts to as a
		// List<int[]>.
		luaField.lstFace = (List<int[]>)LuaScriptMgr.GetNetObject(L, 3, typeof(List<int[]>));
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_startAscii(IntPtr L)
	{
		// Writes the static field directly, so the change is seen through every CFaceManager
		// instance.
		CFaceManager.startAscii = (int)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_oneFaceLen(IntPtr L)
	{
		CFaceManager.oneFaceLen = (int)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_allFace(IntPtr L)
	{
		CFaceManager.allFace = (int)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_faceChangeFrame(IntPtr L)
	{
		CFaceManager.faceChangeFrame = (int)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int getInstance(IntPtr L)
	{
		// getInstance is static and takes no receiver, so the stack must be empty.
		LuaScriptMgr.CheckArgsCount(L, 0);
		CFaceManager o = CFaceManager.getInstance();
		LuaScriptMgr.PushObject(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int getFaceList(IntPtr L)
	{
		// A colon call such as mgr:getFaceList(n, list) fills three slots: the receiver, the int
		// and the List<int>. The returned string is the one value pushed back.
		LuaScriptMgr.CheckArgsCount(L, 3);
		CFaceManager obj = (CFaceManager)LuaScriptMgr.GetNetObjectSelf(L, 1, "CFaceManager");
		int arg0 = (int)LuaScriptMgr.GetNumber(L, 2);
		List<int> arg1 = (List<int>)LuaScriptMgr.GetNetObject(L, 3, typeof(List<int>));
		string o = obj.getFaceList(arg0, arg1);
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int initFace(IntPtr L)
	{
		// The stack count picks the overload. mgr:initFace() gives 1 and calls initFace();
		// mgr:initFace(list) gives 2 and passes the List<int[]>. Any other count raises a Lua
		// error.
		int count = LuaDLL.lua_gettop(L);

		if (count == 1)
		{
			CFaceManager obj = (CFaceManager)LuaScriptMgr.GetNetObjectSelf(L, 1, "CFaceManager");
			obj.initFace();
			return 0;
		}
		else if (count == 2)
		{
			CFaceManager obj = (CFaceManager)LuaScriptMgr.GetNetObjectSelf(L, 1, "CFaceManager");
			List<int[]> arg0 = (List<int[]>)LuaScriptMgr.GetNetObject(L, 2, typeof(List<int[]>));
			obj.initFace(arg0);
			return 0;
		}
		else
		{
			LuaDLL.luaL_error(L, "invalid arguments to method: CFaceManager.initFace");
		}

		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int Chr(IntPtr L)
	{
		// Chr is static, so its single int argument is in slot 1, not slot 2.
		LuaScriptMgr.CheckArgsCount(L, 1);
		int arg0 = (int)LuaScriptMgr.GetNumber(L, 1);
		string o = CFaceManager.Chr(arg0);
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int getFaceData(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 3);
		// The slots are the receiver, a string and an int. The returned CFaceManager.TFace is
		// handed to PushValue.
		CFaceManager obj = (CFaceManager)LuaScriptMgr.GetNetObjectSelf(L, 1, "CFaceManager");
		string arg0 = LuaScriptMgr.GetLuaString(L, 2);
		int arg1 = (int)LuaScriptMgr.GetNumber(L, 3);
		CFaceManager.TFace o = obj.getFaceData(arg0, arg1);
		LuaScriptMgr.PushValue(L, o);
		return 1;
	}
}
