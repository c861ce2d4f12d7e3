/*
 * Exposes the C# type CPlayerStep to Lua scripts through LuaInterface. Register builds tables of
 * Lua-visible methods and fields and passes them to LuaScriptMgr.RegisterLib under the name
 * "CPlayerStep", so it must run before any script uses that name. Each static callback takes the
 * Lua state L, reads its arguments from the Lua stack, acts on the C# object and pushes any
 * result. It returns the number of values it pushed. The field accessors all check for a missing
 * object in the same way before reading or writing.
 */
using System;
using LuaInterface;

public class CPlayerStepWrap
{
	public CPlayerStepWrap()
	{
		
	}

	/// <summary>
	/// Cached once so that GetClassType can push the type without calling typeof on each call.
	/// </summary>
	static System.Type classType = typeof(CPlayerStep);

	public static void Register(System.IntPtr L) {
		// Maps each Lua-side name to its callback. Lua's "New" constructor is served by
		// _CreateCPlayerStep.
		LuaMethod[] regs = new LuaMethod[]{
			new LuaMethod("getInstance", getInstance),
			new LuaMethod("setAvatar", setAvatar),
			new LuaMethod("onUpdate", onUpdate),
			new LuaMethod("release", release),
			new LuaMethod("New", _CreateCPlayerStep),
			new LuaMethod("GetClassType", GetClassType),
		};

		// Pairs each exposed member with a getter and a setter. Reads and writes of these names
		// from Lua are routed through the callbacks below.
		LuaField[] fields = new LuaField[]{
			new LuaField("m_fTimeDeltaPreStep", get_m_fTimeDeltaPreStep, set_m_fTimeDeltaPreStep),
			new LuaField("m_fStepCountPreSend", get_m_fStepCountPreSend, set_m_fStepCountPreSend),
			new LuaField("m_strLuaEventID", get_m_strLuaEventID, set_m_strLuaEventID),
			new LuaField("IsActive", get_IsActive, set_IsActive),
		};

		LuaScriptMgr.RegisterLib(L, "CPlayerStep", typeof(CPlayerStep), regs, fields, typeof(object));
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateCPlayerStep(IntPtr L) {
		// The constructor accepts only an empty argument list. Any other count raises a Lua error
		// instead of creating an object.
		int count = LuaDLL.lua_gettop(L);

		if (count == 0)
		{
			CPlayerStep obj = new CPlayerStep();
			LuaScriptMgr.PushObject(L, obj);
			// One value, the new object, is left on the stack for Lua.
			return 1;
		}
		else
		{
			LuaDLL.luaL_error(L, "invalid arguments to method: CPlayerStep.New");
		}

		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetClassType(IntPtr L) {
		LuaScriptMgr.Push(L, classType);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_m_fTimeDeltaPreStep(IntPtr L) {
		// Stack slot 1 holds the object being indexed. If it yields no CPlayerStep, a Lua table
		// gets "unknown member name" and any other value gets the nil-index message.
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		CPlayerStep obj = (CPlayerStep)o;
		if(obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);
			if (types == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name m_fTimeDeltaPreStep");
			else
				LuaDLL.luaL_error(L, "attempt to index m_fTimeDeltaPreStep on a nil value");
		}
		// Pushes the current field value and reports one result.
		LuaScriptMgr.Push(L, obj.m_fTimeDeltaPreStep);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_m_fStepCountPreSend(IntPtr L) {
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		CPlayerStep obj = (CPlayerStep)o;
		if(obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);
			if (types == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name m_fStepCountPreSend");
			else
				LuaDLL.luaL_error(L, "attempt to index m_fStepCountPreSend on a nil value");
		}
		LuaScriptMgr.Push(L, obj.m_fStepCountPreSend);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_m_strLuaEventID(IntPtr L) {
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		CPlayerStep obj = (CPlayerStep)o;
		if(obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);
			if (types == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name m_strLuaEventID");
			else
				LuaDLL.luaL_error(L, "attempt to index m_strLuaEventID on a nil value");
		}
		LuaScriptMgr.Push(L, obj.m_strLuaEventID);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_IsActive(IntPtr L) {
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		CPlayerStep obj = (CPlayerStep)o;
		if(obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);
			if (types == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name IsActive");
			else
				LuaDLL.luaL_error(L, "attempt to index IsActive on a nil value");
		}
		LuaScriptMgr.Push(L, obj.IsActive);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_m_fTimeDeltaPreStep(IntPtr L) {
		// Setters use the same slot-1 lookup and error messages as the getters.
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		CPlayerStep obj = (CPlayerStep)o;
		if (obj == null) {
			LuaTypes types = LuaDLL.lua_type(L, 1);
			if (types == LuaTypes.LUA_TTABLE) {
				LuaDLL.luaL_error(L, "unknown member name m_fTimeDeltaPreStep");
			}
			else {
				LuaDLL.luaL_error(L, "attempt to index m_fTimeDeltaPreStep on a nil value");
			}
		}
		// The new value is read from slot 3, and slot 2 is not read here. GetNumber's result is
		// narrowed to float, so precision beyond float is lost.
		obj.m_fTimeDeltaPreStep = (float)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_m_fStepCountPreSend(IntPtr L) {
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		CPlayerStep obj = (CPlayerStep)o;
		if (obj == null) {
			LuaTypes types = LuaDLL.lua_type(L, 1);
			if (types == LuaTypes.LUA_TTABLE) {
				LuaDLL.luaL_error(L, "unknown member name m_fStepCountPreSend");
			}
			else {
				LuaDLL.luaL_error(L, "attempt to index m_fStepCountPreSend on a nil value");
			}
		}
		obj.m_fStepCountPreSend = (float)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_m_strLuaEventID(IntPtr L) {
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		CPlayerStep obj = (CPlayerStep)o;
		if (obj == null) {
			LuaTypes types = LuaDLL.lua_type(L, 1);
			if (types == LuaTypes.LUA_TTABLE) {
				LuaDLL.luaL_error(L, "unknown member name m_strLuaEventID");
			}
			else {
				LuaDLL.luaL_error(L, "attempt to index m_strLuaEventID on a nil value");
			}
		}
		// The string at slot 3 is stored as it is returned by GetString.
		obj.m_strLuaEventID = LuaScriptMgr.GetString(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_IsActive(IntPtr L) {
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		CPlayerStep obj = (CPlayerStep)o;
		if (obj == null) {
			LuaTypes types = LuaDLL.lua_type(L, 1);
			if (types == LuaTypes.LUA_TTABLE) {
				LuaDLL.luaL_error(L, "unknown member name IsActive");
			}
			else {
				LuaDLL.luaL_error(L, "attempt to index IsActive on a nil value");
			}
		}
		// Slot 3 is converted with GetBoolean before assignment. The setter pushes nothing, so it
		// returns 0.
		obj.IsActive = LuaScriptMgr.GetBoolean(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int getInstance(IntPtr L) {
		// Takes no Lua arguments and pushes whatever object CPlayerStep.getInstance returns.
		LuaScriptMgr.CheckArgsCount(L, 0);
		CPlayerStep o = CPlayerStep.getInstance();
		LuaScriptMgr.PushObject(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int setAvatar(IntPtr L) {
		// Expects exactly two arguments: the CPlayerStep at slot 1, fetched by GetNetObjectSelf,
		// and the avatar at slot 2, fetched as a Unity object of type CAvatar.
		LuaScriptMgr.CheckArgsCount(L, 2);
		CPlayerStep obj = (CPlayerStep)LuaScriptMgr.GetNetObjectSelf(L, 1, "CPlayerStep");
		CAvatar arg0 = (CAvatar)LuaScriptMgr.GetUnityObject(L, 2, typeof(CAvatar));
		obj.setAvatar(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int onUpdate(IntPtr L) {
		// Only the object itself is passed. The call pushes nothing, so it reports zero results.
		LuaScriptMgr.CheckArgsCount(L, 1);
		CPlayerStep obj = (CPlayerStep)LuaScriptMgr.GetNetObjectSelf(L, 1, "CPlayerStep");
		obj.onUpdate();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int release(IntPtr L) {
		// Same single-argument pattern as onUpdate, forwarding to CPlayerStep.release on the
		// object at slot 1.
		LuaScriptMgr.CheckArgsCount(L, 1);
		CPlayerStep obj = (CPlayerStep)LuaScriptMgr.GetNetObjectSelf(L, 1, "CPlayerStep");
		obj.release();
		return 0;
	}
}
