/*
 * Exposes CTimeScale to Lua in the same pattern. Register lists the callable methods and the
 * scaleValue field, and each callback moves values between the Lua stack and the C# object,
 * returning how many results it pushed. Instances come only from getInstance, because New always
 * raises an error, and instance methods expect the object in slot 1.
 */
using System;
using LuaInterface;

public class CTimeScaleWrap
{
	public CTimeScaleWrap()
	{

	}

	static Type classType = typeof(CTimeScale);

	public static void Register(IntPtr L)
	{
		LuaMethod[] regs = new LuaMethod[]
		{			
			new LuaMethod("getInstance", getInstance),
			new LuaMethod("getScaleValue", getScaleValue),
			new LuaMethod("setScaleValue", setScaleValue),
			new LuaMethod("setScaleMotion", setScaleMotion),
			new LuaMethod("New", _CreateCTimeScale),
			new LuaMethod("GetClassType", GetClassType),
			new LuaMethod("__eq", Lua_Eq),
		};

		LuaField[] fields = new LuaField[]
		{
			new LuaField("scaleValue", get_scaleValue, set_scaleValue),
		};

		LuaScriptMgr.RegisterLib(L, "CTimeScale", typeof(CTimeScale), regs, fields, typeof(UnityEngine.MonoBehaviour));
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateCTimeScale(IntPtr L)
	{
		LuaDLL.luaL_error(L, "CTimeScale class does not have a constructor function");
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetClassType(IntPtr L)
	{
		LuaScriptMgr.Push(L, classType);
		return 1;
	}

	/// <summary>
	/// Slot 1 is the value being indexed. If it is not a CTimeScale, the error reports an unknown
	/// member for a table and a nil index for anything else.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_scaleValue(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		CTimeScale obj = (CTimeScale)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			    LuaDLL.luaL_error(L, "unknown member name scaleValue");
			else
				LuaDLL.luaL_error(L, "attempt to index scaleValue on a nil value");
		}

		LuaScriptMgr.Push(L, obj.scaleValue);
		return 1;
	}

	/// <summary>
	/// In an assignment the object sits in slot 1 and the new value in slot 3. The number is
	/// narrowed from double to float.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_scaleValue(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		CTimeScale obj = (CTimeScale)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			    LuaDLL.luaL_error(L, "unknown member name scaleValue");
			else
				LuaDLL.luaL_error(L, "attempt to index scaleValue on a nil value");
		}

		obj.scaleValue = (float)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	/// <summary>
	/// Takes zero arguments, so call it with a dot, not a colon.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int getInstance(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 0);
		CTimeScale o = CTimeScale.getInstance();
		LuaScriptMgr.Push(L,o);
		return 1;
	}

	/// <summary>
	/// Takes only self and pushes the float result.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int getScaleValue(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		CTimeScale obj = (CTimeScale)LuaScriptMgr.GetUnityObjectSelf(L, 1, "CTimeScale");
		float o = obj.getScaleValue();
		LuaScriptMgr.Push(L,o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int setScaleValue(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		CTimeScale obj = (CTimeScale)LuaScriptMgr.GetUnityObjectSelf(L, 1, "CTimeScale");
		System.Single arg0 = (float)LuaScriptMgr.GetNumber(L, 2);
		obj.setScaleValue(arg0);
		return 0;
	}

	/// <summary>
	/// Picks an overload by count including self: 2 passes one string, and 4 passes three floats
	/// from slots 2 to 4. A count of 3, or any other count, raises a Lua error.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int setScaleMotion(IntPtr L)
	{
		int count = LuaDLL.lua_gettop(L);

		if (count == 2)
		{
			CTimeScale obj = (CTimeScale)LuaScriptMgr.GetUnityObjectSelf(L, 1, "CTimeScale");
			System.String arg0 = LuaScriptMgr.GetLuaString(L, 2);
			obj.setScaleMotion(arg0);
			return 0;
		}
		else if (count == 4)
		{
			CTimeScale obj = (CTimeScale)LuaScriptMgr.GetUnityObjectSelf(L, 1, "CTimeScale");
			System.Single arg0 = (float)LuaScriptMgr.GetNumber(L, 2);
			System.Single arg1 = (float)LuaScriptMgr.GetNumber(L, 3);
			System.Single arg2 = (float)LuaScriptMgr.GetNumber(L, 4);
			obj.setScaleMotion(arg0,arg1,arg2);
			return 0;
		}
		else
		{
			LuaDLL.luaL_error(L, "invalid arguments to method: CTimeScale.setScaleMotion");
		}

		return 0;
	}

	/// <summary>
	/// Compares both operands as UnityEngine.Object using Unity's ==, so a destroyed instance
	/// equals null, and two values that are not Unity objects both become null and compare equal.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Lua_Eq(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		UnityEngine.Object obj1 = LuaScriptMgr.GetLuaObject(L, 1) as UnityEngine.Object;
		UnityEngine.Object obj2 = LuaScriptMgr.GetLuaObject(L, 2) as UnityEngine.Object;
		bool o = obj1 == obj2;
		LuaScriptMgr.Push(L, o);
		return 1;
	}
}
