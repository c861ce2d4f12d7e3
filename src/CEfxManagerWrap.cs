/// <summary>
/// Exposes CEfxManager to Lua scripts through LuaScriptMgr. Register lists each Lua-visible method
/// name with its callback and each property with a getter and setter, then registers them under
/// "CEfxManager" with MonoBehaviour as the base type. Each callback reads its arguments from the
/// Lua stack by position, where index 1 is the instance for instance members. It then calls the
/// matching CEfxManager member, pushes any result, and returns the number of values it pushed.
/// Overloads are chosen by the Lua argument count, and batchCreateAndPlay also checks argument
/// types. IsActive is static, so its accessors never read an instance.
/// </summary>
public class CEfxManagerWrap
{

	/// <summary>
	/// Cached once so GetClassType can push the same Type object without calling typeof on every
	/// request.
	/// </summary>
	private static System.Type classType = typeof(CEfxManager);


	public static void Register(System.IntPtr L)
	{
		// The strings are the names Lua code calls. "New" is bound to a callback that always
		// raises an error, and "__eq" supplies the equality metamethod for wrapped instances.
		LuaMethod[] regs = new LuaMethod[]
		{
			new LuaMethod("setListExcuteRate", setListExcuteRate),
			new LuaMethod("setListActiveRate", setListActiveRate),
			new LuaMethod("setActiveListSize", setActiveListSize),
			new LuaMethod("AddChild", AddChild),
			new LuaMethod("preCreateEfx", preCreateEfx),
			new LuaMethod("addToActiveList", addToActiveList),
			new LuaMethod("addToExcuteList", addToExcuteList),
			new LuaMethod("createEfx", createEfx),
			new LuaMethod("get_lst_str", get_lst_str),
			new LuaMethod("createAndPlay", createAndPlay),
			new LuaMethod("batchCreateAndPlay", batchCreateAndPlay),
			new LuaMethod("freeEfxBuffer", freeEfxBuffer),
			new LuaMethod("getInstance", getInstance),
			new LuaMethod("createEfxDelay", createEfxDelay),
			new LuaMethod("New", _CreateCEfxManager),
			new LuaMethod("GetClassType", GetClassType),
			new LuaMethod("__eq", Lua_Eq),
		};

		// Getters receive the object at stack index 1. Setters read the new value at index 3,
		// because Lua's assignment path passes the object, the key and then the value.
		LuaField[] fields = new LuaField[]
		{
			new LuaField("activeListSize", get_activeListSize, set_activeListSize),
			new LuaField("IsActive", get_IsActive, set_IsActive),
			new LuaField("efxListExcuteRate", get_efxListExcuteRate, set_efxListExcuteRate),
			new LuaField("efxListActiveRate", get_efxListActiveRate, set_efxListActiveRate),
		};

		// RegisterLib is what makes every callback above reachable, so none of them can be called
		// from Lua before this runs.
		LuaScriptMgr.RegisterLib(L, "CEfxManager", typeof(CEfxManager), regs, fields, typeof(UnityEngine.MonoBehaviour));
	}


	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int _CreateCEfxManager(System.IntPtr L)
	{
		// Lua cannot construct a CEfxManager. getInstance is the registered way to obtain one, and
		// this call raises a Lua error with the message instead.
		LuaInterface.LuaDLL.luaL_error(L, "CEfxManager class does not have a constructor function");
		return 0;
	}


	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int GetClassType(System.IntPtr L)
	{
		// Returns one value, the System.Type for CEfxManager.
		LuaScriptMgr.Push(L, classType);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_activeListSize(System.IntPtr L)
	{
		// The instance comes from stack index 1. If it does not resolve to an object, the error
		// below reports why instead of indexing a missing instance.
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		CEfxManager obj = (CEfxManager)o;

		if (obj == null)
		{
			LuaInterface.LuaTypes t = LuaInterface.LuaDLL.lua_type(L, 1);

			// A table at index 1 means Lua indexed a plain table with this member name, so the
			// error is "unknown member". Any other type is reported as indexing a nil value.
			if (t == LuaInterface.LuaTypes.LUA_TTABLE)
				LuaInterface.LuaDLL.luaL_error(L, "unknown member name activeListSize");
			else
				LuaInterface.LuaDLL.luaL_error(L, "attempt to index activeListSize on a nil value");
		}

		// Pushes the instance's activeListSize as a single Lua number.
		LuaScriptMgr.Push(L, obj.activeListSize);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_IsActive(System.IntPtr L)
	{
		// IsActive is read from the class itself, so whatever object Lua used for the access is
		// ignored.
		LuaScriptMgr.Push(L, CEfxManager.IsActive);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_efxListExcuteRate(System.IntPtr L)
	{
		// Follows the same instance lookup and error choice as get_activeListSize.
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		CEfxManager obj = (CEfxManager)o;

		if (obj == null)
		{
			LuaInterface.LuaTypes t = LuaInterface.LuaDLL.lua_type(L, 1);

			if (t == LuaInterface.LuaTypes.LUA_TTABLE)
				LuaInterface.LuaDLL.luaL_error(L, "unknown member name efxListExcuteRate");
			else
				LuaInterface.LuaDLL.luaL_error(L, "attempt to index efxListExcuteRate on a nil value");
		}

		LuaScriptMgr.Push(L, obj.efxListExcuteRate);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_efxListActiveRate(System.IntPtr L)
	{
		// Follows the same instance lookup and error choice as get_activeListSize.
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		CEfxManager obj = (CEfxManager)o;

		if (obj == null)
		{
			LuaInterface.LuaTypes t = LuaInterface.LuaDLL.lua_type(L, 1);

			if (t == LuaInterface.LuaTypes.LUA_TTABLE)
				LuaInterface.LuaDLL.luaL_error(L, "unknown member name efxListActiveRate");
			else
				LuaInterface.LuaDLL.luaL_error(L, "attempt to index efxListActiveRate on a nil value");
		}

		LuaScriptMgr.Push(L, obj.efxListActiveRate);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_activeListSize(System.IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		CEfxManager obj = (CEfxManager)o;

		if (obj == null)
		{
			LuaInterface.LuaTypes t = LuaInterface.LuaDLL.lua_type(L, 1);

			if (t == LuaInterface.LuaTypes.LUA_TTABLE)
				LuaInterface.LuaDLL.luaL_error(L, "unknown member name activeListSize");
			else
				LuaInterface.LuaDLL.luaL_error(L, "attempt to index activeListSize on a nil value");
		}

		// Lua numbers arrive as doubles, and the int cast truncates toward zero. For example,
		// assigning 3.9 stores 3 and assigning -2.5 stores -2.
		obj.activeListSize = (int)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_IsActive(System.IntPtr L)
	{
		// The static flag is set from the boolean at index 3, and no instance is needed or
		// checked.
		CEfxManager.IsActive = LuaScriptMgr.GetBoolean(L, 3);
		return 0;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_efxListExcuteRate(System.IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		CEfxManager obj = (CEfxManager)o;

		if (obj == null)
		{
			LuaInterface.LuaTypes t = LuaInterface.LuaDLL.lua_type(L, 1);

			if (t == LuaInterface.LuaTypes.LUA_TTABLE)
				LuaInterface.LuaDLL.luaL_error(L, "unknown member name efxListExcuteRate");
			else
				LuaInterface.LuaDLL.luaL_error(L, "attempt to index efxListExcuteRate on a nil value");
		}

		// The double from Lua is narrowed to float before it is stored.
		obj.efxListExcuteRate = (float)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_efxListActiveRate(System.IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		CEfxManager obj = (CEfxManager)o;

		if (obj == null)
		{
			LuaInterface.LuaTypes t = LuaInterface.LuaDLL.lua_type(L, 1);

			if (t == LuaInterface.LuaTypes.LUA_TTABLE)
				LuaInterface.LuaDLL.luaL_error(L, "unknown member name efxListActiveRate");
			else
				LuaInterface.LuaDLL.luaL_error(L, "attempt to index efxListActiveRate on a nil value");
		}

		obj.efxListActiveRate = (float)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int setListExcuteRate(System.IntPtr L)
	{
		// A count of 2 means the instance plus one rate value, so any other count is rejected
		// before arguments are read.
		LuaScriptMgr.CheckArgsCount(L, 2);
		// GetUnityObjectSelf resolves index 1 as the CEfxManager instance. The class name is
		// passed so that a failure can name the expected type.
		CEfxManager obj = (CEfxManager)LuaScriptMgr.GetUnityObjectSelf(L, 1, "CEfxManager");
		float arg0 = (float)LuaScriptMgr.GetNumber(L, 2);
		obj.setListExcuteRate(arg0);
		return 0;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int setListActiveRate(System.IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		CEfxManager obj = (CEfxManager)LuaScriptMgr.GetUnityObjectSelf(L, 1, "CEfxManager");
		float arg0 = (float)LuaScriptMgr.GetNumber(L, 2);
		obj.setListActiveRate(arg0);
		return 0;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int setActiveListSize(System.IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		CEfxManager obj = (CEfxManager)LuaScriptMgr.GetUnityObjectSelf(L, 1, "CEfxManager");
		// As with the activeListSize setter, a fractional size from Lua is truncated toward zero
		// before the call.
		int arg0 = (int)LuaScriptMgr.GetNumber(L, 2);
		obj.setActiveListSize(arg0);
		return 0;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int AddChild(System.IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		CEfxManager obj = (CEfxManager)LuaScriptMgr.GetUnityObjectSelf(L, 1, "CEfxManager");
		// The second argument must resolve to a Transform. It is fetched as a Unity object of that
		// type and then cast.
		UnityEngine.Transform arg0 = (UnityEngine.Transform)LuaScriptMgr.GetUnityObject(L, 2, typeof(UnityEngine.Transform));
		obj.AddChild(arg0);
		return 0;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int preCreateEfx(System.IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		CEfxManager obj = (CEfxManager)LuaScriptMgr.GetUnityObjectSelf(L, 1, "CEfxManager");
		// The effect name is read as a Lua string and passed unchanged to the instance method.
		string arg0 = LuaScriptMgr.GetLuaString(L, 2);
		obj.preCreateEfx(arg0);
		return 0;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int addToActiveList(System.IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		CEfxManager obj = (CEfxManager)LuaScriptMgr.GetUnityObjectSelf(L, 1, "CEfxManager");
		// The second argument is fetched as an FXController Unity object and handed to the
		// instance's active list.
		FXController arg0 = (FXController)LuaScriptMgr.GetUnityObject(L, 2, typeof(FXController));
		obj.addToActiveList(arg0);
		return 0;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int addToExcuteList(System.IntPtr L)
	{
		// Four stack slots are expected: the instance, an effect name and two Vector3 values read
		// from positions 3 and 4.
		LuaScriptMgr.CheckArgsCount(L, 4);
		CEfxManager obj = (CEfxManager)LuaScriptMgr.GetUnityObjectSelf(L, 1, "CEfxManager");
		string arg0 = LuaScriptMgr.GetLuaString(L, 2);
		UnityEngine.Vector3 arg1 = LuaScriptMgr.GetVector3(L, 3);
		UnityEngine.Vector3 arg2 = LuaScriptMgr.GetVector3(L, 4);
		obj.addToExcuteList(arg0, arg1, arg2);
		return 0;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int createEfx(System.IntPtr L)
	{
		// lua_gettop counts every argument, including the instance. With 2 the name-only overload
		// runs, and with 3 the third value is passed as a float.
		int count = LuaInterface.LuaDLL.lua_gettop(L);

		if (count == 2)
		{
			CEfxManager obj = (CEfxManager)LuaScriptMgr.GetUnityObjectSelf(L, 1, "CEfxManager");
			string arg0 = LuaScriptMgr.GetLuaString(L, 2);
			FXController o = obj.createEfx(arg0);
			LuaScriptMgr.Push(L, o);
			return 1;
		}
		else if (count == 3)
		{
			CEfxManager obj = (CEfxManager)LuaScriptMgr.GetUnityObjectSelf(L, 1, "CEfxManager");
			string arg0 = LuaScriptMgr.GetLuaString(L, 2);
			float arg1 = (float)LuaScriptMgr.GetNumber(L, 3);
			FXController o = obj.createEfx(arg0, arg1);
			LuaScriptMgr.Push(L, o);
			return 1;
		}
		else
		{
			// Any other count, for example 1 or 4, raises a Lua error naming this method.
			LuaInterface.LuaDLL.luaL_error(L, "invalid arguments to method: CEfxManager.createEfx");
		}

		return 0;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_lst_str(System.IntPtr L)
	{
		// Only the instance is expected, and the string returned by the instance is pushed back to
		// Lua.
		LuaScriptMgr.CheckArgsCount(L, 1);
		CEfxManager obj = (CEfxManager)LuaScriptMgr.GetUnityObjectSelf(L, 1, "CEfxManager");
		string o = obj.get_lst_str();
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int createAndPlay(System.IntPtr L)
	{
		// The overload is chosen by stack size: 2 passes the name only, 4 adds two vectors, 5 adds
		// a float, and 6 adds an event callback. A count of 3 falls through to the error.
		int count = LuaInterface.LuaDLL.lua_gettop(L);

		if (count == 2)
		{
			CEfxManager obj = (CEfxManager)LuaScriptMgr.GetUnityObjectSelf(L, 1, "CEfxManager");
			string arg0 = LuaScriptMgr.GetLuaString(L, 2);
			FXController o = obj.createAndPlay(arg0);
			LuaScriptMgr.Push(L, o);
			return 1;
		}
		else if (count == 4)
		{
			CEfxManager obj = (CEfxManager)LuaScriptMgr.GetUnityObjectSelf(L, 1, "CEfxManager");
			string arg0 = LuaScriptMgr.GetLuaString(L, 2);
			UnityEngine.Vector3 arg1 = LuaScriptMgr.GetVector3(L, 3);
			UnityEngine.Vector3 arg2 = LuaScriptMgr.GetVector3(L, 4);
			FXController o = obj.createAndPlay(arg0, arg1, arg2);
			LuaScriptMgr.Push(L, o);
			return 1;
		}
		else if (count == 5)
		{
			CEfxManager obj = (CEfxManager)LuaScriptMgr.GetUnityObjectSelf(L, 1, "CEfxManager");
			string arg0 = LuaScriptMgr.GetLuaString(L, 2);
			UnityEngine.Vector3 arg1 = LuaScriptMgr.GetVector3(L, 3);
			UnityEngine.Vector3 arg2 = LuaScriptMgr.GetVector3(L, 4);
			float arg3 = (float)LuaScriptMgr.GetNumber(L, 5);
			FXController o = obj.createAndPlay(arg0, arg1, arg2, arg3);
			LuaScriptMgr.Push(L, o);
			return 1;
		}
		else if (count == 6)
		{
			CEfxManager obj = (CEfxManager)LuaScriptMgr.GetUnityObjectSelf(L, 1, "CEfxManager");
			string arg0 = LuaScriptMgr.GetLuaString(L, 2);
			UnityEngine.Vector3 arg1 = LuaScriptMgr.GetVector3(L, 3);
			UnityEngine.Vector3 arg2 = LuaScriptMgr.GetVector3(L, 4);
			float arg3 = (float)LuaScriptMgr.GetNumber(L, 5);
			// The sixth argument may be a Lua function or an object that already holds an
			// EVENT_ELEMENT delegate, so the code checks its Lua type first.
			EVENT_ELEMENT arg4 = null;
			LuaInterface.LuaTypes funcType = LuaInterface.LuaDLL.lua_type(L, 6);

			if (funcType != LuaInterface.LuaTypes.LUA_TFUNCTION)
			{
				// A value that is not a Lua function is fetched as a .NET object and cast directly
				// to the delegate type.
				arg4 = (EVENT_ELEMENT)LuaScriptMgr.GetNetObject(L, 6, typeof(EVENT_ELEMENT));
			}
			else
			{
				// The Lua function is captured together with L. The closure below runs later,
				// whenever CEfxManager invokes the callback, not during this call.
				LuaInterface.LuaFunction func = LuaScriptMgr.GetLuaFunction(L, 6);
				arg4 = (param0) =>
				{
					// BeginPCall returns a stack mark. The delegate's single argument is pushed,
					// the function is called, and EndPCall is given the same mark.
					int top = func.BeginPCall();
					LuaScriptMgr.PushVarObject(L, param0);
					func.PCall(top, 1);
					func.EndPCall(top);
				};
			}

			// Whichever form the callback took, the five-argument overload receives it and the
			// created FXController is pushed.
			FXController o = obj.createAndPlay(arg0, arg1, arg2, arg3, arg4);
			LuaScriptMgr.Push(L, o);
			return 1;
		}
		else
		{
			LuaInterface.LuaDLL.luaL_error(L, "invalid arguments to method: CEfxManager.createAndPlay");
		}

		return 0;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int batchCreateAndPlay(System.IntPtr L)
	{
		// Both overloads take four arguments, so the argument types decide which one runs.
		int count = LuaInterface.LuaDLL.lua_gettop(L);

		// The string-array overload is tested first, and both vector positions must be Lua tables.
		if (count == 4 && LuaScriptMgr.CheckTypes(L, 1, typeof(CEfxManager), typeof(string[]), typeof(LuaInterface.LuaTable), typeof(LuaInterface.LuaTable)))
		{
			CEfxManager obj = (CEfxManager)LuaScriptMgr.GetUnityObjectSelf(L, 1, "CEfxManager");
			string[] arg0 = LuaScriptMgr.GetArrayString(L, 2);
			UnityEngine.Vector3 arg1 = LuaScriptMgr.GetVector3(L, 3);
			UnityEngine.Vector3 arg2 = LuaScriptMgr.GetVector3(L, 4);
			obj.batchCreateAndPlay(arg0, arg1, arg2);
			return 0;
		}
		else if (count == 4 && LuaScriptMgr.CheckTypes(L, 1, typeof(CEfxManager), typeof(string), typeof(LuaInterface.LuaTable), typeof(LuaInterface.LuaTable)))
		{
			CEfxManager obj = (CEfxManager)LuaScriptMgr.GetUnityObjectSelf(L, 1, "CEfxManager");
			string arg0 = LuaScriptMgr.GetString(L, 2);
			UnityEngine.Vector3 arg1 = LuaScriptMgr.GetVector3(L, 3);
			UnityEngine.Vector3 arg2 = LuaScriptMgr.GetVector3(L, 4);
			obj.batchCreateAndPlay(arg0, arg1, arg2);
			return 0;
		}
		else
		{
			// A count other than 4, or types matching neither overload, raises a Lua error.
			LuaInterface.LuaDLL.luaL_error(L, "invalid arguments to method: CEfxManager.batchCreateAndPlay");
		}

		return 0;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int freeEfxBuffer(System.IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		CEfxManager obj = (CEfxManager)LuaScriptMgr.GetUnityObjectSelf(L, 1, "CEfxManager");
		// The instance method takes no arguments, and nothing is pushed back to Lua.
		obj.freeEfxBuffer();
		return 0;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int getInstance(System.IntPtr L)
	{
		// getInstance is static, so no instance is expected on the stack.
		LuaScriptMgr.CheckArgsCount(L, 0);
		CEfxManager o = CEfxManager.getInstance();
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int createEfxDelay(System.IntPtr L)
	{
		// Works like createAndPlay, but with counts of 4, 5 and 6, and no overload returns a value
		// to Lua.
		int count = LuaInterface.LuaDLL.lua_gettop(L);

		if (count == 4)
		{
			CEfxManager obj = (CEfxManager)LuaScriptMgr.GetUnityObjectSelf(L, 1, "CEfxManager");
			string arg0 = LuaScriptMgr.GetLuaString(L, 2);
			UnityEngine.Vector3 arg1 = LuaScriptMgr.GetVector3(L, 3);
			UnityEngine.Vector3 arg2 = LuaScriptMgr.GetVector3(L, 4);
			obj.createEfxDelay(arg0, arg1, arg2);
			return 0;
		}
		else if (count == 5)
		{
			CEfxManager obj = (CEfxManager)LuaScriptMgr.GetUnityObjectSelf(L, 1, "CEfxManager");
			string arg0 = LuaScriptMgr.GetLuaString(L, 2);
			UnityEngine.Vector3 arg1 = LuaScriptMgr.GetVector3(L, 3);
			UnityEngine.Vector3 arg2 = LuaScriptMgr.GetVector3(L, 4);
			float arg3 = (float)LuaScriptMgr.GetNumber(L, 5);
			obj.createEfxDelay(arg0, arg1, arg2, arg3);
			return 0;
		}
		else if (count == 6)
		{
			CEfxManager obj = (CEfxManager)LuaScriptMgr.GetUnityObjectSelf(L, 1, "CEfxManager");
			string arg0 = LuaScriptMgr.GetLuaString(L, 2);
			UnityEngine.Vector3 arg1 = LuaScriptMgr.GetVector3(L, 3);
			UnityEngine.Vector3 arg2 = LuaScriptMgr.GetVector3(L, 4);
			float arg3 = (float)LuaScriptMgr.GetNumber(L, 5);
			EVENT_ELEMENT arg4 = null;
			// The sixth argument is handled as in createAndPlay: a Lua function is wrapped in a
			// delegate, and any other value is cast from a .NET object.
			LuaInterface.LuaTypes funcType = LuaInterface.LuaDLL.lua_type(L, 6);

			if (funcType != LuaInterface.LuaTypes.LUA_TFUNCTION)
			{
				arg4 = (EVENT_ELEMENT)LuaScriptMgr.GetNetObject(L, 6, typeof(EVENT_ELEMENT));
			}
			else
			{
				LuaInterface.LuaFunction func = LuaScriptMgr.GetLuaFunction(L, 6);
				arg4 = (param0) =>
				{
					int top = func.BeginPCall();
					LuaScriptMgr.PushVarObject(L, param0);
					func.PCall(top, 1);
					func.EndPCall(top);
				};
			}

			obj.createEfxDelay(arg0, arg1, arg2, arg3, arg4);
			return 0;
		}
		else
		{
			// Counts outside 4 to 6 raise a Lua error naming this method.
			LuaInterface.LuaDLL.luaL_error(L, "invalid arguments to method: CEfxManager.createEfxDelay");
		}

		return 0;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int Lua_Eq(System.IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		// The "as" casts turn any value that is not a Unity object into null, so two such values
		// compare equal. The == here is Unity's overloaded operator for UnityEngine.Object, so a
		// destroyed object also compares equal to null.
		UnityEngine.Object obj1 = LuaScriptMgr.GetLuaObject(L, 1) as UnityEngine.Object;
		UnityEngine.Object obj2 = LuaScriptMgr.GetLuaObject(L, 2) as UnityEngine.Object;
		bool o = obj1 == obj2;
		LuaScriptMgr.Push(L, o);
		return 1;
	}
}
