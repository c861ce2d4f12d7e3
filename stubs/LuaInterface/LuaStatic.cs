// Stand-in for the project's own additions to the uLua runtime (LuaStatic): logging, traceback, thread messages.
using System;
using System.Globalization;
using System.Text;
using UnityEngine;

namespace LuaInterface
{
    public static partial class LuaStatic
    {
        static bool decryptNoted;

        // Lua: print_error(...) — logs its arguments as an error.
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int print_error(IntPtr L)
        {
            Debug.LogError(JoinArgs(L));
            return 0;
        }

        // Lua: print_warn(...) — logs its arguments as a warning.
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int print_warn(IntPtr L)
        {
            Debug.LogWarning(JoinArgs(L));
            return 0;
        }

        // The Lua stack traceback of L at this point (debug.traceback text).
        public static string getTraceback(IntPtr L)
        {
            int top = LuaDLL.lua_gettop(L);
            LuaDLL.PushRegistry(L, LuaDLL.KeyTraceback);
            LuaDLL.lua_pushstring(L, "");
            string tb = LuaDLL.lua_pcall(L, 1, 1, 0) == 0 ? LuaDLL.lua_tostring(L, -1) : null;
            LuaDLL.lua_settop(L, top);
            return (tb ?? "").TrimStart('\n');
        }

        // Lua: send_thread_msg(id, param) — hands the message to the other Lua state: the main state's
        // messages go to the network state, every other state's to the main state.
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int send_tread_msg(IntPtr L)
        {
            string id = LuaScriptMgr.GetLuaString(L, 1);
            object param = LuaScriptMgr.GetVarObject(L, 2);
            if (IsMainState(L)) CMessageTranslator.getInstance().passToNet(id, param);
            else CMessageTranslator.getInstance().passToMain(id, param);
            return 0;
        }

        static bool IsMainState(IntPtr L)
        {
            CLuaBase main = CLuaMain.getInstance().luaBase;
            LuaState s = null;
            try { s = main != null ? main.getLuaState() : null; }
            catch (NullReferenceException) { }  // released
            ObjectTranslator t = ObjectTranslator.FromState(L);
            return s != null && t != null && t.interpreter == s;
        }

        // The Lua scripts' decryption is not part of this build: scripts are plain text. Says so once.
        public static void CheckForDecryptAssert()
        {
            if (decryptNoted) return;
            decryptNoted = true;
            Debug.Log("LuaStatic: Lua script decryption is not provided in this build; scripts are read as plain text.");
        }

        // The arguments as print() shows them, tab-separated.
        internal static string JoinArgs(IntPtr L)
        {
            StringBuilder sb = new StringBuilder();
            int n = LuaDLL.lua_gettop(L);
            for (int i = 1; i <= n; i++)
            {
                if (i > 1) sb.Append('\t');
                switch (LuaDLL.lua_type(L, i))
                {
                    case LuaTypes.LUA_TSTRING: sb.Append(LuaDLL.lua_tostring(L, i)); break;
                    case LuaTypes.LUA_TNUMBER: sb.Append(LuaDLL.lua_tonumber(L, i).ToString("G14", CultureInfo.InvariantCulture)); break;
                    case LuaTypes.LUA_TBOOLEAN: sb.Append(LuaDLL.lua_toboolean(L, i) ? "true" : "false"); break;
                    case LuaTypes.LUA_TNIL: sb.Append("nil"); break;
                    case LuaTypes.LUA_TUSERDATA:
                        if (LuaDLL.luanet_tonetobject(L, i) >= 0)
                        {
                            object o = ObjectTranslator.FromState(L).getRawNetObject(L, i);
                            sb.Append(o == null ? "null" : o.ToString());
                            break;
                        }
                        goto default;
                    default: sb.Append(LuaDLL.luaL_typename(L, i)).Append(": 0x").Append(LuaDLL.lua_topointer(L, i).ToString("x")); break;
                }
            }
            return sb.ToString();
        }
    }
}
