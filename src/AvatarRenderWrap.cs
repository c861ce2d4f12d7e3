/*
 * Exposes the AvatarRender class to Lua scripts through LuaInterface. Register builds a table of
 * method callbacks and a table of field getter/setter pairs, then passes both to
 * LuaScriptMgr.RegisterLib under the Lua name "AvatarRender". Each callback reads its arguments
 * from the Lua stack L by position, with the AvatarRender receiver at index 1. It then calls the
 * matching C# member and returns how many values it pushed back onto the stack. Overloaded members
 * are chosen by the stack size from lua_gettop, while the other members require an exact count
 * through CheckArgsCount.
 */
using System;
using UnityEngine;
using LuaInterface;

public class AvatarRenderWrap
{
	/// <summary>
	/// Cached Type object that GetClassType pushes to Lua, so the typeof lookup is not repeated on
	/// each call.
	/// </summary>
	private static Type classType = typeof(AvatarRender);

	public static void Register(IntPtr L)
	{
		// Maps each Lua-visible method name to its static callback below; "New" maps to the
		// constructor wrapper rather than an AvatarRender method.
		LuaMethod[] methods = new LuaMethod[]
		{
			new LuaMethod("setModel", setModel),
			new LuaMethod("reSize", reSize),
			new LuaMethod("refreshEffect", refreshEffect),
			new LuaMethod("activeAvatarEffect", activeAvatarEffect),
			new LuaMethod("onUpdate", onUpdate),
			new LuaMethod("reset", reset),
			new LuaMethod("setTexture", setTexture),
			new LuaMethod("displayAvatar", displayAvatar),
			new LuaMethod("setRenderQueue", setRenderQueue),
			new LuaMethod("setShader", setShader),
			new LuaMethod("setShaderLevel", setShaderLevel),
			new LuaMethod("setColor", setColor),
			new LuaMethod("setValue", setValue),
			new LuaMethod("createAvatarEntity", createAvatarEntity),
			new LuaMethod("release", release),
			new LuaMethod("New", _CreateAvatarRender),
			new LuaMethod("GetClassType", GetClassType),
		};

		// Each entry pairs a getter and a setter for one public AvatarRender field, so Lua reads
		// and writes of that field go through the callbacks below.
		LuaField[] fields = new LuaField[]
		{
			new LuaField("name_model", get_name_model, set_name_model),
			new LuaField("m_isMultTexture", get_m_isMultTexture, set_m_isMultTexture),
			new LuaField("name_texPackage", get_name_texPackage, set_name_texPackage),
			new LuaField("name_texMap", get_name_texMap, set_name_texMap),
		};

		// Publishes both tables under the global Lua name "AvatarRender", with object given as the
		// base type.
		LuaScriptMgr.RegisterLib(L, "AvatarRender", typeof(AvatarRender), methods, fields, typeof(object));
	}

	/// <summary>
	/// MonoPInvokeCallback marks the static method as callable from native Lua code, which
	/// ahead-of-time compiled Mono targets need for reverse P/Invoke.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateAvatarRender(IntPtr L)
	{
		int count = LuaDLL.lua_gettop(L);

		// Only the zero-argument form is accepted: AvatarRender.New() pushes a fresh instance and
		// returns 1, while AvatarRender.New(x) has a stack size of 1 and falls through to the
		// error.
		if (count == 0)
		{
			AvatarRender obj = new AvatarRender();
			LuaScriptMgr.PushObject(L, obj);
			return 1;
		}

		// luaL_error raises a Lua error and does not return normally; the following return only
		// satisfies C#'s rule that every path yields a value.
		LuaDLL.luaL_error(L, "invalid arguments to method: AvatarRender.New");
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetClassType(IntPtr L)
	{
		LuaScriptMgr.Push(L, classType);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_name_model(IntPtr L)
	{
		// The receiver sits at stack index 1; GetLuaObject gives null when that slot does not hold
		// a wrapped object.
		AvatarRender obj = (AvatarRender)LuaScriptMgr.GetLuaObject(L, 1);

		if (obj == null)
		{
			// A table receiver gets an "unknown member" message, while any other value, such as
			// nil, gets the "index on a nil value" message.
			if (LuaDLL.lua_type(L, 1) == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name name_model");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index name_model on a nil value");
			}
		}

		// Because luaL_error does not return, this line is reached only with a non-null obj; it
		// pushes one value and reports a count of 1.
		LuaScriptMgr.Push(L, obj.name_model);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_m_isMultTexture(IntPtr L)
	{
		// Same receiver check as get_name_model, applied to the boolean field.
		AvatarRender obj = (AvatarRender)LuaScriptMgr.GetLuaObject(L, 1);

		if (obj == null)
		{
			if (LuaDLL.lua_type(L, 1) == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name m_isMultTexture");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index m_isMultTexture on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.m_isMultTexture);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_name_texPackage(IntPtr L)
	{
		// Same receiver check as get_name_model, applied to name_texPackage.
		AvatarRender obj = (AvatarRender)LuaScriptMgr.GetLuaObject(L, 1);

		if (obj == null)
		{
			if (LuaDLL.lua_type(L, 1) == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name name_texPackage");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index name_texPackage on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.name_texPackage);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_name_texMap(IntPtr L)
	{
		// Same receiver check as get_name_model, applied to name_texMap.
		AvatarRender obj = (AvatarRender)LuaScriptMgr.GetLuaObject(L, 1);

		if (obj == null)
		{
			if (LuaDLL.lua_type(L, 1) == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name name_texMap");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index name_texMap on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.name_texMap);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_name_model(IntPtr L)
	{
		// Setters use the same receiver check as the getters but push nothing, so they return 0.
		AvatarRender obj = (AvatarRender)LuaScriptMgr.GetLuaObject(L, 1);

		if (obj == null)
		{
			if (LuaDLL.lua_type(L, 1) == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name name_model");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index name_model on a nil value");
			}
		}

		// The new value is read from stack index 3; index 2 is never read here.
		obj.name_model = LuaScriptMgr.GetString(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_m_isMultTexture(IntPtr L)
	{
		AvatarRender obj = (AvatarRender)LuaScriptMgr.GetLuaObject(L, 1);

		if (obj == null)
		{
			if (LuaDLL.lua_type(L, 1) == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name m_isMultTexture");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index m_isMultTexture on a nil value");
			}
		}

		// The new value is read as a Lua boolean from index 3.
		obj.m_isMultTexture = LuaScriptMgr.GetBoolean(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_name_texPackage(IntPtr L)
	{
		AvatarRender obj = (AvatarRender)LuaScriptMgr.GetLuaObject(L, 1);

		if (obj == null)
		{
			if (LuaDLL.lua_type(L, 1) == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name name_texPackage");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index name_texPackage on a nil value");
			}
		}

		obj.name_texPackage = LuaScriptMgr.GetString(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_name_texMap(IntPtr L)
	{
		AvatarRender obj = (AvatarRender)LuaScriptMgr.GetLuaObject(L, 1);

		if (obj == null)
		{
			if (LuaDLL.lua_type(L, 1) == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name name_texMap");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index name_texMap on a nil value");
			}
		}

		obj.name_texMap = LuaScriptMgr.GetString(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int setModel(IntPtr L)
	{
		// The count includes the receiver, so obj:setModel(model, size) puts 3 entries on the
		// stack.
		LuaScriptMgr.CheckArgsCount(L, 3);
		// Resolves index 1 as the AvatarRender instance the method is called on.
		AvatarRender obj = (AvatarRender)LuaScriptMgr.GetNetObjectSelf(L, 1, "AvatarRender");
		GameObject model = (GameObject)LuaScriptMgr.GetUnityObject(L, 2, typeof(GameObject));
		// Lua numbers arrive as double, and the cast narrows them to float.
		float size = (float)LuaScriptMgr.GetNumber(L, 3);
		obj.setModel(model, size);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int reSize(IntPtr L)
	{
		// Two entries are expected: the receiver and the new size.
		LuaScriptMgr.CheckArgsCount(L, 2);
		AvatarRender obj = (AvatarRender)LuaScriptMgr.GetNetObjectSelf(L, 1, "AvatarRender");
		float size = (float)LuaScriptMgr.GetNumber(L, 2);
		obj.reSize(size);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int refreshEffect(IntPtr L)
	{
		// Only the receiver is expected; refreshEffect takes no arguments.
		LuaScriptMgr.CheckArgsCount(L, 1);
		AvatarRender obj = (AvatarRender)LuaScriptMgr.GetNetObjectSelf(L, 1, "AvatarRender");
		obj.refreshEffect();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int activeAvatarEffect(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		AvatarRender obj = (AvatarRender)LuaScriptMgr.GetNetObjectSelf(L, 1, "AvatarRender");
		// Reads the flag at index 2 as a Lua boolean.
		bool active = LuaScriptMgr.GetBoolean(L, 2);
		obj.activeAvatarEffect(active);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int onUpdate(IntPtr L)
	{
		// Only the receiver is expected; each call forwards one onUpdate to the instance.
		LuaScriptMgr.CheckArgsCount(L, 1);
		AvatarRender obj = (AvatarRender)LuaScriptMgr.GetNetObjectSelf(L, 1, "AvatarRender");
		obj.onUpdate();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int reset(IntPtr L)
	{
		// Only the receiver is expected for reset.
		LuaScriptMgr.CheckArgsCount(L, 1);
		AvatarRender obj = (AvatarRender)LuaScriptMgr.GetNetObjectSelf(L, 1, "AvatarRender");
		obj.reset();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int setTexture(IntPtr L)
	{
		int count = LuaDLL.lua_gettop(L);

		// The overload is chosen by stack size. For example, obj:setTexture("a", "b") gives 3
		// entries and calls the two-string form, while three strings give 4 entries and call the
		// three-string form.
		if (count == 3)
		{
			AvatarRender obj = (AvatarRender)LuaScriptMgr.GetNetObjectSelf(L, 1, "AvatarRender");
			string first = LuaScriptMgr.GetLuaString(L, 2);
			string second = LuaScriptMgr.GetLuaString(L, 3);
			obj.setTexture(first, second);
			return 0;
		}
		else if (count == 4)
		{
			AvatarRender obj = (AvatarRender)LuaScriptMgr.GetNetObjectSelf(L, 1, "AvatarRender");
			string first = LuaScriptMgr.GetLuaString(L, 2);
			string second = LuaScriptMgr.GetLuaString(L, 3);
			string third = LuaScriptMgr.GetLuaString(L, 4);
			obj.setTexture(first, second, third);
			return 0;
		}

		// Any other count, such as a single string giving 2 entries, raises a Lua error.
		LuaDLL.luaL_error(L, "invalid arguments to method: AvatarRender.setTexture");
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int displayAvatar(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		AvatarRender obj = (AvatarRender)LuaScriptMgr.GetNetObjectSelf(L, 1, "AvatarRender");
		// Reads the display flag at index 2.
		bool display = LuaScriptMgr.GetBoolean(L, 2);
		obj.displayAvatar(display);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int setRenderQueue(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		AvatarRender obj = (AvatarRender)LuaScriptMgr.GetNetObjectSelf(L, 1, "AvatarRender");
		// Casting to int truncates toward zero, so 2.9 becomes 2 and -1.5 becomes -1.
		int queue = (int)LuaScriptMgr.GetNumber(L, 2);
		obj.setRenderQueue(queue);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int setShader(IntPtr L)
	{
		int count = LuaDLL.lua_gettop(L);

		// With 2 entries only the shader string is passed; with 3 entries a second string is also
		// forwarded.
		if (count == 2)
		{
			AvatarRender obj = (AvatarRender)LuaScriptMgr.GetNetObjectSelf(L, 1, "AvatarRender");
			string shader = LuaScriptMgr.GetLuaString(L, 2);
			obj.setShader(shader);
			return 0;
		}
		else if (count == 3)
		{
			AvatarRender obj = (AvatarRender)LuaScriptMgr.GetNetObjectSelf(L, 1, "AvatarRender");
			string shader = LuaScriptMgr.GetLuaString(L, 2);
			string target = LuaScriptMgr.GetLuaString(L, 3);
			obj.setShader(shader, target);
			return 0;
		}

		LuaDLL.luaL_error(L, "invalid arguments to method: AvatarRender.setShader");
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int setShaderLevel(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		AvatarRender obj = (AvatarRender)LuaScriptMgr.GetNetObjectSelf(L, 1, "AvatarRender");
		// The level is truncated to int in the same way as the render queue.
		int level = (int)LuaScriptMgr.GetNumber(L, 2);
		obj.setShaderLevel(level);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int setColor(IntPtr L)
	{
		int count = LuaDLL.lua_gettop(L);

		// The Color is always read from index 2. Each extra entry adds one string argument, from
		// none at count 2 up to two strings at count 4.
		if (count == 2)
		{
			AvatarRender obj = (AvatarRender)LuaScriptMgr.GetNetObjectSelf(L, 1, "AvatarRender");
			Color color = LuaScriptMgr.GetColor(L, 2);
			obj.setColor(color);
			return 0;
		}
		else if (count == 3)
		{
			AvatarRender obj = (AvatarRender)LuaScriptMgr.GetNetObjectSelf(L, 1, "AvatarRender");
			Color color = LuaScriptMgr.GetColor(L, 2);
			string first = LuaScriptMgr.GetLuaString(L, 3);
			obj.setColor(color, first);
			return 0;
		}
		else if (count == 4)
		{
			AvatarRender obj = (AvatarRender)LuaScriptMgr.GetNetObjectSelf(L, 1, "AvatarRender");
			Color color = LuaScriptMgr.GetColor(L, 2);
			string first = LuaScriptMgr.GetLuaString(L, 3);
			string second = LuaScriptMgr.GetLuaString(L, 4);
			obj.setColor(color, first, second);
			return 0;
		}

		LuaDLL.luaL_error(L, "invalid arguments to method: AvatarRender.setColor");
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int setValue(IntPtr L)
	{
		int count = LuaDLL.lua_gettop(L);

		// A count of 3 passes a key and a number, and a count of 4 adds a trailing string; the
		// number is narrowed to float in both forms.
		if (count == 3)
		{
			AvatarRender obj = (AvatarRender)LuaScriptMgr.GetNetObjectSelf(L, 1, "AvatarRender");
			string key = LuaScriptMgr.GetLuaString(L, 2);
			float value = (float)LuaScriptMgr.GetNumber(L, 3);
			obj.setValue(key, value);
			return 0;
		}
		else if (count == 4)
		{
			AvatarRender obj = (AvatarRender)LuaScriptMgr.GetNetObjectSelf(L, 1, "AvatarRender");
			string key = LuaScriptMgr.GetLuaString(L, 2);
			float value = (float)LuaScriptMgr.GetNumber(L, 3);
			string target = LuaScriptMgr.GetLuaString(L, 4);
			obj.setValue(key, value, target);
			return 0;
		}

		LuaDLL.luaL_error(L, "invalid arguments to method: AvatarRender.setValue");
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int createAvatarEntity(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		AvatarRender obj = (AvatarRender)LuaScriptMgr.GetNetObjectSelf(L, 1, "AvatarRender");
		string name = LuaScriptMgr.GetLuaString(L, 2);
		GameObject entity = obj.createAvatarEntity(name);
		// The result is cast to UnityEngine.Object so that the Push overload for Unity objects is
		// used, and one value is returned.
		LuaScriptMgr.Push(L, (UnityEngine.Object)entity);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int release(IntPtr L)
	{
		// Only the receiver is expected; release forwards the call with no other arguments.
		LuaScriptMgr.CheckArgsCount(L, 1);
		AvatarRender obj = (AvatarRender)LuaScriptMgr.GetNetObjectSelf(L, 1, "AvatarRender");
		obj.release();
		return 0;
	}
}
