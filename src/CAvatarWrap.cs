/*
 * Exposes the CAvatar component to Lua scripts as a library named "CAvatar", with method callbacks
 * and property accessors that move values between the Lua stack and a CAvatar instance. Register
 * must run once per Lua state before scripts touch CAvatar; it hands two tables to
 * LuaScriptMgr.RegisterLib: method callbacks and getter/setter pairs for fields. Each callback
 * takes the Lua state, reads its arguments by stack index (the CAvatar itself at index 1), calls
 * the matching CAvatar member and returns how many values it pushed back. The only shared state is
 * the cached classType.
 */
using LuaInterface;
using System;
using UnityEngine;

/// <summary>
/// Every member is static and acts on the Lua state passed in, so one wrap serves any number of
/// CAvatar instances; the target object always comes from stack index 1.
/// </summary>
public class CAvatarWrap
{
	/// <summary>
	/// Builds the method and field tables and registers them in one call; callbacks not listed in
	/// either table are unreachable from Lua.
	/// </summary>
	public static void Register(IntPtr L)
	{
		// Each entry maps a Lua-visible name to a callback. "New" is routed to a callback that
		// only raises an error, and "__eq" is registered as the equality metamethod, so Lua's ==
		// on two CAvatar values reaches Lua_Eq.
		LuaMethod[] regs = new LuaMethod[]
		{
			new LuaMethod("getName", getName),
			new LuaMethod("getProperty", getProperty),
			new LuaMethod("setProperty", setProperty),
			new LuaMethod("getTag", getTag),
			new LuaMethod("setTag", setTag),
			new LuaMethod("setAvatarModel", setAvatarModel),
			new LuaMethod("findModelSelf", findModelSelf),
			new LuaMethod("createModel", createModel),
			new LuaMethod("setSourceScale", setSourceScale),
			new LuaMethod("getSize", getSize),
			new LuaMethod("getActive", getActive),
			new LuaMethod("reSizeAvatar", reSizeAvatar),
			new LuaMethod("setCapsuleController", setCapsuleController),
			new LuaMethod("setAvatarCapsule", setAvatarCapsule),
			new LuaMethod("getPosPoint", getPosPoint),
			new LuaMethod("getFocusPoint", getFocusPoint),
			new LuaMethod("getForward", getForward),
			new LuaMethod("getEulerPoint", getEulerPoint),
			new LuaMethod("reset", reset),
			new LuaMethod("GenShadow", GenShadow),
			new LuaMethod("setSourceTransformInfo", setSourceTransformInfo),
			new LuaMethod("updateAnimationList", updateAnimationList),
			new LuaMethod("New", _CreateCAvatar),
			new LuaMethod("GetClassType", GetClassType),
			new LuaMethod("__eq", Lua_Eq),
		};

		// Each LuaField pairs a getter with a setter; the last five pass null as setter, so from
		// Lua those members can be read but not assigned through this table.
		LuaField[] fields = new LuaField[]
		{
			new LuaField("avatarCapsule", get_avatarCapsule, set_avatarCapsule),
			new LuaField("moveMotion", get_moveMotion, set_moveMotion),
			new LuaField("animationMotion", get_animationMotion, set_animationMotion),
			new LuaField("avatarRender", get_avatarRender, set_avatarRender),
			new LuaField("avatarMarkPoint", get_avatarMarkPoint, set_avatarMarkPoint),
			new LuaField("sourceModelScale", get_sourceModelScale, set_sourceModelScale),
			new LuaField("sourceModelPosition", get_sourceModelPosition, set_sourceModelPosition),
			new LuaField("character", get_character, null),
			new LuaField("avatar", get_avatar, null),
			new LuaField("model", get_model, null),
			new LuaField("avatarProperty", get_avatarProperty, null),
			new LuaField("avatarTag", get_avatarTag, null),
		};

		// Registers under the Lua name "CAvatar", ties it to typeof(CAvatar) and names
		// MonoBehaviour as the base type, so that base type's Lua bindings are the parent of this
		// library.
		LuaScriptMgr.RegisterLib(L, "CAvatar", typeof(CAvatar), regs, fields, typeof(MonoBehaviour));
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateCAvatar(IntPtr L)
	{
		// Raises a Lua error, so CAvatar.New() from a script fails; CAvatar objects have to come
		// from the C# side.
		LuaDLL.luaL_error(L, "CAvatar class does not have a constructor function");
		return 0;
	}

	/// <summary>
	/// Computed once and reused, so GetClassType pushes the same Type object on every call.
	/// </summary>
	static Type classType = typeof(CAvatar);

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetClassType(IntPtr L)
	{
		// Pushes one value, the System.Type for CAvatar, and reports a single result.
		LuaScriptMgr.Push(L, classType);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_avatarCapsule(IntPtr L)
	{
		// Getter pattern shared by every field getter below: the object being indexed sits at
		// stack index 1 and is cast straight to CAvatar, so a value of another .NET type raises
		// InvalidCastException rather than reaching the null check.
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		CAvatar obj = (CAvatar)o;

		// A null object gets a message chosen by the Lua type at index 1: a table means the script
		// indexed a name CAvatar doesn't expose, anything else is reported as indexing nil.
		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				// luaL_error raises a Lua error and, in the Lua C API, does not return to its
				// caller, so the push below runs only with a non-null object.
				LuaDLL.luaL_error(L, "unknown member name avatarCapsule");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index avatarCapsule on a nil value");
			}
		}

		// Uses PushObject for the component-typed field, while the Vector3 and other fields
		// further down go through LuaScriptMgr.Push overloads; one result is returned.
		LuaScriptMgr.PushObject(L, obj.avatarCapsule);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_moveMotion(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		CAvatar obj = (CAvatar)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name moveMotion");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index moveMotion on a nil value");
			}
		}

		// Same checks as get_avatarCapsule; pushes the moveMotion field.
		LuaScriptMgr.PushObject(L, obj.moveMotion);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_animationMotion(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		CAvatar obj = (CAvatar)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name animationMotion");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index animationMotion on a nil value");
			}
		}

		// Same checks; pushes the animationMotion field.
		LuaScriptMgr.PushObject(L, obj.animationMotion);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_avatarRender(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		CAvatar obj = (CAvatar)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name avatarRender");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index avatarRender on a nil value");
			}
		}

		// Same checks; pushes the avatarRender field.
		LuaScriptMgr.PushObject(L, obj.avatarRender);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_avatarMarkPoint(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		CAvatar obj = (CAvatar)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name avatarMarkPoint");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index avatarMarkPoint on a nil value");
			}
		}

		// Same checks; pushes the avatarMarkPoint field.
		LuaScriptMgr.PushObject(L, obj.avatarMarkPoint);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_sourceModelScale(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		CAvatar obj = (CAvatar)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name sourceModelScale");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index sourceModelScale on a nil value");
			}
		}

		// sourceModelScale is a Vector3 (its setter reads it with GetVector3), so it goes through
		// Push rather than PushObject.
		LuaScriptMgr.Push(L, obj.sourceModelScale);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_sourceModelPosition(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		CAvatar obj = (CAvatar)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name sourceModelPosition");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index sourceModelPosition on a nil value");
			}
		}

		// Vector3 field, pushed the same way as sourceModelScale.
		LuaScriptMgr.Push(L, obj.sourceModelPosition);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_character(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		CAvatar obj = (CAvatar)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name character");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index character on a nil value");
			}
		}

		// Read-only from Lua: the field table gives this getter no setter.
		LuaScriptMgr.Push(L, obj.character);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_avatar(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		CAvatar obj = (CAvatar)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name avatar");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index avatar on a nil value");
			}
		}

		// Read-only from Lua, like character.
		LuaScriptMgr.Push(L, obj.avatar);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_model(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		CAvatar obj = (CAvatar)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name model");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index model on a nil value");
			}
		}

		// Read-only from Lua, like character.
		LuaScriptMgr.Push(L, obj.model);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_avatarProperty(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		CAvatar obj = (CAvatar)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name avatarProperty");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index avatarProperty on a nil value");
			}
		}

		// Read-only from Lua, like character.
		LuaScriptMgr.Push(L, obj.avatarProperty);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_avatarTag(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		CAvatar obj = (CAvatar)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name avatarTag");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index avatarTag on a nil value");
			}
		}

		// Read-only from Lua, like character; the last of the getters.
		LuaScriptMgr.Push(L, obj.avatarTag);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_avatarCapsule(IntPtr L)
	{
		// Setter pattern shared by every setter below: the same null checks and messages as the
		// getters, with the new value taken from stack index 3 (index 2 holds the member name).
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		CAvatar obj = (CAvatar)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name avatarCapsule");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index avatarCapsule on a nil value");
			}
		}

		// GetNetObject is asked for an AvatarCapsule and its result is cast, so the field receives
		// whatever object it yields for index 3; nothing is pushed, hence 0 results.
		obj.avatarCapsule = (AvatarCapsule)LuaScriptMgr.GetNetObject(L, 3, typeof(AvatarCapsule));
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_moveMotion(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		CAvatar obj = (CAvatar)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name moveMotion");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index moveMotion on a nil value");
			}
		}

		// The moveMotion field takes an AvatarMotion read from index 3.
		obj.moveMotion = (AvatarMotion)LuaScriptMgr.GetNetObject(L, 3, typeof(AvatarMotion));
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_animationMotion(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		CAvatar obj = (CAvatar)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name animationMotion");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index animationMotion on a nil value");
			}
		}

		// The animationMotion field is typed AvatarAnimation, not AvatarMotion; the read asks for
		// that type.
		obj.animationMotion = (AvatarAnimation)LuaScriptMgr.GetNetObject(L, 3, typeof(AvatarAnimation));
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_avatarRender(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		CAvatar obj = (CAvatar)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name avatarRender");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index avatarRender on a nil value");
			}
		}

		// Assigns an AvatarRender read from index 3.
		obj.avatarRender = (AvatarRender)LuaScriptMgr.GetNetObject(L, 3, typeof(AvatarRender));
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_avatarMarkPoint(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		CAvatar obj = (CAvatar)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name avatarMarkPoint");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index avatarMarkPoint on a nil value");
			}
		}

		// Assigns an AvatarMarkPoint read from index 3.
		obj.avatarMarkPoint = (AvatarMarkPoint)LuaScriptMgr.GetNetObject(L, 3, typeof(AvatarMarkPoint));
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_sourceModelScale(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		CAvatar obj = (CAvatar)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name sourceModelScale");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index sourceModelScale on a nil value");
			}
		}

		// The value at index 3 is read as a Vector3 and copied into the field.
		obj.sourceModelScale = LuaScriptMgr.GetVector3(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_sourceModelPosition(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		CAvatar obj = (CAvatar)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name sourceModelPosition");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index sourceModelPosition on a nil value");
			}
		}

		// Same Vector3 read as sourceModelScale, into sourceModelPosition.
		obj.sourceModelPosition = LuaScriptMgr.GetVector3(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int getName(IntPtr L)
	{
		// Method pattern shared by every method below: the argument count includes the CAvatar
		// itself, so a method taking no arguments from Lua expects exactly 1 value on the stack
		// (obj:getName()).
		LuaScriptMgr.CheckArgsCount(L, 1);
		// Fetches the receiver at index 1 as a Unity object, with "CAvatar" as the type name
		// passed along; the cast makes any other type fail here.
		CAvatar obj = (CAvatar)LuaScriptMgr.GetUnityObjectSelf(L, 1, "CAvatar");
		string o = obj.getName();
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int getProperty(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		CAvatar obj = (CAvatar)LuaScriptMgr.GetUnityObjectSelf(L, 1, "CAvatar");
		string o = obj.getProperty();
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int setProperty(IntPtr L)
	{
		// Count 2 is the receiver plus one string, as in obj:setProperty("x"); a call with no
		// argument or an extra one fails the check.
		LuaScriptMgr.CheckArgsCount(L, 2);
		CAvatar obj = (CAvatar)LuaScriptMgr.GetUnityObjectSelf(L, 1, "CAvatar");
		string arg0 = LuaScriptMgr.GetLuaString(L, 2);
		obj.setProperty(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int getTag(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		CAvatar obj = (CAvatar)LuaScriptMgr.GetUnityObjectSelf(L, 1, "CAvatar");
		// Pushes the tag string as one result, as getName and getProperty push theirs.
		string o = obj.getTag();
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int setTag(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		CAvatar obj = (CAvatar)LuaScriptMgr.GetUnityObjectSelf(L, 1, "CAvatar");
		string arg0 = LuaScriptMgr.GetLuaString(L, 2);
		// Nothing is pushed back, so the callback reports 0 results.
		obj.setTag(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int setAvatarModel(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		CAvatar obj = (CAvatar)LuaScriptMgr.GetUnityObjectSelf(L, 1, "CAvatar");
		// The second argument has to be a UnityEngine GameObject; it is read with an explicit
		// typeof(GameObject) and cast.
		GameObject arg0 = (GameObject)LuaScriptMgr.GetUnityObject(L, 2, typeof(GameObject));
		obj.setAvatarModel(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int findModelSelf(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		CAvatar obj = (CAvatar)LuaScriptMgr.GetUnityObjectSelf(L, 1, "CAvatar");
		// The bool result of findModelSelf is pushed as a Lua boolean.
		bool o = obj.findModelSelf();
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int createModel(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		CAvatar obj = (CAvatar)LuaScriptMgr.GetUnityObjectSelf(L, 1, "CAvatar");
		// The Lua argument at index 2 is read as a boolean before being passed on.
		bool arg0 = LuaScriptMgr.GetBoolean(L, 2);
		obj.createModel(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int setSourceScale(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		CAvatar obj = (CAvatar)LuaScriptMgr.GetUnityObjectSelf(L, 1, "CAvatar");
		// The Vector3 at index 2 is read and passed by value to setSourceScale.
		Vector3 arg0 = LuaScriptMgr.GetVector3(L, 2);
		obj.setSourceScale(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int getSize(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		CAvatar obj = (CAvatar)LuaScriptMgr.GetUnityObjectSelf(L, 1, "CAvatar");
		// Pushes the float returned by getSize as one Lua number.
		float o = obj.getSize();
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int getActive(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		CAvatar obj = (CAvatar)LuaScriptMgr.GetUnityObjectSelf(L, 1, "CAvatar");
		bool o = obj.getActive();
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int reSizeAvatar(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		CAvatar obj = (CAvatar)LuaScriptMgr.GetUnityObjectSelf(L, 1, "CAvatar");
		// The Lua number is narrowed to float before the call, so a script passing 1.5 hands
		// CAvatar 1.5f.
		float arg0 = (float)LuaScriptMgr.GetNumber(L, 2);
		obj.reSizeAvatar(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int setCapsuleController(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		CAvatar obj = (CAvatar)LuaScriptMgr.GetUnityObjectSelf(L, 1, "CAvatar");
		string arg0 = LuaScriptMgr.GetLuaString(L, 2);
		// Both capsule methods take one string; obj:setCapsuleController("name") passes 2 stack
		// values, receiver included.
		obj.setCapsuleController(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int setAvatarCapsule(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		CAvatar obj = (CAvatar)LuaScriptMgr.GetUnityObjectSelf(L, 1, "CAvatar");
		string arg0 = LuaScriptMgr.GetLuaString(L, 2);
		// Same shape as setCapsuleController: one string from index 2, no results.
		obj.setAvatarCapsule(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int getPosPoint(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		CAvatar obj = (CAvatar)LuaScriptMgr.GetUnityObjectSelf(L, 1, "CAvatar");
		// Vector3 results such as this one, getFocusPoint, getForward and getEulerPoint go back as
		// one value each through the Vector3 overload of Push.
		Vector3 o = obj.getPosPoint();
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int getFocusPoint(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		CAvatar obj = (CAvatar)LuaScriptMgr.GetUnityObjectSelf(L, 1, "CAvatar");
		Vector3 o = obj.getFocusPoint();
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int getForward(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		CAvatar obj = (CAvatar)LuaScriptMgr.GetUnityObjectSelf(L, 1, "CAvatar");
		Vector3 o = obj.getForward();
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int getEulerPoint(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		CAvatar obj = (CAvatar)LuaScriptMgr.GetUnityObjectSelf(L, 1, "CAvatar");
		Vector3 o = obj.getEulerPoint();
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int reset(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		CAvatar obj = (CAvatar)LuaScriptMgr.GetUnityObjectSelf(L, 1, "CAvatar");
		// Methods without arguments or results from here on (reset, GenShadow,
		// setSourceTransformInfo, updateAnimationList) only check that the receiver alone is on
		// the stack and return 0.
		obj.reset();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GenShadow(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		CAvatar obj = (CAvatar)LuaScriptMgr.GetUnityObjectSelf(L, 1, "CAvatar");
		// Called only for its effect on the CAvatar; no value is pushed back to Lua.
		obj.GenShadow();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int setSourceTransformInfo(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		CAvatar obj = (CAvatar)LuaScriptMgr.GetUnityObjectSelf(L, 1, "CAvatar");
		// Like reset and GenShadow: a call with any argument beyond the receiver fails the count
		// check.
		obj.setSourceTransformInfo();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int updateAnimationList(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		CAvatar obj = (CAvatar)LuaScriptMgr.GetUnityObjectSelf(L, 1, "CAvatar");
		// Last method callback; same shape as reset.
		obj.updateAnimationList();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Lua_Eq(IntPtr L)
	{
		// Lua calls __eq with the two operands, hence exactly 2.
		LuaScriptMgr.CheckArgsCount(L, 2);
		// The as-casts give null for any operand that is not a UnityEngine.Object, rather than
		// throwing as the getters' direct cast does.
		UnityEngine.Object obj1 = LuaScriptMgr.GetLuaObject(L, 1) as UnityEngine.Object;
		UnityEngine.Object obj2 = LuaScriptMgr.GetLuaObject(L, 2) as UnityEngine.Object;
		// Compares through UnityEngine.Object's == operator: two references to the same CAvatar
		// give true, and two operands that both became null also give true.
		bool b = (obj1 == obj2);
		// Pushes the comparison as one Lua boolean, which Lua uses as the result of ==.
		LuaScriptMgr.Push(L, b);
		return 1;
	}
}
