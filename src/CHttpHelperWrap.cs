/*
 * Exposes CHttpHelper's HTTP request, ping, host lookup and link-opening members to Lua scripts
 * through the LuaInterface bridge. Register pairs each Lua-visible name with a static callback and
 * hands the table to LuaScriptMgr.RegisterLib under the name "CHttpHelper". Each callback reads
 * its arguments off the Lua stack, converts them to C# types, calls the matching CHttpHelper
 * member and pushes any results back, returning how many values it pushed. Instance members expect
 * the CHttpHelper object in stack slot 1, while static members start their arguments at slot 1.
 * Delegate parameters accept either an existing delegate object or a Lua function, which is
 * wrapped in a lambda that calls back into Lua.
 */
using System;
using LuaInterface;

public class CHttpHelperWrap {
	public static void Register(System.IntPtr L) {
		// Each entry maps the name Lua sees to a callback here; "New" maps to the constructor
		// wrapper rather than a CHttpHelper member of that name.
		LuaMethod[] methods = new LuaMethod[] {
			new LuaMethod("getInstance", getInstance),
			new LuaMethod("AsynWebRequest", AsynWebRequest),
			new LuaMethod("AsynThreadWebRequest", AsynThreadWebRequest),
			new LuaMethod("getRequest", getRequest),
			new LuaMethod("SynWebRequest", SynWebRequest),
			new LuaMethod("CheckValidationResult", CheckValidationResult),
			new LuaMethod("SendInformationPoint", SendInformationPoint),
			new LuaMethod("GetCheckPointParam", GetCheckPointParam),
			new LuaMethod("posRequest", posRequest),
			new LuaMethod("Ping", Ping),
			new LuaMethod("PingAsyn", PingAsyn),
			new LuaMethod("GetQuickIPInHost", GetQuickIPInHost),
			new LuaMethod("OpenLink", OpenLink),
			new LuaMethod("New", _CreateCHttpHelper),
			new LuaMethod("GetClassType", GetClassType),
		};

		// No fields or properties are exposed, so the field list stays empty.
		LuaField[] fields = new LuaField[] {
		};

		LuaScriptMgr.RegisterLib(L, "CHttpHelper", typeof(CHttpHelper), methods, fields, typeof(object));
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateCHttpHelper(IntPtr L) {
		int count = LuaDLL.lua_gettop(L);

		// Only a call with no arguments builds an object; any other count falls through to the Lua
		// error below.
		if (count == 0) {
			CHttpHelper obj = new CHttpHelper();
			LuaScriptMgr.PushObject(L, obj);
			return 1;
		}

		// luaL_error raises a Lua error instead of returning normally; the return statement after
		// it only gives the method the int it must return.
		LuaDLL.luaL_error(L, "invalid arguments to method: CHttpHelper.New");
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetClassType(IntPtr L) {
		LuaScriptMgr.Push(L, classType);
		return 1;
	}

	/// <summary>
	/// Cached once so GetClassType can push the same Type object on every call.
	/// </summary>
	static Type classType = typeof(CHttpHelper);

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int getInstance(IntPtr L) {
		// Requires zero stack values, so this static accessor must be called with dot syntax; a
		// colon call would add a self argument and fail the check.
		LuaScriptMgr.CheckArgsCount(L, 0);
		CHttpHelper obj = CHttpHelper.getInstance();
		LuaScriptMgr.PushObject(L, obj);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int AsynWebRequest(IntPtr L) {
		int count = LuaDLL.lua_gettop(L);

		// The overload is picked by argument count alone: 3 means self, url and callback, and 4
		// inserts an integer between the url and the callback.
		if (count == 3) {
			CHttpHelper obj = (CHttpHelper)LuaScriptMgr.GetNetObjectSelf(L, 1, "CHttpHelper");
			string arg0 = LuaScriptMgr.GetLuaString(L, 2);
			HttpRequsetCallback arg1 = null;
			LuaTypes funcType2 = LuaDLL.lua_type(L, 3);

			// A value that is not a Lua function is taken as a HttpRequsetCallback object that
			// already lives on the C# side.
			if (funcType2 != LuaTypes.LUA_TFUNCTION)  {
				arg1 = (HttpRequsetCallback)LuaScriptMgr.GetNetObject(L, 3, typeof(HttpRequsetCallback));
			} else {
				LuaFunction func = LuaScriptMgr.GetLuaFunction(L, 3);
				// The lambda captures the Lua function and the state L. When C# invokes it,
				// BeginPCall records the stack top, the two callback values are pushed, PCall runs
				// the function with 2 arguments, and EndPCall restores the stack to the recorded
				// top.
				arg1 = (param0, param1) => 
				{
					int top = func.BeginPCall();
					LuaScriptMgr.Push(L, param0);
					LuaScriptMgr.Push(L, param1);
					func.PCall(top, 2);
					func.EndPCall(top);
				}
				;
			}

			obj.AsynWebRequest(arg0, arg1);
			return 0;
		} else if (count == 4) {
			CHttpHelper obj = (CHttpHelper)LuaScriptMgr.GetNetObjectSelf(L, 1, "CHttpHelper");
			string arg0 = LuaScriptMgr.GetLuaString(L, 2);
			// The cast truncates toward zero, so a Lua number 2.9 arrives as 2.
			int arg1 = (int)LuaScriptMgr.GetNumber(L, 3);
			HttpRequsetCallback arg2 = null;
			LuaTypes funcType4 = LuaDLL.lua_type(L, 4);

			if (funcType4 != LuaTypes.LUA_TFUNCTION)  {
				arg2 = (HttpRequsetCallback)LuaScriptMgr.GetNetObject(L, 4, typeof(HttpRequsetCallback));
			} else {
				LuaFunction func = LuaScriptMgr.GetLuaFunction(L, 4);
				arg2 = (param0, param1) => 
				{
					int top = func.BeginPCall();
					LuaScriptMgr.Push(L, param0);
					LuaScriptMgr.Push(L, param1);
					func.PCall(top, 2);
					func.EndPCall(top);
				}
				;
			}

			obj.AsynWebRequest(arg0, arg1, arg2);
			return 0;
		}

		LuaDLL.luaL_error(L, "invalid arguments to method: CHttpHelper.AsynWebRequest");
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int AsynThreadWebRequest(IntPtr L) {
		// Exactly four values are required: self, a string, a number and the callback.
		LuaScriptMgr.CheckArgsCount(L, 4);
		CHttpHelper obj = (CHttpHelper)LuaScriptMgr.GetNetObjectSelf(L, 1, "CHttpHelper");
		string arg0 = LuaScriptMgr.GetLuaString(L, 2);
		int arg1 = (int)LuaScriptMgr.GetNumber(L, 3);
		HttpRequsetCallback arg2 = null;
		LuaTypes funcType4 = LuaDLL.lua_type(L, 4);

		if (funcType4 != LuaTypes.LUA_TFUNCTION)  {
			arg2 = (HttpRequsetCallback)LuaScriptMgr.GetNetObject(L, 4, typeof(HttpRequsetCallback));
		} else {
			LuaFunction func = LuaScriptMgr.GetLuaFunction(L, 4);
			arg2 = (param0, param1) => 
			{
				int top = func.BeginPCall();
				LuaScriptMgr.Push(L, param0);
				LuaScriptMgr.Push(L, param1);
				func.PCall(top, 2);
				func.EndPCall(top);
			}
			;
		}

		obj.AsynThreadWebRequest(arg0, arg1, arg2);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int getRequest(IntPtr L) {
		int count = LuaDLL.lua_gettop(L);

		// Three forms exist. Count 2 passes only the url. Count 3 adds an EVENT_ELEMENT callback.
		// Count 4 adds an integer after the callback.
		if (count == 2) {
			CHttpHelper obj = (CHttpHelper)LuaScriptMgr.GetNetObjectSelf(L, 1, "CHttpHelper");
			string arg0 = LuaScriptMgr.GetLuaString(L, 2);
			string o = obj.getRequest(arg0);
			LuaScriptMgr.Push(L, o);
			return 1;
		} else if (count == 3) {
			CHttpHelper obj = (CHttpHelper)LuaScriptMgr.GetNetObjectSelf(L, 1, "CHttpHelper");
			string arg0 = LuaScriptMgr.GetLuaString(L, 2);
			EVENT_ELEMENT arg1 = null;
			LuaTypes funcType2 = LuaDLL.lua_type(L, 3);

			if (funcType2 != LuaTypes.LUA_TFUNCTION)  {
				arg1 = (EVENT_ELEMENT)LuaScriptMgr.GetNetObject(L, 3, typeof(EVENT_ELEMENT));
			} else {
				LuaFunction func = LuaScriptMgr.GetLuaFunction(L, 3);
				// EVENT_ELEMENT carries one value; PushVarObject is used because that value is
				// typed as a general object rather than a fixed type.
				arg1 = (param0) => 
				{
					int top = func.BeginPCall();
					LuaScriptMgr.PushVarObject(L, param0);
					func.PCall(top, 1);
					func.EndPCall(top);
				}
				;
			}

			string o = obj.getRequest(arg0, arg1);
			LuaScriptMgr.Push(L, o);
			return 1;
		} else if (count == 4) {
			CHttpHelper obj = (CHttpHelper)LuaScriptMgr.GetNetObjectSelf(L, 1, "CHttpHelper");
			string arg0 = LuaScriptMgr.GetLuaString(L, 2);
			EVENT_ELEMENT arg1 = null;
			LuaTypes funcType2 = LuaDLL.lua_type(L, 3);

			if (funcType2 != LuaTypes.LUA_TFUNCTION)  {
				arg1 = (EVENT_ELEMENT)LuaScriptMgr.GetNetObject(L, 3, typeof(EVENT_ELEMENT));
			} else {
				LuaFunction func = LuaScriptMgr.GetLuaFunction(L, 3);
				arg1 = (param0) => 
				{
					int top = func.BeginPCall();
					LuaScriptMgr.PushVarObject(L, param0);
					func.PCall(top, 1);
					func.EndPCall(top);
				}
				;
			}

			// The integer is read from slot 4 because the callback takes slot 3.
			int arg2 = (int)LuaScriptMgr.GetNumber(L, 4);
			string o = obj.getRequest(arg0, arg1, arg2);
			LuaScriptMgr.Push(L, o);
			return 1;
		}

		LuaDLL.luaL_error(L, "invalid arguments to method: CHttpHelper.getRequest");
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SynWebRequest(IntPtr L) {
		// Slots 4 and 5 supply the starting values of the two ref parameters. After the call,
		// their possibly updated values are pushed, so Lua receives two results, for example code,
		// text = helper:SynWebRequest(url, n, 0, "").
		LuaScriptMgr.CheckArgsCount(L, 5);
		CHttpHelper obj = (CHttpHelper)LuaScriptMgr.GetNetObjectSelf(L, 1, "CHttpHelper");
		string arg0 = LuaScriptMgr.GetLuaString(L, 2);
		int arg1 = (int)LuaScriptMgr.GetNumber(L, 3);
		// GetNetObject returns a boxed value that is unboxed to int here, unlike slot 3, which is
		// read with GetNumber.
		int arg2 = (int)LuaScriptMgr.GetNetObject(L, 4, typeof(int));
		string arg3 = (string)LuaScriptMgr.GetNetObject(L, 5, typeof(string));
		obj.SynWebRequest(arg0, arg1, ref arg2, ref arg3);
		LuaScriptMgr.Push(L, arg2);
		LuaScriptMgr.Push(L, arg3);
		return 2;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int CheckValidationResult(IntPtr L) {
		LuaScriptMgr.CheckArgsCount(L, 5);
		CHttpHelper obj = (CHttpHelper)LuaScriptMgr.GetNetObjectSelf(L, 1, "CHttpHelper");
		object arg0 = LuaScriptMgr.GetVarObject(L, 2);
		System.Security.Cryptography.X509Certificates.X509Certificate arg1 = (System.Security.Cryptography.X509Certificates.X509Certificate)LuaScriptMgr.GetNetObject(L, 3, typeof(System.Security.Cryptography.X509Certificates.X509Certificate));
		System.Security.Cryptography.X509Certificates.X509Chain arg2 = (System.Security.Cryptography.X509Certificates.X509Chain)LuaScriptMgr.GetNetObject(L, 4, typeof(System.Security.Cryptography.X509Certificates.X509Chain));
		// The boxed result is cast to int first and then to the enum.
		System.Net.Security.SslPolicyErrors arg3 = (System.Net.Security.SslPolicyErrors)(int)LuaScriptMgr.GetNetObject(L, 5, typeof(System.Net.Security.SslPolicyErrors));
		bool o = obj.CheckValidationResult(arg0, arg1, arg2, arg3);
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SendInformationPoint(IntPtr L) {
		int count = LuaDLL.lua_gettop(L);

		// Branches are tried in order, and the first one whose count and CheckTypes result both
		// match is used. For three values, the type of the first and third decides the branch:
		// (1.5, "a", 2) can only reach the float, string, float branch.
		if (count == 1 && LuaScriptMgr.CheckTypes(L, 1, typeof(string))) {
			string arg0 = LuaScriptMgr.GetString(L, 1);
			CHttpHelper.SendInformationPoint(arg0);
			return 0;
		} else if (count == 1 && LuaScriptMgr.CheckTypes(L, 1, typeof(float))) {
			// lua_tonumber yields a double, which is narrowed to float here and may lose
			// precision.
			float arg0 = (float)LuaDLL.lua_tonumber(L, 1);
			CHttpHelper.SendInformationPoint(arg0);
			return 0;
		} else if (count == 2 && LuaScriptMgr.CheckTypes(L, 1, typeof(string), typeof(string))) {
			string arg0 = LuaScriptMgr.GetString(L, 1);
			string arg1 = LuaScriptMgr.GetString(L, 2);
			CHttpHelper.SendInformationPoint(arg0, arg1);
			return 0;
		} else if (count == 2 && LuaScriptMgr.CheckTypes(L, 1, typeof(float), typeof(string))) {
			float arg0 = (float)LuaDLL.lua_tonumber(L, 1);
			string arg1 = LuaScriptMgr.GetString(L, 2);
			CHttpHelper.SendInformationPoint(arg0, arg1);
			return 0;
		} else if (count == 3 && LuaScriptMgr.CheckTypes(L, 1, typeof(string), typeof(string), typeof(string))) {
			string arg0 = LuaScriptMgr.GetString(L, 1);
			string arg1 = LuaScriptMgr.GetString(L, 2);
			string arg2 = LuaScriptMgr.GetString(L, 3);
			CHttpHelper.SendInformationPoint(arg0, arg1, arg2);
			return 0;
		} else if (count == 3 && LuaScriptMgr.CheckTypes(L, 1, typeof(float), typeof(string), typeof(string))) {
			float arg0 = (float)LuaDLL.lua_tonumber(L, 1);
			string arg1 = LuaScriptMgr.GetString(L, 2);
			string arg2 = LuaScriptMgr.GetString(L, 3);
			CHttpHelper.SendInformationPoint(arg0, arg1, arg2);
			return 0;
		} else if (count == 3 && LuaScriptMgr.CheckTypes(L, 1, typeof(float), typeof(string), typeof(float))) {
			float arg0 = (float)LuaDLL.lua_tonumber(L, 1);
			string arg1 = LuaScriptMgr.GetString(L, 2);
			float arg2 = (float)LuaDLL.lua_tonumber(L, 3);
			CHttpHelper.SendInformationPoint(arg0, arg1, arg2);
			return 0;
		}

		LuaDLL.luaL_error(L, "invalid arguments to method: CHttpHelper.SendInformationPoint");
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetCheckPointParam(IntPtr L) {
		LuaScriptMgr.CheckArgsCount(L, 2);
		// This is static, so both strings are read from slots 1 and 2 with no self argument.
		string arg0 = LuaScriptMgr.GetLuaString(L, 1);
		string arg1 = LuaScriptMgr.GetLuaString(L, 2);
		string o = CHttpHelper.GetCheckPointParam(arg0, arg1);
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int posRequest(IntPtr L) {
		// Only the object itself is passed; the call has no arguments and returns nothing to Lua.
		LuaScriptMgr.CheckArgsCount(L, 1);
		CHttpHelper obj = (CHttpHelper)LuaScriptMgr.GetNetObjectSelf(L, 1, "CHttpHelper");
		obj.posRequest();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Ping(IntPtr L) {
		LuaScriptMgr.CheckArgsCount(L, 3);
		CHttpHelper obj = (CHttpHelper)LuaScriptMgr.GetNetObjectSelf(L, 1, "CHttpHelper");
		string arg0 = LuaScriptMgr.GetLuaString(L, 2);
		int arg1 = (int)LuaScriptMgr.GetNumber(L, 3);
		// The integer result of Ping is pushed as the single return value.
		int o = obj.Ping(arg0, arg1);
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int PingAsyn(IntPtr L) {
		LuaScriptMgr.CheckArgsCount(L, 4);
		CHttpHelper obj = (CHttpHelper)LuaScriptMgr.GetNetObjectSelf(L, 1, "CHttpHelper");
		string arg0 = LuaScriptMgr.GetLuaString(L, 2);
		int arg1 = (int)LuaScriptMgr.GetNumber(L, 3);
		PingCallback arg2 = null;
		LuaTypes funcType4 = LuaDLL.lua_type(L, 4);

		if (funcType4 != LuaTypes.LUA_TFUNCTION)  {
			arg2 = (PingCallback)LuaScriptMgr.GetNetObject(L, 4, typeof(PingCallback));
		} else {
			LuaFunction func = LuaScriptMgr.GetLuaFunction(L, 4);
			// PingCallback takes three values, so three are pushed and PCall is told to pass 3
			// arguments.
			arg2 = (param0, param1, param2) => 
			{
				int top = func.BeginPCall();
				LuaScriptMgr.Push(L, param0);
				LuaScriptMgr.Push(L, param1);
				LuaScriptMgr.Push(L, param2);
				func.PCall(top, 3);
				func.EndPCall(top);
			}
			;
		}

		obj.PingAsyn(arg0, arg1, arg2);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetQuickIPInHost(IntPtr L) {
		LuaScriptMgr.CheckArgsCount(L, 2);
		string arg0 = LuaScriptMgr.GetLuaString(L, 1);
		// Slot 2 gives the starting value of the ref string. Lua gets back the boolean result
		// followed by the string's value after the call.
		string arg1 = (string)LuaScriptMgr.GetNetObject(L, 2, typeof(string));
		bool o = CHttpHelper.GetQuickIPInHost(arg0, ref arg1);
		LuaScriptMgr.Push(L, o);
		LuaScriptMgr.Push(L, arg1);
		return 2;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int OpenLink(IntPtr L) {
		// This is static, so it takes a single string argument at slot 1 and pushes nothing back.
		LuaScriptMgr.CheckArgsCount(L, 1);
		string arg0 = LuaScriptMgr.GetLuaString(L, 1);
		CHttpHelper.OpenLink(arg0);
		return 0;
	}
}
