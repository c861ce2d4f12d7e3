/// <summary>
/// Exposes UIProgressBar to Lua scripts. Register builds named method and property tables and hands
/// them to LuaScriptMgr.RegisterLib; after that, each entry is a static callback that works on the
/// Lua stack given as L. Instance getters and setters take the bar from stack slot 1 and raise a
/// Lua error when it is missing or destroyed. A getter then pushes one result; a setter reads the
/// new value from slot 3. The two methods smoothToVaule and ForceUpdate fetch the bar through
/// GetUnityObjectSelf instead, and Lua functions passed as callbacks are wrapped in C# delegates
/// that call back into Lua. Apart from the cached classType, no state is kept between calls.
/// </summary>
public class UIProgressBarWrap {
	public UIProgressBarWrap() {
	}
	/// <summary>
	/// Cached Type object that GetClassType hands back, so the typeof lookup happens once for the
	/// class.
	/// </summary>
	private static System.Type classType = typeof(UIProgressBar);
	public static void Register(System.IntPtr L) {
		// Maps Lua-visible method names to the static callbacks below. "New" points at a callback
		// that only raises an error, and "__eq" installs Lua_Eq as the equality metamethod, so
		// Lua's == on two bars runs Lua_Eq.
		LuaMethod[] methods = new LuaMethod[]{new LuaMethod("smoothToVaule", new LuaInterface.LuaCSFunction(smoothToVaule)), new LuaMethod("ForceUpdate", new LuaInterface.LuaCSFunction(ForceUpdate)), new LuaMethod("New", new LuaInterface.LuaCSFunction(_CreateUIProgressBar)), new LuaMethod("GetClassType", new LuaInterface.LuaCSFunction(GetClassType)), new LuaMethod("__eq", new LuaInterface.LuaCSFunction(Lua_Eq))};
		// Each LuaField pairs a getter with a setter, and a null slot leaves that direction
		// unbound. So cachedTransform and cachedCamera are read-only from Lua and smoothValue is
		// write-only. A new property needs both an entry here and its get_/set_ callbacks.
		LuaField[] fields = new LuaField[]{new LuaField("current", new LuaInterface.LuaCSFunction(get_current), new LuaInterface.LuaCSFunction(set_current)), new LuaField("onDragFinished", new LuaInterface.LuaCSFunction(get_onDragFinished), new LuaInterface.LuaCSFunction(set_onDragFinished)), new LuaField("thumb", new LuaInterface.LuaCSFunction(get_thumb), new LuaInterface.LuaCSFunction(set_thumb)), new LuaField("numberOfSteps", new LuaInterface.LuaCSFunction(get_numberOfSteps), new LuaInterface.LuaCSFunction(set_numberOfSteps)), new LuaField("onChange", new LuaInterface.LuaCSFunction(get_onChange), new LuaInterface.LuaCSFunction(set_onChange)), new LuaField("strEventID", new LuaInterface.LuaCSFunction(get_strEventID), new LuaInterface.LuaCSFunction(set_strEventID)), new LuaField("sendType", new LuaInterface.LuaCSFunction(get_sendType), new LuaInterface.LuaCSFunction(set_sendType)), new LuaField("cachedTransform", new LuaInterface.LuaCSFunction(get_cachedTransform), null), new LuaField("cachedCamera", new LuaInterface.LuaCSFunction(get_cachedCamera), null), new LuaField("foregroundWidget", new LuaInterface.LuaCSFunction(get_foregroundWidget), new LuaInterface.LuaCSFunction(set_foregroundWidget)), new LuaField("backgroundWidget", new LuaInterface.LuaCSFunction(get_backgroundWidget), new LuaInterface.LuaCSFunction(set_backgroundWidget)), new LuaField("smoothValue", null, new LuaInterface.LuaCSFunction(set_smoothValue)), new LuaField("fillDirection", new LuaInterface.LuaCSFunction(get_fillDirection), new LuaInterface.LuaCSFunction(set_fillDirection)), new LuaField("value", new LuaInterface.LuaCSFunction(get_value), new LuaInterface.LuaCSFunction(set_value)), new LuaField("alpha", new LuaInterface.LuaCSFunction(get_alpha), new LuaInterface.LuaCSFunction(set_alpha))};
		// Lua scripts index the table name "UIProgressBar". The last argument passes
		// UIWidgetContainer as the parent type for this registration.
		LuaScriptMgr.RegisterLib(L, "UIProgressBar", typeof(UIProgressBar), methods, fields, typeof(UIWidgetContainer));
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int _CreateUIProgressBar(System.IntPtr L) {
		LuaInterface.LuaDLL.luaL_error(L, "UIProgressBar class does not have a constructor function");
		return 0;
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int GetClassType(System.IntPtr L) {
		LuaScriptMgr.Push(L, classType);
		return 1;
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_current(System.IntPtr L) {
		LuaScriptMgr.Push(L, (UnityEngine.Object)UIProgressBar.current);
		return 1;
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_onDragFinished(System.IntPtr L) {
		// Slot 1 holds the object being indexed. A non-null value of some other type makes the
		// cast below throw InvalidCastException before the null check can run.
		object luaObject = LuaScriptMgr.GetLuaObject(L, 1);
		UIProgressBar progressBar = (UIProgressBar)luaObject;
		// UnityEngine.Object's overloaded == treats a destroyed bar like null here as well as a
		// real null.
		if (progressBar == null) {
			// The error text depends on what slot 1 really is: a Lua table gets "unknown member
			// name", and anything else gets the "nil value" message. The same branch is repeated
			// in each instance getter and setter below, all but the static current.
			LuaInterface.LuaTypes luaType = LuaInterface.LuaDLL.lua_type(L, 1);
			if (luaType == LuaInterface.LuaTypes.LUA_TTABLE) {
				LuaInterface.LuaDLL.luaL_error(L, "unknown member name onDragFinished");
			}
			else {
				LuaInterface.LuaDLL.luaL_error(L, "attempt to index onDragFinished on a nil value");
			}
		}
		// The cast to System.Delegate makes the delegate overload of Push wrap the field's value
		// for Lua.
		LuaScriptMgr.Push(L, (System.Delegate)progressBar.onDragFinished);
		return 1;
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_thumb(System.IntPtr L) {
		object luaObject = LuaScriptMgr.GetLuaObject(L, 1);
		UIProgressBar progressBar = (UIProgressBar)luaObject;
		if (progressBar == null) {
			LuaInterface.LuaTypes luaType = LuaInterface.LuaDLL.lua_type(L, 1);
			if (luaType == LuaInterface.LuaTypes.LUA_TTABLE) {
				LuaInterface.LuaDLL.luaL_error(L, "unknown member name thumb");
			}
			else {
				LuaInterface.LuaDLL.luaL_error(L, "attempt to index thumb on a nil value");
			}
		}
		// thumb is a Transform. Upcasting picks the Unity-object overload, as the widget and
		// camera getters below also do.
		LuaScriptMgr.Push(L, (UnityEngine.Object)progressBar.thumb);
		return 1;
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_numberOfSteps(System.IntPtr L) {
		object luaObject = LuaScriptMgr.GetLuaObject(L, 1);
		UIProgressBar progressBar = (UIProgressBar)luaObject;
		if (progressBar == null) {
			LuaInterface.LuaTypes luaType = LuaInterface.LuaDLL.lua_type(L, 1);
			if (luaType == LuaInterface.LuaTypes.LUA_TTABLE) {
				LuaInterface.LuaDLL.luaL_error(L, "unknown member name numberOfSteps");
			}
			else {
				LuaInterface.LuaDLL.luaL_error(L, "attempt to index numberOfSteps on a nil value");
			}
		}
		// numberOfSteps is an int and goes through the numeric Push overload.
		LuaScriptMgr.Push(L, progressBar.numberOfSteps);
		return 1;
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_onChange(System.IntPtr L) {
		object luaObject = LuaScriptMgr.GetLuaObject(L, 1);
		UIProgressBar progressBar = (UIProgressBar)luaObject;
		if (progressBar == null) {
			LuaInterface.LuaTypes luaType = LuaInterface.LuaDLL.lua_type(L, 1);
			if (luaType == LuaInterface.LuaTypes.LUA_TTABLE) {
				LuaInterface.LuaDLL.luaL_error(L, "unknown member name onChange");
			}
			else {
				LuaInterface.LuaDLL.luaL_error(L, "attempt to index onChange on a nil value");
			}
		}
		// onChange is a List<EventDelegate>, neither a Unity object nor a delegate, so it is
		// pushed through PushObject as a plain .NET object.
		LuaScriptMgr.PushObject(L, progressBar.onChange);
		return 1;
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_strEventID(System.IntPtr L) {
		object luaObject = LuaScriptMgr.GetLuaObject(L, 1);
		UIProgressBar progressBar = (UIProgressBar)luaObject;
		if (progressBar == null) {
			LuaInterface.LuaTypes luaType = LuaInterface.LuaDLL.lua_type(L, 1);
			if (luaType == LuaInterface.LuaTypes.LUA_TTABLE) {
				LuaInterface.LuaDLL.luaL_error(L, "unknown member name strEventID");
			}
			else {
				LuaInterface.LuaDLL.luaL_error(L, "attempt to index strEventID on a nil value");
			}
		}
		// strEventID is a string and uses the string overload of Push.
		LuaScriptMgr.Push(L, progressBar.strEventID);
		return 1;
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_sendType(System.IntPtr L) {
		object luaObject = LuaScriptMgr.GetLuaObject(L, 1);
		UIProgressBar progressBar = (UIProgressBar)luaObject;
		if (progressBar == null) {
			LuaInterface.LuaTypes luaType = LuaInterface.LuaDLL.lua_type(L, 1);
			if (luaType == LuaInterface.LuaTypes.LUA_TTABLE) {
				LuaInterface.LuaDLL.luaL_error(L, "unknown member name sendType");
			}
			else {
				LuaInterface.LuaDLL.luaL_error(L, "attempt to index sendType on a nil value");
			}
		}
		// Boxing as System.Enum selects the enum overload of Push; set_sendType reverses this by
		// unboxing through int.
		LuaScriptMgr.Push(L, (System.Enum)progressBar.sendType);
		return 1;
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_cachedTransform(System.IntPtr L) {
		object luaObject = LuaScriptMgr.GetLuaObject(L, 1);
		UIProgressBar progressBar = (UIProgressBar)luaObject;
		if (progressBar == null) {
			LuaInterface.LuaTypes luaType = LuaInterface.LuaDLL.lua_type(L, 1);
			if (luaType == LuaInterface.LuaTypes.LUA_TTABLE) {
				LuaInterface.LuaDLL.luaL_error(L, "unknown member name cachedTransform");
			}
			else {
				LuaInterface.LuaDLL.luaL_error(L, "attempt to index cachedTransform on a nil value");
			}
		}
		// No setter is registered for cachedTransform, so this getter is Lua's only access to it.
		LuaScriptMgr.Push(L, (UnityEngine.Object)progressBar.cachedTransform);
		return 1;
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_cachedCamera(System.IntPtr L) {
		object luaObject = LuaScriptMgr.GetLuaObject(L, 1);
		UIProgressBar progressBar = (UIProgressBar)luaObject;
		if (progressBar == null) {
			LuaInterface.LuaTypes luaType = LuaInterface.LuaDLL.lua_type(L, 1);
			if (luaType == LuaInterface.LuaTypes.LUA_TTABLE) {
				LuaInterface.LuaDLL.luaL_error(L, "unknown member name cachedCamera");
			}
			else {
				LuaInterface.LuaDLL.luaL_error(L, "attempt to index cachedCamera on a nil value");
			}
		}
		// Read-only from Lua, like cachedTransform; the camera is upcast for the Unity-object Push
		// overload.
		LuaScriptMgr.Push(L, (UnityEngine.Object)progressBar.cachedCamera);
		return 1;
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_foregroundWidget(System.IntPtr L) {
		object luaObject = LuaScriptMgr.GetLuaObject(L, 1);
		UIProgressBar progressBar = (UIProgressBar)luaObject;
		if (progressBar == null) {
			LuaInterface.LuaTypes luaType = LuaInterface.LuaDLL.lua_type(L, 1);
			if (luaType == LuaInterface.LuaTypes.LUA_TTABLE) {
				LuaInterface.LuaDLL.luaL_error(L, "unknown member name foregroundWidget");
			}
			else {
				LuaInterface.LuaDLL.luaL_error(L, "attempt to index foregroundWidget on a nil value");
			}
		}
		LuaScriptMgr.Push(L, (UnityEngine.Object)progressBar.foregroundWidget);
		return 1;
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_backgroundWidget(System.IntPtr L) {
		object luaObject = LuaScriptMgr.GetLuaObject(L, 1);
		UIProgressBar progressBar = (UIProgressBar)luaObject;
		if (progressBar == null) {
			LuaInterface.LuaTypes luaType = LuaInterface.LuaDLL.lua_type(L, 1);
			if (luaType == LuaInterface.LuaTypes.LUA_TTABLE) {
				LuaInterface.LuaDLL.luaL_error(L, "unknown member name backgroundWidget");
			}
			else {
				LuaInterface.LuaDLL.luaL_error(L, "attempt to index backgroundWidget on a nil value");
			}
		}
		LuaScriptMgr.Push(L, (UnityEngine.Object)progressBar.backgroundWidget);
		return 1;
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_fillDirection(System.IntPtr L) {
		object luaObject = LuaScriptMgr.GetLuaObject(L, 1);
		UIProgressBar progressBar = (UIProgressBar)luaObject;
		if (progressBar == null) {
			LuaInterface.LuaTypes luaType = LuaInterface.LuaDLL.lua_type(L, 1);
			if (luaType == LuaInterface.LuaTypes.LUA_TTABLE) {
				LuaInterface.LuaDLL.luaL_error(L, "unknown member name fillDirection");
			}
			else {
				LuaInterface.LuaDLL.luaL_error(L, "attempt to index fillDirection on a nil value");
			}
		}
		// Pushed as System.Enum, the same way as sendType; set_fillDirection reverses it with the
		// same unboxing.
		LuaScriptMgr.Push(L, (System.Enum)progressBar.fillDirection);
		return 1;
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_value(System.IntPtr L) {
		object luaObject = LuaScriptMgr.GetLuaObject(L, 1);
		UIProgressBar progressBar = (UIProgressBar)luaObject;
		if (progressBar == null) {
			LuaInterface.LuaTypes luaType = LuaInterface.LuaDLL.lua_type(L, 1);
			if (luaType == LuaInterface.LuaTypes.LUA_TTABLE) {
				LuaInterface.LuaDLL.luaL_error(L, "unknown member name value");
			}
			else {
				LuaInterface.LuaDLL.luaL_error(L, "attempt to index value on a nil value");
			}
		}
		// The float value is pushed as a Lua number; set_value narrows the incoming double back to
		// float.
		LuaScriptMgr.Push(L, progressBar.value);
		return 1;
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_alpha(System.IntPtr L) {
		object luaObject = LuaScriptMgr.GetLuaObject(L, 1);
		UIProgressBar progressBar = (UIProgressBar)luaObject;
		if (progressBar == null) {
			LuaInterface.LuaTypes luaType = LuaInterface.LuaDLL.lua_type(L, 1);
			if (luaType == LuaInterface.LuaTypes.LUA_TTABLE) {
				LuaInterface.LuaDLL.luaL_error(L, "unknown member name alpha");
			}
			else {
				LuaInterface.LuaDLL.luaL_error(L, "attempt to index alpha on a nil value");
			}
		}
		// alpha is a float, pushed as a number.
		LuaScriptMgr.Push(L, progressBar.alpha);
		return 1;
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int set_current(System.IntPtr L) {
		// This static setter does not look at slot 1. It reads only the new value in slot 3,
		// fetched as a UIProgressBar.
		UIProgressBar.current = (UIProgressBar)(object)LuaScriptMgr.GetUnityObject(L, 3, typeof(UIProgressBar));
		return 0;
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int set_onDragFinished(System.IntPtr L) {
		object luaObject = LuaScriptMgr.GetLuaObject(L, 1);
		UIProgressBar progressBar = (UIProgressBar)luaObject;
		if (progressBar == null) {
			LuaInterface.LuaTypes luaType = LuaInterface.LuaDLL.lua_type(L, 1);
			if (luaType == LuaInterface.LuaTypes.LUA_TTABLE) {
				LuaInterface.LuaDLL.luaL_error(L, "unknown member name onDragFinished");
			}
			else {
				LuaInterface.LuaDLL.luaL_error(L, "attempt to index onDragFinished on a nil value");
			}
		}
		// A Lua function in slot 3 is wrapped in a new delegate. Anything else, such as a delegate
		// read out earlier through get_onDragFinished, is taken as a .NET object of the
		// OnDragFinished type.
		LuaInterface.LuaTypes argType = LuaInterface.LuaDLL.lua_type(L, 3);
		if (argType != LuaInterface.LuaTypes.LUA_TFUNCTION) {
			progressBar.onDragFinished = (UIProgressBar.OnDragFinished)LuaScriptMgr.GetNetObject(L, 3, typeof(UIProgressBar.OnDragFinished));
		} else {
			// The closure holds this LuaFunction and calls it with no arguments each time the
			// delegate is invoked. Plain assignment replaces any earlier handler rather than
			// adding to it.
			LuaInterface.LuaFunction func = LuaScriptMgr.ToLuaFunction(L, 3);
			progressBar.onDragFinished = () =>  {
				func.Call();
				return;
			}
;
		}
		return 0;
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int set_thumb(System.IntPtr L) {
		object luaObject = LuaScriptMgr.GetLuaObject(L, 1);
		UIProgressBar progressBar = (UIProgressBar)luaObject;
		if (progressBar == null) {
			LuaInterface.LuaTypes luaType = LuaInterface.LuaDLL.lua_type(L, 1);
			if (luaType == LuaInterface.LuaTypes.LUA_TTABLE) {
				LuaInterface.LuaDLL.luaL_error(L, "unknown member name thumb");
			}
			else {
				LuaInterface.LuaDLL.luaL_error(L, "attempt to index thumb on a nil value");
			}
		}
		// The value in slot 3 is fetched as a Transform.
		progressBar.thumb = (UnityEngine.Transform)(object)LuaScriptMgr.GetUnityObject(L, 3, typeof(UnityEngine.Transform));
		return 0;
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int set_numberOfSteps(System.IntPtr L) {
		object luaObject = LuaScriptMgr.GetLuaObject(L, 1);
		UIProgressBar progressBar = (UIProgressBar)luaObject;
		if (progressBar == null) {
			LuaInterface.LuaTypes luaType = LuaInterface.LuaDLL.lua_type(L, 1);
			if (luaType == LuaInterface.LuaTypes.LUA_TTABLE) {
				LuaInterface.LuaDLL.luaL_error(L, "unknown member name numberOfSteps");
			}
			else {
				LuaInterface.LuaDLL.luaL_error(L, "attempt to index numberOfSteps on a nil value");
			}
		}
		// The int cast truncates the Lua double toward zero: 4.7 becomes 4 and -1.5 becomes -1. No
		// range check is made here.
		progressBar.numberOfSteps = (int)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int set_onChange(System.IntPtr L) {
		object luaObject = LuaScriptMgr.GetLuaObject(L, 1);
		UIProgressBar progressBar = (UIProgressBar)luaObject;
		if (progressBar == null) {
			LuaInterface.LuaTypes luaType = LuaInterface.LuaDLL.lua_type(L, 1);
			if (luaType == LuaInterface.LuaTypes.LUA_TTABLE) {
				LuaInterface.LuaDLL.luaL_error(L, "unknown member name onChange");
			}
			else {
				LuaInterface.LuaDLL.luaL_error(L, "attempt to index onChange on a nil value");
			}
		}
		// Replaces the whole list with the slot 3 object, which is fetched as a .NET
		// List<EventDelegate>.
		progressBar.onChange = (System.Collections.Generic.List<EventDelegate>)LuaScriptMgr.GetNetObject(L, 3, typeof(System.Collections.Generic.List<EventDelegate>));
		return 0;
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int set_strEventID(System.IntPtr L) {
		object luaObject = LuaScriptMgr.GetLuaObject(L, 1);
		UIProgressBar progressBar = (UIProgressBar)luaObject;
		if (progressBar == null) {
			LuaInterface.LuaTypes luaType = LuaInterface.LuaDLL.lua_type(L, 1);
			if (luaType == LuaInterface.LuaTypes.LUA_TTABLE) {
				LuaInterface.LuaDLL.luaL_error(L, "unknown member name strEventID");
			}
			else {
				LuaInterface.LuaDLL.luaL_error(L, "attempt to index strEventID on a nil value");
			}
		}
		// The string in slot 3 replaces strEventID.
		progressBar.strEventID = LuaScriptMgr.GetString(L, 3);
		return 0;
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int set_sendType(System.IntPtr L) {
		object luaObject = LuaScriptMgr.GetLuaObject(L, 1);
		UIProgressBar progressBar = (UIProgressBar)luaObject;
		if (progressBar == null) {
			LuaInterface.LuaTypes luaType = LuaInterface.LuaDLL.lua_type(L, 1);
			if (luaType == LuaInterface.LuaTypes.LUA_TTABLE) {
				LuaInterface.LuaDLL.luaL_error(L, "unknown member name sendType");
			}
			else {
				LuaInterface.LuaDLL.luaL_error(L, "attempt to index sendType on a nil value");
			}
		}
		// GetNetObject returns a boxed value. Unboxing through int and then casting to SEND_TYPE
		// works when the box holds an int or an int-backed enum, which matches the System.Enum
		// push in get_sendType.
		progressBar.sendType = (UIButtonColor.SEND_TYPE)(int)LuaScriptMgr.GetNetObject(L, 3, typeof(UIButtonColor.SEND_TYPE));
		return 0;
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int set_foregroundWidget(System.IntPtr L) {
		object luaObject = LuaScriptMgr.GetLuaObject(L, 1);
		UIProgressBar progressBar = (UIProgressBar)luaObject;
		if (progressBar == null) {
			LuaInterface.LuaTypes luaType = LuaInterface.LuaDLL.lua_type(L, 1);
			if (luaType == LuaInterface.LuaTypes.LUA_TTABLE) {
				LuaInterface.LuaDLL.luaL_error(L, "unknown member name foregroundWidget");
			}
			else {
				LuaInterface.LuaDLL.luaL_error(L, "attempt to index foregroundWidget on a nil value");
			}
		}
		// Slot 3 is fetched as a UIWidget, the same as in set_backgroundWidget.
		progressBar.foregroundWidget = (UIWidget)(object)LuaScriptMgr.GetUnityObject(L, 3, typeof(UIWidget));
		return 0;
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int set_backgroundWidget(System.IntPtr L) {
		object luaObject = LuaScriptMgr.GetLuaObject(L, 1);
		UIProgressBar progressBar = (UIProgressBar)luaObject;
		if (progressBar == null) {
			LuaInterface.LuaTypes luaType = LuaInterface.LuaDLL.lua_type(L, 1);
			if (luaType == LuaInterface.LuaTypes.LUA_TTABLE) {
				LuaInterface.LuaDLL.luaL_error(L, "unknown member name backgroundWidget");
			}
			else {
				LuaInterface.LuaDLL.luaL_error(L, "attempt to index backgroundWidget on a nil value");
			}
		}
		// Same fetch as foregroundWidget; the two widgets are set independently.
		progressBar.backgroundWidget = (UIWidget)(object)LuaScriptMgr.GetUnityObject(L, 3, typeof(UIWidget));
		return 0;
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int set_smoothValue(System.IntPtr L) {
		object luaObject = LuaScriptMgr.GetLuaObject(L, 1);
		UIProgressBar progressBar = (UIProgressBar)luaObject;
		if (progressBar == null) {
			LuaInterface.LuaTypes luaType = LuaInterface.LuaDLL.lua_type(L, 1);
			if (luaType == LuaInterface.LuaTypes.LUA_TTABLE) {
				LuaInterface.LuaDLL.luaL_error(L, "unknown member name smoothValue");
			}
			else {
				LuaInterface.LuaDLL.luaL_error(L, "attempt to index smoothValue on a nil value");
			}
		}
		// smoothValue has no getter. The float cast narrows the Lua double, so 0.1 becomes the
		// nearest float, 0.100000001.
		progressBar.smoothValue = (float)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int set_fillDirection(System.IntPtr L) {
		object luaObject = LuaScriptMgr.GetLuaObject(L, 1);
		UIProgressBar progressBar = (UIProgressBar)luaObject;
		if (progressBar == null) {
			LuaInterface.LuaTypes luaType = LuaInterface.LuaDLL.lua_type(L, 1);
			if (luaType == LuaInterface.LuaTypes.LUA_TTABLE) {
				LuaInterface.LuaDLL.luaL_error(L, "unknown member name fillDirection");
			}
			else {
				LuaInterface.LuaDLL.luaL_error(L, "attempt to index fillDirection on a nil value");
			}
		}
		// Same unboxing through int as set_sendType, here ending in a FillDirection.
		progressBar.fillDirection = (UIProgressBar.FillDirection)(int)LuaScriptMgr.GetNetObject(L, 3, typeof(UIProgressBar.FillDirection));
		return 0;
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int set_value(System.IntPtr L) {
		object luaObject = LuaScriptMgr.GetLuaObject(L, 1);
		UIProgressBar progressBar = (UIProgressBar)luaObject;
		if (progressBar == null) {
			LuaInterface.LuaTypes luaType = LuaInterface.LuaDLL.lua_type(L, 1);
			if (luaType == LuaInterface.LuaTypes.LUA_TTABLE) {
				LuaInterface.LuaDLL.luaL_error(L, "unknown member name value");
			}
			else {
				LuaInterface.LuaDLL.luaL_error(L, "attempt to index value on a nil value");
			}
		}
		// The double in slot 3 is narrowed to float before it reaches the value property.
		progressBar.value = (float)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int set_alpha(System.IntPtr L) {
		object luaObject = LuaScriptMgr.GetLuaObject(L, 1);
		UIProgressBar progressBar = (UIProgressBar)luaObject;
		if (progressBar == null) {
			LuaInterface.LuaTypes luaType = LuaInterface.LuaDLL.lua_type(L, 1);
			if (luaType == LuaInterface.LuaTypes.LUA_TTABLE) {
				LuaInterface.LuaDLL.luaL_error(L, "unknown member name alpha");
			}
			else {
				LuaInterface.LuaDLL.luaL_error(L, "attempt to index alpha on a nil value");
			}
		}
		// alpha takes the narrowed float the same way value does.
		progressBar.alpha = (float)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int smoothToVaule(System.IntPtr L) {
		// Exactly four stack slots are required: the bar, two numbers and a callback. Lua
		// method-call syntax, bar:smoothToVaule(a, b, f), supplies the bar as slot 1.
		LuaScriptMgr.CheckArgsCount(L, 4);
		// GetUnityObjectSelf fetches the bar by its type name. This replaces the
		// GetLuaObject-and-null-check pattern the accessors use.
		UIProgressBar progressBar = (UIProgressBar)LuaScriptMgr.GetUnityObjectSelf(L, 1, "UIProgressBar");
		float firstNumber = (float)LuaScriptMgr.GetNumber(L, 2);
		float secondNumber = (float)LuaScriptMgr.GetNumber(L, 3);
		// Starts as null; one of the two branches below assigns it.
		EVENT_ELEMENT callback = null;
		LuaInterface.LuaTypes argType = LuaInterface.LuaDLL.lua_type(L, 4);
		if (argType != LuaInterface.LuaTypes.LUA_TFUNCTION) {
			// A value that is not a Lua function is fetched as an EVENT_ELEMENT delegate object.
			callback = (EVENT_ELEMENT)LuaScriptMgr.GetNetObject(L, 4, typeof(EVENT_ELEMENT));
		} else {
			// The wrapper captures both func and the L of this call, so when invoked later it
			// pushes onto that state. Its single argument goes through PushVarObject, and a
			// protected call is made with one argument. The oldTop from BeginPCall must be passed
			// to both PCall and EndPCall.
			LuaInterface.LuaFunction func = LuaScriptMgr.GetLuaFunction(L, 4);
			callback = (param0) =>  {
				int oldTop = func.BeginPCall();
				LuaScriptMgr.PushVarObject(L, param0);
				func.PCall(oldTop, 1);
				func.EndPCall(oldTop);
				return;
			}
;
		}
		// The two numbers go in slot order: slot 2 becomes the first argument and slot 3 the
		// second.
		progressBar.smoothToVaule(firstNumber, secondNumber, callback);
		return 0;
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int ForceUpdate(System.IntPtr L) {
		// ForceUpdate takes only the bar, so exactly one slot is expected.
		LuaScriptMgr.CheckArgsCount(L, 1);
		// The bar is fetched by type name, as in smoothToVaule, and then updated directly.
		UIProgressBar progressBar = (UIProgressBar)LuaScriptMgr.GetUnityObjectSelf(L, 1, "UIProgressBar");
		progressBar.ForceUpdate();
		return 0;
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int Lua_Eq(System.IntPtr L) {
		// Lua supplies the two operands of == to the __eq metamethod, so two slots are expected.
		LuaScriptMgr.CheckArgsCount(L, 2);
		// The as cast turns any value that is not a UnityEngine.Object into null, so comparing two
		// such values gives true. Unity's == also counts a destroyed object as equal to null and
		// otherwise compares the objects themselves.
		UnityEngine.Object left = LuaScriptMgr.GetLuaObject(L, 1) as UnityEngine.Object;
		UnityEngine.Object right = LuaScriptMgr.GetLuaObject(L, 2) as UnityEngine.Object;
		bool equal = left == right;
		// Pushes the comparison result as the single Lua boolean return.
		LuaScriptMgr.Push(L, equal);
		return 1;
	}

}
