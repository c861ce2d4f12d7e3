/*
 * Exposes the CBattleGrid component to Lua scripts through the LuaInterface binding layer, so
 * scripts can get the grid instance, read and write its tuning values and call its placement
 * methods. Register builds two tables, one of callable methods and one of named fields with getter
 * and setter callbacks, and hands both to LuaScriptMgr.RegisterLib under the Lua name
 * "CBattleGrid". Every callback has the same shape: it reads its arguments from the stack of the
 * Lua state L, forwards them to a CBattleGrid object and returns how many values it pushed back.
 * Scripts get an instance from getInstance, because New always raises an error.
 */
using LuaInterface;
using System;
using UnityEngine;

/// <summary>
/// Holds no per-grid state; each instance callback finds its target CBattleGrid in the first stack
/// slot of the call.
/// </summary>
public class CBattleGridWrap {
	/// <summary>
	/// Must run for a Lua state before any script there uses CBattleGrid. The two arrays below
	/// define everything a script can see, so a member left out of them cannot be reached from Lua
	/// even if CBattleGrid has it.
	/// </summary>
	public static void Register(IntPtr L) {
		// Each entry pairs the name a script uses with the static callback below. "New" and "__eq"
		// are routed to _CreateCBattleGrid and Lua_Eq, so construction and == comparisons written
		// in Lua also pass through this class.
		LuaMethod[] regs = new LuaMethod[]{
			new LuaMethod("getInstance", getInstance),
			new LuaMethod("setBattleAtHeight", setBattleAtHeight),
			new LuaMethod("setBattleAtPos", setBattleAtPos),
			new LuaMethod("setTo", setTo),
			new LuaMethod("getAPos", getAPos),
			new LuaMethod("getBPos", getBPos),
			new LuaMethod("loadGridInScene", loadGridInScene),
			new LuaMethod("moveToLocalGrid", moveToLocalGrid),
			new LuaMethod("resetGrid", resetGrid),
			new LuaMethod("updateArrayVec", updateArrayVec),
			new LuaMethod("New", _CreateCBattleGrid),
			new LuaMethod("GetClassType", GetClassType),
			new LuaMethod("__eq", Lua_Eq),
		};

		// The m_ entries get both a getter and a setter. The entries from Center through
		// HalfDistance pass null as the setter, so they are registered with no write callback.
		LuaField[] fields = new LuaField[]{
			new LuaField("m_fieldSize", get_m_fieldSize, set_m_fieldSize),
			new LuaField("m_alignpoint_offset", get_m_alignpoint_offset, set_m_alignpoint_offset),
			new LuaField("m_halfDisance", get_m_halfDisance, set_m_halfDisance),
			new LuaField("m_unitSize", get_m_unitSize, set_m_unitSize),
			new LuaField("m_row_offset", get_m_row_offset, set_m_row_offset),
			new LuaField("m_spacing_offset", get_m_spacing_offset, set_m_spacing_offset),
			new LuaField("m_A_spacing_offset", get_m_A_spacing_offset, set_m_A_spacing_offset),
			new LuaField("m_B_spacing_offset", get_m_B_spacing_offset, set_m_B_spacing_offset),
			new LuaField("m_A_row_offset", get_m_A_row_offset, set_m_A_row_offset),
			new LuaField("m_B_row_offset", get_m_B_row_offset, set_m_B_row_offset),
			new LuaField("m_A_line_offset", get_m_A_line_offset, set_m_A_line_offset),
			new LuaField("m_B_line_offset", get_m_B_line_offset, set_m_B_line_offset),
			new LuaField("Center", get_Center, null),
			new LuaField("CenterPointA", get_CenterPointA, null),
			new LuaField("CenterPointB", get_CenterPointB, null),
			new LuaField("PosGroudA", get_PosGroudA, null),
			new LuaField("PosGroudB", get_PosGroudB, null),
			new LuaField("EularA", get_EularA, null),
			new LuaField("EularB", get_EularB, null),
			new LuaField("ForwardA", get_ForwardA, null),
			new LuaField("ForwardB", get_ForwardB, null),
			new LuaField("LookAtPoint", get_LookAtPoint, null),
			new LuaField("HalfDistance", get_HalfDistance, null),
		};

		// MonoBehaviour is given as the base type, so the registered library is linked to that
		// parent class in the binding's type registration.
		LuaScriptMgr.RegisterLib(L, "CBattleGrid", typeof(CBattleGrid), regs, fields, typeof(MonoBehaviour));
	}

	/// <summary>
	/// Bound to "New". luaL_error raises a Lua error and does not return normally, so
	/// CBattleGrid.New() in a script always fails with this message and a grid has to come from
	/// getInstance.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateCBattleGrid(IntPtr L) {
		LuaDLL.luaL_error(L, "CBattleGrid class does not have a constructor function");
		return 0;
	}

	/// <summary>
	/// The Type that GetClassType pushes, computed once when the wrapper class is first used.
	/// </summary>
	static Type classType = typeof(CBattleGrid);

	/// <summary>
	/// Lets a script obtain the .NET Type of CBattleGrid as a value; it pushes exactly one result.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetClassType(IntPtr L) {
		LuaScriptMgr.Push(L, classType);
		return 1;
	}

	/// <summary>
	/// Pattern shared by every get_ callback below: slot 1 holds the object being indexed and slot
	/// 2 the key. The single value pushed back becomes the result of the script's index expression,
	/// hence return 1.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_m_fieldSize(IntPtr L) {
		// GetLuaObject maps the Lua value back to the C# object it wraps. For nil, or a value that
		// wraps no object, the result is null and the branch below reports it.
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		CBattleGrid obj = (CBattleGrid)o;

		// luaL_error raises a Lua error and does not return, so on a null target control leaves
		// here and the member read after the if is never reached.
		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			// A plain Lua table in slot 1 means the accessor was reached through an ordinary table
			// rather than a wrapped grid, so the message reports an unknown member. Any other
			// value, typically nil, gets the nil-index message instead.
			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name m_fieldSize");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index m_fieldSize on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.m_fieldSize);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_m_alignpoint_offset(IntPtr L) {
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		CBattleGrid obj = (CBattleGrid)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name m_alignpoint_offset");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index m_alignpoint_offset on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.m_alignpoint_offset);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_m_halfDisance(IntPtr L) {
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		CBattleGrid obj = (CBattleGrid)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name m_halfDisance");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index m_halfDisance on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.m_halfDisance);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_m_unitSize(IntPtr L) {
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		CBattleGrid obj = (CBattleGrid)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name m_unitSize");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index m_unitSize on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.m_unitSize);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_m_row_offset(IntPtr L) {
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		CBattleGrid obj = (CBattleGrid)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name m_row_offset");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index m_row_offset on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.m_row_offset);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_m_spacing_offset(IntPtr L) {
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		CBattleGrid obj = (CBattleGrid)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name m_spacing_offset");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index m_spacing_offset on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.m_spacing_offset);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_m_A_spacing_offset(IntPtr L) {
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		CBattleGrid obj = (CBattleGrid)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name m_A_spacing_offset");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index m_A_spacing_offset on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.m_A_spacing_offset);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_m_B_spacing_offset(IntPtr L) {
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		CBattleGrid obj = (CBattleGrid)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name m_B_spacing_offset");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index m_B_spacing_offset on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.m_B_spacing_offset);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_m_A_row_offset(IntPtr L) {
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		CBattleGrid obj = (CBattleGrid)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name m_A_row_offset");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index m_A_row_offset on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.m_A_row_offset);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_m_B_row_offset(IntPtr L) {
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		CBattleGrid obj = (CBattleGrid)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name m_B_row_offset");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index m_B_row_offset on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.m_B_row_offset);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_m_A_line_offset(IntPtr L) {
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		CBattleGrid obj = (CBattleGrid)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name m_A_line_offset");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index m_A_line_offset on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.m_A_line_offset);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_m_B_line_offset(IntPtr L) {
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		CBattleGrid obj = (CBattleGrid)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name m_B_line_offset");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index m_B_line_offset on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.m_B_line_offset);
		return 1;
	}

	/// <summary>
	/// Center and every value after it, down to HalfDistance, can only be read from Lua: each has a
	/// getter like this one but was registered with a null setter.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_Center(IntPtr L) {
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		CBattleGrid obj = (CBattleGrid)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name Center");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index Center on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.Center);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_CenterPointA(IntPtr L) {
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		CBattleGrid obj = (CBattleGrid)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name CenterPointA");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index CenterPointA on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.CenterPointA);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_CenterPointB(IntPtr L) {
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		CBattleGrid obj = (CBattleGrid)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name CenterPointB");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index CenterPointB on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.CenterPointB);
		return 1;
	}

	/// <summary>
	/// Makes the same null checks as the scalar getters, but the member is returned through
	/// PushArray rather than Push.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_PosGroudA(IntPtr L) {
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		CBattleGrid obj = (CBattleGrid)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name PosGroudA");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index PosGroudA on a nil value");
			}
		}

		// PushArray hands the whole array back as one Lua value, so the callback still reports a
		// single result.
		LuaScriptMgr.PushArray(L, obj.PosGroudA);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_PosGroudB(IntPtr L) {
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		CBattleGrid obj = (CBattleGrid)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name PosGroudB");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index PosGroudB on a nil value");
			}
		}

		LuaScriptMgr.PushArray(L, obj.PosGroudB);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_EularA(IntPtr L) {
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		CBattleGrid obj = (CBattleGrid)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name EularA");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index EularA on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.EularA);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_EularB(IntPtr L) {
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		CBattleGrid obj = (CBattleGrid)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name EularB");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index EularB on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.EularB);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_ForwardA(IntPtr L) {
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		CBattleGrid obj = (CBattleGrid)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name ForwardA");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index ForwardA on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.ForwardA);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_ForwardB(IntPtr L) {
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		CBattleGrid obj = (CBattleGrid)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name ForwardB");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index ForwardB on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.ForwardB);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_LookAtPoint(IntPtr L) {
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		CBattleGrid obj = (CBattleGrid)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name LookAtPoint");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index LookAtPoint on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.LookAtPoint);
		return 1;
	}

	/// <summary>
	/// Reads HalfDistance, a separate member from the writable m_halfDisance field registered
	/// above. Writing m_halfDisance from Lua goes through a different binding than this read.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_HalfDistance(IntPtr L) {
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		CBattleGrid obj = (CBattleGrid)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name HalfDistance");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index HalfDistance on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.HalfDistance);
		return 1;
	}

	/// <summary>
	/// Pattern shared by every set_ callback below: Lua's assignment passes the target in slot 1,
	/// the key in slot 2 and the new value in slot 3, which is why the value is read from index 3.
	/// Nothing is pushed back, so each setter returns 0.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_m_fieldSize(IntPtr L) {
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		CBattleGrid obj = (CBattleGrid)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name m_fieldSize");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index m_fieldSize on a nil value");
			}
		}
		// The Lua number is cast to Int32, and the C# cast truncates toward zero. Assigning 7.9
		// stores 7, and assigning -2.5 stores -2.
		obj.m_fieldSize = (Int32)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_m_alignpoint_offset(IntPtr L) {
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		CBattleGrid obj = (CBattleGrid)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name m_alignpoint_offset");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index m_alignpoint_offset on a nil value");
			}
		}
		// Every setter after this one narrows the Lua double to float. Assigning 0.1, for example,
		// stores the nearest float, about 0.100000001, so very fine differences in a script's
		// value can be lost.
		obj.m_alignpoint_offset = (float)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_m_halfDisance(IntPtr L) {
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		CBattleGrid obj = (CBattleGrid)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name m_halfDisance");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index m_halfDisance on a nil value");
			}
		}
		obj.m_halfDisance = (float)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_m_unitSize(IntPtr L) {
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		CBattleGrid obj = (CBattleGrid)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name m_unitSize");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index m_unitSize on a nil value");
			}
		}
		obj.m_unitSize = (float)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_m_row_offset(IntPtr L) {
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		CBattleGrid obj = (CBattleGrid)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name m_row_offset");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index m_row_offset on a nil value");
			}
		}
		obj.m_row_offset = (float)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_m_spacing_offset(IntPtr L) {
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		CBattleGrid obj = (CBattleGrid)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name m_spacing_offset");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index m_spacing_offset on a nil value");
			}
		}
		obj.m_spacing_offset = (float)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_m_A_spacing_offset(IntPtr L) {
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		CBattleGrid obj = (CBattleGrid)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name m_A_spacing_offset");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index m_A_spacing_offset on a nil value");
			}
		}
		// The A and B setters each write their own member. Changing m_A_spacing_offset leaves
		// m_B_spacing_offset and the shared m_spacing_offset as they were.
		obj.m_A_spacing_offset = (float)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_m_B_spacing_offset(IntPtr L) {
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		CBattleGrid obj = (CBattleGrid)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name m_B_spacing_offset");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index m_B_spacing_offset on a nil value");
			}
		}
		obj.m_B_spacing_offset = (float)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_m_A_row_offset(IntPtr L) {
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		CBattleGrid obj = (CBattleGrid)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name m_A_row_offset");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index m_A_row_offset on a nil value");
			}
		}
		obj.m_A_row_offset = (float)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_m_B_row_offset(IntPtr L) {
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		CBattleGrid obj = (CBattleGrid)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name m_B_row_offset");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index m_B_row_offset on a nil value");
			}
		}
		obj.m_B_row_offset = (float)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_m_A_line_offset(IntPtr L) {
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		CBattleGrid obj = (CBattleGrid)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name m_A_line_offset");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index m_A_line_offset on a nil value");
			}
		}
		obj.m_A_line_offset = (float)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_m_B_line_offset(IntPtr L) {
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		CBattleGrid obj = (CBattleGrid)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name m_B_line_offset");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index m_B_line_offset on a nil value");
			}
		}
		// Like every setter here, it only assigns the field. It calls none of the grid's methods
		// afterwards.
		obj.m_B_line_offset = (float)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	/// <summary>
	/// Static binding: the call must carry no arguments, so scripts write CBattleGrid.getInstance()
	/// with a dot. A colon call would pass a self value and fail the count. Whatever
	/// CBattleGrid.getInstance returns is pushed as the one result.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int getInstance(IntPtr L) {
		LuaScriptMgr.CheckArgsCount(L, 0);
		CBattleGrid o = CBattleGrid.getInstance();
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	/// <summary>
	/// From here on, instance methods count self in their argument totals. A script call
	/// grid:setBattleAtHeight(2.5) arrives with the grid in slot 1 and 2.5 in slot 2, hence the
	/// count of 2.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int setBattleAtHeight(IntPtr L) {
		LuaScriptMgr.CheckArgsCount(L, 2);
		// GetUnityObjectSelf takes the receiver from slot 1. It is also given the Lua class name
		// as a string.
		CBattleGrid obj = (CBattleGrid)LuaScriptMgr.GetUnityObjectSelf(L, 1, "CBattleGrid");
		float arg0 = (float)LuaScriptMgr.GetNumber(L, 2);
		obj.setBattleAtHeight(arg0);
		return 0;
	}

	/// <summary>
	/// Slot 2 is read with GetVector3, so the script passes a single Vector3 value, not three
	/// separate numbers.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int setBattleAtPos(IntPtr L) {
		LuaScriptMgr.CheckArgsCount(L, 2);
		CBattleGrid obj = (CBattleGrid)LuaScriptMgr.GetUnityObjectSelf(L, 1, "CBattleGrid");
		UnityEngine.Vector3 arg0 = LuaScriptMgr.GetVector3(L, 2);
		obj.setBattleAtPos(arg0);
		return 0;
	}

	/// <summary>
	/// Takes two Vector3 values from slots 2 and 3 and passes them to setTo in that order, so
	/// swapping them in the script swaps the arguments.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int setTo(IntPtr L) {
		LuaScriptMgr.CheckArgsCount(L, 3);
		CBattleGrid obj = (CBattleGrid)LuaScriptMgr.GetUnityObjectSelf(L, 1, "CBattleGrid");
		UnityEngine.Vector3 arg0 = LuaScriptMgr.GetVector3(L, 2);
		UnityEngine.Vector3 arg1 = LuaScriptMgr.GetVector3(L, 3);
		obj.setTo(arg0, arg1);
		return 0;
	}

	/// <summary>
	/// One Lua name covers two C# overloads of getAPos. The overload is chosen by how many values
	/// are on the stack, not by their types.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int getAPos(IntPtr L) {
		// lua_gettop returns the number of values on the stack, self included. grid:getAPos(3)
		// gives 2, and grid:getAPos(3, 1) gives 3.
		int count = LuaDLL.lua_gettop(L);

		if (count == 2)
		{
			CBattleGrid obj = (CBattleGrid)LuaScriptMgr.GetUnityObjectSelf(L, 1, "CBattleGrid");
			// The Lua number is cast to int, which truncates: an index of 2.9 reaches getAPos as
			// 2.
			int arg0 = (int)LuaScriptMgr.GetNumber(L, 2);
			UnityEngine.Vector3 o = obj.getAPos(arg0);
			// The resulting Vector3 is pushed as the single return value.
			LuaScriptMgr.Push(L, o);
			return 1;
		}
		else if (count == 3)
		{
			CBattleGrid obj = (CBattleGrid)LuaScriptMgr.GetUnityObjectSelf(L, 1, "CBattleGrid");
			int arg0 = (int)LuaScriptMgr.GetNumber(L, 2);
			int arg1 = (int)LuaScriptMgr.GetNumber(L, 3);
			UnityEngine.Vector3 o = obj.getAPos(arg0, arg1);
			LuaScriptMgr.Push(L, o);
			return 1;
		}
		else
		{
			// Any other count raises a Lua error that names the method, for example a dot call
			// with no self or a call with four values. The return 0 after it is not reached.
			LuaDLL.luaL_error(L, "invalid arguments to method: CBattleGrid.getAPos");
		}
		return 0;
	}

	/// <summary>
	/// Mirrors getAPos for side B, with the same count-based choice between the one-index and
	/// two-index overloads and the same truncation of each index to int.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int getBPos(IntPtr L) {
		int count = LuaDLL.lua_gettop(L);

		if (count == 2)
		{
			CBattleGrid obj = (CBattleGrid)LuaScriptMgr.GetUnityObjectSelf(L, 1, "CBattleGrid");
			int arg0 = (int)LuaScriptMgr.GetNumber(L, 2);
			UnityEngine.Vector3 o = obj.getBPos(arg0);
			LuaScriptMgr.Push(L, o);
			return 1;
		}
		else if (count == 3)
		{
			CBattleGrid obj = (CBattleGrid)LuaScriptMgr.GetUnityObjectSelf(L, 1, "CBattleGrid");
			int arg0 = (int)LuaScriptMgr.GetNumber(L, 2);
			int arg1 = (int)LuaScriptMgr.GetNumber(L, 3);
			UnityEngine.Vector3 o = obj.getBPos(arg0, arg1);
			LuaScriptMgr.Push(L, o);
			return 1;
		}
		else
		{
			LuaDLL.luaL_error(L, "invalid arguments to method: CBattleGrid.getBPos");
		}
		return 0;
	}

	/// <summary>
	/// Expects self plus one GameObject.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int loadGridInScene(IntPtr L) {
		LuaScriptMgr.CheckArgsCount(L, 2);
		CBattleGrid obj = (CBattleGrid)LuaScriptMgr.GetUnityObjectSelf(L, 1, "CBattleGrid");
		// GetUnityObject fetches slot 2 checked against the GameObject type before loadGridInScene
		// receives it.
		UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaScriptMgr.GetUnityObject(L, 2, typeof(UnityEngine.GameObject));
		obj.loadGridInScene(arg0);
		return 0;
	}

	/// <summary>
	/// Passes one Vector3 to moveToLocalGrid; the count of 2 is self plus that vector.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int moveToLocalGrid(IntPtr L) {
		LuaScriptMgr.CheckArgsCount(L, 2);
		CBattleGrid obj = (CBattleGrid)LuaScriptMgr.GetUnityObjectSelf(L, 1, "CBattleGrid");
		UnityEngine.Vector3 arg0 = LuaScriptMgr.GetVector3(L, 2);
		obj.moveToLocalGrid(arg0);
		return 0;
	}

	/// <summary>
	/// resetGrid takes no arguments, so the only stack value is the grid itself and the count is 1.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int resetGrid(IntPtr L) {
		LuaScriptMgr.CheckArgsCount(L, 1);
		CBattleGrid obj = (CBattleGrid)LuaScriptMgr.GetUnityObjectSelf(L, 1, "CBattleGrid");
		obj.resetGrid();
		return 0;
	}

	/// <summary>
	/// Same shape as resetGrid: a count of 1 for self alone, and no result pushed back.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int updateArrayVec(IntPtr L) {
		LuaScriptMgr.CheckArgsCount(L, 1);
		CBattleGrid obj = (CBattleGrid)LuaScriptMgr.GetUnityObjectSelf(L, 1, "CBattleGrid");
		obj.updateArrayVec();
		return 0;
	}

	/// <summary>
	/// Bound to the Lua __eq metamethod, so grid1 == grid2 in a script runs this callback with the
	/// two operands in slots 1 and 2.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Lua_Eq(IntPtr L) {
		LuaScriptMgr.CheckArgsCount(L, 2);
		// The as casts turn any operand that is not a UnityEngine.Object into null instead of
		// throwing.
		UnityEngine.Object obj1 = LuaScriptMgr.GetLuaObject(L, 1) as UnityEngine.Object;
		UnityEngine.Object obj2 = LuaScriptMgr.GetLuaObject(L, 2) as UnityEngine.Object;
		// Uses UnityEngine.Object's overloaded ==, which compares the underlying engine objects
		// and treats a destroyed object as equal to null. Two references to the same grid give
		// true, and the bool is pushed as the single result.
		bool o = obj1 == obj2;
		LuaScriptMgr.Push(L, o);
		return 1;
	}
}
