/*
 * Exposes the AvatarMotion class to Lua scripts. Register builds a table of method callbacks and a
 * table of field getters and setters, then hands both to LuaScriptMgr.RegisterLib under the global
 * name AvatarMotion. Lua can reach none of these callbacks on a state until Register has run on
 * it. Each callback takes the receiver from stack slot 1 and converts the remaining slots to C#
 * values. It then calls the matching AvatarMotion member and returns how many results it pushed
 * back to Lua. Overloaded methods choose a form by argument count and, for setDriveType and
 * setTurn, by argument types; Lua functions passed as events are wrapped in EVENT_ELEMENT
 * delegates that call back into Lua later.
 */
using System;
using LuaInterface;

public class AvatarMotionWrap
{
	/// <summary>
	/// Only the quoted strings are visible to Lua, so renaming a C# callback here has no effect on
	/// scripts, but changing a string breaks every script that uses the old name.
	/// </summary>
	public static void Register(IntPtr L)
	{
           // Each entry binds one Lua name to one static callback below; New is the constructor
           // entry and maps to _CreateAvatarMotion rather than to a member of AvatarMotion.
           LuaMethod[] regs = new LuaMethod[] 
           {
              new LuaMethod("setModel", setModel),
              new LuaMethod("setCharacter", setCharacter),
              new LuaMethod("setCharacterController", setCharacterController),
              new LuaMethod("setActive", setActive),
              new LuaMethod("checkMoveStop", checkMoveStop),
              new LuaMethod("checkTurnStop", checkTurnStop),
              new LuaMethod("setDriveType", setDriveType),
              new LuaMethod("setSlideSpeed", setSlideSpeed),
              new LuaMethod("setRunSpeed", setRunSpeed),
              new LuaMethod("setDirectionOfRun", setDirectionOfRun),
              new LuaMethod("setDirectionOfSlide", setDirectionOfSlide),
              new LuaMethod("setRun", setRun),
              new LuaMethod("setRunPoint", setRunPoint),
              new LuaMethod("setRunPointEnd", setRunPointEnd),
              new LuaMethod("setDestination", setDestination),
              new LuaMethod("setMoveTo", setMoveTo),
              new LuaMethod("setMotionRun", setMotionRun),
              new LuaMethod("turnToPoint", turnToPoint),
              new LuaMethod("setMotionSlide", setMotionSlide),
              new LuaMethod("setStayOfRun", setStayOfRun),
              new LuaMethod("setStayOfSlide", setStayOfSlide),
              new LuaMethod("setTrack", setTrack),
              new LuaMethod("setStay", setStay),
              new LuaMethod("setTurn", setTurn),
              new LuaMethod("setAngleDesireY", setAngleDesireY),
              new LuaMethod("setPosition", setPosition),
              new LuaMethod("setLockTurn", setLockTurn),
              new LuaMethod("reset", reset),
              new LuaMethod("onUpdate", onUpdate),
              new LuaMethod("release", release),
              new LuaMethod("New", _CreateAvatarMotion),
              new LuaMethod("GetClassType", GetClassType),
           };

           // Each field pairs a getter with a setter; IsMoveStop, IsSlowing and IsTurnTo are given
           // null setters, so only reading them from Lua is wired up here.
           LuaField[] fields = new LuaField[] 
           {
              new LuaField("deltaSlowDown", get_deltaSlowDown, set_deltaSlowDown),
              new LuaField("speedSlowDown", get_speedSlowDown, set_speedSlowDown),
              new LuaField("speedTurn", get_speedTurn, set_speedTurn),
              new LuaField("speedSlide", get_speedSlide, set_speedSlide),
              new LuaField("speedMove", get_speedMove, set_speedMove),
              new LuaField("IsActive", get_IsActive, set_IsActive),
              new LuaField("IsMoveStop", get_IsMoveStop, null),
              new LuaField("IsSlowing", get_IsSlowing, null),
              new LuaField("IsTurnTo", get_IsTurnTo, null),
              new LuaField("distanceBounds", get_distanceBounds, set_distanceBounds),
           };

           // Both arrays are passed in the state they were built, so any method or field added to
           // AvatarMotion stays out of reach from Lua until it is listed above.
           LuaScriptMgr.RegisterLib(L, "AvatarMotion", typeof(AvatarMotion), regs, fields, typeof(object));
	}

    /// <summary>
    /// Held once for the class and returned by GetClassType, so each Lua call receives the same
    /// Type object.
    /// </summary>
    static Type classType = typeof(AvatarMotion);

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateAvatarMotion(IntPtr L)
	{
		// lua_gettop gives the number of values on the stack, which is the number of arguments Lua
		// passed.
		int count = LuaDLL.lua_gettop(L);

        // Only the zero-argument form exists; AvatarMotion.New(x) with any argument goes to the
        // error branch.
        if (count == 0)
        {
            AvatarMotion obj = new AvatarMotion();
			// The new instance is handed to Lua, and returning 1 tells Lua that one result, this
			// object, is on the stack.
			LuaScriptMgr.PushObject(L, obj);
			return 1;
        }
		else
		{
			// luaL_error raises a Lua error in the calling script with this message.
			LuaDLL.luaL_error(L, "invalid arguments to method: AvatarMotion.New");
			return 0;
		}
	}

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int GetClassType(IntPtr L)
    {
        // One result: the cached Type for AvatarMotion.
        LuaScriptMgr.Push(L, classType);
        return 1;
    }

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_deltaSlowDown(IntPtr L)
    {
        // Slot 1 holds the value the member was read from; nil there gives a null object, and the
        // cast keeps null as null.
        object o = LuaScriptMgr.GetLuaObject(L, 1);
        AvatarMotion obj = (AvatarMotion)o;
		
		// A null object becomes a Lua error instead of reaching the field access below; luaL_error
		// raises the error, so the push is only reached with a real object.
		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);
			
			// The wording depends on what slot 1 held: a table gets the unknown-member message,
			// anything else the nil-index message, even though both produce the same null object.
			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name deltaSlowDown");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index deltaSlowDown on a nil value");
			}
		}

		// Push converts the value for Lua, and the return of 1 reports that single result.
		LuaScriptMgr.Push(L, obj.deltaSlowDown);
		return 1;
    }

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_speedSlowDown(IntPtr L)
    {
        // Same null check and error wording as get_deltaSlowDown, with speedSlowDown named in both
        // messages.
        object o = LuaScriptMgr.GetLuaObject(L, 1);
        AvatarMotion obj = (AvatarMotion)o;
		
		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);
			
			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name speedSlowDown");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index speedSlowDown on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.speedSlowDown);
		return 1;
    }

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_speedTurn(IntPtr L)
    {
        // Same pattern: slot 1 is checked for null before speedTurn is read.
        object o = LuaScriptMgr.GetLuaObject(L, 1);
        AvatarMotion obj = (AvatarMotion)o;
		
		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);
			
			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name speedTurn");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index speedTurn on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.speedTurn);
		return 1;
    }

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_speedSlide(IntPtr L)
    {
        // Same pattern for speedSlide.
        object o = LuaScriptMgr.GetLuaObject(L, 1);
        AvatarMotion obj = (AvatarMotion)o;
		
		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);
			
			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name speedSlide");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index speedSlide on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.speedSlide);
		return 1;
    }

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_speedMove(IntPtr L)
    {
        // Same pattern for speedMove.
        object o = LuaScriptMgr.GetLuaObject(L, 1);
        AvatarMotion obj = (AvatarMotion)o;
		
		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);
			
			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name speedMove");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index speedMove on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.speedMove);
		return 1;
    }

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_IsActive(IntPtr L)
    {
        // Same pattern for IsActive, which also has a setter below.
        object o = LuaScriptMgr.GetLuaObject(L, 1);
        AvatarMotion obj = (AvatarMotion)o;
		
		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);
			
			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name IsActive");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index IsActive on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.IsActive);
		return 1;
    }

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_IsMoveStop(IntPtr L)
    {
        // IsMoveStop is registered without a setter, so this getter is the only field access Lua
        // has to it; checkMoveStop is registered separately as a method call.
        object o = LuaScriptMgr.GetLuaObject(L, 1);
        AvatarMotion obj = (AvatarMotion)o;
		
		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);
			
			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name IsMoveStop");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index IsMoveStop on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.IsMoveStop);
		return 1;
    }

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_IsSlowing(IntPtr L)
    {
        // Read-only field like IsMoveStop; same null check before IsSlowing is read.
        object o = LuaScriptMgr.GetLuaObject(L, 1);
        AvatarMotion obj = (AvatarMotion)o;
		
		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);
			
			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name IsSlowing");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index IsSlowing on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.IsSlowing);
		return 1;
    }

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_IsTurnTo(IntPtr L)
    {
        // Read-only field like IsMoveStop; same null check before IsTurnTo is read.
        object o = LuaScriptMgr.GetLuaObject(L, 1);
        AvatarMotion obj = (AvatarMotion)o;
		
		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);
			
			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name IsTurnTo");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index IsTurnTo on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.IsTurnTo);
		return 1;
    }

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_distanceBounds(IntPtr L)
    {
        // Same pattern for distanceBounds.
        object o = LuaScriptMgr.GetLuaObject(L, 1);
        AvatarMotion obj = (AvatarMotion)o;
		
		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);
			
			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name distanceBounds");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index distanceBounds on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.distanceBounds);
		return 1;
    }

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int set_deltaSlowDown(IntPtr L)
    {
        // Setters share the getters' null check and messages, so an assignment on nil reports the
        // same way a read does.
        object o = LuaScriptMgr.GetLuaObject(L, 1);
        AvatarMotion obj = (AvatarMotion)o;
		
		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);
			
			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name deltaSlowDown");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index deltaSlowDown on a nil value");
			}
		}

        // The new value is read from slot 3, and slot 2 is not read here; GetNumber yields a
        // double that is narrowed to float, so a Lua 0.1 is stored as the nearest float, about
        // 0.100000001.
        obj.deltaSlowDown = (float)LuaScriptMgr.GetNumber(L, 3);
		// An assignment returns no values to Lua.
		return 0;
    }

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int set_speedSlowDown(IntPtr L)
    {
        object o = LuaScriptMgr.GetLuaObject(L, 1);
        AvatarMotion obj = (AvatarMotion)o;
		
		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);
			
			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name speedSlowDown");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index speedSlowDown on a nil value");
			}
		}

        // Slot 3 is narrowed to float for speedSlowDown, as in set_deltaSlowDown.
        obj.speedSlowDown = (float)LuaScriptMgr.GetNumber(L, 3);
		return 0;
    }

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int set_speedTurn(IntPtr L)
    {
        object o = LuaScriptMgr.GetLuaObject(L, 1);
        AvatarMotion obj = (AvatarMotion)o;
		
		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);
			
			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name speedTurn");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index speedTurn on a nil value");
			}
		}

        // Slot 3 is narrowed to float for speedTurn.
        obj.speedTurn = (float)LuaScriptMgr.GetNumber(L, 3);
		return 0;
    }

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int set_speedSlide(IntPtr L)
    {
        object o = LuaScriptMgr.GetLuaObject(L, 1);
        AvatarMotion obj = (AvatarMotion)o;
		
		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);
			
			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name speedSlide");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index speedSlide on a nil value");
			}
		}

        // Slot 3 is narrowed to float for speedSlide.
        obj.speedSlide = (float)LuaScriptMgr.GetNumber(L, 3);
		return 0;
    }

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int set_speedMove(IntPtr L)
    {
        object o = LuaScriptMgr.GetLuaObject(L, 1);
        AvatarMotion obj = (AvatarMotion)o;
		
		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);
			
			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name speedMove");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index speedMove on a nil value");
			}
		}

        // Slot 3 is narrowed to float for speedMove.
        obj.speedMove = (float)LuaScriptMgr.GetNumber(L, 3);
		return 0;
    }

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int set_IsActive(IntPtr L)
    {
        object o = LuaScriptMgr.GetLuaObject(L, 1);
        AvatarMotion obj = (AvatarMotion)o;
		
		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);
			
			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name IsActive");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index IsActive on a nil value");
			}
		}

        // This assigns the IsActive member directly; the registered setActive method calls
        // AvatarMotion.setActive instead.
        obj.IsActive = LuaScriptMgr.GetBoolean(L, 3);
		return 0;
    }

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int set_distanceBounds(IntPtr L)
    {
        object o = LuaScriptMgr.GetLuaObject(L, 1);
        AvatarMotion obj = (AvatarMotion)o;
		
		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);
			
			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name distanceBounds");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index distanceBounds on a nil value");
			}
		}

        // Slot 3 is narrowed to float for distanceBounds.
        obj.distanceBounds = (float)LuaScriptMgr.GetNumber(L, 3);
		return 0;
    }

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int setModel(IntPtr L)
	{
		// CheckArgsCount is given 2: the receiver in slot 1 plus the model in slot 2; a dot call
		// that omits the receiver supplies only one.
		LuaScriptMgr.CheckArgsCount(L, 2);
		// Slot 1 is the receiver, which is the AvatarMotion the colon call was made on.
		AvatarMotion obj = (AvatarMotion)LuaScriptMgr.GetNetObjectSelf(L, 1, "AvatarMotion");
		// GetUnityObject with typeof(GameObject) converts slot 2 into the object passed to
		// setModel.
		UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaScriptMgr.GetUnityObject(L, 2, typeof(UnityEngine.GameObject));
		obj.setModel(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int setCharacter(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		AvatarMotion obj = (AvatarMotion)LuaScriptMgr.GetNetObjectSelf(L, 1, "AvatarMotion");
		// Same shape as setModel, with the GameObject forwarded to setCharacter.
		UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaScriptMgr.GetUnityObject(L, 2, typeof(UnityEngine.GameObject));
		obj.setCharacter(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int setCharacterController(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		AvatarMotion obj = (AvatarMotion)LuaScriptMgr.GetNetObjectSelf(L, 1, "AvatarMotion");
		// Slot 2 is converted as a CharacterController, not a GameObject.
		UnityEngine.CharacterController arg0 = (UnityEngine.CharacterController)LuaScriptMgr.GetUnityObject(L, 2, typeof(UnityEngine.CharacterController));
		obj.setCharacterController(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int setActive(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		AvatarMotion obj = (AvatarMotion)LuaScriptMgr.GetNetObjectSelf(L, 1, "AvatarMotion");
		// Slot 2 is read as a boolean.
		System.Boolean arg0 = LuaScriptMgr.GetBoolean(L, 2);
		obj.setActive(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int checkMoveStop(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		AvatarMotion obj = (AvatarMotion)LuaScriptMgr.GetNetObjectSelf(L, 1, "AvatarMotion");
		// The boolean from checkMoveStop is pushed, and the return of 1 tells Lua it gets that one
		// value.
		System.Boolean o = obj.checkMoveStop();
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int checkTurnStop(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		AvatarMotion obj = (AvatarMotion)LuaScriptMgr.GetNetObjectSelf(L, 1, "AvatarMotion");
		// Same as checkMoveStop, for the turn state.
		System.Boolean o = obj.checkTurnStop();
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int setDriveType(IntPtr L)
	{
		int count = LuaDLL.lua_gettop(L);

        // Both overloads take two values, so types decide: a string in slot 2 is tried first and
        // goes to the string overload, and otherwise slot 2 is checked as a DRIVE_TYPE value.
        // Reordering these checks changes which overload a value matching both would reach.
        if (count == 2 && LuaScriptMgr.CheckTypes(L, 1, typeof(AvatarMotion), typeof(System.String)))
        {
			AvatarMotion obj = (AvatarMotion)LuaScriptMgr.GetNetObjectSelf(L, 1, "AvatarMotion");
			System.String arg0 = LuaScriptMgr.GetString(L, 2);
			obj.setDriveType(arg0);
			return 0;
        }
		else if (count == 2 && LuaScriptMgr.CheckTypes(L, 1, typeof(AvatarMotion), typeof(AvatarMotion.DRIVE_TYPE)))
		{
			AvatarMotion obj = (AvatarMotion)LuaScriptMgr.GetNetObjectSelf(L, 1, "AvatarMotion");
			// GetLuaObject returns the enum boxed as object, and the cast unboxes it.
			AvatarMotion.DRIVE_TYPE arg0 = (AvatarMotion.DRIVE_TYPE)LuaScriptMgr.GetLuaObject(L, 2);
			obj.setDriveType(arg0);
			return 0;
		}
		else 
		{
			// Reached for any count other than 2, or when slot 2 matches neither type.
			LuaDLL.luaL_error(L, "invalid arguments to method: AvatarMotion.setDriveType");
			return 0;
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int setSlideSpeed(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		AvatarMotion obj = (AvatarMotion)LuaScriptMgr.GetNetObjectSelf(L, 1, "AvatarMotion");
		// The Lua number is narrowed from double to float before the call.
		System.Single arg0 = (float)LuaScriptMgr.GetNumber(L, 2);
		obj.setSlideSpeed(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int setRunSpeed(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		AvatarMotion obj = (AvatarMotion)LuaScriptMgr.GetNetObjectSelf(L, 1, "AvatarMotion");
		System.Single arg0 = (float)LuaScriptMgr.GetNumber(L, 2);
		obj.setRunSpeed(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int setDirectionOfRun(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		AvatarMotion obj = (AvatarMotion)LuaScriptMgr.GetNetObjectSelf(L, 1, "AvatarMotion");
		// GetVector3 converts slot 2 into the Vector3 passed as the direction.
		UnityEngine.Vector3 arg0 = LuaScriptMgr.GetVector3(L, 2);
		obj.setDirectionOfRun(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int setDirectionOfSlide(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		AvatarMotion obj = (AvatarMotion)LuaScriptMgr.GetNetObjectSelf(L, 1, "AvatarMotion");
		// Same conversion as setDirectionOfRun, forwarded to the slide variant.
		UnityEngine.Vector3 arg0 = LuaScriptMgr.GetVector3(L, 2);
		obj.setDirectionOfSlide(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int setRun(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		AvatarMotion obj = (AvatarMotion)LuaScriptMgr.GetNetObjectSelf(L, 1, "AvatarMotion");
		// Slot 2 becomes the Vector3 for setRun.
		UnityEngine.Vector3 arg0 = LuaScriptMgr.GetVector3(L, 2);
		obj.setRun(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int setRunPoint(IntPtr L)
	{
		int count = LuaDLL.lua_gettop(L);

        // Only the argument count picks the form: 2 passes the point, 3 adds an event, and 4 adds
        // an event and an extra value; slots 3 and 4 get no type check before conversion.
        if (count == 2)
        {
			AvatarMotion obj = (AvatarMotion)LuaScriptMgr.GetNetObjectSelf(L, 1, "AvatarMotion");
			UnityEngine.Vector3 arg0 = LuaScriptMgr.GetVector3(L, 2);
			obj.setRunPoint(arg0);
			return 0;
        }
		else if (count == 3)
		{
			AvatarMotion obj = (AvatarMotion)LuaScriptMgr.GetNetObjectSelf(L, 1, "AvatarMotion");
			UnityEngine.Vector3 arg0 = LuaScriptMgr.GetVector3(L, 2);
			EVENT_ELEMENT arg1 = null;
			// Slot 3 may hold a C# EVENT_ELEMENT or a plain Lua function, and its Lua type decides
			// how arg1 is built.
			LuaTypes funcType2 = LuaDLL.lua_type(L, 3);
			
			if (funcType2 != LuaTypes.LUA_TFUNCTION)
			{
				 // Any value that is not a function, including a delegate already on the C# side,
				 // is converted with GetNetObject and cast to EVENT_ELEMENT.
				 arg1 = (EVENT_ELEMENT)LuaScriptMgr.GetNetObject(L, 3, typeof(EVENT_ELEMENT));
			}
			else
			{
				 // A Lua function is wrapped in a new EVENT_ELEMENT lambda that captures func and
				 // L. It can therefore run after this callback has returned, whenever AvatarMotion
				 // invokes it.
				 LuaFunction func = LuaScriptMgr.GetLuaFunction(L, 3);
				 arg1 = (param0) => 
				 {
					// BeginPCall saves the stack top, the single event argument is pushed, and
					// PCall runs the Lua function; EndPCall uses the saved top to restore the
					// stack, and any values the Lua function returns are not read.
					int top = func.BeginPCall();
					LuaScriptMgr.PushVarObject(L, param0);
					func.PCall(top, 1);
					func.EndPCall(top);
				 };
			}

			obj.setRunPoint(arg0,arg1);
			return 0;
		}
		else if (count == 4)
		{
			AvatarMotion obj = (AvatarMotion)LuaScriptMgr.GetNetObjectSelf(L, 1, "AvatarMotion");
			UnityEngine.Vector3 arg0 = LuaScriptMgr.GetVector3(L, 2);
			EVENT_ELEMENT arg1 = null;
			LuaTypes funcType2 = LuaDLL.lua_type(L, 3);
			
			if (funcType2 != LuaTypes.LUA_TFUNCTION)
			{
				 // Same conversion as the three-argument form.
				 arg1 = (EVENT_ELEMENT)LuaScriptMgr.GetNetObject(L, 3, typeof(EVENT_ELEMENT));
			}
			else
			{
				 // Same wrapping as the three-argument form; each call of setRunPoint builds its
				 // own wrapper.
				 LuaFunction func = LuaScriptMgr.GetLuaFunction(L, 3);
				 arg1 = (param0) => 
				 {
					int top = func.BeginPCall();
					LuaScriptMgr.PushVarObject(L, param0);
					func.PCall(top, 1);
					func.EndPCall(top);
				 };
			}

			// GetVarObject takes slot 4 with no target type, and it is forwarded unchanged as the
			// third argument.
			object arg2 = LuaScriptMgr.GetVarObject(L, 4);
			obj.setRunPoint(arg0,arg1,arg2);
			return 0;
		}
		
		// Counts other than 2, 3 or 4 fall through to this error.
		LuaDLL.luaL_error(L, "invalid arguments to method: AvatarMotion.setRunPoint");
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int setRunPointEnd(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		AvatarMotion obj = (AvatarMotion)LuaScriptMgr.GetNetObjectSelf(L, 1, "AvatarMotion");
		// Slot 2 is read as a boolean for setRunPointEnd.
		System.Boolean arg0 = LuaScriptMgr.GetBoolean(L, 2);
		obj.setRunPointEnd(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int setDestination(IntPtr L)
	{
		int count = LuaDLL.lua_gettop(L);

        // Count 2 passes the destination alone; count 3 adds an EVENT_ELEMENT built the same way
        // as in setRunPoint.
        if (count == 2)
        {
			AvatarMotion obj = (AvatarMotion)LuaScriptMgr.GetNetObjectSelf(L, 1, "AvatarMotion");
			UnityEngine.Vector3 arg0 = LuaScriptMgr.GetVector3(L, 2);
			obj.setDestination(arg0);
			return 0;
        }
		else if (count == 3)
		{
			AvatarMotion obj = (AvatarMotion)LuaScriptMgr.GetNetObjectSelf(L, 1, "AvatarMotion");
			UnityEngine.Vector3 arg0 = LuaScriptMgr.GetVector3(L, 2);
			EVENT_ELEMENT arg1 = null;
			LuaTypes funcType2 = LuaDLL.lua_type(L, 3);
			
			if (funcType2 != LuaTypes.LUA_TFUNCTION)
			{
				 arg1 = (EVENT_ELEMENT)LuaScriptMgr.GetNetObject(L, 3, typeof(EVENT_ELEMENT));
			}
			else
			{
				 // The lambda keeps func alive until AvatarMotion fires the event.
				 LuaFunction func = LuaScriptMgr.GetLuaFunction(L, 3);
				 arg1 = (param0) => 
				 {
					int top = func.BeginPCall();
					LuaScriptMgr.PushVarObject(L, param0);
					func.PCall(top, 1);
					func.EndPCall(top);
				 };
			}

			obj.setDestination(arg0, arg1);
			return 0;
		}
		
		// Counts other than 2 or 3 end here.
		LuaDLL.luaL_error(L, "invalid arguments to method: AvatarMotion.setDestination");
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int setMoveTo(IntPtr L)
	{
		int count = LuaDLL.lua_gettop(L);

        // Same two forms as setDestination: a point alone, or a point plus an event.
        if (count == 2)
        {
			AvatarMotion obj = (AvatarMotion)LuaScriptMgr.GetNetObjectSelf(L, 1, "AvatarMotion");
			UnityEngine.Vector3 arg0 = LuaScriptMgr.GetVector3(L, 2);
			obj.setMoveTo(arg0);
			return 0;
        }
		else if (count == 3)
		{
			AvatarMotion obj = (AvatarMotion)LuaScriptMgr.GetNetObjectSelf(L, 1, "AvatarMotion");
			UnityEngine.Vector3 arg0 = LuaScriptMgr.GetVector3(L, 2);
			EVENT_ELEMENT arg1 = null;
			LuaTypes funcType2 = LuaDLL.lua_type(L, 3);
			
			if (funcType2 != LuaTypes.LUA_TFUNCTION)
			{
				 arg1 = (EVENT_ELEMENT)LuaScriptMgr.GetNetObject(L, 3, typeof(EVENT_ELEMENT));
			}
			else
			{
				 // Lua function arguments are wrapped exactly as in setRunPoint.
				 LuaFunction func = LuaScriptMgr.GetLuaFunction(L, 3);
				 arg1 = (param0) => 
				 {
					int top = func.BeginPCall();
					LuaScriptMgr.PushVarObject(L, param0);
					func.PCall(top, 1);
					func.EndPCall(top);
				 };
			}

			obj.setMoveTo(arg0, arg1);
			return 0;
		}
		
		// Counts other than 2 or 3 end here.
		LuaDLL.luaL_error(L, "invalid arguments to method: AvatarMotion.setMoveTo");
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int setMotionRun(IntPtr L)
	{
		int count = LuaDLL.lua_gettop(L);

        if (count == 2)
        {
			// Count 2 leaves the move type to the one-argument overload of setMotionRun.
			AvatarMotion obj = (AvatarMotion)LuaScriptMgr.GetNetObjectSelf(L, 1, "AvatarMotion");
			UnityEngine.Vector3 arg0 = LuaScriptMgr.GetVector3(L, 2);
			obj.setMotionRun(arg0);
			return 0;
        }
		else if (count == 3)
		{
			AvatarMotion obj = (AvatarMotion)LuaScriptMgr.GetNetObjectSelf(L, 1, "AvatarMotion");
			UnityEngine.Vector3 arg0 = LuaScriptMgr.GetVector3(L, 2);
			// Count 3 reads a MOVE_TYPE from slot 3 through GetNetObject and unboxes it with the
			// cast.
			AvatarMotion.MOVE_TYPE arg1 = (AvatarMotion.MOVE_TYPE)LuaScriptMgr.GetNetObject(L, 3, typeof(AvatarMotion.MOVE_TYPE));
			obj.setMotionRun(arg0, arg1);
			return 0;
		}
		
		LuaDLL.luaL_error(L, "invalid arguments to method: AvatarMotion.setMotionRun");
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int turnToPoint(IntPtr L)
	{
		// One Vector3 target in slot 2.
		LuaScriptMgr.CheckArgsCount(L, 2);
		AvatarMotion obj = (AvatarMotion)LuaScriptMgr.GetNetObjectSelf(L, 1, "AvatarMotion");
		UnityEngine.Vector3 arg0 = LuaScriptMgr.GetVector3(L, 2);
		obj.turnToPoint(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int setMotionSlide(IntPtr L)
	{
		// Exactly five values: the receiver, a Vector3, two numbers narrowed to float, and a
		// SLIDE_TYPE in slot 5, forwarded in that order.
		LuaScriptMgr.CheckArgsCount(L, 5);
		AvatarMotion obj = (AvatarMotion)LuaScriptMgr.GetNetObjectSelf(L, 1, "AvatarMotion");
		UnityEngine.Vector3 arg0 = LuaScriptMgr.GetVector3(L, 2);
		System.Single arg1 = (float)LuaScriptMgr.GetNumber(L, 3);
		System.Single arg2 = (float)LuaScriptMgr.GetNumber(L, 4);
		AvatarMotion.SLIDE_TYPE arg3 = (AvatarMotion.SLIDE_TYPE)LuaScriptMgr.GetNetObject(L, 5, typeof(AvatarMotion.SLIDE_TYPE));
		obj.setMotionSlide(arg0,arg1,arg2,arg3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int setStayOfRun(IntPtr L)
	{
		// Only the receiver is taken, so setStayOfRun receives nothing from Lua.
		LuaScriptMgr.CheckArgsCount(L, 1);
		AvatarMotion obj = (AvatarMotion)LuaScriptMgr.GetNetObjectSelf(L, 1, "AvatarMotion");
		obj.setStayOfRun();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int setStayOfSlide(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		AvatarMotion obj = (AvatarMotion)LuaScriptMgr.GetNetObjectSelf(L, 1, "AvatarMotion");
		obj.setStayOfSlide();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int setTrack(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		AvatarMotion obj = (AvatarMotion)LuaScriptMgr.GetNetObjectSelf(L, 1, "AvatarMotion");
		// The tracked target arrives as a Transform through GetUnityObject.
		UnityEngine.Transform arg0 = (UnityEngine.Transform)LuaScriptMgr.GetUnityObject(L, 2, typeof(UnityEngine.Transform));
		obj.setTrack(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int setStay(IntPtr L)
	{
		// Takes only the receiver, like setStayOfRun.
		LuaScriptMgr.CheckArgsCount(L, 1);
		AvatarMotion obj = (AvatarMotion)LuaScriptMgr.GetNetObjectSelf(L, 1, "AvatarMotion");
		obj.setStay();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int setTurn(IntPtr L)
	{
		int count = LuaDLL.lua_gettop(L);

        // There are four forms. Count 2 is one Vector3; count 3 is split by the type of slot 3,
        // number versus table; count 4 is two Vector3 values and a number. For example, setTurn(v,
        // 90) takes the float branch and setTurn(v, w) the branch with two vectors.
        if (count == 2)
        {
			AvatarMotion obj = (AvatarMotion)LuaScriptMgr.GetNetObjectSelf(L, 1, "AvatarMotion");
			UnityEngine.Vector3 arg0 = LuaScriptMgr.GetVector3(L, 2);
			obj.setTurn(arg0);
			return 0;
        }
		else if (count == 3 && LuaScriptMgr.CheckTypes(L, 1, typeof(AvatarMotion), typeof(LuaInterface.LuaTable), typeof(float)))
		{
			AvatarMotion obj = (AvatarMotion)LuaScriptMgr.GetNetObjectSelf(L, 1, "AvatarMotion");
			UnityEngine.Vector3 arg0 = LuaScriptMgr.GetVector3(L, 2);
			// CheckTypes has already accepted slot 3 as a number, so lua_tonumber reads it
			// directly.
			System.Single arg1 = (float)LuaDLL.lua_tonumber(L, 3);
			obj.setTurn(arg0,arg1);
			return 0;
		}
		else if (count == 3 && LuaScriptMgr.CheckTypes(L, 1, typeof(AvatarMotion), typeof(LuaInterface.LuaTable), typeof(LuaInterface.LuaTable)))
		{
			AvatarMotion obj = (AvatarMotion)LuaScriptMgr.GetNetObjectSelf(L, 1, "AvatarMotion");
			UnityEngine.Vector3 arg0 = LuaScriptMgr.GetVector3(L, 2);
			// Slots 2 and 3 were both checked as tables, which GetVector3 converts into vectors.
			UnityEngine.Vector3 arg1 = LuaScriptMgr.GetVector3(L, 3);
			obj.setTurn(arg0,arg1);
			return 0;
		}
		else if (count == 4)
		{
			AvatarMotion obj = (AvatarMotion)LuaScriptMgr.GetNetObjectSelf(L, 1, "AvatarMotion");
			UnityEngine.Vector3 arg0 = LuaScriptMgr.GetVector3(L, 2);
			UnityEngine.Vector3 arg1 = LuaScriptMgr.GetVector3(L, 3);
			// Count 4 runs no type check, so the slots are converted as they come.
			System.Single arg2 = (float)LuaScriptMgr.GetNumber(L, 4);
			obj.setTurn(arg0,arg1,arg2);
			return 0;
		}
		
		// Count 3 with slot 3 neither a number nor a table, and any count outside 2 to 4, ends
		// here.
		LuaDLL.luaL_error(L, "invalid arguments to method: AvatarMotion.setTurn");
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int setAngleDesireY(IntPtr L)
	{
		int count = LuaDLL.lua_gettop(L);

        // Count 2 passes one angle, and count 3 adds a second number; both are narrowed from
        // double to float.
        if (count == 2)
        {
			AvatarMotion obj = (AvatarMotion)LuaScriptMgr.GetNetObjectSelf(L, 1, "AvatarMotion");
			System.Single arg0 = (float)LuaScriptMgr.GetNumber(L, 2);
			obj.setAngleDesireY(arg0);
			return 0;
        }
		else if (count == 3)
		{
			AvatarMotion obj = (AvatarMotion)LuaScriptMgr.GetNetObjectSelf(L, 1, "AvatarMotion");
			System.Single arg0 = (float)LuaScriptMgr.GetNumber(L, 2);
			System.Single arg1 = (float)LuaScriptMgr.GetNumber(L, 3);
			obj.setAngleDesireY(arg0,arg1);
			return 0;
		}
		
		// Counts other than 2 or 3 end here.
		LuaDLL.luaL_error(L, "invalid arguments to method: AvatarMotion.setAngleDesireY");
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int setPosition(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		AvatarMotion obj = (AvatarMotion)LuaScriptMgr.GetNetObjectSelf(L, 1, "AvatarMotion");
		// Slot 2 becomes the Vector3 position.
		UnityEngine.Vector3 arg0 = LuaScriptMgr.GetVector3(L, 2);
		obj.setPosition(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int setLockTurn(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		AvatarMotion obj = (AvatarMotion)LuaScriptMgr.GetNetObjectSelf(L, 1, "AvatarMotion");
		// Slot 2 is read as a boolean for setLockTurn.
		System.Boolean arg0 = LuaScriptMgr.GetBoolean(L, 2);
		obj.setLockTurn(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int reset(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		AvatarMotion obj = (AvatarMotion)LuaScriptMgr.GetNetObjectSelf(L, 1, "AvatarMotion");
		// Forwards the call with no arguments besides the receiver.
		obj.reset();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int onUpdate(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		AvatarMotion obj = (AvatarMotion)LuaScriptMgr.GetNetObjectSelf(L, 1, "AvatarMotion");
		// This wrapper only forwards one call; nothing here schedules it, so it runs each time Lua
		// invokes it.
		obj.onUpdate();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int release(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		AvatarMotion obj = (AvatarMotion)LuaScriptMgr.GetNetObjectSelf(L, 1, "AvatarMotion");
		// Forwards to AvatarMotion.release; this wrapper leaves the Lua value in slot 1 as it is.
		obj.release();
		return 0;
	}
}
