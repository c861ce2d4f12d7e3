/*
 * Exposes the CScreenMasker MonoBehaviour to Lua: Register lists its callable methods and three
 * read-write fields and registers them under CScreenMasker, with MonoBehaviour as the parent type.
 * Instance callbacks take the receiver from stack slot 1 and their arguments from the slots after
 * it, while getInstance takes no arguments and returns the object that scripts use. Several
 * methods pick a C# overload by counting stack slots, and two of them can wrap a Lua function as
 * an EVENT_ELEMENT callback. Field setters read the new value from slot 3, which matches the
 * receiver, key, value layout of a Lua assignment.
 */
using System;
using LuaInterface;
public class CScreenMaskerWrap
{
	private static Type classType = typeof(CScreenMasker);
	public static void Register(IntPtr L)
	{
		LuaMethod[] regs = new LuaMethod[]
		{
			new LuaMethod("setMaskSprite", setMaskSprite),
			new LuaMethod("getInstance", getInstance),
			new LuaMethod("setFillAmount", setFillAmount),
			new LuaMethod("setMaskAlpha", setMaskAlpha),
			new LuaMethod("tweenMaskAlpha", tweenMaskAlpha),
			new LuaMethod("play", play),
			new LuaMethod("getEfxScreen", getEfxScreen),
			new LuaMethod("setEfxScreenActive", setEfxScreenActive),
			new LuaMethod("openStaticViewMask", openStaticViewMask),
			new LuaMethod("closeStaticViewMask", closeStaticViewMask),
			new LuaMethod("playViewMask", playViewMask),
			new LuaMethod("New", _CreateCScreenMasker),
			new LuaMethod("GetClassType", GetClassType),
			new LuaMethod("__eq", Lua_Eq),
		};

		LuaField[] fields = new LuaField[]
		{
			new LuaField("mask", get_mask, set_mask),
			new LuaField("fillSpeed", get_fillSpeed, set_fillSpeed),
			new LuaField("nameColor", get_nameColor, set_nameColor),
		};

		LuaScriptMgr.RegisterLib(L, "CScreenMasker", typeof(CScreenMasker), regs, fields, typeof(UnityEngine.MonoBehaviour));
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateCScreenMasker(IntPtr L)
	{
		// Lua cannot create a CScreenMasker; calling New raises an error, so scripts reach the
		// object through getInstance.
		LuaDLL.luaL_error(L, "CScreenMasker class does not have a constructor function");
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetClassType(IntPtr L)
	{
		LuaScriptMgr.Push(L, classType);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_mask(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		CScreenMasker self = (CScreenMasker)o;

		// A table in slot 1 means an unknown member was looked up on a plain table; any other null
		// receiver is reported as an index on nil.
		if (self == null)
		{
			LuaTypes t = LuaDLL.lua_type(L, 1);

			if (t == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name mask");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index mask on a nil value");
			}
		}

		LuaScriptMgr.Push(L, self.mask);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_fillSpeed(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		CScreenMasker self = (CScreenMasker)o;

		if (self == null)
		{
			LuaTypes t = LuaDLL.lua_type(L, 1);

			if (t == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name fillSpeed");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index fillSpeed on a nil value");
			}
		}

		LuaScriptMgr.Push(L, self.fillSpeed);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_nameColor(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		CScreenMasker self = (CScreenMasker)o;

		if (self == null)
		{
			LuaTypes t = LuaDLL.lua_type(L, 1);

			if (t == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name nameColor");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index nameColor on a nil value");
			}
		}

		LuaScriptMgr.Push(L, self.nameColor);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_mask(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		CScreenMasker self = (CScreenMasker)o;

		if (self == null)
		{
			LuaTypes t = LuaDLL.lua_type(L, 1);

			if (t == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name mask");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index mask on a nil value");
			}
		}

		// Slot 3 holds the assigned value, which is fetched through the Unity object lookup and
		// cast to UISprite.
		self.mask = (UISprite)LuaScriptMgr.GetUnityObject(L, 3, typeof(UISprite));
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_fillSpeed(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		CScreenMasker self = (CScreenMasker)o;

		if (self == null)
		{
			LuaTypes t = LuaDLL.lua_type(L, 1);

			if (t == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name fillSpeed");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index fillSpeed on a nil value");
			}
		}

		// Lua numbers arrive as double and are narrowed to float here, so values that need more
		// precision lose digits.
		self.fillSpeed = (float)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_nameColor(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		CScreenMasker self = (CScreenMasker)o;

		if (self == null)
		{
			LuaTypes t = LuaDLL.lua_type(L, 1);

			if (t == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name nameColor");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index nameColor on a nil value");
			}
		}

		self.nameColor = LuaScriptMgr.GetString(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int setMaskSprite(IntPtr L)
	{
		// The sprite in slot 2 is fetched through the Unity object lookup and cast to UISprite
		// before it is passed on.
		LuaScriptMgr.CheckArgsCount(L, 2);
		CScreenMasker obj = (CScreenMasker)LuaScriptMgr.GetUnityObjectSelf(L, 1, "CScreenMasker");
		UISprite arg0 = (UISprite)LuaScriptMgr.GetUnityObject(L, 2, typeof(UISprite));
		obj.setMaskSprite(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int getInstance(IntPtr L)
	{
		// No arguments are allowed, so scripts must call CScreenMasker.getInstance() with a dot; a
		// colon call would add a receiver and make the count 1.
		LuaScriptMgr.CheckArgsCount(L, 0);
		CScreenMasker o = CScreenMasker.getInstance();
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int setFillAmount(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		CScreenMasker obj = (CScreenMasker)LuaScriptMgr.GetUnityObjectSelf(L, 1, "CScreenMasker");
		float arg0 = (float)LuaScriptMgr.GetNumber(L, 2);
		obj.setFillAmount(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int setMaskAlpha(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		CScreenMasker obj = (CScreenMasker)LuaScriptMgr.GetUnityObjectSelf(L, 1, "CScreenMasker");
		float arg0 = (float)LuaScriptMgr.GetNumber(L, 2);
		obj.setMaskAlpha(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int tweenMaskAlpha(IntPtr L)
	{
		// The overload is chosen by the total stack count, including the receiver:
		// masker:tweenMaskAlpha(0, 1, 0.5) gives 4 and takes the three-number path, and adding a
		// fifth argument gives 5 and takes the callback path.
		int count = LuaDLL.lua_gettop(L);

		if (count == 4)
		{
			CScreenMasker obj = (CScreenMasker)LuaScriptMgr.GetUnityObjectSelf(L, 1, "CScreenMasker");
			float arg0 = (float)LuaScriptMgr.GetNumber(L, 2);
			float arg1 = (float)LuaScriptMgr.GetNumber(L, 3);
			float arg2 = (float)LuaScriptMgr.GetNumber(L, 4);
			obj.tweenMaskAlpha(arg0, arg1, arg2);
			return 0;
		}
		else if (count == 5)
		{
			CScreenMasker obj = (CScreenMasker)LuaScriptMgr.GetUnityObjectSelf(L, 1, "CScreenMasker");
			float arg0 = (float)LuaScriptMgr.GetNumber(L, 2);
			float arg1 = (float)LuaScriptMgr.GetNumber(L, 3);
			float arg2 = (float)LuaScriptMgr.GetNumber(L, 4);
			EVENT_ELEMENT arg3 = null;
			// The fifth argument may be an EVENT_ELEMENT delegate already held by Lua or a Lua
			// function; only a Lua function needs wrapping.
			LuaTypes funcType4 = LuaDLL.lua_type(L, 5);

			if (funcType4 != LuaTypes.LUA_TFUNCTION)
			{
				 arg3 = (EVENT_ELEMENT)LuaScriptMgr.GetNetObject(L, 5, typeof(EVENT_ELEMENT));
			}
			else
			{
				LuaFunction func = LuaScriptMgr.GetLuaFunction(L, 5);
				// The wrapper captures L and the LuaFunction; each time it is invoked it pushes
				// its single argument between BeginPCall and PCall and passes a count of 1 to
				// match that one value. EndPCall then closes the call with the same error value.
				arg3 = (param0) =>
				{
					int error = func.BeginPCall();
					LuaScriptMgr.PushVarObject(L, param0);
					func.PCall(error, 1);
					func.EndPCall(error);
				};
			}

			obj.tweenMaskAlpha(arg0, arg1, arg2, arg3);
			return 0;
		}
		else
		{
			// Any other count, such as 3 or 6, raises a Lua error that names the method.
			LuaDLL.luaL_error(L, "invalid arguments to method: CScreenMasker.tweenMaskAlpha");
			return 0;
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int play(IntPtr L)
	{
		// Counts map to overloads: 3 passes two numbers, 4 passes three numbers, and 5 passes
		// three numbers plus a callback; masker:play(a, b) has count 3.
		int count = LuaDLL.lua_gettop(L);

		if (count == 3)
		{
			CScreenMasker obj = (CScreenMasker)LuaScriptMgr.GetUnityObjectSelf(L, 1, "CScreenMasker");
			float arg0 = (float)LuaScriptMgr.GetNumber(L, 2);
			float arg1 = (float)LuaScriptMgr.GetNumber(L, 3);
			obj.play(arg0, arg1);
			return 0;
		}
		else if (count == 4)
		{
			CScreenMasker obj = (CScreenMasker)LuaScriptMgr.GetUnityObjectSelf(L, 1, "CScreenMasker");
			float arg0 = (float)LuaScriptMgr.GetNumber(L, 2);
			float arg1 = (float)LuaScriptMgr.GetNumber(L, 3);
			float arg2 = (float)LuaScriptMgr.GetNumber(L, 4);
			obj.play(arg0, arg1, arg2);
			return 0;
		}
		else if (count == 5)
		{
			CScreenMasker obj = (CScreenMasker)LuaScriptMgr.GetUnityObjectSelf(L, 1, "CScreenMasker");
			float arg0 = (float)LuaScriptMgr.GetNumber(L, 2);
			float arg1 = (float)LuaScriptMgr.GetNumber(L, 3);
			float arg2 = (float)LuaScriptMgr.GetNumber(L, 4);
			EVENT_ELEMENT arg3 = null;
			LuaTypes funcType4 = LuaDLL.lua_type(L, 5);

			// Same conversion as in tweenMaskAlpha: a Lua function is wrapped in a delegate, and
			// any other value is fetched as an EVENT_ELEMENT object.
			if (funcType4 != LuaTypes.LUA_TFUNCTION)
			{
				 arg3 = (EVENT_ELEMENT)LuaScriptMgr.GetNetObject(L, 5, typeof(EVENT_ELEMENT));
			}
			else
			{
				LuaFunction func = LuaScriptMgr.GetLuaFunction(L, 5);
				arg3 = (param0) =>
				{
					int error = func.BeginPCall();
					LuaScriptMgr.PushVarObject(L, param0);
					func.PCall(error, 1);
					func.EndPCall(error);
				};
			}

			obj.play(arg0, arg1, arg2, arg3);
			return 0;
		}
		else
		{
			LuaDLL.luaL_error(L, "invalid arguments to method: CScreenMasker.play");
			return 0;
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int getEfxScreen(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		CScreenMasker obj = (CScreenMasker)LuaScriptMgr.GetUnityObjectSelf(L, 1, "CScreenMasker");
		UnityEngine.MeshRenderer o = obj.getEfxScreen();
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int setEfxScreenActive(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		CScreenMasker obj = (CScreenMasker)LuaScriptMgr.GetUnityObjectSelf(L, 1, "CScreenMasker");
		bool arg0 = LuaScriptMgr.GetBoolean(L, 2);
		obj.setEfxScreenActive(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int openStaticViewMask(IntPtr L)
	{
		// Exactly three slots are required, the receiver and two numbers, and both numbers are
		// narrowed from double to float.
		LuaScriptMgr.CheckArgsCount(L, 3);
		CScreenMasker obj = (CScreenMasker)LuaScriptMgr.GetUnityObjectSelf(L, 1, "CScreenMasker");
		float arg0 = (float)LuaScriptMgr.GetNumber(L, 2);
		float arg1 = (float)LuaScriptMgr.GetNumber(L, 3);
		obj.openStaticViewMask(arg0, arg1);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int closeStaticViewMask(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		CScreenMasker obj = (CScreenMasker)LuaScriptMgr.GetUnityObjectSelf(L, 1, "CScreenMasker");
		float arg0 = (float)LuaScriptMgr.GetNumber(L, 2);
		obj.closeStaticViewMask(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int playViewMask(IntPtr L)
	{
		// Two unrelated overloads share this name: count 2 passes one string and count 5 passes
		// four numbers, so counts 3 and 4 fall through to the error branch.
		int count = LuaDLL.lua_gettop(L);

		if (count == 2)
		{
			CScreenMasker obj = (CScreenMasker)LuaScriptMgr.GetUnityObjectSelf(L, 1, "CScreenMasker");
			string arg0 = LuaScriptMgr.GetLuaString(L, 2);
			obj.playViewMask(arg0);
			return 0;
		}
		else if (count == 5)
		{
			CScreenMasker obj = (CScreenMasker)LuaScriptMgr.GetUnityObjectSelf(L, 1, "CScreenMasker");
			float arg0 = (float)LuaScriptMgr.GetNumber(L, 2);
			float arg1 = (float)LuaScriptMgr.GetNumber(L, 3);
			float arg2 = (float)LuaScriptMgr.GetNumber(L, 4);
			float arg3 = (float)LuaScriptMgr.GetNumber(L, 5);
			obj.playViewMask(arg0, arg1, arg2, arg3);
			return 0;
		}
		else
		{
			LuaDLL.luaL_error(L, "invalid arguments to method: CScreenMasker.playViewMask");
			return 0;
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Lua_Eq(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		UnityEngine.Object arg0 = LuaScriptMgr.GetLuaObject(L, 1) as UnityEngine.Object;
		UnityEngine.Object arg1 = LuaScriptMgr.GetLuaObject(L, 2) as UnityEngine.Object;
		// The comparison uses UnityEngine.Object's equality operator; an operand that is not a
		// UnityEngine.Object becomes null after the as-cast, so two such operands compare equal.
		bool o = arg0 == arg1;
		LuaScriptMgr.Push(L, o);
		return 1;
	}
}
