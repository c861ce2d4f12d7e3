/*
 * Registers a Lua table named CLNetwork whose functions pass their work on to the network monitor.
 * Together they open and close socket connections by address and port, send messages, clear
 * connections and pending Lua calls, and set heartbeat values held in static fields. Each function
 * reads its arguments by position and returns at most one value.
 */
using System;
using LuaInterface;


public class CLuaNetwork
{
    
    /// <summary>
    /// Function-and-name rows handed to CLuaCLRCommon.Register; adding a Lua function means adding
    /// a row here.
    /// </summary>
    private static object[,] register_sub = new object[,]
    {
        {new LuaCSFunction(CLuaNetwork.SendTo),     "SendTo"},

        {new LuaCSFunction(CLuaNetwork.AddSocketConnect),  "AddSocketConnect"},

        {new LuaCSFunction(CLuaNetwork.CloseSocketConnect),  "CloseSocketConnect"},

        {new LuaCSFunction(CLuaNetwork.ClearSocketConnect),          "ClearSocketConnect"},

        {new LuaCSFunction(CLuaNetwork.ClearLuaCall),         "ClearLuaCall"},

        {new LuaCSFunction(CLuaNetwork.SetHearBeat), "SetHearBeat"},

        {new LuaCSFunction(CLuaNetwork.SetHearBeatProtocol), "SetHearBeatProtocol"},
    };

    public static void Register(IntPtr L)
    {
        CLuaCLRCommon.Register(L, register_sub, "CLNetwork");
    }

    #region net_core
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int SendTo(IntPtr L)
    {
        // Sending is left entirely to LuaStatic.send_net_msg, which works on the same Lua stack;
        // its return value becomes the result count.
        return LuaInterface.LuaStatic.send_net_msg(L);
    }
    #endregion net_core

    #region net_enum

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int AddSocketConnect(IntPtr L)
    {
        // The arguments are address, port and callback, with an empty string and 0 passed as
        // fallbacks for the first two.
        string ip = CLuaCLRCommon.get_lua_string(L, 1, string.Empty);
        int port = (int)CLuaCLRCommon.get_lua_number(L, 2, 0);
        LuaFunction nCallback = CLuaCLRCommon.get_lua_function(L,3);

        // The Lua callback is wrapped by Helper.get_delegate before being passed on, and the
        // monitor's true or false result is pushed back.
        bool result = CNetworkMonitor.getInstance().addSocketConnect(ip, port, Helper.get_delegate(nCallback));
        CLuaCLRCommon.push_lua_boolean(L, result);



        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int CloseSocketConnect(IntPtr L)
    {
        string ip = CLuaCLRCommon.get_lua_string(L, 1, string.Empty);
        int port = (int)CLuaCLRCommon.get_lua_number(L, 2, 0);

        CNetworkMonitor.getInstance().closeSocketConnect(ip, port);

        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int ClearSocketConnect(IntPtr L)
    {
        CNetworkMonitor.getInstance().clearSocketConnect(false);
        return 0;
        
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int ClearLuaCall(IntPtr L)
    {
        CNetworkMonitor.getInstance().clearLuaCall();
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int SetHearBeat(IntPtr L)
    {
        // The rate comes from argument 1, with 15000 passed as the fallback. It is stored in a
        // static field, not per connection.
        CNetworkMonitor.heartbeat_rate = (int)CLuaCLRCommon.get_lua_number(L, 1, 15000);

        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int SetHearBeatProtocol(IntPtr L)
    {
        // The protocol value comes from argument 1, with 0 passed as the fallback, and is stored
        // in a static field like the rate.
        CNetworkMonitor.heartbeat_protocol = (int)CLuaCLRCommon.get_lua_number(L, 1, 0);

        return 0;
    }

    #endregion net_enum

}
