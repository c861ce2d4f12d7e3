/*
 * Exposes SDKEnter to Lua as a library named "SDKEnter" whose base type is MonoBehaviour. Register
 * builds a table of Lua-callable functions. Each function checks the Lua argument count, reads its
 * arguments from the Lua stack by position, forwards them to the matching SDKEnter member and
 * returns how many values it pushed back. The instance functions expect the SDKEnter object at
 * stack index 1. getInstance, tryCall, staticCall and pushCallStack call static members, so their
 * arguments start at index 1 with no self.
 */
using System;
using UnityEngine;
using LuaInterface;

public class SDKEnterWrap
{
    private static Type classType = typeof(SDKEnter);

    public static void Register(IntPtr L)
    {
        // Each string is the key Lua scripts use. "New" is bound to a function that raises an
        // error, so scripts reach SDKEnter through getInstance. "__eq" is the equality metamethod.
        LuaMethod[] methods = new LuaMethod[]
        {
            new LuaMethod("getInstance", getInstance),
            new LuaMethod("Log", Log),
            new LuaMethod("call", call),
            new LuaMethod("tryCall", tryCall),
            new LuaMethod("staticCall", staticCall),
            new LuaMethod("pushCallStack", pushCallStack),
            new LuaMethod("AddDelegateCall", AddDelegateCall),
            new LuaMethod("Update", Update),
            new LuaMethod("relese", relese),
            new LuaMethod("New", _CreateSDKEnter),
            new LuaMethod("GetClassType", GetClassType),
            new LuaMethod("__eq", Lua_Eq),
        };

        LuaField[] fields = new LuaField[0];

        LuaScriptMgr.RegisterLib(L, "SDKEnter", typeof(SDKEnter), methods, fields, typeof(MonoBehaviour));
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int _CreateSDKEnter(IntPtr L)
    {
        // luaL_error raises a Lua error, so SDKEnter.New from Lua fails. The return value only
        // matters if control ever comes back here.
        LuaDLL.luaL_error(L, "SDKEnter class does not have a constructor function");
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int GetClassType(IntPtr L)
    {
        LuaScriptMgr.Push(L, classType);
        // The return value is the number of results pushed onto the Lua stack, here the one Type
        // object.
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int getInstance(IntPtr L)
    {
        // A count of zero means the function is called with dot syntax, SDKEnter.getInstance(),
        // not with a colon.
        LuaScriptMgr.CheckArgsCount(L, 0);
        SDKEnter instance = SDKEnter.getInstance();
        LuaScriptMgr.Push(L, instance);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int Log(IntPtr L)
    {
        LuaScriptMgr.CheckArgsCount(L, 2);
        SDKEnter self = (SDKEnter)LuaScriptMgr.GetUnityObjectSelf(L, 1, "SDKEnter");
        string message = LuaScriptMgr.GetLuaString(L, 2);
        self.Log(message);
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int call(IntPtr L)
    {
        // Four slots are required: self, the method name and two arguments. A script therefore
        // writes sdk:call("name", a, b), and GetVarObject passes each argument on as a plain
        // object.
        LuaScriptMgr.CheckArgsCount(L, 4);
        SDKEnter self = (SDKEnter)LuaScriptMgr.GetUnityObjectSelf(L, 1, "SDKEnter");
        string methodName = LuaScriptMgr.GetLuaString(L, 2);
        object arg0 = LuaScriptMgr.GetVarObject(L, 3);
        object arg1 = LuaScriptMgr.GetVarObject(L, 4);
        bool result = self.call(methodName, arg0, arg1);
        LuaScriptMgr.Push(L, result);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int tryCall(IntPtr L)
    {
        LuaScriptMgr.CheckArgsCount(L, 1);
        string methodName = LuaScriptMgr.GetLuaString(L, 1);
        bool result = SDKEnter.tryCall(methodName);
        LuaScriptMgr.Push(L, result);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int staticCall(IntPtr L)
    {
        LuaScriptMgr.CheckArgsCount(L, 3);
        string methodName = LuaScriptMgr.GetLuaString(L, 1);
        object arg0 = LuaScriptMgr.GetVarObject(L, 2);
        object arg1 = LuaScriptMgr.GetVarObject(L, 3);
        bool result = SDKEnter.staticCall(methodName, arg0, arg1);
        LuaScriptMgr.Push(L, result);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int pushCallStack(IntPtr L)
    {
        // Nothing is pushed, so the Lua caller receives no result.
        LuaScriptMgr.CheckArgsCount(L, 3);
        string methodName = LuaScriptMgr.GetLuaString(L, 1);
        object arg0 = LuaScriptMgr.GetVarObject(L, 2);
        object arg1 = LuaScriptMgr.GetVarObject(L, 3);
        SDKEnter.pushCallStack(methodName, arg0, arg1);
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int AddDelegateCall(IntPtr L)
    {
        LuaScriptMgr.CheckArgsCount(L, 2);
        SDKEnter self = (SDKEnter)LuaScriptMgr.GetUnityObjectSelf(L, 1, "SDKEnter");
        EVENT_VOID callback = null;
        // A Lua function at index 2 is wrapped in a closure that calls it with no arguments
        // whenever the EVENT_VOID fires. Any other value must already be an EVENT_VOID delegate
        // object.
        LuaTypes luaType = LuaDLL.lua_type(L, 2);

        if (luaType != LuaTypes.LUA_TFUNCTION)
        {
            callback = (EVENT_VOID)LuaScriptMgr.GetNetObject(L, 2, typeof(EVENT_VOID));
        }
        else
        {
            LuaFunction func = LuaScriptMgr.GetLuaFunction(L, 2);
            // The lambda captures func, so the Lua function stays referenced for as long as
            // SDKEnter holds the delegate.
            callback = () =>
            {
                func.Call();
            };
        }

        self.AddDelegateCall(callback);
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int Update(IntPtr L)
    {
        LuaScriptMgr.CheckArgsCount(L, 1);
        SDKEnter self = (SDKEnter)LuaScriptMgr.GetUnityObjectSelf(L, 1, "SDKEnter");
        self.Update();
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int relese(IntPtr L)
    {
        LuaScriptMgr.CheckArgsCount(L, 1);
        SDKEnter self = (SDKEnter)LuaScriptMgr.GetUnityObjectSelf(L, 1, "SDKEnter");
        self.relese();
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int Lua_Eq(IntPtr L)
    {
        LuaScriptMgr.CheckArgsCount(L, 2);
        UnityEngine.Object left = LuaScriptMgr.GetLuaObject(L, 1) as UnityEngine.Object;
        UnityEngine.Object right = LuaScriptMgr.GetLuaObject(L, 2) as UnityEngine.Object;
        // This uses UnityEngine.Object's == operator, so a destroyed object compares equal to
        // null. A value that is not a Unity object has already become null through the as cast
        // above.
        bool equal = left == right;
        LuaScriptMgr.Push(L, equal);
        return 1;
    }
}
