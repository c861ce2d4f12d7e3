/*
 * Exposes AvatarAnimation to Lua scripts through the LuaInterface binding layer. Register gives
 * LuaScriptMgr.RegisterLib a table of named static callbacks and property accessors, and each
 * callback runs later when Lua uses that name. Every callback reads its arguments from the Lua
 * stack of state L, converts them to .NET values, forwards them to the matching AvatarAnimation
 * member, and pushes any result back. It returns how many values it pushed, as the Lua C API
 * requires. Instance calls take their target from stack slot 1, so Lua must call them with colon
 * syntax. Both play and setCurrentAnimationCallBack can also wrap a Lua function as an
 * EVENT_ELEMENT delegate, so C# can call back into Lua later.
 */
using UnityEngine;
using System;
using LuaInterface;

/// <summary>
/// All per-object state lives in the AvatarAnimation objects fetched from the Lua stack; this class
/// itself keeps only the cached type below.
/// </summary>
public class AvatarAnimationWrap
{
	public AvatarAnimationWrap() { }
	/// <summary>
	/// Computed once, so GetClassType pushes the same Type object on every call.
	/// </summary>
	private static Type classType = typeof(AvatarAnimation);

	/// <summary>
	/// Builds the method and field tables and registers them for state L; scripts in that state can
	/// use the AvatarAnimation library only after this has run.
	/// </summary>
	public static void Register(IntPtr L)
	{
		// Each LuaMethod pairs the name Lua uses with the static callback that serves it; New maps
		// to the constructor wrapper and GetClassType to the type lookup, and the other names
		// match AvatarAnimation members of the same name.
		LuaMethod[] regs = new LuaMethod[]
		{
			new LuaMethod("setLock", setLock),
			new LuaMethod("setEntity", setEntity),
			new LuaMethod("getCurrentClipLength", getCurrentClipLength),
			new LuaMethod("getCurrentClipEvent", getCurrentClipEvent),
			new LuaMethod("getCurrentClipEvents", getCurrentClipEvents),
			new LuaMethod("loadAnimationPackage", loadAnimationPackage),
			new LuaMethod("onAwake", onAwake),
			new LuaMethod("setAnimation", setAnimation),
			new LuaMethod("refreshComponent", refreshComponent),
			new LuaMethod("setAnimationCullType", setAnimationCullType),
			new LuaMethod("serializeAnimationNodeList", serializeAnimationNodeList),
			new LuaMethod("clear", clear),
			new LuaMethod("createMapping", createMapping),
			new LuaMethod("resetMapping", resetMapping),
			new LuaMethod("changeTagMapping", changeTagMapping),
			new LuaMethod("addAnimationNode", addAnimationNode),
			new LuaMethod("getAnimationParam", getAnimationParam),
			new LuaMethod("getAnimation", getAnimation),
			new LuaMethod("checkIfCurrentClip", checkIfCurrentClip),
			new LuaMethod("setAnimationSpeed", setAnimationSpeed),
			new LuaMethod("checkIfPlay", checkIfPlay),
			new LuaMethod("playQueueParse", playQueueParse),
			new LuaMethod("playQueue", playQueue),
			new LuaMethod("playAsyn", playAsyn),
			new LuaMethod("play", play),
			new LuaMethod("setCurrentAnimationCallBack", setCurrentAnimationCallBack),
			new LuaMethod("continueAnimation", continueAnimation),
			new LuaMethod("pauseAnimation", pauseAnimation),
			new LuaMethod("stopAnimation", stopAnimation),
			new LuaMethod("setInvalid", setInvalid),
			new LuaMethod("check_clip", check_clip),
			new LuaMethod("poxyAnimationStop", poxyAnimationStop),
			new LuaMethod("poxyAnimationPlay", poxyAnimationPlay),
			new LuaMethod("poxyAnimationCrossFade", poxyAnimationCrossFade),
			new LuaMethod("onUpdate", onUpdate),
			new LuaMethod("reset", reset),
			new LuaMethod("release", release),
			new LuaMethod("New", _CreateAvatarAnimation),
			new LuaMethod("GetClassType", GetClassType)
		};

		// Each LuaField pairs a member name with a getter and a setter callback; IsPlaying and
		// CurrentAnimation get a null setter, so Lua can read them but not assign them.
		LuaField[] fields = new LuaField[]
		{
			new LuaField("IsActive", get_IsActive, set_IsActive),
			new LuaField("lstAniamtion", get_lstAniamtion, set_lstAniamtion),
			new LuaField("m_isUseAnimaPackage", get_m_isUseAnimaPackage, set_m_isUseAnimaPackage),
			new LuaField("name_animaPackage", get_name_animaPackage, set_name_animaPackage),
			new LuaField("Aniamtor", get_Aniamtor, set_Aniamtor),
			new LuaField("IsPlaying", get_IsPlaying, null),
			new LuaField("CurrentAnimation", get_CurrentAnimation, null),
			new LuaField("lockAnimation", get_lockAnimation, set_lockAnimation),
		};

		// Registers the library under the Lua name AvatarAnimation, with System.Object passed as
		// the base type.
		LuaScriptMgr.RegisterLib(L, "AvatarAnimation", typeof(AvatarAnimation), regs, fields, typeof(System.Object));
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateAvatarAnimation(IntPtr L)
	{
		// lua_gettop gives how many values are on the stack for this call, that is, how many
		// arguments Lua passed to New.
		int count = LuaDLL.lua_gettop(L);

		// Only the parameterless constructor is exposed: AvatarAnimation.New() pushes one new
		// object, while New with any argument takes the error branch.
		if (count == 0)
		{
			AvatarAnimation obj = new AvatarAnimation();
			LuaScriptMgr.PushObject(L, obj);
			return 1;
		}
		else
		{
			// luaL_error raises a Lua error and does not return normally, so the return 0 below
			// exists only to satisfy the C# compiler.
			LuaDLL.luaL_error(L, "invalid arguments to method: AvatarAnimation.New");
			return 0;
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetClassType(IntPtr L)
	{
		// One result: the Type cached in classType.
		LuaScriptMgr.Push(L, classType);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_IsActive(IntPtr L)
	{
		// Slot 1 holds the value being indexed; when it yields no AvatarAnimation, obj is null and
		// the check below picks the error message.
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		AvatarAnimation obj = (AvatarAnimation)o;

		if (obj == null)
		{
			// The message depends on what was indexed: a Lua table gets "unknown member name", and
			// anything else, such as nil, gets the nil-index message.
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

		// Reached only with a non-null obj, because luaL_error in the branch above does not
		// return; the getter pushes exactly one value and reports 1.
		LuaScriptMgr.Push(L, obj.IsActive);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_lstAniamtion(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		AvatarAnimation obj = (AvatarAnimation)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name lstAniamtion");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index lstAniamtion on a nil value");
			}
		}

		// The list goes out through PushObject, as CurrentAnimation does, while the bool, string
		// and Animation members go through Push.
		LuaScriptMgr.PushObject(L, obj.lstAniamtion);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_m_isUseAnimaPackage(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		AvatarAnimation obj = (AvatarAnimation)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name m_isUseAnimaPackage");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index m_isUseAnimaPackage on a nil value");
			}
		}

		// Boolean result, pushed through Push like IsActive.
		LuaScriptMgr.Push(L, obj.m_isUseAnimaPackage);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_name_animaPackage(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		AvatarAnimation obj = (AvatarAnimation)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name name_animaPackage");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index name_animaPackage on a nil value");
			}
		}

		// name_animaPackage is pushed as a string, matching the GetString call in its setter.
		LuaScriptMgr.Push(L, obj.name_animaPackage);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_Aniamtor(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		AvatarAnimation obj = (AvatarAnimation)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name Aniamtor");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index Aniamtor on a nil value");
			}
		}

		// Aniamtor is a UnityEngine.Animation, as the cast in set_Aniamtor shows.
		LuaScriptMgr.Push(L, obj.Aniamtor);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_IsPlaying(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		AvatarAnimation obj = (AvatarAnimation)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name IsPlaying");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index IsPlaying on a nil value");
			}
		}

		// IsPlaying has only this getter, because Register passes null for its setter.
		LuaScriptMgr.Push(L, obj.IsPlaying);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_CurrentAnimation(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		AvatarAnimation obj = (AvatarAnimation)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name CurrentAnimation");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index CurrentAnimation on a nil value");
			}
		}

		// CurrentAnimation is also read-only from Lua, and its value is pushed with PushObject.
		LuaScriptMgr.PushObject(L, obj.CurrentAnimation);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_lockAnimation(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		AvatarAnimation obj = (AvatarAnimation)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name lockAnimation");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index lockAnimation on a nil value");
			}
		}

		// lockAnimation can also be written from Lua in two ways: through set_lockAnimation and
		// through the setLock method.
		LuaScriptMgr.Push(L, obj.lockAnimation);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_IsActive(IntPtr L)
	{
		// Setters repeat the getters' null check and messages, so assigning a member on nil fails
		// the same way reading it does.
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		AvatarAnimation obj = (AvatarAnimation)o;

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

		// The new value is read from slot 3, with the target in slot 1 and slot 2 left unread;
		// setters push nothing and return 0.
		obj.IsActive = LuaScriptMgr.GetBoolean(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_lstAniamtion(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		AvatarAnimation obj = (AvatarAnimation)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name lstAniamtion");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index lstAniamtion on a nil value");
			}
		}

		// GetNetObject receives the expected List<AnimationClipNode> type, and the result is cast
		// to that list type before it is stored.
		obj.lstAniamtion = (System.Collections.Generic.List<AnimationClipNode>)LuaScriptMgr.GetNetObject(L, 3, typeof(System.Collections.Generic.List<AnimationClipNode>));
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_m_isUseAnimaPackage(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		AvatarAnimation obj = (AvatarAnimation)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name m_isUseAnimaPackage");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index m_isUseAnimaPackage on a nil value");
			}
		}

		// Same boolean read from slot 3 as set_IsActive.
		obj.m_isUseAnimaPackage = LuaScriptMgr.GetBoolean(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_name_animaPackage(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		AvatarAnimation obj = (AvatarAnimation)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name name_animaPackage");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index name_animaPackage on a nil value");
			}
		}

		// GetString is used here, while the method callbacks below read their string arguments
		// with GetLuaString.
		obj.name_animaPackage = LuaScriptMgr.GetString(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_Aniamtor(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		AvatarAnimation obj = (AvatarAnimation)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name Aniamtor");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index Aniamtor on a nil value");
			}
		}

		// The value is fetched with GetUnityObject for type Animation, then cast before it is
		// assigned.
		obj.Aniamtor = (UnityEngine.Animation)LuaScriptMgr.GetUnityObject(L, 3, typeof(UnityEngine.Animation));
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_lockAnimation(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		AvatarAnimation obj = (AvatarAnimation)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name lockAnimation");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index lockAnimation on a nil value");
			}
		}

		// Writes the field directly, without going through setLock.
		obj.lockAnimation = LuaScriptMgr.GetBoolean(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int setLock(IntPtr L)
	{
		// CheckArgsCount counts self as well: obj:setLock(true) leaves two values on the stack,
		// the object and the bool.
		LuaScriptMgr.CheckArgsCount(L, 2);
		// The instance is taken from slot 1, and the type name is passed along with it.
		AvatarAnimation obj = (AvatarAnimation)LuaScriptMgr.GetNetObjectSelf(L, 1, "AvatarAnimation");
		bool arg0 = LuaScriptMgr.GetBoolean(L, 2);
		obj.setLock(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int setEntity(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		AvatarAnimation obj = (AvatarAnimation)LuaScriptMgr.GetNetObjectSelf(L, 1, "AvatarAnimation");
		// GetVarObject takes slot 2 as a plain System.Object, matching setEntity's untyped
		// parameter.
		System.Object arg0 = LuaScriptMgr.GetVarObject(L, 2);
		obj.setEntity(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int getCurrentClipLength(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		AvatarAnimation obj = (AvatarAnimation)LuaScriptMgr.GetNetObjectSelf(L, 1, "AvatarAnimation");
		// The float result goes back as one Lua number.
		float o = obj.getCurrentClipLength();
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int getCurrentClipEvent(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		AvatarAnimation obj = (AvatarAnimation)LuaScriptMgr.GetNetObjectSelf(L, 1, "AvatarAnimation");
		string arg0 = LuaScriptMgr.GetLuaString(L, 2);
		// Looks up an event by the string in slot 2 and pushes the AnimationClipEventNode it gets
		// back as an object.
		AnimationClipEventNode o = obj.getCurrentClipEvent(arg0);
		LuaScriptMgr.PushObject(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int getCurrentClipEvents(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		AvatarAnimation obj = (AvatarAnimation)LuaScriptMgr.GetNetObjectSelf(L, 1, "AvatarAnimation");
		string arg0 = LuaScriptMgr.GetLuaString(L, 2);
		AnimationClipEventNode[] o = obj.getCurrentClipEvents(arg0);
		// PushArray hands the whole AnimationClipEventNode array to Lua as one result.
		LuaScriptMgr.PushArray(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int loadAnimationPackage(IntPtr L)
	{
		// Three values: self, an Animation component in slot 2, and a string in slot 3.
		LuaScriptMgr.CheckArgsCount(L, 3);
		AvatarAnimation obj = (AvatarAnimation)LuaScriptMgr.GetNetObjectSelf(L, 1, "AvatarAnimation");
		UnityEngine.Animation arg0 = (UnityEngine.Animation)LuaScriptMgr.GetUnityObject(L, 2, typeof(UnityEngine.Animation));
		string arg1 = LuaScriptMgr.GetLuaString(L, 3);
		obj.loadAnimationPackage(arg0,arg1);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int onAwake(IntPtr L)
	{
		// Calls that take no arguments expect exactly one value on the stack: the object itself.
		LuaScriptMgr.CheckArgsCount(L, 1);
		AvatarAnimation obj = (AvatarAnimation)LuaScriptMgr.GetNetObjectSelf(L, 1, "AvatarAnimation");
		obj.onAwake();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int setAnimation(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		AvatarAnimation obj = (AvatarAnimation)LuaScriptMgr.GetNetObjectSelf(L, 1, "AvatarAnimation");
		// The Animation component in slot 2 is fetched as a Unity object, then cast.
		UnityEngine.Animation arg0 = (UnityEngine.Animation)LuaScriptMgr.GetUnityObject(L, 2, typeof(UnityEngine.Animation));
		obj.setAnimation(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int refreshComponent(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		AvatarAnimation obj = (AvatarAnimation)LuaScriptMgr.GetNetObjectSelf(L, 1, "AvatarAnimation");
		obj.refreshComponent();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int setAnimationCullType(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		AvatarAnimation obj = (AvatarAnimation)LuaScriptMgr.GetNetObjectSelf(L, 1, "AvatarAnimation");
		// The cull type arrives as a string, and setAnimationCullType decides which values it
		// accepts.
		string arg0 = LuaScriptMgr.GetLuaString(L, 2);
		obj.setAnimationCullType(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int serializeAnimationNodeList(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		AvatarAnimation obj = (AvatarAnimation)LuaScriptMgr.GetNetObjectSelf(L, 1, "AvatarAnimation");
		// Pushes the string produced by serializeAnimationNodeList as the single result.
		string o = obj.serializeAnimationNodeList();
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int clear(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		AvatarAnimation obj = (AvatarAnimation)LuaScriptMgr.GetNetObjectSelf(L, 1, "AvatarAnimation");
		obj.clear();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int createMapping(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		AvatarAnimation obj = (AvatarAnimation)LuaScriptMgr.GetNetObjectSelf(L, 1, "AvatarAnimation");
		obj.createMapping();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int resetMapping(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		AvatarAnimation obj = (AvatarAnimation)LuaScriptMgr.GetNetObjectSelf(L, 1, "AvatarAnimation");
		obj.resetMapping();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int changeTagMapping(IntPtr L)
	{
		// Two string arguments after self, passed to changeTagMapping in slot order.
		LuaScriptMgr.CheckArgsCount(L, 3);
		AvatarAnimation obj = (AvatarAnimation)LuaScriptMgr.GetNetObjectSelf(L, 1, "AvatarAnimation");
		string arg0 = LuaScriptMgr.GetLuaString(L, 2);
		string arg1 = LuaScriptMgr.GetLuaString(L, 3);
		obj.changeTagMapping(arg0,arg1);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int addAnimationNode(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		AvatarAnimation obj = (AvatarAnimation)LuaScriptMgr.GetNetObjectSelf(L, 1, "AvatarAnimation");
		string arg0 = LuaScriptMgr.GetLuaString(L, 2);
		// The AnimationClipNode returned by addAnimationNode is pushed back to Lua.
		AnimationClipNode o = obj.addAnimationNode(arg0);
		LuaScriptMgr.PushObject(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int getAnimationParam(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		AvatarAnimation obj = (AvatarAnimation)LuaScriptMgr.GetNetObjectSelf(L, 1, "AvatarAnimation");
		string arg0 = LuaScriptMgr.GetLuaString(L, 2);
		// Takes a string key and returns a string value, both moved across as Lua strings.
		string o = obj.getAnimationParam(arg0);
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int getAnimation(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		AvatarAnimation obj = (AvatarAnimation)LuaScriptMgr.GetNetObjectSelf(L, 1, "AvatarAnimation");
		string arg0 = LuaScriptMgr.GetLuaString(L, 2);
		AnimationClipNode o = obj.getAnimation(arg0);
		LuaScriptMgr.PushObject(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int checkIfCurrentClip(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		AvatarAnimation obj = (AvatarAnimation)LuaScriptMgr.GetNetObjectSelf(L, 1, "AvatarAnimation");
		string arg0 = LuaScriptMgr.GetLuaString(L, 2);
		// The bool result becomes a Lua boolean.
		bool o = obj.checkIfCurrentClip(arg0);
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int setAnimationSpeed(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 3);
		AvatarAnimation obj = (AvatarAnimation)LuaScriptMgr.GetNetObjectSelf(L, 1, "AvatarAnimation");
		string arg0 = LuaScriptMgr.GetLuaString(L, 2);
		// GetNumber's result is narrowed to float by the cast before it is passed as the speed.
		float arg1 = (float)LuaScriptMgr.GetNumber(L, 3);
		obj.setAnimationSpeed(arg0,arg1);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int checkIfPlay(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		AvatarAnimation obj = (AvatarAnimation)LuaScriptMgr.GetNetObjectSelf(L, 1, "AvatarAnimation");
		string arg0 = LuaScriptMgr.GetLuaString(L, 2);
		bool o = obj.checkIfPlay(arg0);
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int playQueueParse(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		AvatarAnimation obj = (AvatarAnimation)LuaScriptMgr.GetNetObjectSelf(L, 1, "AvatarAnimation");
		string arg0 = LuaScriptMgr.GetLuaString(L, 2);
		obj.playQueueParse(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int playQueue(IntPtr L)
	{
		// No CheckArgsCount here, because playQueue accepts any number of names.
		int count = LuaDLL.lua_gettop(L);
		AvatarAnimation obj = (AvatarAnimation)LuaScriptMgr.GetNetObjectSelf(L, 1, "AvatarAnimation");
		// Strings are read from slot 2 on, count - 1 of them, which skips self:
		// obj:playQueue("a","b","c") gives a top of 4 and a three-element array, and
		// obj:playQueue() gives a top of 1 and zero names.
		string[] arg0 = LuaScriptMgr.GetParamsString(L, 2, count - 1);
		obj.playQueue(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int playAsyn(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		AvatarAnimation obj = (AvatarAnimation)LuaScriptMgr.GetNetObjectSelf(L, 1, "AvatarAnimation");
		string arg0 = LuaScriptMgr.GetLuaString(L, 2);
		obj.playAsyn(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int play(IntPtr L)
	{
		// The overload is chosen by stack size, counting self.
		int count = LuaDLL.lua_gettop(L);

		// obj:play(name) leaves two values and calls play(string).
		if (count == 2)
		{
			AvatarAnimation obj = (AvatarAnimation)LuaScriptMgr.GetNetObjectSelf(L, 1, "AvatarAnimation");
			string arg0 = LuaScriptMgr.GetLuaString(L, 2);
			obj.play(arg0);
			return 0;
		}
		else if (count == 3)
		{
			// Three values: the name and a bool in slot 3.
			AvatarAnimation obj = (AvatarAnimation)LuaScriptMgr.GetNetObjectSelf(L, 1, "AvatarAnimation");
			string arg0 = LuaScriptMgr.GetLuaString(L, 2);
			bool arg1 = LuaScriptMgr.GetBoolean(L, 3);
			obj.play(arg0,arg1);
			return 0;
		}
		else if (count == 4)
		{
			// Four values: the name, a bool, and a callback in slot 4.
			AvatarAnimation obj = (AvatarAnimation)LuaScriptMgr.GetNetObjectSelf(L, 1, "AvatarAnimation");
			string arg0 = LuaScriptMgr.GetLuaString(L, 2);
			bool arg1 = LuaScriptMgr.GetBoolean(L, 3);
			EVENT_ELEMENT arg2 = null;
			// The callback slot may hold a Lua function or a value that already converts to
			// EVENT_ELEMENT.
			LuaTypes funcType4 = LuaDLL.lua_type(L, 4);

			if (funcType4 != LuaTypes.LUA_TFUNCTION)
			{
				 // A value that is not a function is converted with GetNetObject and cast to
				 // EVENT_ELEMENT.
				 arg2 = (EVENT_ELEMENT)LuaScriptMgr.GetNetObject(L, 4, typeof(EVENT_ELEMENT));
			}
			else
			{
				// The Lua function is wrapped in a lambda that matches EVENT_ELEMENT. The lambda
				// captures func and L, so it can run after this callback has returned.
				LuaFunction func = LuaScriptMgr.GetLuaFunction(L, 4);
                arg2 = (param0) =>
                {
                    // BeginPCall returns the stack top to start from. param0 is pushed as the
                    // single argument, and the 1 passed to PCall matches it. EndPCall gets the
                    // same top back.
                    int top = func.BeginPCall();
                    LuaScriptMgr.PushVarObject(L, param0);
                    func.PCall(top, 1);
                    func.EndPCall(top);
                };
			}

			// Third overload: the name, the bool, and the delegate built or fetched above.
			obj.play(arg0,arg1,arg2);
			return 0;
		}
		else
		{
			// Any other count is rejected, for example obj:play() with only self, or five values.
			LuaDLL.luaL_error(L, "invalid arguments to method: AvatarAnimation.play");
			return 0;
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int setCurrentAnimationCallBack(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		AvatarAnimation obj = (AvatarAnimation)LuaScriptMgr.GetNetObjectSelf(L, 1, "AvatarAnimation");
		EVENT_ELEMENT arg0 = null;
		// Slot 2 gets the same function-or-delegate choice as play's fourth argument.
		LuaTypes funcType2 = LuaDLL.lua_type(L, 2);

		if (funcType2 != LuaTypes.LUA_TFUNCTION)
		{
			 arg0 = (EVENT_ELEMENT)LuaScriptMgr.GetNetObject(L, 2, typeof(EVENT_ELEMENT));
		}
		else
		{
			LuaFunction func = LuaScriptMgr.GetLuaFunction(L, 2);
            // Each time the wrapper is called, its one argument goes through PushVarObject, so a
            // .NET value of any type can reach the Lua function.
            arg0 = (param0) =>
            {
                int top = func.BeginPCall();
                LuaScriptMgr.PushVarObject(L, param0);
                func.PCall(top, 1);
                func.EndPCall(top);
            };
		}

		// Passes on the delegate built or fetched above.
		obj.setCurrentAnimationCallBack(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int continueAnimation(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		AvatarAnimation obj = (AvatarAnimation)LuaScriptMgr.GetNetObjectSelf(L, 1, "AvatarAnimation");
		// continueAnimation, pauseAnimation and stopAnimation each take only self and push
		// nothing.
		obj.continueAnimation();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int pauseAnimation(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		AvatarAnimation obj = (AvatarAnimation)LuaScriptMgr.GetNetObjectSelf(L, 1, "AvatarAnimation");
		obj.pauseAnimation();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int stopAnimation(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		AvatarAnimation obj = (AvatarAnimation)LuaScriptMgr.GetNetObjectSelf(L, 1, "AvatarAnimation");
		obj.stopAnimation();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int setInvalid(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		AvatarAnimation obj = (AvatarAnimation)LuaScriptMgr.GetNetObjectSelf(L, 1, "AvatarAnimation");
		// One value expected, the object; nothing is returned.
		obj.setInvalid();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int check_clip(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		AvatarAnimation obj = (AvatarAnimation)LuaScriptMgr.GetNetObjectSelf(L, 1, "AvatarAnimation");
		string arg0 = LuaScriptMgr.GetLuaString(L, 2);
		// The bool result from check_clip becomes a Lua boolean.
		bool o = obj.check_clip(arg0);
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int poxyAnimationStop(IntPtr L)
	{
		// Three values: self, an Animation component, and a clip name string.
		LuaScriptMgr.CheckArgsCount(L, 3);
		AvatarAnimation obj = (AvatarAnimation)LuaScriptMgr.GetNetObjectSelf(L, 1, "AvatarAnimation");
		UnityEngine.Animation arg0 = (UnityEngine.Animation)LuaScriptMgr.GetUnityObject(L, 2, typeof(UnityEngine.Animation));
		string arg1 = LuaScriptMgr.GetLuaString(L, 3);
		obj.poxyAnimationStop(arg0,arg1);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int poxyAnimationPlay(IntPtr L)
	{
		// Five values in fixed slots: self, an Animation in 2, a string in 3, a number in 4
		// narrowed to float, and a bool in 5.
		LuaScriptMgr.CheckArgsCount(L, 5);
		AvatarAnimation obj = (AvatarAnimation)LuaScriptMgr.GetNetObjectSelf(L, 1, "AvatarAnimation");
		UnityEngine.Animation arg0 = (UnityEngine.Animation)LuaScriptMgr.GetUnityObject(L, 2, typeof(UnityEngine.Animation));
		string arg1 = LuaScriptMgr.GetLuaString(L, 3);
		float arg2 = (float)LuaScriptMgr.GetNumber(L, 4);
		bool arg3 = LuaScriptMgr.GetBoolean(L, 5);
		obj.poxyAnimationPlay(arg0,arg1,arg2,arg3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int poxyAnimationCrossFade(IntPtr L)
	{
		// Six values: self, an Animation, a string, two numbers in slots 4 and 5 each narrowed to
		// float, and a bool in slot 6.
		LuaScriptMgr.CheckArgsCount(L, 6);
		AvatarAnimation obj = (AvatarAnimation)LuaScriptMgr.GetNetObjectSelf(L, 1, "AvatarAnimation");
		UnityEngine.Animation arg0 = (UnityEngine.Animation)LuaScriptMgr.GetUnityObject(L, 2, typeof(UnityEngine.Animation));
		string arg1 = LuaScriptMgr.GetLuaString(L, 3);
		float arg2 = (float)LuaScriptMgr.GetNumber(L, 4);
		float arg3 = (float)LuaScriptMgr.GetNumber(L, 5);
		bool arg4 = LuaScriptMgr.GetBoolean(L, 6);
		obj.poxyAnimationCrossFade(arg0,arg1,arg2,arg3,arg4);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int onUpdate(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		AvatarAnimation obj = (AvatarAnimation)LuaScriptMgr.GetNetObjectSelf(L, 1, "AvatarAnimation");
		// onUpdate is exposed as an ordinary method; nothing in this binding calls it on its own.
		obj.onUpdate();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int reset(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		AvatarAnimation obj = (AvatarAnimation)LuaScriptMgr.GetNetObjectSelf(L, 1, "AvatarAnimation");
		// reset takes only self and returns nothing to Lua.
		obj.reset();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int release(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		AvatarAnimation obj = (AvatarAnimation)LuaScriptMgr.GetNetObjectSelf(L, 1, "AvatarAnimation");
		// release takes only self and returns nothing to Lua.
		obj.release();
		return 0;
	}
}
