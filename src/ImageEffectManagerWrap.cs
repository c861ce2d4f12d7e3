/*
 * Exposes the Unity component ImageEffectManager to Lua scripts through LuaInterface callbacks.
 * Register builds a table of static methods and a table of five fields, each field backed by a
 * getter and a setter. It hands both tables to LuaScriptMgr.RegisterLib under the name
 * ImageEffectManager, with MonoBehaviour as the base type. Scripts cannot construct the manager:
 * they get the shared instance through getInstance and then read or replace its five effect
 * components. Every callback follows the Lua C convention of reading arguments from the stack of L
 * and returning the count of values it pushed.
 */
using System;
using LuaInterface;
using MonoPInvokeCallbackAttribute = LuaInterface.MonoPInvokeCallbackAttribute;

public class ImageEffectManagerWrap
{
	public ImageEffectManagerWrap() { }

	private static Type classType = typeof(ImageEffectManager);

	/// <summary>
	/// Must run against a live Lua state before any script uses ImageEffectManager. The names given
	/// here are the names scripts see, so renaming an entry breaks every script that calls it.
	/// </summary>
	public static void Register(IntPtr L)
	{
		LuaMethod[] methods = new LuaMethod[]
		{
			new LuaMethod("getInstance", getInstance),
			new LuaMethod("New", _CreateImageEffectManager),
			new LuaMethod("GetClassType", GetClassType),
			new LuaMethod("__eq", Lua_Eq),
		};

		// Each entry pairs a script-visible name with a getter and a setter. The names must match
		// the members those callbacks read and write, including the spelling viewReveral.
		LuaField[] fields = new LuaField[]
		{
			new LuaField("bloom", get_bloom, set_bloom),
			new LuaField("vortex", get_vortex, set_vortex),
			new LuaField("blur", get_blur, set_blur),
			new LuaField("radialBlur", get_radialBlur, set_radialBlur),
			new LuaField("viewReveral", get_viewReveral, set_viewReveral),
		};

		LuaScriptMgr.RegisterLib(L, "ImageEffectManager", typeof(ImageEffectManager), methods, fields, typeof(UnityEngine.MonoBehaviour));
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int _CreateImageEffectManager(IntPtr L)
	{
		// Raises a Lua error for any call to New, so getInstance is the only way shown here to
		// obtain an instance from Lua.
		LuaDLL.luaL_error(L, "ImageEffectManager class does not have a constructor function");
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int GetClassType(IntPtr L)
	{
		// Pushes the cached System.Type of ImageEffectManager and reports one return value.
		LuaScriptMgr.Push(L, classType);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_bloom(IntPtr L)
	{
		// Slot 1 holds the object being indexed. The cast throws if it holds some other .NET type,
		// while a null result leads into the error branch below.
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		ImageEffectManager obj = (ImageEffectManager)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			// A table in slot 1 means the script indexed something that is not a mapped object, so
			// the error names an unknown member; any other type is reported as indexing nil.
			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name bloom");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index bloom on a nil value");
			}
		}

		// Returns 1 because exactly one value, the field's current component, was pushed.
		LuaScriptMgr.Push(L, obj.bloom);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_vortex(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		ImageEffectManager obj = (ImageEffectManager)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name vortex");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index vortex on a nil value");
			}
		}

		// Same lookup and error pattern as get_bloom, differing only in the member read.
		LuaScriptMgr.Push(L, obj.vortex);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_blur(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		ImageEffectManager obj = (ImageEffectManager)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name blur");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index blur on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.blur);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_radialBlur(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		ImageEffectManager obj = (ImageEffectManager)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name radialBlur");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index radialBlur on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.radialBlur);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_viewReveral(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		ImageEffectManager obj = (ImageEffectManager)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name viewReveral");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index viewReveral on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.viewReveral);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_bloom(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		ImageEffectManager obj = (ImageEffectManager)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name bloom");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index bloom on a nil value");
			}
		}

		// The new value is read from slot 3 and fetched as IMGE_Bloom by GetUnityObject; returning
		// 0 tells Lua the setter pushes nothing.
		obj.bloom = (IMGE_Bloom)LuaScriptMgr.GetUnityObject(L, 3, typeof(IMGE_Bloom));
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_vortex(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		ImageEffectManager obj = (ImageEffectManager)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name vortex");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index vortex on a nil value");
			}
		}

		obj.vortex = (IMGE_Vortex)LuaScriptMgr.GetUnityObject(L, 3, typeof(IMGE_Vortex));
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_blur(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		ImageEffectManager obj = (ImageEffectManager)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name blur");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index blur on a nil value");
			}
		}

		obj.blur = (IMGE_Blur)LuaScriptMgr.GetUnityObject(L, 3, typeof(IMGE_Blur));
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_radialBlur(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		ImageEffectManager obj = (ImageEffectManager)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name radialBlur");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index radialBlur on a nil value");
			}
		}

		obj.radialBlur = (IMGE_RadialBlur)LuaScriptMgr.GetUnityObject(L, 3, typeof(IMGE_RadialBlur));
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_viewReveral(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		ImageEffectManager obj = (ImageEffectManager)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name viewReveral");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index viewReveral on a nil value");
			}
		}

		// The Lua field is named viewReveral while the component type is IMGE_ViewReversal, and
		// only the field name is visible to scripts.
		obj.viewReveral = (IMGE_ViewReversal)LuaScriptMgr.GetUnityObject(L, 3, typeof(IMGE_ViewReversal));
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int getInstance(IntPtr L)
	{
		// Accepts no arguments, so calling it with a colon on an instance, which passes self,
		// fails the count check.
		LuaScriptMgr.CheckArgsCount(L, 0);
		ImageEffectManager o = ImageEffectManager.getInstance();
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Lua_Eq(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		// The 'as' cast turns any value that is not a UnityEngine.Object into null, so two such
		// values compare equal here.
		UnityEngine.Object obj1 = LuaScriptMgr.GetLuaObject(L, 1) as UnityEngine.Object;
		UnityEngine.Object obj2 = LuaScriptMgr.GetLuaObject(L, 2) as UnityEngine.Object;
		// Uses Unity's overloaded equality operator, which compares object identity and also
		// treats a destroyed object as equal to null.
		bool o = obj1 == obj2;
		LuaScriptMgr.Push(L, o);
		return 1;
	}
}
