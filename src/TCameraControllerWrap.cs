/*
 * Exposes the TCameraController component to Lua scripts. Register hands a method table and a
 * field table to LuaScriptMgr.RegisterLib under the Lua name TCameraController, with MonoBehaviour
 * as the base type. Field callbacks take the instance from stack slot 1 and raise a Lua error when
 * it cannot be resolved. Method stubs check the stack size, convert each Lua argument to its C#
 * parameter type and forward the call. Overloads are chosen by stack size, and in one case by
 * argument types. Lua code can only reach an instance through getInstance, because New always
 * raises an error.
 */
using UnityEngine;
using System;
using LuaInterface;

public class TCameraControllerWrap
{
	/// <summary>
	/// Cached Type object for TCameraController, handed back to Lua by GetClassType so scripts can
	/// refer to the C# type without reflection of their own.
	/// </summary>
	private static System.Type classType = typeof(TCameraController);

	/// <summary>
	/// Must be run against a Lua state before any script touches TCameraController. Until then,
	/// none of the names below resolve from Lua.
	/// </summary>
	public static void Register(System.IntPtr L)
	{
		// Each entry pairs the name Lua sees with the callback that serves it. "New" and "__eq"
		// route to the constructor stub and the equality metamethod, not to members of the
		// component with those names.
		LuaMethod[] regs = new LuaMethod[]
		{
			new LuaMethod("set_DurAngle_Control", set_DurAngle_Control),
			new LuaMethod("set_ControlType", set_ControlType),
			new LuaMethod("set_DurRot", set_DurRot),
			new LuaMethod("getInstance", getInstance),
			new LuaMethod("ReSet", ReSet),
			new LuaMethod("setLockInput", setLockInput),
			new LuaMethod("setFOV", setFOV),
			new LuaMethod("setViewBetween", setViewBetween),
			new LuaMethod("setViewNear", setViewNear),
			new LuaMethod("setTargetLookAround", setTargetLookAround),
			new LuaMethod("setTargetLookAt", setTargetLookAt),
			new LuaMethod("setPosition", setPosition),
			new LuaMethod("setEuler", setEuler),
			new LuaMethod("setToTramsform", setToTramsform),
			new LuaMethod("setFree", setFree),
			new LuaMethod("setSmooth", setSmooth),
			new LuaMethod("setDistance", setDistance),
			new LuaMethod("refresh", refresh),
			new LuaMethod("New", _CreateTCameraController),
			new LuaMethod("GetClassType", GetClassType),
			new LuaMethod("__eq", Lua_Eq),
		};

		// Each entry binds a field name to a getter and a setter callback. IsReach and
		// isMotionStatic pass null as the setter, so this table gives Lua read access to them but
		// no way to assign them.
		LuaField[] fields = new LuaField[]
		{
			new LuaField("motionType", get_motionType, set_motionType),
			new LuaField("controlType", get_controlType, set_controlType),
			new LuaField("targetLookAt", get_targetLookAt, set_targetLookAt),
			new LuaField("distance", get_distance, set_distance),
			new LuaField("mindistance", get_mindistance, set_mindistance),
			new LuaField("maxdistance", get_maxdistance, set_maxdistance),
			new LuaField("angle_raw", get_angle_raw, set_angle_raw),
			new LuaField("angle_rot", get_angle_rot, set_angle_rot),
			new LuaField("lockRaw", get_lockRaw, set_lockRaw),
			new LuaField("lockRot", get_lockRot, set_lockRot),
			new LuaField("focusRot", get_focusRot, set_focusRot),
			new LuaField("focusDistance", get_focusDistance, set_focusDistance),
			new LuaField("limtMaxRaw", get_limtMaxRaw, set_limtMaxRaw),
			new LuaField("limtMinRaw", get_limtMinRaw, set_limtMinRaw),
			new LuaField("limtMaxRot", get_limtMaxRot, set_limtMaxRot),
			new LuaField("limtMinRot", get_limtMinRot, set_limtMinRot),
			new LuaField("mSpeed", get_mSpeed, set_mSpeed),
			new LuaField("posOffset", get_posOffset, set_posOffset),
			new LuaField("eulerOffet", get_eulerOffet, set_eulerOffet),
			new LuaField("smooth", get_smooth, set_smooth),
			new LuaField("Event_Clamp_Rot_Changed", get_Event_Clamp_Rot_Changed, set_Event_Clamp_Rot_Changed),
			new LuaField("IsReach", get_IsReach, null),
			new LuaField("isMotionStatic", get_isMotionStatic, null),
		};

		// The registered class name, its C# type and both tables are handed over together, with
		// MonoBehaviour named as the base type of the registration.
		LuaScriptMgr.RegisterLib(L, "TCameraController", typeof(TCameraController), regs, fields, typeof(MonoBehaviour));
	}

	/// <summary>
	/// Bound to New. It raises a Lua error every time, so scripts get an instance through
	/// getInstance instead. In the Lua C API, luaL_error raises the error and does not return
	/// normally, so the trailing return 0 only satisfies the C# compiler.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int _CreateTCameraController(IntPtr L)
	{
		LuaDLL.luaL_error(L, "TCameraController class does not have a constructor function");
		return 0;
	}

	/// <summary>
	/// Pushes the cached Type and returns 1. The return value is the number of results left on the
	/// stack for Lua.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetClassType(IntPtr L)
	{
		LuaScriptMgr.Push(L, classType);
		return 1;
	}

	/// <summary>
	/// This getter sets the pattern shared by every field getter below. Slot 1 holds the receiver,
	/// and GetLuaObject maps it back to its C# object. The cast throws InvalidCastException if that
	/// object is of another type, but passes a null through.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_motionType(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		TCameraController obj = (TCameraController)o;

		// The class is registered as a MonoBehaviour, so Unity's overloaded == also reports a
		// destroyed component as null. A script holding a stale reference therefore lands in this
		// branch, just as one holding nil does.
		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			// A Lua table in slot 1 (for example, the registered class table rather than an
			// instance) is reported as an unknown member. Any other type, nil included, is
			// reported as indexing a nil value.
			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name motionType");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index motionType on a nil value");
			}
		}

		// The enum value is boxed as System.Enum before it is pushed. Returning 1 tells Lua that
		// one result is waiting on the stack.
		LuaScriptMgr.Push(L, (System.Enum)obj.motionType);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_controlType(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		TCameraController obj = (TCameraController)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name controlType");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index controlType on a nil value");
			}
		}

		// Pushes the ControlType enum the same way as motionType. The matching field setter
		// expects a value of this same enum type back at slot 3.
		LuaScriptMgr.Push(L, (System.Enum)obj.controlType);
		return 1;
	}

	/// <summary>
	/// Reads the GameObject the camera is aimed at. Assigning this field from Lua writes it
	/// directly, whereas the setTargetLookAt method goes through the component's own logic.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_targetLookAt(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		TCameraController obj = (TCameraController)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name targetLookAt");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index targetLookAt on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.targetLookAt);
		return 1;
	}

	/// <summary>
	/// Float fields such as distance reach Lua as Lua numbers, which are doubles. For example, a
	/// stored 0.1f reads back in Lua as 0.100000001490116, not as 0.1.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_distance(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		TCameraController obj = (TCameraController)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name distance");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index distance on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.distance);
		return 1;
	}

	/// <summary>
	/// mindistance and maxdistance are plain floats exposed one at a time. Nothing in this wrapper
	/// keeps mindistance at or below maxdistance, or clamps distance between them.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_mindistance(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		TCameraController obj = (TCameraController)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name mindistance");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index mindistance on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.mindistance);
		return 1;
	}

	/// <summary>
	/// Read independently of mindistance and distance; each of the three is a separate field on the
	/// instance.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_maxdistance(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		TCameraController obj = (TCameraController)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name maxdistance");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index maxdistance on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.maxdistance);
		return 1;
	}

	/// <summary>
	/// Angles are exposed as raw floats. The wrapper does not wrap them into 0–360 or clamp them
	/// against limtMinRaw and limtMaxRaw.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_angle_raw(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		TCameraController obj = (TCameraController)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name angle_raw");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index angle_raw on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.angle_raw);
		return 1;
	}

	/// <summary>
	/// Paired with angle_raw. Its limits are limtMinRot and limtMaxRot, and this wrapper does not
	/// apply them either.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_angle_rot(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		TCameraController obj = (TCameraController)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name angle_rot");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index angle_rot on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.angle_rot);
		return 1;
	}

	/// <summary>
	/// Bool fields such as lockRaw are pushed as Lua booleans. Their setters read slot 3 with
	/// GetBoolean.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_lockRaw(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		TCameraController obj = (TCameraController)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name lockRaw");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index lockRaw on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.lockRaw);
		return 1;
	}

	/// <summary>
	/// Same boolean push as lockRaw, for the second lock flag.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_lockRot(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		TCameraController obj = (TCameraController)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name lockRot");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index lockRot on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.lockRot);
		return 1;
	}

	/// <summary>
	/// Boolean flag. Its setter likewise reads slot 3 as a boolean.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_focusRot(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		TCameraController obj = (TCameraController)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name focusRot");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index focusRot on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.focusRot);
		return 1;
	}

	/// <summary>
	/// Despite its name, focusDistance is a bool: its setter reads slot 3 with GetBoolean and
	/// assigns the result directly.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_focusDistance(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		TCameraController obj = (TCameraController)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name focusDistance");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index focusDistance on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.focusDistance);
		return 1;
	}

	/// <summary>
	/// The four limit fields are plain floats that are read and written independently. Setting
	/// limtMinRaw above limtMaxRaw, or limtMinRot above limtMaxRot, is not rejected here.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_limtMaxRaw(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		TCameraController obj = (TCameraController)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name limtMaxRaw");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index limtMaxRaw on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.limtMaxRaw);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_limtMinRaw(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		TCameraController obj = (TCameraController)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name limtMinRaw");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index limtMinRaw on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.limtMinRaw);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_limtMaxRot(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		TCameraController obj = (TCameraController)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name limtMaxRot");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index limtMaxRot on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.limtMaxRot);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_limtMinRot(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		TCameraController obj = (TCameraController)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name limtMinRot");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index limtMinRot on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.limtMinRot);
		return 1;
	}

	/// <summary>
	/// Float pushed as a Lua number, with the same float-to-double widening shown for distance.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_mSpeed(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		TCameraController obj = (TCameraController)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name mSpeed");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index mSpeed on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.mSpeed);
		return 1;
	}

	/// <summary>
	/// Vector3 is a struct, so reading the field takes a copy. Changing the components of the value
	/// Lua receives does not move the camera until the whole vector is assigned back through
	/// posOffset.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_posOffset(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		TCameraController obj = (TCameraController)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name posOffset");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index posOffset on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.posOffset);
		return 1;
	}

	/// <summary>
	/// Same struct-copy behaviour as posOffset. The field name is spelled eulerOffet on both sides,
	/// and Lua must use that exact spelling.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_eulerOffet(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		TCameraController obj = (TCameraController)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name eulerOffet");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index eulerOffet on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.eulerOffet);
		return 1;
	}

	/// <summary>
	/// Float exposed as a number. The setSmooth method is a separate route that calls into the
	/// component instead of writing this field.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_smooth(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		TCameraController obj = (TCameraController)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name smooth");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index smooth on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.smooth);
		return 1;
	}

	/// <summary>
	/// The field holds a string and is pushed as a Lua string. Its setter reads slot 3 with
	/// GetString.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_Event_Clamp_Rot_Changed(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		TCameraController obj = (TCameraController)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name Event_Clamp_Rot_Changed");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index Event_Clamp_Rot_Changed on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.Event_Clamp_Rot_Changed);
		return 1;
	}

	/// <summary>
	/// Reachable only for reading, because Register passes no setter for IsReach.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_IsReach(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		TCameraController obj = (TCameraController)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name IsReach");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index IsReach on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.IsReach);
		return 1;
	}

	/// <summary>
	/// Read-only from Lua for the same reason as IsReach: its LuaField entry has a null setter.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_isMotionStatic(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		TCameraController obj = (TCameraController)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name isMotionStatic");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index isMotionStatic on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.isMotionStatic);
		return 1;
	}

	/// <summary>
	/// This setter sets the pattern for every field setter below. The receiver is in slot 1 and the
	/// new value in slot 3, following Lua's assignment order of object, key, value. Slot 2 is not
	/// read. The nil/table error split is the same as in the getters.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_motionType(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		TCameraController obj = (TCameraController)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name motionType");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index motionType on a nil value");
			}
		}

		// GetNetObject fetches slot 3 as a MotionType. The cast then unboxes it, so if the slot
		// yields null, unboxing throws NullReferenceException.
		obj.motionType = (TCameraController.MotionType)LuaScriptMgr.GetNetObject(L, 3, typeof(TCameraController.MotionType));
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_controlType(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		TCameraController obj = (TCameraController)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name controlType");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index controlType on a nil value");
			}
		}

		// Same unboxing as motionType, but for the ControlType enum. The method set_ControlType
		// also accepts a string form, but this field path does not.
		obj.controlType = (TCameraController.ControlType)LuaScriptMgr.GetNetObject(L, 3, typeof(TCameraController.ControlType));
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_targetLookAt(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		TCameraController obj = (TCameraController)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name targetLookAt");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index targetLookAt on a nil value");
			}
		}

		// Slot 3 is fetched as a UnityEngine.GameObject and stored on the instance without calling
		// any method of the component.
		obj.targetLookAt = (UnityEngine.GameObject)LuaScriptMgr.GetUnityObject(L, 3, typeof(UnityEngine.GameObject));
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_distance(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		TCameraController obj = (TCameraController)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name distance");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index distance on a nil value");
			}
		}

		// The (float) cast narrows the Lua double; for example, 12.345678901 is stored as
		// 12.345679. No range check is applied, so zero or negative distances pass through.
		obj.distance = (float)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_mindistance(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		TCameraController obj = (TCameraController)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name mindistance");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index mindistance on a nil value");
			}
		}

		// Same narrowing as distance. The value is stored as given, without comparison against
		// maxdistance.
		obj.mindistance = (float)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_maxdistance(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		TCameraController obj = (TCameraController)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name maxdistance");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index maxdistance on a nil value");
			}
		}

		// Same narrowing, with no comparison against mindistance.
		obj.maxdistance = (float)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_angle_raw(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		TCameraController obj = (TCameraController)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name angle_raw");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index angle_raw on a nil value");
			}
		}

		// The angle is narrowed to float and stored without any limit applied.
		obj.angle_raw = (float)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_angle_rot(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		TCameraController obj = (TCameraController)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name angle_rot");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index angle_rot on a nil value");
			}
		}

		obj.angle_rot = (float)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_lockRaw(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		TCameraController obj = (TCameraController)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name lockRaw");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index lockRaw on a nil value");
			}
		}

		// GetBoolean converts slot 3 into a C# bool before it is stored.
		obj.lockRaw = LuaScriptMgr.GetBoolean(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_lockRot(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		TCameraController obj = (TCameraController)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name lockRot");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index lockRot on a nil value");
			}
		}

		obj.lockRot = LuaScriptMgr.GetBoolean(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_focusRot(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		TCameraController obj = (TCameraController)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name focusRot");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index focusRot on a nil value");
			}
		}

		obj.focusRot = LuaScriptMgr.GetBoolean(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_focusDistance(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		TCameraController obj = (TCameraController)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name focusDistance");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index focusDistance on a nil value");
			}
		}

		// The value is taken as a boolean, matching the field's bool type rather than a number.
		obj.focusDistance = LuaScriptMgr.GetBoolean(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_limtMaxRaw(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		TCameraController obj = (TCameraController)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name limtMaxRaw");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index limtMaxRaw on a nil value");
			}
		}

		// Each limit is narrowed to float and stored on its own; the other limits are not
		// consulted.
		obj.limtMaxRaw = (float)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_limtMinRaw(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		TCameraController obj = (TCameraController)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name limtMinRaw");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index limtMinRaw on a nil value");
			}
		}

		obj.limtMinRaw = (float)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_limtMaxRot(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		TCameraController obj = (TCameraController)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name limtMaxRot");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index limtMaxRot on a nil value");
			}
		}

		obj.limtMaxRot = (float)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_limtMinRot(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		TCameraController obj = (TCameraController)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name limtMinRot");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index limtMinRot on a nil value");
			}
		}

		obj.limtMinRot = (float)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_mSpeed(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		TCameraController obj = (TCameraController)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name mSpeed");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index mSpeed on a nil value");
			}
		}

		// Speed value narrowed to float; there is no sign or range check.
		obj.mSpeed = (float)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_posOffset(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		TCameraController obj = (TCameraController)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name posOffset");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index posOffset on a nil value");
			}
		}

		// GetVector3 converts the Lua value in slot 3 to a Vector3, and the whole struct replaces
		// the field.
		obj.posOffset = LuaScriptMgr.GetVector3(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_eulerOffet(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		TCameraController obj = (TCameraController)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name eulerOffet");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index eulerOffet on a nil value");
			}
		}

		// Replaces the whole Euler offset vector in one assignment.
		obj.eulerOffet = LuaScriptMgr.GetVector3(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_smooth(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		TCameraController obj = (TCameraController)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name smooth");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index smooth on a nil value");
			}
		}

		// Written directly to the field, unlike the setSmooth method, which passes the value
		// through the component.
		obj.smooth = (float)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_Event_Clamp_Rot_Changed(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		TCameraController obj = (TCameraController)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name Event_Clamp_Rot_Changed");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index Event_Clamp_Rot_Changed on a nil value");
			}
		}

		// Slot 3 is read as a string and stored on the instance.
		obj.Event_Clamp_Rot_Changed = LuaScriptMgr.GetString(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_DurAngle_Control(IntPtr L)
	{
		// CheckArgsCount counts the receiver as well. The colon call cam:set_DurAngle_Control(n)
		// therefore puts exactly 2 values on the stack.
		LuaScriptMgr.CheckArgsCount(L, 2);
		TCameraController obj = (TCameraController)LuaScriptMgr.GetUnityObjectSelf(L, 1, "TCameraController");
		// Casting a double to Int32 truncates toward zero: 2.9 becomes 2 and -2.9 becomes -2.
		System.Int32 arg0 = (System.Int32)LuaScriptMgr.GetNumber(L, 2);
		obj.set_DurAngle_Control(arg0);
		return 0;
	}
	
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_ControlType(IntPtr L)
	{
		// The two overloads are told apart by the type of slot 2, using CheckTypes from slot 1
		// onward. The enum form is tested first, then the string form. Any other shape or stack
		// size ends in the invalid-arguments error.
		int count = LuaDLL.lua_gettop(L);

		if (count == 2 && LuaScriptMgr.CheckTypes(L, 1, typeof(TCameraController), typeof(TCameraController.ControlType)))
		{
			TCameraController obj = (TCameraController)LuaScriptMgr.GetUnityObjectSelf(L, 1, "TCameraController");
			// Because CheckTypes has already confirmed that slot 2 holds a ControlType, the object
			// is unboxed straight to the enum.
			TCameraController.ControlType arg0 = (TCameraController.ControlType)LuaScriptMgr.GetLuaObject(L, 2);
			obj.set_ControlType(arg0);
			return 0;
		}
		else if (count == 2 && LuaScriptMgr.CheckTypes(L, 1, typeof(TCameraController), typeof(System.String)))
		{
			TCameraController obj = (TCameraController)LuaScriptMgr.GetUnityObjectSelf(L, 1, "TCameraController");
			// Matched only when slot 2 is a string, so the string overload of set_ControlType
			// receives it.
			System.String arg0 = LuaScriptMgr.GetString(L, 2);
			obj.set_ControlType(arg0);
			return 0;
		}
		
		LuaDLL.luaL_error(L, "invalid arguments to method: TCameraController.set_ControlType");
		return 0;
	}
	
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_DurRot(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		TCameraController obj = (TCameraController)LuaScriptMgr.GetUnityObjectSelf(L, 1, "TCameraController");
		// Truncated to Int32 in the same way as in set_DurAngle_Control, so fractional values lose
		// their fraction.
		System.Int32 arg0 = (System.Int32)LuaScriptMgr.GetNumber(L, 2);
		obj.set_DurRot(arg0);
		return 0;
	}
	
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int getInstance(IntPtr L)
	{
		// Expects zero arguments, so it must be called with a dot, as
		// TCameraController.getInstance(). The colon form would put the class table in slot 1 and
		// fail the count check.
		LuaScriptMgr.CheckArgsCount(L, 0);
		TCameraController o = TCameraController.getInstance();
		// Whatever the static getInstance returns is pushed as the single result. This is the only
		// instance source Lua gets from this wrapper.
		LuaScriptMgr.Push(L, o);
		return 1;
	}
	
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ReSet(IntPtr L)
	{
		// ReSet, setFree and refresh take only the receiver, so the stack must hold exactly 1
		// value. A dot call with no object fails the count check.
		LuaScriptMgr.CheckArgsCount(L, 1);
		TCameraController obj = (TCameraController)LuaScriptMgr.GetUnityObjectSelf(L, 1, "TCameraController");
		obj.ReSet();
		return 0;
	}
	
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int setLockInput(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		TCameraController obj = (TCameraController)LuaScriptMgr.GetUnityObjectSelf(L, 1, "TCameraController");
		// The single argument is converted with GetBoolean and forwarded to setLockInput.
		System.Boolean arg0 = LuaScriptMgr.GetBoolean(L, 2);
		obj.setLockInput(arg0);
		return 0;
	}
	
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int setFOV(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		TCameraController obj = (TCameraController)LuaScriptMgr.GetUnityObjectSelf(L, 1, "TCameraController");
		// The field of view is narrowed from a Lua double to float before it is forwarded.
		System.Single arg0 = (System.Single)LuaScriptMgr.GetNumber(L, 2);
		obj.setFOV(arg0);
		return 0;
	}
	
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int setViewBetween(IntPtr L)
	{
		// Chooses an overload by stack size. Six slots (receiver, three Vector3s, two floats) pick
		// the first; seven pick the second, which takes one more float. Any other count raises the
		// invalid-arguments error. Unlike set_ControlType, the argument types are not pre-checked.
		int count = LuaDLL.lua_gettop(L);

		if (count == 6)
		{
			TCameraController obj = (TCameraController)LuaScriptMgr.GetUnityObjectSelf(L, 1, "TCameraController");
			UnityEngine.Vector3 arg0 = LuaScriptMgr.GetVector3(L, 2);
			UnityEngine.Vector3 arg1 = LuaScriptMgr.GetVector3(L, 3);
			UnityEngine.Vector3 arg2 = LuaScriptMgr.GetVector3(L, 4);
			System.Single arg3 = (System.Single)LuaScriptMgr.GetNumber(L, 5);
			System.Single arg4 = (System.Single)LuaScriptMgr.GetNumber(L, 6);
			obj.setViewBetween(arg0, arg1, arg2, arg3, arg4);
			return 0;
		}
		else if (count == 7)
		{
			TCameraController obj = (TCameraController)LuaScriptMgr.GetUnityObjectSelf(L, 1, "TCameraController");
			UnityEngine.Vector3 arg0 = LuaScriptMgr.GetVector3(L, 2);
			UnityEngine.Vector3 arg1 = LuaScriptMgr.GetVector3(L, 3);
			UnityEngine.Vector3 arg2 = LuaScriptMgr.GetVector3(L, 4);
			System.Single arg3 = (System.Single)LuaScriptMgr.GetNumber(L, 5);
			System.Single arg4 = (System.Single)LuaScriptMgr.GetNumber(L, 6);
			// Worked case: cam:setViewBetween(a, b, c, 1, 2, 3) leaves 7 values on the stack, so
			// this branch runs and passes 3 as the sixth parameter.
			System.Single arg5 = (System.Single)LuaScriptMgr.GetNumber(L, 7);
			obj.setViewBetween(arg0, arg1, arg2, arg3, arg4, arg5);
			return 0;
		}
		
		LuaDLL.luaL_error(L, "invalid arguments to method: TCameraController.setViewBetween");
		return 0;
	}
	
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int setViewNear(IntPtr L)
	{
		// Five slots (receiver, two Vector3s, two floats) or six (one more float) choose between
		// the two setViewNear overloads.
		int count = LuaDLL.lua_gettop(L);

		if (count == 5)
		{
			TCameraController obj = (TCameraController)LuaScriptMgr.GetUnityObjectSelf(L, 1, "TCameraController");
			UnityEngine.Vector3 arg0 = LuaScriptMgr.GetVector3(L, 2);
			UnityEngine.Vector3 arg1 = LuaScriptMgr.GetVector3(L, 3);
			System.Single arg2 = (System.Single)LuaScriptMgr.GetNumber(L, 4);
			System.Single arg3 = (System.Single)LuaScriptMgr.GetNumber(L, 5);
			obj.setViewNear(arg0, arg1, arg2, arg3);
			return 0;
		}
		else if (count == 6)
		{
			TCameraController obj = (TCameraController)LuaScriptMgr.GetUnityObjectSelf(L, 1, "TCameraController");
			UnityEngine.Vector3 arg0 = LuaScriptMgr.GetVector3(L, 2);
			UnityEngine.Vector3 arg1 = LuaScriptMgr.GetVector3(L, 3);
			System.Single arg2 = (System.Single)LuaScriptMgr.GetNumber(L, 4);
			System.Single arg3 = (System.Single)LuaScriptMgr.GetNumber(L, 5);
			System.Single arg4 = (System.Single)LuaScriptMgr.GetNumber(L, 6);
			obj.setViewNear(arg0, arg1, arg2, arg3, arg4);
			return 0;
		}
		
		LuaDLL.luaL_error(L, "invalid arguments to method: TCameraController.setViewNear");
		return 0;
	}
	
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int setTargetLookAround(IntPtr L)
	{
		// Two slots pass only the target GameObject; three also pass a float. The float reaches
		// the component's two-parameter overload.
		int count = LuaDLL.lua_gettop(L);

		if (count == 2)
		{
			TCameraController obj = (TCameraController)LuaScriptMgr.GetUnityObjectSelf(L, 1, "TCameraController");
			UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaScriptMgr.GetUnityObject(L, 2, typeof(UnityEngine.GameObject));
			obj.setTargetLookAround(arg0);
			return 0;
		}
		else if (count == 3)
		{
			TCameraController obj = (TCameraController)LuaScriptMgr.GetUnityObjectSelf(L, 1, "TCameraController");
			UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaScriptMgr.GetUnityObject(L, 2, typeof(UnityEngine.GameObject));
			System.Single arg1 = (System.Single)LuaScriptMgr.GetNumber(L, 3);
			obj.setTargetLookAround(arg0, arg1);
			return 0;
		}
		
		LuaDLL.luaL_error(L, "invalid arguments to method: TCameraController.setTargetLookAround");
		return 0;
	}
	
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int setTargetLookAt(IntPtr L)
	{
		// Same stack-size split as setTargetLookAround: a GameObject, optionally followed by one
		// float.
		int count = LuaDLL.lua_gettop(L);

		if (count == 2)
		{
			TCameraController obj = (TCameraController)LuaScriptMgr.GetUnityObjectSelf(L, 1, "TCameraController");
			UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaScriptMgr.GetUnityObject(L, 2, typeof(UnityEngine.GameObject));
			obj.setTargetLookAt(arg0);
			return 0;
		}
		else if (count == 3)
		{
			TCameraController obj = (TCameraController)LuaScriptMgr.GetUnityObjectSelf(L, 1, "TCameraController");
			UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaScriptMgr.GetUnityObject(L, 2, typeof(UnityEngine.GameObject));
			System.Single arg1 = (System.Single)LuaScriptMgr.GetNumber(L, 3);
			obj.setTargetLookAt(arg0, arg1);
			return 0;
		}
		
		LuaDLL.luaL_error(L, "invalid arguments to method: TCameraController.setTargetLookAt");
		return 0;
	}
	
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int setPosition(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		TCameraController obj = (TCameraController)LuaScriptMgr.GetUnityObjectSelf(L, 1, "TCameraController");
		// The Vector3 comes from slot 2, not slot 3, because this is a method call rather than a
		// field assignment.
		UnityEngine.Vector3 arg0 = LuaScriptMgr.GetVector3(L, 2);
		obj.setPosition(arg0);
		return 0;
	}
	
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int setEuler(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		TCameraController obj = (TCameraController)LuaScriptMgr.GetUnityObjectSelf(L, 1, "TCameraController");
		// Slot 2 is converted to a Vector3 and forwarded as the Euler angles.
		UnityEngine.Vector3 arg0 = LuaScriptMgr.GetVector3(L, 2);
		obj.setEuler(arg0);
		return 0;
	}
	
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int setToTramsform(IntPtr L)
	{
		// Four slots call the three-parameter form. Five slots add a callback in slot 5, which is
		// handled below.
		int count = LuaDLL.lua_gettop(L);

		if (count == 4)
		{
			TCameraController obj = (TCameraController)LuaScriptMgr.GetUnityObjectSelf(L, 1, "TCameraController");
			UnityEngine.Vector3 arg0 = LuaScriptMgr.GetVector3(L, 2);
			UnityEngine.Vector3 arg1 = LuaScriptMgr.GetVector3(L, 3);
			System.Single arg2 = (System.Single)LuaScriptMgr.GetNumber(L, 4);
			obj.setToTramsform(arg0, arg1, arg2);
			return 0;
		}
		else if (count == 5)
		{
			TCameraController obj = (TCameraController)LuaScriptMgr.GetUnityObjectSelf(L, 1, "TCameraController");
			UnityEngine.Vector3 arg0 = LuaScriptMgr.GetVector3(L, 2);
			UnityEngine.Vector3 arg1 = LuaScriptMgr.GetVector3(L, 3);
			System.Single arg2 = (System.Single)LuaScriptMgr.GetNumber(L, 4);
			// Starts as null and is filled from slot 5 in one of two ways, depending on whether
			// that slot holds a Lua function.
			EVENT_ELEMENT arg3 = null;
			LuaTypes funcType4 = LuaDLL.lua_type(L, 5);

			if (funcType4 != LuaTypes.LUA_TFUNCTION)
			{
				// A non-function value in slot 5 is fetched with GetNetObject as an existing
				// EVENT_ELEMENT delegate object.
				arg3 = (EVENT_ELEMENT)LuaScriptMgr.GetNetObject(L, 5, typeof(EVENT_ELEMENT));
			}
			else
			{
				// A Lua function is wrapped in a C# delegate that calls the function each time it
				// fires, passing on its single argument. The closure captures func and L, so the
				// delegate depends on that Lua state for as long as it is held.
				LuaFunction func = LuaScriptMgr.GetLuaFunction(L, 5);
				arg3 = (object param0) =>
				{
					// The top saved by BeginPCall is passed to both PCall and EndPCall, pairing
					// the start and end of one protected call. The 1 given to PCall matches the
					// single argument pushed by PushVarObject.
					int top = func.BeginPCall();
					LuaScriptMgr.PushVarObject(L,param0);
					func.PCall(top, 1);
					func.EndPCall(top);
				};
			}
			
			obj.setToTramsform(arg0, arg1, arg2, arg3);
			return 0;
		}
		
		LuaDLL.luaL_error(L, "invalid arguments to method: TCameraController.setToTramsform");
		return 0;
	}
	
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int setFree(IntPtr L)
	{
		// Takes no arguments beyond the receiver before forwarding to setFree.
		LuaScriptMgr.CheckArgsCount(L, 1);
		TCameraController obj = (TCameraController)LuaScriptMgr.GetUnityObjectSelf(L, 1, "TCameraController");
		obj.setFree();
		return 0;
	}
	
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int setSmooth(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		TCameraController obj = (TCameraController)LuaScriptMgr.GetUnityObjectSelf(L, 1, "TCameraController");
		// Narrowed to float and forwarded. This is the method path, distinct from assigning the
		// smooth field directly.
		System.Single arg0 = (System.Single)LuaScriptMgr.GetNumber(L, 2);
		obj.setSmooth(arg0);
		return 0;
	}
	
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int setDistance(IntPtr L)
	{
		// Two slots pass one float to the one-parameter setDistance overload; three slots pass two
		// floats to the two-parameter overload.
		int count = LuaDLL.lua_gettop(L);

		if (count == 2)
		{
			TCameraController obj = (TCameraController)LuaScriptMgr.GetUnityObjectSelf(L, 1, "TCameraController");
			System.Single arg0 = (System.Single)LuaScriptMgr.GetNumber(L, 2);
			obj.setDistance(arg0);
			return 0;
		}
		else if (count == 3)
		{
			TCameraController obj = (TCameraController)LuaScriptMgr.GetUnityObjectSelf(L, 1, "TCameraController");
			System.Single arg0 = (System.Single)LuaScriptMgr.GetNumber(L, 2);
			System.Single arg1 = (System.Single)LuaScriptMgr.GetNumber(L, 3);
			obj.setDistance(arg0, arg1);
			return 0;
		}
		
		LuaDLL.luaL_error(L, "invalid arguments to method: TCameraController.setDistance");
		return 0;
	}
	
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int refresh(IntPtr L)
	{
		// Requires exactly the receiver, as ReSet does, then forwards to refresh.
		LuaScriptMgr.CheckArgsCount(L, 1);
		TCameraController obj = (TCameraController)LuaScriptMgr.GetUnityObjectSelf(L, 1, "TCameraController");
		obj.refresh();
		return 0;
	}

	/// <summary>
	/// Serves the __eq metamethod. Both operands are converted with "as", so values that are not
	/// Unity objects become null. Unity's == then compares the two objects and treats a destroyed
	/// object as null. As a result, two destroyed components compare equal, and so do two values
	/// that are not Unity objects.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Lua_Eq(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		UnityEngine.Object obj1 = LuaScriptMgr.GetLuaObject(L, 1) as UnityEngine.Object;
		UnityEngine.Object obj2 = LuaScriptMgr.GetLuaObject(L, 2) as UnityEngine.Object;
		bool o = obj1 == obj2;
		// Pushes the comparison result as a Lua boolean and reports one result.
		LuaScriptMgr.Push(L, o);
		return 1;
	}
}
