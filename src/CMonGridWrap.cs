/*
 * Exposes the CMonGrid component to Lua scripts through the LuaInterface binding layer. Register
 * builds one table of method callbacks and one of field accessors, then hands both to
 * LuaScriptMgr.RegisterLib under the Lua name CMonGrid with MonoBehaviour as the base type. Each
 * field accessor takes the grid from Lua stack slot 1 and raises a Lua error when no grid is
 * there; getters then push one member and setters write one member from slot 3. Each method
 * callback checks the argument count, converts Lua values to C# parameter types, forwards the call
 * and reports how many results it pushed. No state is kept between calls except the cached class
 * Type.
 */
using System;
using LuaInterface;
using UnityEngine;

/// <summary>
/// Holds only static members; every callback receives the raw Lua state pointer L and works only
/// through the Lua stack, following the lua_CFunction rule that the returned int is the number of
/// results pushed.
/// </summary>
public class CMonGridWrap
{
	/// <summary>
	/// Set once when the type initializes and returned unchanged by GetClassType, so every Lua call
	/// to GetClassType gets the same Type object.
	/// </summary>
	private static Type classType = typeof(CMonGrid);

	/// <summary>
	/// Must run against a live Lua state before any script touches CMonGrid; until it has run, the
	/// Lua name CMonGrid and all callbacks below are unreachable from scripts.
	/// </summary>
	public static void Register(IntPtr L)
	{
		// Pairs each Lua-visible name with its callback; apart from New, GetClassType and __eq,
		// every name matches the grid method it forwards to, and __eq is the metamethod Lua
		// consults when two wrapped values are compared with ==.
		LuaMethod[] regs = new LuaMethod[]
		{
			new LuaMethod("setBaseRefresh", setBaseRefresh),
			new LuaMethod("recoverObject", recoverObject),
			new LuaMethod("clearItems", clearItems),
			new LuaMethod("delItemCountEnd", delItemCountEnd),
			new LuaMethod("delItemCountBegin", delItemCountBegin),
			new LuaMethod("addItemCountEnd", addItemCountEnd),
			new LuaMethod("addItemCountBegin", addItemCountBegin),
			new LuaMethod("delItemIndex", delItemIndex),
			new LuaMethod("getItemByIndex", getItemByIndex),
			new LuaMethod("addItemIndex", addItemIndex),
			new LuaMethod("updateAllItemPlace", updateAllItemPlace),
			new LuaMethod("initData", initData),
			new LuaMethod("resetSize", resetSize),
			new LuaMethod("resetAll", resetAll),
			new LuaMethod("resetPlace", resetPlace),
			new LuaMethod("refreshView", refreshView),
			new LuaMethod("changeLoadFile", changeLoadFile),
			new LuaMethod("addToCount", addToCount),
			new LuaMethod("center", center),
			new LuaMethod("updateBackSize", updateBackSize),
			new LuaMethod("initWrapContent", initWrapContent),
			new LuaMethod("updateView", updateView),
			new LuaMethod("onCenter", onCenter),
			new LuaMethod("centerIndex", centerIndex),
			new LuaMethod("initShowList", initShowList),
			new LuaMethod("showCountSizeList", showCountSizeList),
			new LuaMethod("updateShowList", updateShowList),
			new LuaMethod("New", _CreateCMonGrid),
			new LuaMethod("GetClassType", GetClassType),
			new LuaMethod("__eq", Lua_Eq),
		};

		// Every field gets a getter and a setter except lstItems, which is registered with a null
		// setter, so only reading that list is bound here.
		LuaField[] fields = new LuaField[]
		{
			new LuaField("m_eExtendType", get_m_eExtendType, set_m_eExtendType),
			new LuaField("createInStart", get_createInStart, set_createInStart),
			new LuaField("isCenter", get_isCenter, set_isCenter),
			new LuaField("centerPlace", get_centerPlace, set_centerPlace),
			new LuaField("xExtendAdd", get_xExtendAdd, set_xExtendAdd),
			new LuaField("yExtendAdd", get_yExtendAdd, set_yExtendAdd),
			new LuaField("autoCreate", get_autoCreate, set_autoCreate),
			new LuaField("widgetBack", get_widgetBack, set_widgetBack),
			new LuaField("backDistance", get_backDistance, set_backDistance),
			new LuaField("updateOneTimes", get_updateOneTimes, set_updateOneTimes),
			new LuaField("updateTime", get_updateTime, set_updateTime),
			new LuaField("m_strCenterEvent", get_m_strCenterEvent, set_m_strCenterEvent),
			new LuaField("m_strSetDataFinish", get_m_strSetDataFinish, set_m_strSetDataFinish),
			new LuaField("sendType", get_sendType, set_sendType),
			new LuaField("parentPanel", get_parentPanel, set_parentPanel),
			new LuaField("offsetSize", get_offsetSize, set_offsetSize),
			new LuaField("size", get_size, set_size),
			new LuaField("lineCount", get_lineCount, set_lineCount),
			new LuaField("itemWidth", get_itemWidth, set_itemWidth),
			new LuaField("itemHeight", get_itemHeight, set_itemHeight),
			new LuaField("spaceRow", get_spaceRow, set_spaceRow),
			new LuaField("spaceColumn", get_spaceColumn, set_spaceColumn),
			new LuaField("itemFileName", get_itemFileName, set_itemFileName),
			new LuaField("baseX", get_baseX, set_baseX),
			new LuaField("baseY", get_baseY, set_baseY),
			new LuaField("scale", get_scale, set_scale),
			new LuaField("onePage", get_onePage, set_onePage),
			new LuaField("lstItems", get_lstItems, null),
			new LuaField("refreshEvent", get_refreshEvent, set_refreshEvent),
			new LuaField("className", get_className, set_className),
		};

		// The string is the global name scripts use, so changing it breaks every script that
		// refers to CMonGrid; typeof(MonoBehaviour) is passed as the registered base type.
		LuaScriptMgr.RegisterLib(L, "CMonGrid", typeof(CMonGrid), regs, fields, typeof(MonoBehaviour));
	}

	/// <summary>
	/// Bound to New, so CMonGrid.New from Lua always ends in a Lua error and scripts cannot create
	/// grids through this binding.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateCMonGrid(IntPtr L)
	{
		// luaL_error raises a Lua error and does not return normally, so the return below only
		// satisfies the C# signature.
		LuaDLL.luaL_error(L, "CMonGrid class does not have a constructor function");
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetClassType(IntPtr L)
	{
		// Pushes the cached Type from classType rather than calling typeof on each call.
		LuaScriptMgr.Push(L, classType);
		return 1;
	}

	/// <summary>
	/// Getter for the extension-type enum; like every accessor here it expects the grid in slot 1
	/// and pushes one result.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_m_eExtendType(IntPtr L)
	{
		// Casting a null result to CMonGrid does not throw, so a missing grid reaches the null
		// check below instead of failing here.
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		CMonGrid obj = (CMonGrid)o;

		// Both branches raise a Lua error, which unwinds the call before the member read further
		// down can run on a null grid.
		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			// A Lua table in slot 1 means a script-side object that lacks this member, so the
			// message names the member; any other non-grid value is reported as indexing nil.
			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name m_eExtendType");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index m_eExtendType on a nil value");
			}
		}

		// The explicit cast to CMonGrid.EExtendType makes Push resolve to the overload for that
		// enum type.
		LuaScriptMgr.Push(L, (CMonGrid.EExtendType)obj.m_eExtendType);
		// One value was pushed, so one result is reported to Lua.
		return 1;
	}

	/// <summary>
	/// Returns createInStart, the boolean that set_createInStart fills with GetBoolean.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_createInStart(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		CMonGrid obj = (CMonGrid)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name createInStart");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index createInStart on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.createInStart);
		return 1;
	}

	/// <summary>
	/// Returns the isCenter flag, the same boolean set_isCenter assigns from slot 3.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_isCenter(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		CMonGrid obj = (CMonGrid)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name isCenter");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index isCenter on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.isCenter);
		return 1;
	}

	/// <summary>
	/// centerPlace is a Vector2, since its setter reads it with GetVector2, so the Push here sends
	/// a vector value to Lua.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_centerPlace(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		CMonGrid obj = (CMonGrid)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name centerPlace");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index centerPlace on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.centerPlace);
		return 1;
	}

	/// <summary>
	/// Returns the xExtendAdd boolean written by set_xExtendAdd.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_xExtendAdd(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		CMonGrid obj = (CMonGrid)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name xExtendAdd");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index xExtendAdd on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.xExtendAdd);
		return 1;
	}

	/// <summary>
	/// Returns the yExtendAdd boolean, the vertical counterpart that set_yExtendAdd writes.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_yExtendAdd(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		CMonGrid obj = (CMonGrid)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name yExtendAdd");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index yExtendAdd on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.yExtendAdd);
		return 1;
	}

	/// <summary>
	/// Returns the autoCreate flag; scripts can read it before deciding whether to change it
	/// through set_autoCreate.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_autoCreate(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		CMonGrid obj = (CMonGrid)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name autoCreate");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index autoCreate on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.autoCreate);
		return 1;
	}

	/// <summary>
	/// Returns the UIWidget held in widgetBack.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_widgetBack(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		CMonGrid obj = (CMonGrid)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name widgetBack");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index widgetBack on a nil value");
			}
		}

		// Casting to UnityEngine.Object selects the Unity-object Push overload, so the widget
		// reaches Lua as a Unity object reference.
		LuaScriptMgr.Push(L, (UnityEngine.Object)obj.widgetBack);
		return 1;
	}

	/// <summary>
	/// Returns backDistance, a Vector2 like centerPlace, as its setter reads it with GetVector2.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_backDistance(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		CMonGrid obj = (CMonGrid)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name backDistance");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index backDistance on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.backDistance);
		return 1;
	}

	/// <summary>
	/// Returns updateOneTimes, an int field; its setter truncates any fractional Lua number before
	/// storing it.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_updateOneTimes(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		CMonGrid obj = (CMonGrid)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name updateOneTimes");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index updateOneTimes on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.updateOneTimes);
		return 1;
	}

	/// <summary>
	/// Returns updateTime, a float; the value pushed is whatever set_updateTime last stored after
	/// narrowing.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_updateTime(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		CMonGrid obj = (CMonGrid)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name updateTime");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index updateTime on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.updateTime);
		return 1;
	}

	/// <summary>
	/// Returns the m_strCenterEvent string, which set_m_strCenterEvent fills with GetString.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_m_strCenterEvent(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		CMonGrid obj = (CMonGrid)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name m_strCenterEvent");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index m_strCenterEvent on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.m_strCenterEvent);
		return 1;
	}

	/// <summary>
	/// Returns the m_strSetDataFinish string as last assigned through its setter.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_m_strSetDataFinish(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		CMonGrid obj = (CMonGrid)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name m_strSetDataFinish");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index m_strSetDataFinish on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.m_strSetDataFinish);
		return 1;
	}

	/// <summary>
	/// Returns sendType, which holds a UIButtonColor.SEND_TYPE value.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_sendType(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		CMonGrid obj = (CMonGrid)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name sendType");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index sendType on a nil value");
			}
		}

		// The cast selects the Push overload for UIButtonColor.SEND_TYPE, matching the type its
		// setter unboxes from slot 3.
		LuaScriptMgr.Push(L, (UIButtonColor.SEND_TYPE)obj.sendType);
		return 1;
	}

	/// <summary>
	/// Returns the UIPanel stored in parentPanel.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_parentPanel(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		CMonGrid obj = (CMonGrid)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name parentPanel");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index parentPanel on a nil value");
			}
		}

		// The cast to UnityEngine.Object makes the panel go through the Unity-object Push
		// overload, as with widgetBack.
		LuaScriptMgr.Push(L, (UnityEngine.Object)obj.parentPanel);
		return 1;
	}

	/// <summary>
	/// Returns offsetSize, stored as an int by its setter.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_offsetSize(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		CMonGrid obj = (CMonGrid)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name offsetSize");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index offsetSize on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.offsetSize);
		return 1;
	}

	/// <summary>
	/// Returns the int field size; the setter truncates toward zero, so a script that assigned 10.8
	/// reads back 10.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_size(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		CMonGrid obj = (CMonGrid)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name size");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index size on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.size);
		return 1;
	}

	/// <summary>
	/// Returns lineCount, an int written by set_lineCount.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_lineCount(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		CMonGrid obj = (CMonGrid)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name lineCount");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index lineCount on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.lineCount);
		return 1;
	}

	/// <summary>
	/// Returns itemWidth, an int written by set_itemWidth.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_itemWidth(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		CMonGrid obj = (CMonGrid)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name itemWidth");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index itemWidth on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.itemWidth);
		return 1;
	}

	/// <summary>
	/// Returns itemHeight, the int companion of itemWidth.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_itemHeight(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		CMonGrid obj = (CMonGrid)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name itemHeight");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index itemHeight on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.itemHeight);
		return 1;
	}

	/// <summary>
	/// Returns spaceRow, an int written by set_spaceRow.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_spaceRow(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		CMonGrid obj = (CMonGrid)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name spaceRow");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index spaceRow on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.spaceRow);
		return 1;
	}

	/// <summary>
	/// Returns spaceColumn, the int companion of spaceRow.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_spaceColumn(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		CMonGrid obj = (CMonGrid)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name spaceColumn");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index spaceColumn on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.spaceColumn);
		return 1;
	}

	/// <summary>
	/// Returns the itemFileName string as last assigned through set_itemFileName.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_itemFileName(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		CMonGrid obj = (CMonGrid)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name itemFileName");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index itemFileName on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.itemFileName);
		return 1;
	}

	/// <summary>
	/// Returns baseX, an int field; set_baseX truncates fractional input.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_baseX(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		CMonGrid obj = (CMonGrid)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name baseX");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index baseX on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.baseX);
		return 1;
	}

	/// <summary>
	/// Returns baseY, the int companion of baseX.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_baseY(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		CMonGrid obj = (CMonGrid)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name baseY");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index baseY on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.baseY);
		return 1;
	}

	/// <summary>
	/// Returns scale, a float narrowed from the Lua number when it was set.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_scale(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		CMonGrid obj = (CMonGrid)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name scale");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index scale on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.scale);
		return 1;
	}

	/// <summary>
	/// Returns onePage, an int field written by set_onePage.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_onePage(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		CMonGrid obj = (CMonGrid)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name onePage");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index onePage on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.onePage);
		return 1;
	}

	/// <summary>
	/// Returns the grid's lstItems list; no setter callback exists for it in this file.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_lstItems(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		CMonGrid obj = (CMonGrid)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name lstItems");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index lstItems on a nil value");
			}
		}

		// PushObject is used here instead of Push, so the list goes to Lua as a wrapped .NET
		// object rather than through a typed Push overload.
		LuaScriptMgr.PushObject(L,obj.lstItems);
		return 1;
	}

	/// <summary>
	/// Returns the refreshEvent string written by set_refreshEvent.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_refreshEvent(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		CMonGrid obj = (CMonGrid)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name refreshEvent");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index refreshEvent on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.refreshEvent);
		return 1;
	}

	/// <summary>
	/// Returns the className string written by set_className.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_className(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		CMonGrid obj = (CMonGrid)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name className");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index className on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.className);
		return 1;
	}

	/// <summary>
	/// Setter for the extension-type enum; like all setters here it reads the grid from slot 1 and
	/// the new value from slot 3, leaving slot 2 untouched.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_m_eExtendType(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		CMonGrid obj = (CMonGrid)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name m_eExtendType");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index m_eExtendType on a nil value");
			}
		}

		// GetNetObject fetches slot 3 as a CMonGrid.EExtendType object and the cast unboxes it to
		// the enum field type.
		obj.m_eExtendType = (CMonGrid.EExtendType)LuaScriptMgr.GetNetObject(L, 3, typeof(CMonGrid.EExtendType));
		// A setter pushes nothing, so it reports zero results.
		return 0;
	}

	/// <summary>
	/// Assigns createInStart from slot 3 through GetBoolean.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_createInStart(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		CMonGrid obj = (CMonGrid)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name createInStart");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index createInStart on a nil value");
			}
		}

		// GetBoolean reads slot 3 as a C# bool before the assignment.
		obj.createInStart = LuaScriptMgr.GetBoolean(L, 3);
		return 0;
	}

	/// <summary>
	/// Assigns the isCenter flag from slot 3.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_isCenter(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		CMonGrid obj = (CMonGrid)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name isCenter");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index isCenter on a nil value");
			}
		}

		obj.isCenter = LuaScriptMgr.GetBoolean(L, 3);
		return 0;
	}

	/// <summary>
	/// Assigns centerPlace from slot 3.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_centerPlace(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		CMonGrid obj = (CMonGrid)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name centerPlace");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index centerPlace on a nil value");
			}
		}

		// GetVector2 turns the Lua value in slot 3 into a UnityEngine Vector2 before it is stored.
		obj.centerPlace = LuaScriptMgr.GetVector2(L, 3);
		return 0;
	}

	/// <summary>
	/// Assigns xExtendAdd from slot 3 as a bool.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_xExtendAdd(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		CMonGrid obj = (CMonGrid)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name xExtendAdd");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index xExtendAdd on a nil value");
			}
		}

		obj.xExtendAdd = LuaScriptMgr.GetBoolean(L, 3);
		return 0;
	}

	/// <summary>
	/// Assigns yExtendAdd from slot 3 as a bool.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_yExtendAdd(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		CMonGrid obj = (CMonGrid)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name yExtendAdd");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index yExtendAdd on a nil value");
			}
		}

		obj.yExtendAdd = LuaScriptMgr.GetBoolean(L, 3);
		return 0;
	}

	/// <summary>
	/// Assigns autoCreate from slot 3 as a bool.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_autoCreate(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		CMonGrid obj = (CMonGrid)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name autoCreate");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index autoCreate on a nil value");
			}
		}

		obj.autoCreate = LuaScriptMgr.GetBoolean(L, 3);
		return 0;
	}

	/// <summary>
	/// Assigns the background widget reference.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_widgetBack(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		CMonGrid obj = (CMonGrid)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name widgetBack");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index widgetBack on a nil value");
			}
		}

		// GetUnityObject reads slot 3 expecting a UIWidget, and the cast gives the field its
		// declared type.
		obj.widgetBack = (UIWidget)LuaScriptMgr.GetUnityObject(L, 3, typeof(UIWidget));
		return 0;
	}

	/// <summary>
	/// Assigns backDistance from slot 3.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_backDistance(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		CMonGrid obj = (CMonGrid)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name backDistance");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index backDistance on a nil value");
			}
		}

		// GetVector2 converts slot 3 into a Vector2, the same conversion set_centerPlace uses.
		obj.backDistance = LuaScriptMgr.GetVector2(L, 3);
		return 0;
	}

	/// <summary>
	/// Assigns updateOneTimes from a Lua number.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_updateOneTimes(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		CMonGrid obj = (CMonGrid)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name updateOneTimes");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index updateOneTimes on a nil value");
			}
		}

		// The int cast truncates toward zero: 2.9 stores 2 and -2.9 stores -2.
		obj.updateOneTimes = (int)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	/// <summary>
	/// Assigns updateTime from a Lua number.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_updateTime(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		CMonGrid obj = (CMonGrid)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name updateTime");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index updateTime on a nil value");
			}
		}

		// Lua numbers arrive as double and the float cast narrows them, so 0.1 is stored as the
		// nearest float, about 0.100000001.
		obj.updateTime = (float)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	/// <summary>
	/// Assigns the m_strCenterEvent string from slot 3.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_m_strCenterEvent(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		CMonGrid obj = (CMonGrid)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name m_strCenterEvent");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index m_strCenterEvent on a nil value");
			}
		}

		// GetString reads slot 3 as a C# string before assignment.
		obj.m_strCenterEvent = LuaScriptMgr.GetString(L, 3);
		return 0;
	}

	/// <summary>
	/// Assigns the m_strSetDataFinish string from slot 3.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_m_strSetDataFinish(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		CMonGrid obj = (CMonGrid)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name m_strSetDataFinish");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index m_strSetDataFinish on a nil value");
			}
		}

		obj.m_strSetDataFinish = LuaScriptMgr.GetString(L, 3);
		return 0;
	}

	/// <summary>
	/// Assigns sendType from slot 3.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_sendType(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		CMonGrid obj = (CMonGrid)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name sendType");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index sendType on a nil value");
			}
		}

		// GetNetObject fetches slot 3 as a UIButtonColor.SEND_TYPE object and the cast unboxes it,
		// mirroring set_m_eExtendType.
		obj.sendType = (UIButtonColor.SEND_TYPE)LuaScriptMgr.GetNetObject(L, 3, typeof(UIButtonColor.SEND_TYPE));
		return 0;
	}

	/// <summary>
	/// Assigns the parentPanel reference.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_parentPanel(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		CMonGrid obj = (CMonGrid)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name parentPanel");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index parentPanel on a nil value");
			}
		}

		// GetUnityObject reads slot 3 expecting a UIPanel, the same type initShowList takes as its
		// third argument.
		obj.parentPanel = (UIPanel)LuaScriptMgr.GetUnityObject(L, 3, typeof(UIPanel));
		return 0;
	}

	/// <summary>
	/// Assigns offsetSize from a Lua number.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_offsetSize(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		CMonGrid obj = (CMonGrid)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name offsetSize");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index offsetSize on a nil value");
			}
		}

		// Truncates before storing: 4.99 becomes 4.
		obj.offsetSize = (int)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	/// <summary>
	/// Assigns size from a Lua number.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_size(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		CMonGrid obj = (CMonGrid)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name size");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index size on a nil value");
			}
		}

		// The int cast drops any fraction, so 10.8 stores 10 and -0.5 stores 0.
		obj.size = (int)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	/// <summary>
	/// Assigns lineCount from a Lua number.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_lineCount(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		CMonGrid obj = (CMonGrid)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name lineCount");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index lineCount on a nil value");
			}
		}

		// Truncates toward zero: 3.7 stores 3.
		obj.lineCount = (int)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	/// <summary>
	/// Assigns itemWidth from a Lua number.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_itemWidth(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		CMonGrid obj = (CMonGrid)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name itemWidth");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index itemWidth on a nil value");
			}
		}

		// Truncates before storing: 120.6 becomes 120.
		obj.itemWidth = (int)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	/// <summary>
	/// Assigns itemHeight from a Lua number.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_itemHeight(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		CMonGrid obj = (CMonGrid)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name itemHeight");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index itemHeight on a nil value");
			}
		}

		// Truncates like itemWidth: 80.9 stores 80.
		obj.itemHeight = (int)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	/// <summary>
	/// Assigns spaceRow from a Lua number.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_spaceRow(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		CMonGrid obj = (CMonGrid)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name spaceRow");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index spaceRow on a nil value");
			}
		}

		// A fractional spacing such as 5.5 is stored as 5.
		obj.spaceRow = (int)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	/// <summary>
	/// Assigns spaceColumn from a Lua number.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_spaceColumn(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		CMonGrid obj = (CMonGrid)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name spaceColumn");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index spaceColumn on a nil value");
			}
		}

		// Truncates like spaceRow: 7.2 stores 7.
		obj.spaceColumn = (int)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	/// <summary>
	/// Assigns the itemFileName string from slot 3.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_itemFileName(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		CMonGrid obj = (CMonGrid)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name itemFileName");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index itemFileName on a nil value");
			}
		}

		// GetString reads slot 3 as a string, the same conversion the other string setters use.
		obj.itemFileName = LuaScriptMgr.GetString(L, 3);
		return 0;
	}

	/// <summary>
	/// Assigns baseX from a Lua number.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_baseX(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		CMonGrid obj = (CMonGrid)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name baseX");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index baseX on a nil value");
			}
		}

		// Truncates toward zero, so -12.6 stores -12.
		obj.baseX = (int)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	/// <summary>
	/// Assigns baseY from a Lua number.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_baseY(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		CMonGrid obj = (CMonGrid)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name baseY");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index baseY on a nil value");
			}
		}

		// Truncates toward zero, as baseX does: 30.4 stores 30.
		obj.baseY = (int)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	/// <summary>
	/// Assigns scale from a Lua number.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_scale(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		CMonGrid obj = (CMonGrid)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name scale");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index scale on a nil value");
			}
		}

		// Narrows the double to float, as set_updateTime does, so values with many decimal digits
		// lose precision.
		obj.scale = (float)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	/// <summary>
	/// Assigns onePage from a Lua number.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_onePage(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		CMonGrid obj = (CMonGrid)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name onePage");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index onePage on a nil value");
			}
		}

		// Truncates before storing: 6.9 becomes 6.
		obj.onePage = (int)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	/// <summary>
	/// Assigns the refreshEvent string from slot 3.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_refreshEvent(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		CMonGrid obj = (CMonGrid)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name refreshEvent");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index refreshEvent on a nil value");
			}
		}

		// GetString reads slot 3 as a C# string.
		obj.refreshEvent = LuaScriptMgr.GetString(L, 3);
		return 0;
	}

	/// <summary>
	/// Assigns the className string from slot 3.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_className(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		CMonGrid obj = (CMonGrid)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name className");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index className on a nil value");
			}
		}

		obj.className = LuaScriptMgr.GetString(L, 3);
		return 0;
	}

	/// <summary>
	/// Forwards a CBaseRefresh component to the grid's setBaseRefresh.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int setBaseRefresh(IntPtr L)
	{
		// The count includes self, so the colon call grid:setBaseRefresh(r) supplies exactly the
		// two values required.
		LuaScriptMgr.CheckArgsCount(L, 2);
		// Slot 1 must hold the grid itself; this is how every method wrapper below obtains its
		// target.
		CMonGrid obj = (CMonGrid)LuaScriptMgr.GetUnityObjectSelf(L, 1, "CMonGrid");
		// GetUnityObject reads slot 2 expecting a CBaseRefresh before the grid sees it.
		CBaseRefresh arg0 = (CBaseRefresh)LuaScriptMgr.GetUnityObject(L, 2, typeof(CBaseRefresh));
		obj.setBaseRefresh(arg0);
		return 0;
	}

	/// <summary>
	/// Calls recoverObject with no arguments beyond self and returns nothing to Lua.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int recoverObject(IntPtr L)
	{
		// A count of one means only self; passing any extra argument from Lua fails this check.
		LuaScriptMgr.CheckArgsCount(L, 1);
		CMonGrid obj = (CMonGrid)LuaScriptMgr.GetUnityObjectSelf(L, 1, "CMonGrid");
		obj.recoverObject();
		return 0;
	}

	/// <summary>
	/// Calls clearItems with self only and reports zero results.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int clearItems(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		CMonGrid obj = (CMonGrid)LuaScriptMgr.GetUnityObjectSelf(L, 1, "CMonGrid");
		obj.clearItems();
		return 0;
	}

	/// <summary>
	/// Forwards a count taken from slot 2 to delItemCountEnd.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int delItemCountEnd(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		CMonGrid obj = (CMonGrid)LuaScriptMgr.GetUnityObjectSelf(L, 1, "CMonGrid");
		// The count is truncated to int: 3.5 becomes 3.
		int arg0 = (int)LuaScriptMgr.GetNumber(L, 2);
		obj.delItemCountEnd(arg0);
		return 0;
	}

	/// <summary>
	/// Forwards a truncated int count to delItemCountBegin, the begin-side counterpart of
	/// delItemCountEnd.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int delItemCountBegin(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		CMonGrid obj = (CMonGrid)LuaScriptMgr.GetUnityObjectSelf(L, 1, "CMonGrid");
		int arg0 = (int)LuaScriptMgr.GetNumber(L, 2);
		obj.delItemCountBegin(arg0);
		return 0;
	}

	/// <summary>
	/// Forwards a truncated int count to addItemCountEnd.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int addItemCountEnd(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		CMonGrid obj = (CMonGrid)LuaScriptMgr.GetUnityObjectSelf(L, 1, "CMonGrid");
		int arg0 = (int)LuaScriptMgr.GetNumber(L, 2);
		obj.addItemCountEnd(arg0);
		return 0;
	}

	/// <summary>
	/// Forwards a truncated int count to addItemCountBegin.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int addItemCountBegin(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		CMonGrid obj = (CMonGrid)LuaScriptMgr.GetUnityObjectSelf(L, 1, "CMonGrid");
		int arg0 = (int)LuaScriptMgr.GetNumber(L, 2);
		obj.addItemCountBegin(arg0);
		return 0;
	}

	/// <summary>
	/// Forwards an int index from slot 2 to delItemIndex; a value of 2.8 arrives as index 2.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int delItemIndex(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		CMonGrid obj = (CMonGrid)LuaScriptMgr.GetUnityObjectSelf(L, 1, "CMonGrid");
		int arg0 = (int)LuaScriptMgr.GetNumber(L, 2);
		obj.delItemIndex(arg0);
		return 0;
	}

	/// <summary>
	/// The only grid method forwarded here that hands a value back to Lua.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int getItemByIndex(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		CMonGrid obj = (CMonGrid)LuaScriptMgr.GetUnityObjectSelf(L, 1, "CMonGrid");
		int arg0 = (int)LuaScriptMgr.GetNumber(L, 2);
		// The index from slot 2 is truncated to int, then the grid returns the GameObject for it.
		UnityEngine.GameObject o = obj.getItemByIndex(arg0);
		// The GameObject is pushed and reported as one result.
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	/// <summary>
	/// Forwards an int index from slot 2 to addItemIndex.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int addItemIndex(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		CMonGrid obj = (CMonGrid)LuaScriptMgr.GetUnityObjectSelf(L, 1, "CMonGrid");
		int arg0 = (int)LuaScriptMgr.GetNumber(L, 2);
		obj.addItemIndex(arg0);
		return 0;
	}

	/// <summary>
	/// Calls updateAllItemPlace with self only.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int updateAllItemPlace(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		CMonGrid obj = (CMonGrid)LuaScriptMgr.GetUnityObjectSelf(L, 1, "CMonGrid");
		obj.updateAllItemPlace();
		return 0;
	}

	/// <summary>
	/// Calls initData with self only.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int initData(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		CMonGrid obj = (CMonGrid)LuaScriptMgr.GetUnityObjectSelf(L, 1, "CMonGrid");
		obj.initData();
		return 0;
	}

	/// <summary>
	/// Calls resetSize with self only.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int resetSize(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		CMonGrid obj = (CMonGrid)LuaScriptMgr.GetUnityObjectSelf(L, 1, "CMonGrid");
		obj.resetSize();
		return 0;
	}

	/// <summary>
	/// Calls resetAll with self only.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int resetAll(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		CMonGrid obj = (CMonGrid)LuaScriptMgr.GetUnityObjectSelf(L, 1, "CMonGrid");
		obj.resetAll();
		return 0;
	}

	/// <summary>
	/// Calls resetPlace with self only.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int resetPlace(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		CMonGrid obj = (CMonGrid)LuaScriptMgr.GetUnityObjectSelf(L, 1, "CMonGrid");
		obj.resetPlace();
		return 0;
	}

	/// <summary>
	/// Forwards an array of arbitrary values to refreshView.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int refreshView(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		CMonGrid obj = (CMonGrid)LuaScriptMgr.GetUnityObjectSelf(L, 1, "CMonGrid");
		// GetArrayObject<object> converts the Lua value in slot 2 into an object array, which
		// becomes refreshView's single argument.
		object[] arg0 = LuaScriptMgr.GetArrayObject<object>(L, 2);
		obj.refreshView(arg0);
		return 0;
	}

	/// <summary>
	/// Forwards a string to changeLoadFile.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int changeLoadFile(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		CMonGrid obj = (CMonGrid)LuaScriptMgr.GetUnityObjectSelf(L, 1, "CMonGrid");
		// GetLuaString reads the string argument from slot 2.
		string arg0 = LuaScriptMgr.GetLuaString(L, 2);
		obj.changeLoadFile(arg0);
		return 0;
	}

	/// <summary>
	/// Forwards an int from slot 2 to addToCount; 1.9 arrives as 1.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int addToCount(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		CMonGrid obj = (CMonGrid)LuaScriptMgr.GetUnityObjectSelf(L, 1, "CMonGrid");
		int arg0 = (int)LuaScriptMgr.GetNumber(L, 2);
		obj.addToCount(arg0);
		return 0;
	}

	/// <summary>
	/// Calls center with self only.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int center(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		CMonGrid obj = (CMonGrid)LuaScriptMgr.GetUnityObjectSelf(L, 1, "CMonGrid");
		obj.center();
		return 0;
	}

	/// <summary>
	/// Calls updateBackSize with self only.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int updateBackSize(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		CMonGrid obj = (CMonGrid)LuaScriptMgr.GetUnityObjectSelf(L, 1, "CMonGrid");
		obj.updateBackSize();
		return 0;
	}

	/// <summary>
	/// Calls initWrapContent with self only.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int initWrapContent(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		CMonGrid obj = (CMonGrid)LuaScriptMgr.GetUnityObjectSelf(L, 1, "CMonGrid");
		obj.initWrapContent();
		return 0;
	}

	/// <summary>
	/// Calls updateView with self only.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int updateView(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		CMonGrid obj = (CMonGrid)LuaScriptMgr.GetUnityObjectSelf(L, 1, "CMonGrid");
		obj.updateView();
		return 0;
	}

	/// <summary>
	/// Forwards a GameObject to onCenter.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int onCenter(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		CMonGrid obj = (CMonGrid)LuaScriptMgr.GetUnityObjectSelf(L, 1, "CMonGrid");
		// GetUnityObject reads slot 2 expecting a GameObject.
		UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaScriptMgr.GetUnityObject(L, 2, typeof(UnityEngine.GameObject));
		obj.onCenter(arg0);
		return 0;
	}

	/// <summary>
	/// Forwards an int index from slot 2 to centerIndex; fractional input is truncated.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int centerIndex(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		CMonGrid obj = (CMonGrid)LuaScriptMgr.GetUnityObjectSelf(L, 1, "CMonGrid");
		int arg0 = (int)LuaScriptMgr.GetNumber(L, 2);
		obj.centerIndex(arg0);
		return 0;
	}

	/// <summary>
	/// The one wrapper taking two arguments besides self, so a Lua call must pass them in this
	/// order: the UIScrollView, then the UIPanel.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int initShowList(IntPtr L)
	{
		// Three values are required: the grid, the scroll view and the panel.
		LuaScriptMgr.CheckArgsCount(L, 3);
		CMonGrid obj = (CMonGrid)LuaScriptMgr.GetUnityObjectSelf(L, 1, "CMonGrid");
		UIScrollView arg0 = (UIScrollView)LuaScriptMgr.GetUnityObject(L, 2, typeof(UIScrollView));
		UIPanel arg1 = (UIPanel)LuaScriptMgr.GetUnityObject(L, 3, typeof(UIPanel));
		obj.initShowList(arg0,arg1);
		return 0;
	}

	/// <summary>
	/// Calls showCountSizeList with self only.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int showCountSizeList(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		CMonGrid obj = (CMonGrid)LuaScriptMgr.GetUnityObjectSelf(L, 1, "CMonGrid");
		obj.showCountSizeList();
		return 0;
	}

	/// <summary>
	/// Calls updateShowList with self only.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int updateShowList(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		CMonGrid obj = (CMonGrid)LuaScriptMgr.GetUnityObjectSelf(L, 1, "CMonGrid");
		obj.updateShowList();
		return 0;
	}

	/// <summary>
	/// Backs the __eq metamethod registered above and pushes the comparison as one boolean result.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Lua_Eq(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		// The as operator yields null for anything that is not a UnityEngine.Object, so two such
		// values compare equal.
		UnityEngine.Object obj1 = LuaScriptMgr.GetLuaObject(L, 1) as UnityEngine.Object;
		UnityEngine.Object obj2 = LuaScriptMgr.GetLuaObject(L, 2) as UnityEngine.Object;
		// Both operands are typed as UnityEngine.Object, so Unity's overloaded == applies, which
		// also treats a destroyed object as equal to null.
		bool o = obj1 == obj2;
		LuaScriptMgr.Push(L, o);
		return 1;
	}
}
