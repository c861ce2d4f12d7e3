/*
 * Exposes RenderTools to Lua. Register passes a table of static callbacks to
 * LuaScriptMgr.RegisterLib under the name "RenderTools", with System.Object as its base type. Each
 * callback reads its arguments from the Lua stack of state L, calls the matching RenderTools
 * member, and returns how many values it pushed.
 */
using System;
using LuaInterface;

public class RenderToolsWrap
{
	public RenderToolsWrap()
	{
	}
	private static Type classType = typeof(RenderTools);
	
	public static void Register(IntPtr L)
	{
		LuaMethod[] regs = new LuaMethod[]
		{
			new LuaMethod("resetShader", resetShader),
			new LuaMethod("setShaderLOD", setShaderLOD),
			new LuaMethod("New", _CreateRenderTools),
			new LuaMethod("GetClassType", GetClassType),
		};
		
		// The fields array is empty, so scripts see only the four methods listed above.
		LuaField[] fields = new LuaField[]
		{
		};
		
		LuaScriptMgr.RegisterLib(L, "RenderTools", typeof(RenderTools), regs, fields, typeof(System.Object));
	}	
	
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateRenderTools(IntPtr L)
	{
		int count = LuaDLL.lua_gettop(L);

		// New takes no arguments; any other count raises a Lua error instead of building an
		// object.
		if(count == 0)
		{
			RenderTools obj = new RenderTools();
			LuaScriptMgr.PushObject(L, obj);
			return 1;
		}
		else
		{
			LuaDLL.luaL_error(L, "invalid arguments to method: RenderTools.New");
		}

		return 0;
	}
	
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetClassType(IntPtr L)
	{
		LuaScriptMgr.Push(L, classType);
		return 1;
	}
	
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int resetShader(IntPtr L)
	{
		// The single argument at stack slot 1 is read as a GameObject, and the call returns 0
		// because nothing is pushed back.
		LuaScriptMgr.CheckArgsCount(L, 1);
		UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaScriptMgr.GetUnityObject(L, 1, typeof(UnityEngine.GameObject));
		RenderTools.resetShader(arg0);
		return 0;
	}
	
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int setShaderLOD(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		System.String arg0 = LuaScriptMgr.GetLuaString(L, 1);
		// The Lua number is cast to Int32, which drops any fractional part.
		System.Int32 arg1 = (System.Int32)LuaScriptMgr.GetNumber(L, 2);
		RenderTools.setShaderLOD(arg0, arg1);
		return 0;
	}
}
