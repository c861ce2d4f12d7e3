/*
 * Exposes TButtonClickData to Lua by registering a "TButtonClickData" library with a zero-argument
 * constructor, a type accessor and getter/setter pairs for six fields. Each callback receives the
 * Lua state, resolves the target object from stack index 1 and raises a Lua error when none can be
 * found. Getters push one field value and return 1, while setters read the new value from index 3,
 * assign it and store the object back at index 1 before returning 0.
 */
using System;
using LuaInterface;

public class TButtonClickDataWrap
{
	/// <summary>
	/// Cached once so GetClassType can push the same Type object on every call.
	/// </summary>
	static Type classType = typeof(TButtonClickData);

	public static void Register(IntPtr L)
	{
		// Static functions callable on the library table itself; the names on the left are what
		// Lua scripts use.
		LuaMethod[] regs = new LuaMethod[]{
			new LuaMethod("New", _CreateTButtonClickData),
			new LuaMethod("GetClassType", GetClassType),
		};

		// Each entry pairs a Lua-visible member name with its getter and setter, so a read or
		// write of that name in Lua is routed to the matching callback below.
		LuaField[] fields = new LuaField[]{
			new LuaField("m_strBtnKey", get_m_strBtnKey, set_m_strBtnKey),
			new LuaField("m_strViewName", get_m_strViewName, set_m_strViewName),
			new LuaField("param", get_param, set_param),
			new LuaField("pos", get_pos, set_pos),
			new LuaField("position", get_position, set_position),
			new LuaField("m_dicViewData", get_m_dicViewData, set_m_dicViewData),
		};

		LuaScriptMgr.RegisterLib(L, "TButtonClickData", typeof(TButtonClickData), regs, fields, null);
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int _CreateTButtonClickData(IntPtr L)
    {
		// Requires exactly zero arguments, so a call such as TButtonClickData.New(x) fails before
		// any object is created.
		LuaScriptMgr.CheckArgsCount(L, 0);

        // Returns one result to Lua: the newly constructed object.
        LuaScriptMgr.PushValue(L, new TButtonClickData());
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int GetClassType(IntPtr L)
    {
        LuaScriptMgr.Push(L, classType);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_m_strBtnKey(IntPtr L)
	{
		// For a field read the object sits at index 1 and the member name at index 2, so only
		// index 1 is needed here.
		object obj = LuaScriptMgr.GetLuaObject(L, 1);

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			// A plain Lua table reaching this point lacks the member, so the error names it as
			// unknown; any other value, usually nil, gets the nil-indexing message instead.
			if (types == LuaTypes.LUA_TTABLE)
			   LuaDLL.luaL_error(L, "unknown member name m_strBtnKey");
			else
				LuaDLL.luaL_error(L, "attempt to index m_strBtnKey on a nil value");
		}

		// The cast assumes index 1 holds a TButtonClickData; the null check above only catches a
		// missing object, not one of another type.
		TButtonClickData o = (TButtonClickData)obj;
		LuaScriptMgr.Push(L, o.m_strBtnKey);
		return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_m_strViewName(IntPtr L)
	{
		object obj = LuaScriptMgr.GetLuaObject(L, 1);

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			   LuaDLL.luaL_error(L, "unknown member name m_strViewName");
			else
				LuaDLL.luaL_error(L, "attempt to index m_strViewName on a nil value");
		}

		TButtonClickData o = (TButtonClickData)obj;
		LuaScriptMgr.Push(L, o.m_strViewName);
		return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_param(IntPtr L)
	{
		object obj = LuaScriptMgr.GetLuaObject(L, 1);

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			   LuaDLL.luaL_error(L, "unknown member name param");
			else
				LuaDLL.luaL_error(L, "attempt to index param on a nil value");
		}

		TButtonClickData o = (TButtonClickData)obj;
		// param is pushed through the generic object path, so its Lua form depends on the runtime
		// type of the stored value rather than on a fixed field type.
		LuaScriptMgr.PushVarObject(L, o.param);
		return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_pos(IntPtr L)
	{
		object obj = LuaScriptMgr.GetLuaObject(L, 1);

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			   LuaDLL.luaL_error(L, "unknown member name pos");
			else
				LuaDLL.luaL_error(L, "attempt to index pos on a nil value");
		}

		TButtonClickData o = (TButtonClickData)obj;
		// The integer is pushed as a Lua number.
		LuaScriptMgr.Push(L, o.pos);
		return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_position(IntPtr L)
	{
		object obj = LuaScriptMgr.GetLuaObject(L, 1);

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			   LuaDLL.luaL_error(L, "unknown member name position");
			else
				LuaDLL.luaL_error(L, "attempt to index position on a nil value");
		}

		TButtonClickData o = (TButtonClickData)obj;
		LuaScriptMgr.Push(L, o.position);
		return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_m_dicViewData(IntPtr L)
	{
		object obj = LuaScriptMgr.GetLuaObject(L, 1);

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			   LuaDLL.luaL_error(L, "unknown member name m_dicViewData");
			else
				LuaDLL.luaL_error(L, "attempt to index m_dicViewData on a nil value");
		}

		TButtonClickData o = (TButtonClickData)obj;
		// Like param, this field goes through the generic object path.
		LuaScriptMgr.PushVarObject(L, o.m_dicViewData);
		return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_m_strBtnKey(IntPtr L)
	{
		object obj = LuaScriptMgr.GetLuaObject(L, 1);

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			   LuaDLL.luaL_error(L, "unknown member name m_strBtnKey");
			else
				LuaDLL.luaL_error(L, "attempt to index m_strBtnKey on a nil value");
		}

		TButtonClickData o = (TButtonClickData)obj;
		// For a field write the order is object, key, value, so the new value is read from index
		// 3.
		o.m_strBtnKey = LuaScriptMgr.GetString(L, 3);
		// If TButtonClickData is a value type, the cast above yields a copy, and without this
		// write-back the assignment would never reach the object Lua holds.
		LuaScriptMgr.SetValueObject(L, 1, o);
		return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_m_strViewName(IntPtr L)
	{
		object obj = LuaScriptMgr.GetLuaObject(L, 1);

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			   LuaDLL.luaL_error(L, "unknown member name m_strViewName");
			else
				LuaDLL.luaL_error(L, "attempt to index m_strViewName on a nil value");
		}

		TButtonClickData o = (TButtonClickData)obj;
		o.m_strViewName = LuaScriptMgr.GetString(L, 3);
		LuaScriptMgr.SetValueObject(L, 1, o);
		return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_param(IntPtr L)
	{
		object obj = LuaScriptMgr.GetLuaObject(L, 1);

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			   LuaDLL.luaL_error(L, "unknown member name param");
			else
				LuaDLL.luaL_error(L, "attempt to index param on a nil value");
		}

		TButtonClickData o = (TButtonClickData)obj;
		// Accepts any Lua value converted to an object, with no type check against what readers of
		// param expect.
		o.param = LuaScriptMgr.GetVarObject(L, 3);
		LuaScriptMgr.SetValueObject(L, 1, o);
		return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_pos(IntPtr L)
	{
		object obj = LuaScriptMgr.GetLuaObject(L, 1);

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			   LuaDLL.luaL_error(L, "unknown member name pos");
			else
				LuaDLL.luaL_error(L, "attempt to index pos on a nil value");
		}

		TButtonClickData o = (TButtonClickData)obj;
		// Lua numbers are doubles, and the cast to Int32 truncates toward zero, so 3.7 becomes 3
		// and -2.5 becomes -2.
		o.pos = (Int32)LuaScriptMgr.GetNumber(L, 3);
		LuaScriptMgr.SetValueObject(L, 1, o);
		return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_position(IntPtr L)
	{
		object obj = LuaScriptMgr.GetLuaObject(L, 1);

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			   LuaDLL.luaL_error(L, "unknown member name position");
			else
				LuaDLL.luaL_error(L, "attempt to index position on a nil value");
		}

		TButtonClickData o = (TButtonClickData)obj;
		// Reads the value at index 3 as a Vector3, so scripts must assign a vector value here
		// rather than a number.
		o.position = LuaScriptMgr.GetVector3(L, 3);
		LuaScriptMgr.SetValueObject(L, 1, o);
		return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_m_dicViewData(IntPtr L)
	{
		object obj = LuaScriptMgr.GetLuaObject(L, 1);

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			   LuaDLL.luaL_error(L, "unknown member name m_dicViewData");
			else
				LuaDLL.luaL_error(L, "attempt to index m_dicViewData on a nil value");
		}

		TButtonClickData o = (TButtonClickData)obj;
		// Stored through the generic object path, mirroring get_m_dicViewData, so whatever object
		// Lua passes is kept as is.
		o.m_dicViewData = LuaScriptMgr.GetVarObject(L, 3);
		LuaScriptMgr.SetValueObject(L, 1, o);
		return 0;
    }
}
