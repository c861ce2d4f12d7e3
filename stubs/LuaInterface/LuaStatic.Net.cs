// Stand-in for the project's LuaStatic.send_net_msg (sends a Lua-built buffer through CNetworkMonitor).
using System;

namespace LuaInterface
{
    public static partial class LuaStatic
    {
        // Lua: send_net_msg(ip, port, protocol, buffer) / CLNetwork.SendTo(...): buffer is a CLuaGlobalBufferFilter
        // handle (nil sends a header-only packet). Queued until the connection to ip:port is up.
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int send_net_msg(IntPtr L)
        {
            string ip = LuaScriptMgr.GetString(L, 1);
            int port = (int)LuaScriptMgr.GetNumber(L, 2);
            int protocol = (int)LuaScriptMgr.GetNumber(L, 3);
            byte[] data = new byte[0];
            if (LuaDLL.lua_type(L, 4) != LuaTypes.LUA_TNIL && LuaDLL.lua_type(L, 4) != LuaTypes.LUA_TNONE)
            {
                int handle = (int)LuaScriptMgr.GetNumber(L, 4);
                CBytesBuffer buffer = CLuaGlobalBufferFilter.getBytesBuffer(handle);
                if (buffer == null) return LuaDLL.luaL_error(L, "send_net_msg: no buffer with handle " + handle);
                data = buffer.getRawData();
            }
            CNetworkMonitor.getInstance().sendTo(ip, port, protocol, data);
            return 0;
        }
    }
}
