/*
 * Binds IMGE_Blur to Lua under the name IMGE_Blur, with MonoBehaviour as the type passed after its
 * tables, and exposes no fields and no methods of its own. Lua can only get the Type, compare two
 * values with __eq, or get an error from New.
 */
using System;
using UnityEngine;
using LuaInterface;

public class IMGE_BlurWrap
{
	static Type classType = typeof(IMGE_Blur);

	public static void Register(IntPtr L)
	{
		LuaMethod[] regs = new LuaMethod[]
		{			
			new LuaMethod("New", _CreateIMGE_Blur),
			new LuaMethod("GetClassType", GetClassType),
			new LuaMethod("__eq", Lua_Eq),
		};

		LuaField[] fields = new LuaField[]
		{
		};

		LuaScriptMgr.RegisterLib(L, "IMGE_Blur", typeof(IMGE_Blur), regs, fields, typeof(MonoBehaviour));
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateIMGE_Blur(IntPtr L)
	{
		LuaDLL.luaL_error(L, "IMGE_Blur class does not have a constructor function");
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetClassType(IntPtr L)
	{
		LuaScriptMgr.Push(L, classType);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Lua_Eq(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		UnityEngine.Object obj1 = LuaScriptMgr.GetLuaObject(L, 1) as UnityEngine.Object;
		UnityEngine.Object obj2 = LuaScriptMgr.GetLuaObject(L, 2) as UnityEngine.Object;
		// Both sides convert with as, so any non-Unity value counts as null here.
		bool o = obj1 == obj2;
		LuaScriptMgr.Push(L, o);
		return 1;
	}
}
