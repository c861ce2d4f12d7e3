/*
 * Binds Lua functions under the name "CLTimer" to the CTimer and CTimeScale singletons.
 * register_runtime holds timer control and time-scale functions, and register_property holds clock
 * queries and formatting. Register installs both tables, while Register_Property and
 * Register_RunTime each install one. Each callback reads its arguments by stack position, forwards
 * them to CTimer or CTimeScale, and pushes any result back. Lua refers to a timer by the integer
 * index that addTimer returns.
 */
using System;
using UnityEngine;
using LuaInterface;



public class CLuaTimer
{
	public CLuaTimer()
	{

	}



	//************************** static block ************************
	static object[,] register_runtime = new object[,]
	{
		{ new LuaCSFunction(getInstance), "getInstance" },
		{ new LuaCSFunction(addTimer), "addTimer" },
		{ new LuaCSFunction(removeTimer), "removeTimer" },
		{ new LuaCSFunction(stopTimer), "stopTimer" },
		{ new LuaCSFunction(startTimer), "startTimer" },
		{ new LuaCSFunction(clearAllTimer), "clearAllTimer" },
        { new LuaCSFunction(setFrameRate), "setFrameRate" },
		{ new LuaCSFunction(setTimeScale), "setTimeScale" },
		{ new LuaCSFunction(getTimeScale), "getTimeScale" },
		{ new LuaCSFunction(setScaleMotion), "setScaleMotion" },
	};

	static object[,] register_property = new object[,]
	{
		{ new LuaCSFunction(getSystemSeconds), "getSystemSeconds" },
		{ new LuaCSFunction(getSystemTimes), "getSystemTimes" },
		{ new LuaCSFunction(getTodayTotalMilliseconds), "getTodayTotalMilliseconds" },
		{ new LuaCSFunction(getDateTimeSeconds), "getDateTimeSeconds" },
		{ new LuaCSFunction(getOneTimeArray), "getOneTimeArray" },
		{ new LuaCSFunction(getDateTimeNow), "getDateTimeNow" },
		{ new LuaCSFunction(formatTime), "formatTime" },
		
	};

	/// <summary>
	/// Both registration tables use this one name, so all their functions end up under the same Lua
	/// name.
	/// </summary>
	static string register_name = "CLTimer";

	public static void Register(IntPtr L)
	{
		CLuaCLRCommon.Register(L, register_property, CLuaTimer.register_name);
		CLuaCLRCommon.Register(L, register_runtime, CLuaTimer.register_name);
	}
	public static void Register_Property(IntPtr L)
	{
		CLuaCLRCommon.Register(L, register_property, CLuaTimer.register_name);
	}
	public static void Register_RunTime(IntPtr L)
	{
		CLuaCLRCommon.Register(L, register_runtime, CLuaTimer.register_name);
	}
	//***************************************************************


	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int getInstance(IntPtr L)
	{
		// The global name is written out here, so it must stay equal to register_name. The
		// function pushes whatever that global holds, which is nil if it is unset.
		LuaDLL.lua_getfield(L, LuaIndexes.LUA_GLOBALSINDEX, "CLTimer");
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int addTimer(IntPtr L)
	{
		// The fallback values passed to the getters are 0 seconds, loop true and 1 loop time.
		float fSeconds = (float)CLuaCLRCommon.get_lua_number(L, 1, 0);
		LuaFunction func = CLuaCLRCommon.get_lua_function(L, 2);
		bool loop = CLuaCLRCommon.get_lua_boolean(L, 3, true);
		int loopTimes = (int)CLuaCLRCommon.get_lua_number(L, 4, 1);

		// The Lua function is wrapped by Helper.get_delegate. The returned index is the handle
		// that removeTimer, stopTimer and startTimer expect, so Lua must keep it.
		int index = CTimer.getInstance().addTimer(fSeconds, Helper.get_delegate(func), loop, loopTimes);
		LuaDLL.lua_pushnumber(L, index);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int removeTimer(IntPtr L)
	{
		// The handle is truncated from the Lua number to an int before lookup.
		int nIndex = (int)LuaDLL.lua_tonumber(L, 1);
		CTimer.getInstance().removeTimer(nIndex);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int stopTimer(IntPtr L)
	{
		int nIndex = (int)LuaDLL.lua_tonumber(L, 1);
		CTimer.getInstance().stopTimer(nIndex);
		return 0;
	}
	//开始定时器
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int startTimer(IntPtr L)
	{
		int nIndex = (int)LuaDLL.lua_tonumber(L, 1);
		CTimer.getInstance().startTimer(nIndex);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int clearAllTimer(IntPtr L)
	{
		CTimer.getInstance().clearAllTimer();
		return 0;
	}

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int setFrameRate(IntPtr L)
    {
        // The rate is truncated toward zero, so 29.9 becomes 29.
        int unfps = (int)LuaDLL.lua_tonumber(L, 1);
        CTimer.setFrameRate(unfps);

        return 1;
    }

	//获取系统开机经过的秒数
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int getSystemSeconds(IntPtr L)
	{
		LuaDLL.lua_pushnumber(L, CTimer.getSystemSeconds);
		return 1;
	}

	//获取系统开机到现在的毫秒数
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int getSystemTimes(IntPtr L)
	{
		LuaDLL.lua_pushnumber(L, CTimer.getSystemTimes);
		return 1;
	}

	//获取当天从00：00开始到现在经历过的毫秒数
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int getTodayTotalMilliseconds(IntPtr L)
	{
		LuaDLL.lua_pushnumber(L, CTimer.getTodayTotalMilliseconds);
		return 1;
	}

	//获取当天从00：00开始到现在经历过的秒数
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int getDateTimeSeconds(IntPtr L)
	{
		LuaDLL.lua_pushnumber(L, CTimer.getDateTimeSeconds);
		return 1;
	}

	//获取一段时间区间段内的随机秒数列表（数组）---参数格式要求例：10-14,15-21
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int getOneTimeArray(IntPtr L)
	{
		// Reads the topmost stack value, so only the last argument passed is used, whatever the
		// argument count.
		String str = LuaDLL.lua_tostring(L, -1);

		int[] oneTimes = CTimer.getOneTimeArray(str);


		// Clearing the stack puts the new table at absolute index 1, which lua_rawset(L, 1) below
		// relies on.
		LuaDLL.lua_settop(L, 0);
		LuaDLL.lua_newtable(L);//创建table，这样传递回lua中的table是[0]1,[1]2,[2]3   和C#中的数组保持了一致
		
		// Each pass pushes an index and a value, and lua_rawset pops both without invoking
		// metamethods. After the loop only the table remains as the result.
		for (int i = 0; i < oneTimes.Length; ++i)
		{
			LuaDLL.lua_pushnumber(L, i);
			LuaDLL.lua_pushnumber(L, oneTimes[i]);
			LuaDLL.lua_rawset(L, 1);//重复设置直到设置完所有在table中
		}


		return 1;
	}

	//获取当前时间对象（时、分、秒、年、月、星期几）
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int getDateTimeNow(IntPtr L)
	{
		System.DateTime dt = CTimer.getDateTimeNow();

		double hour = dt.Hour;
		double minute = dt.Minute;
		double second = dt.Second;
		double year = dt.Year;
		double month = dt.Month;
		// System.DayOfWeek casts to 0 for Sunday through 6 for Saturday.
		double dayInWeek = (int)dt.DayOfWeek;

		// Each value is pushed above the table, so the table sits at -2 while lua_setfield pops
		// the value and stores it.
		LuaDLL.lua_newtable(L);

		LuaDLL.lua_pushnumber(L, hour);
		LuaDLL.lua_setfield(L, -2, "Hour");

		LuaDLL.lua_pushnumber(L, minute);
		LuaDLL.lua_setfield(L, -2, "Minute");

		LuaDLL.lua_pushnumber(L, second);
		LuaDLL.lua_setfield(L, -2, "Second");

		LuaDLL.lua_pushnumber(L, year);
		LuaDLL.lua_setfield(L, -2, "Year");

		LuaDLL.lua_pushnumber(L, month);
		LuaDLL.lua_setfield(L, -2, "Month");

		LuaDLL.lua_pushnumber(L, dayInWeek);
		LuaDLL.lua_setfield(L, -2, "DayOfWeek");

		return 1;
	}
		//* 格式化秒到特殊的显示
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int formatTime(IntPtr L)
	{
		double num = LuaDLL.lua_tonumber(L, 1);
		string format = LuaDLL.lua_tostring(L, 2);

		string retstr = CTimer.formatTime(num, format);

		LuaDLL.lua_pushstring(L, retstr);

		return 1;
	}



    //timescale
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int setTimeScale(IntPtr L)
    {
        // The Lua number is narrowed to float before being stored as the scale.
        float value = (float)(LuaDLL.lua_tonumber(L, 1));
        CTimeScale.getInstance().setScaleValue(value);
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int getTimeScale(IntPtr L)
    {
        float value = CTimeScale.getInstance().getScaleValue();
        LuaDLL.lua_pushnumber(L, value);
        return 1;
    }

    //允许使用设置得数值为断断续续(先快后慢）
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int setScaleMotion(IntPtr L)
    {
		// These defaults stay in place for any argument that is an explicit nil; every other value
		// replaces its default.
		float a = 0.2f;
		float b = 0.3f;
		float c = 0f;
		if (!LuaDLL.lua_isnil(L, 1))
		{
			a = (float)LuaDLL.lua_tonumber(L, 1);
		}
		if (!LuaDLL.lua_isnil(L, 2))
		{
			 b = (float)LuaDLL.lua_tonumber(L, 2);
		}
		if (!LuaDLL.lua_isnil(L, 3))
		{
			c = (float)LuaDLL.lua_tonumber(L, 3);
		}
        CTimeScale.getInstance().setScaleMotion(a, b, c);
        return 0;
    }
}
