/*
 * Exposes the Unity component CModelView to Lua scripts through LuaScriptMgr. Register builds a
 * table of method callbacks and a table of field accessors, then passes both to RegisterLib with
 * MonoBehaviour as the base type, so it must run on a Lua state before any script touches
 * CModelView. Each callback follows the Lua C-function convention: it reads its inputs from the
 * stack behind L, calls into the component, pushes any result and returns how many values it
 * pushed. The only shared state here is the cached classType; D_ClickLuaEvent is static on
 * CModelView, so its accessors need no instance.
 */
using System;
using LuaInterface;

public class CModelViewWrap
{
	public CModelViewWrap()
	{

	}

	/// <summary>
	/// Cached once per class load. GetClassType pushes this value, so Lua receives the same Type
	/// object on every call.
	/// </summary>
	private static Type classType = typeof(CModelView);

	/// <summary>
	/// Must be called once per Lua state. Lua names are mapped to callbacks here, so renaming an
	/// entry changes the script-facing API even if the C# member keeps its name.
	/// </summary>
	public static void Register(System.IntPtr L)
	{
		// Methods callable from Lua. "New" is routed to a callback that always raises an error, so
		// scripts cannot construct this component and must obtain existing instances. "__eq"
		// installs the equality metamethod.
		LuaMethod[] m00 = new LuaMethod[]
		{
			new LuaMethod("resetSourceEuler", resetSourceEuler),
			new LuaMethod("getBoundsHeight", getBoundsHeight),
			new LuaMethod("getBoundsWidth", getBoundsWidth),
			new LuaMethod("setModel", setModel),
			new LuaMethod("clearModel", clearModel),
			new LuaMethod("New", _CreateCModelView),
			new LuaMethod("GetClassType", GetClassType),
			new LuaMethod("__eq",     Lua_Eq),
		};

		// Each entry pairs a Lua field name with a getter and a setter. A null setter makes the
		// field read-only from Lua, as with modelExist.
		LuaField[] m01 = new LuaField[]
		{
			new LuaField("D_ClickLuaEvent", get_D_ClickLuaEvent, set_D_ClickLuaEvent),
			new LuaField("viewBounds", get_viewBounds, set_viewBounds),
			new LuaField("canDragRotate", get_canDragRotate, set_canDragRotate),
			new LuaField("speedRotate", get_speedRotate, set_speedRotate),
			new LuaField("deadZoomRotate", get_deadZoomRotate, set_deadZoomRotate),
			new LuaField("useClickRandomAnimation", get_useClickRandomAnimation, set_useClickRandomAnimation),
			new LuaField("randomClickAnimationList", get_randomClickAnimationList, set_randomClickAnimationList),
			new LuaField("modelName", get_modelName, set_modelName),
			new LuaField("model", get_model, set_model),
			new LuaField("modelExist", get_modelExist, null),
			new LuaField("refreshEvent", get_refreshEvent, set_refreshEvent),
			new LuaField("className", get_className, set_className),
		};

		// The final argument sets MonoBehaviour as the base type, which presumably lets members
		// registered for that base resolve on CModelView instances as well.
		LuaScriptMgr.RegisterLib(L, "CModelView", typeof(CModelView), m00, m01, typeof(UnityEngine.MonoBehaviour));
	}

	/// <summary>
	/// This attribute lets native Lua code call the static method under ahead-of-time compilation.
	/// Every callback in this class carries it, and any new callback needs it too.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int _CreateCModelView(System.IntPtr L)
	{
		// Reports the failure as a Lua error rather than returning nil, so a script calling
		// CModelView.New() fails at the call site.
		LuaDLL.luaL_error(L, "CModelView class does not have a constructor function");
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int GetClassType(System.IntPtr L)
	{
		// Returns 1 because exactly one value, the Type, is left on the Lua stack.
		LuaScriptMgr.Push(L, classType);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_D_ClickLuaEvent(System.IntPtr L)
	{
		// Reads the static field, so the value is the same whatever object the script indexed.
		// Stack slot 1 is never inspected.
		LuaScriptMgr.Push(L, CModelView.D_ClickLuaEvent);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_viewBounds(System.IntPtr L)
	{
		// Slot 1 holds the object being indexed. The direct cast throws InvalidCastException if
		// slot 1 resolves to a non-null object that is not a CModelView.
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		CModelView obj = (CModelView)o;

		// A null here covers two cases that the branch below tells apart. If slot 1 is a Lua
		// table, the field lookup reached this getter without a wrapped instance, so the message
		// reports an unknown member. For any other type, for example nil, it reports indexing a
		// nil value.
		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name viewBounds");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index viewBounds on a nil value");
			}
		}

		// Pushes the Vector2 through the matching Push overload. Every getter in this file ends
		// the same way and returns 1.
		LuaScriptMgr.Push(L, obj.viewBounds);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_canDragRotate(System.IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		CModelView obj = (CModelView)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name canDragRotate");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index canDragRotate on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.canDragRotate);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_speedRotate(System.IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		CModelView obj = (CModelView)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name speedRotate");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index speedRotate on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.speedRotate);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_deadZoomRotate(System.IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		CModelView obj = (CModelView)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name deadZoomRotate");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index deadZoomRotate on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.deadZoomRotate);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_useClickRandomAnimation(System.IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		CModelView obj = (CModelView)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name useClickRandomAnimation");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index useClickRandomAnimation on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.useClickRandomAnimation);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_randomClickAnimationList(System.IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		CModelView obj = (CModelView)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name randomClickAnimationList");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index randomClickAnimationList on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.randomClickAnimationList);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_modelName(System.IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		CModelView obj = (CModelView)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name modelName");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index modelName on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.modelName);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_model(System.IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		CModelView obj = (CModelView)o;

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

		LuaScriptMgr.Push(L, obj.model);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_modelExist(System.IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		CModelView obj = (CModelView)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name modelExist");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index modelExist on a nil value");
			}
		}

		// Read-only from Lua. This getter only reports the component's current value, and Register
		// gives the field no setter.
		LuaScriptMgr.Push(L, obj.modelExist);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_refreshEvent(System.IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		CModelView obj = (CModelView)o;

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

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_className(System.IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		CModelView obj = (CModelView)o;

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

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_D_ClickLuaEvent(System.IntPtr L)
	{
		// Slot 3 holds the value being assigned. A Lua assignment of a string here changes the
		// static field for every CModelView, not just the indexed one.
		CModelView.D_ClickLuaEvent = LuaScriptMgr.GetString(L, 3);
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_viewBounds(System.IntPtr L)
	{
		// Setters repeat the getters' lookup and null-check pattern on slot 1, so the error
		// messages are the same for reads and writes of a field.
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		CModelView obj = (CModelView)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name viewBounds");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index viewBounds on a nil value");
			}
		}

		// Converts the Lua value in slot 3 to a Vector2. Setters return 0 because they push
		// nothing back.
		obj.viewBounds = LuaScriptMgr.GetVector2(L, 3);
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_canDragRotate(System.IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		CModelView obj = (CModelView)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name canDragRotate");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index canDragRotate on a nil value");
			}
		}

		// The assigned Lua value is converted by GetBoolean, so what non-boolean values become
		// depends on that helper.
		obj.canDragRotate = LuaScriptMgr.GetBoolean(L, 3);
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_speedRotate(System.IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		CModelView obj = (CModelView)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name speedRotate");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index speedRotate on a nil value");
			}
		}

		// GetNumber returns a double, and the cast narrows it to float. For example, 0.1 assigned
		// from Lua is stored as the nearest float, about 0.100000001.
		obj.speedRotate = (float)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_deadZoomRotate(System.IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		CModelView obj = (CModelView)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name deadZoomRotate");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index deadZoomRotate on a nil value");
			}
		}

		obj.deadZoomRotate = (float)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_useClickRandomAnimation(System.IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		CModelView obj = (CModelView)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name useClickRandomAnimation");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index useClickRandomAnimation on a nil value");
			}
		}

		obj.useClickRandomAnimation = LuaScriptMgr.GetBoolean(L, 3);
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_randomClickAnimationList(System.IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		CModelView obj = (CModelView)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name randomClickAnimationList");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index randomClickAnimationList on a nil value");
			}
		}

		// Stored as a single string. Any list structure inside it is left for CModelView to
		// interpret.
		obj.randomClickAnimationList = LuaScriptMgr.GetString(L, 3);
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_modelName(System.IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		CModelView obj = (CModelView)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name modelName");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index modelName on a nil value");
			}
		}

		obj.modelName = LuaScriptMgr.GetString(L, 3);
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_model(System.IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		CModelView obj = (CModelView)o;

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

		// Slot 3 is fetched as a GameObject through GetUnityObject with the expected type, then
		// cast to GameObject.
		obj.model = (UnityEngine.GameObject)LuaScriptMgr.GetUnityObject(L, 3, typeof(UnityEngine.GameObject));
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_refreshEvent(System.IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		CModelView obj = (CModelView)o;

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

		obj.refreshEvent = LuaScriptMgr.GetString(L, 3);
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_className(System.IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		CModelView obj = (CModelView)o;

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

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int resetSourceEuler(System.IntPtr L)
	{
		// Method wrappers expect the instance in slot 1, which is what a Lua colon call such as
		// view:resetSourceEuler() supplies. The count check rejects calls that pass extra or
		// missing arguments.
		LuaScriptMgr.CheckArgsCount(L, 1);
		// Fetches slot 1 as the component, with "CModelView" as the expected type name.
		CModelView obj = (CModelView)LuaScriptMgr.GetUnityObjectSelf(L, 1, "CModelView");
		obj.resetSourceEuler();
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int getBoundsHeight(System.IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		CModelView obj = (CModelView)LuaScriptMgr.GetUnityObjectSelf(L, 1, "CModelView");
		// The float result is pushed as a Lua number, and the wrapper returns 1 for that single
		// value.
		float o = obj.getBoundsHeight();
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int getBoundsWidth(System.IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		CModelView obj = (CModelView)LuaScriptMgr.GetUnityObjectSelf(L, 1, "CModelView");
		float o = obj.getBoundsWidth();
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int setModel(System.IntPtr L)
	{
		// Three slots are required: the instance, a GameObject and a string. For example,
		// view:setModel(go, "name") satisfies the check.
		LuaScriptMgr.CheckArgsCount(L, 3);
		CModelView obj = (CModelView)LuaScriptMgr.GetUnityObjectSelf(L, 1, "CModelView");
		UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaScriptMgr.GetUnityObject(L, 2, typeof(UnityEngine.GameObject));
		// The string is read from slot 3 with GetLuaString, unlike the field setters, which use
		// GetString.
		string arg1 = LuaScriptMgr.GetLuaString(L, 3);
		// Arguments are forwarded in stack order, so the GameObject from slot 2 comes first and
		// the string from slot 3 second.
		obj.setModel(arg0, arg1);
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int clearModel(System.IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		CModelView obj = (CModelView)LuaScriptMgr.GetUnityObjectSelf(L, 1, "CModelView");
		obj.clearModel();
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int Lua_Eq(System.IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		// The as-casts turn any value that is not a UnityEngine.Object into null instead of
		// throwing.
		UnityEngine.Object obj1 = LuaScriptMgr.GetLuaObject(L, 1) as UnityEngine.Object;
		UnityEngine.Object obj2 = LuaScriptMgr.GetLuaObject(L, 2) as UnityEngine.Object;
		// Uses UnityEngine.Object's overloaded equality rather than plain reference comparison.
		// Two non-Unity values both become null and therefore compare equal, so for example
		// comparing two plain Lua tables through this metamethod yields true.
		bool o = obj1 == obj2;
		LuaScriptMgr.Push(L, o);
		// One boolean is left on the stack as the result of the == expression in Lua.
		return 1;
	}
}
