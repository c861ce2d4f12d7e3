// Stand-in for uLua's LuaDLL (native Lua 5.1 C API plus uLua's luanet_* C helpers), over Debian's liblua5.1.so.0.
using System;
using System.Collections.Concurrent;
using System.Runtime.InteropServices;
using System.Text;

namespace LuaInterface
{
    public enum LuaTypes
    {
        LUA_TNONE = -1, LUA_TNIL = 0, LUA_TBOOLEAN = 1, LUA_TLIGHTUSERDATA = 2, LUA_TNUMBER = 3,
        LUA_TSTRING = 4, LUA_TTABLE = 5, LUA_TFUNCTION = 6, LUA_TUSERDATA = 7, LUA_TTHREAD = 8
    }

    public class LuaIndexes
    {
        public static int LUA_REGISTRYINDEX = -10000;
        public static int LUA_GLOBALSINDEX = -10002;
    }

    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate int LuaCSFunction(IntPtr L);

    [AttributeUsage(AttributeTargets.Method)]
    public sealed class MonoPInvokeCallbackAttribute : Attribute
    {
        public MonoPInvokeCallbackAttribute(Type t) { }
    }

    // Raised by LuaDLL.luaL_error instead of a native longjmp; the callback wrapper turns it into a Lua error.
    public class LuaException : Exception
    {
        public LuaException(string message) : base(message) { }
    }

    public static class LuaDLL
    {
        const string LIB = "liblua5.1.so.0";
        public const int LUA_MULTRET = -1;

        // light userdata keys in the registry (only their pointer value matters)
        internal static readonly IntPtr KeyTranslator = (IntPtr)0x4C550001, KeyWrap = (IntPtr)0x4C550002,
            KeyTraceback = (IntPtr)0x4C550003, KeyMakeIndex = (IntPtr)0x4C550005,
            KeyInvokers = (IntPtr)0x4C550006, ErrorMark = (IntPtr)0x4C550007;

        // --- state ---
        [DllImport(LIB, CallingConvention = CallingConvention.Cdecl)] public static extern IntPtr luaL_newstate();
        [DllImport(LIB, CallingConvention = CallingConvention.Cdecl)] public static extern void luaL_openlibs(IntPtr L);
        [DllImport(LIB, CallingConvention = CallingConvention.Cdecl)] public static extern void lua_close(IntPtr L);
        [DllImport(LIB, CallingConvention = CallingConvention.Cdecl)] public static extern int lua_pushthread(IntPtr L);
        [DllImport(LIB, CallingConvention = CallingConvention.Cdecl)] public static extern void lua_xmove(IntPtr from, IntPtr to, int n);

        // --- stack ---
        [DllImport(LIB, CallingConvention = CallingConvention.Cdecl)] public static extern int lua_gettop(IntPtr L);
        [DllImport(LIB, CallingConvention = CallingConvention.Cdecl)] public static extern void lua_settop(IntPtr L, int idx);
        [DllImport(LIB, CallingConvention = CallingConvention.Cdecl)] public static extern void lua_pushvalue(IntPtr L, int idx);
        [DllImport(LIB, CallingConvention = CallingConvention.Cdecl)] public static extern void lua_remove(IntPtr L, int idx);
        [DllImport(LIB, CallingConvention = CallingConvention.Cdecl)] public static extern void lua_insert(IntPtr L, int idx);
        public static void lua_pop(IntPtr L, int n) { lua_settop(L, -n - 1); }

        // --- access ---
        [DllImport(LIB, CallingConvention = CallingConvention.Cdecl)] public static extern LuaTypes lua_type(IntPtr L, int idx);
        [DllImport(LIB, CallingConvention = CallingConvention.Cdecl, EntryPoint = "lua_isnumber")] static extern int lua_isnumber_(IntPtr L, int idx);
        [DllImport(LIB, CallingConvention = CallingConvention.Cdecl)] public static extern double lua_tonumber(IntPtr L, int idx);
        [DllImport(LIB, CallingConvention = CallingConvention.Cdecl, EntryPoint = "lua_toboolean")] static extern int lua_toboolean_(IntPtr L, int idx);
        [DllImport(LIB, CallingConvention = CallingConvention.Cdecl)] public static extern IntPtr lua_tolstring(IntPtr L, int idx, out IntPtr len);
        [DllImport(LIB, CallingConvention = CallingConvention.Cdecl)] public static extern IntPtr lua_touserdata(IntPtr L, int idx);
        [DllImport(LIB, CallingConvention = CallingConvention.Cdecl)] public static extern IntPtr lua_topointer(IntPtr L, int idx);
        [DllImport(LIB, CallingConvention = CallingConvention.Cdecl)] public static extern int lua_objlen(IntPtr L, int idx);
        [DllImport(LIB, CallingConvention = CallingConvention.Cdecl)] public static extern int lua_rawequal(IntPtr L, int a, int b);
        public static bool lua_isnumber(IntPtr L, int idx) { return lua_isnumber_(L, idx) != 0; }
        public static bool lua_toboolean(IntPtr L, int idx) { return lua_toboolean_(L, idx) != 0; }
        public static bool lua_isnil(IntPtr L, int idx) { return lua_type(L, idx) == LuaTypes.LUA_TNIL; }
        public static bool lua_istable(IntPtr L, int idx) { return lua_type(L, idx) == LuaTypes.LUA_TTABLE; }

        public static unsafe string lua_tostring(IntPtr L, int idx)
        {
            IntPtr len;
            IntPtr p = lua_tolstring(L, idx, out len);
            return p == IntPtr.Zero ? null : Encoding.UTF8.GetString((byte*)p, (int)len);
        }

        // --- push ---
        [DllImport(LIB, CallingConvention = CallingConvention.Cdecl)] public static extern void lua_pushnil(IntPtr L);
        [DllImport(LIB, CallingConvention = CallingConvention.Cdecl)] public static extern void lua_pushnumber(IntPtr L, double n);
        [DllImport(LIB, CallingConvention = CallingConvention.Cdecl, EntryPoint = "lua_pushboolean")] static extern void lua_pushboolean_(IntPtr L, int b);
        [DllImport(LIB, CallingConvention = CallingConvention.Cdecl)] public static extern void lua_pushlstring(IntPtr L, byte[] s, UIntPtr len);
        [DllImport(LIB, CallingConvention = CallingConvention.Cdecl)] public static extern void lua_pushlightuserdata(IntPtr L, IntPtr p);
        [DllImport(LIB, CallingConvention = CallingConvention.Cdecl)] public static extern void lua_pushcclosure(IntPtr L, IntPtr fn, int n);
        public static void lua_pushboolean(IntPtr L, bool b) { lua_pushboolean_(L, b ? 1 : 0); }
        public static void lua_pushstring(IntPtr L, string s)
        {
            if (s == null) { lua_pushnil(L); return; }
            byte[] b = Encoding.UTF8.GetBytes(s);
            lua_pushlstring(L, b, (UIntPtr)b.Length);
        }

        // --- tables ---
        [DllImport(LIB, CallingConvention = CallingConvention.Cdecl)] public static extern void lua_createtable(IntPtr L, int narr, int nrec);
        [DllImport(LIB, CallingConvention = CallingConvention.Cdecl)] public static extern void lua_getfield(IntPtr L, int idx, [MarshalAs(UnmanagedType.LPUTF8Str)] string k);
        [DllImport(LIB, CallingConvention = CallingConvention.Cdecl)] public static extern void lua_setfield(IntPtr L, int idx, [MarshalAs(UnmanagedType.LPUTF8Str)] string k);
        [DllImport(LIB, CallingConvention = CallingConvention.Cdecl)] public static extern void lua_settable(IntPtr L, int idx);
        [DllImport(LIB, CallingConvention = CallingConvention.Cdecl)] public static extern void lua_rawget(IntPtr L, int idx);
        [DllImport(LIB, CallingConvention = CallingConvention.Cdecl)] public static extern void lua_rawset(IntPtr L, int idx);
        [DllImport(LIB, CallingConvention = CallingConvention.Cdecl)] public static extern void lua_rawgeti(IntPtr L, int idx, int n);
        [DllImport(LIB, CallingConvention = CallingConvention.Cdecl)] public static extern void lua_rawseti(IntPtr L, int idx, int n);
        [DllImport(LIB, CallingConvention = CallingConvention.Cdecl)] public static extern int lua_getmetatable(IntPtr L, int idx);
        [DllImport(LIB, CallingConvention = CallingConvention.Cdecl)] public static extern int lua_setmetatable(IntPtr L, int idx);
        [DllImport(LIB, CallingConvention = CallingConvention.Cdecl)] public static extern int lua_next(IntPtr L, int idx);
        [DllImport(LIB, CallingConvention = CallingConvention.Cdecl)] public static extern IntPtr lua_newuserdata(IntPtr L, UIntPtr size);
        [DllImport(LIB, CallingConvention = CallingConvention.Cdecl)] public static extern int luaL_newmetatable(IntPtr L, [MarshalAs(UnmanagedType.LPUTF8Str)] string name);
        [DllImport(LIB, CallingConvention = CallingConvention.Cdecl)] public static extern int luaL_ref(IntPtr L, int t);
        [DllImport(LIB, CallingConvention = CallingConvention.Cdecl)] public static extern void luaL_unref(IntPtr L, int t, int r);
        public static void lua_newtable(IntPtr L) { lua_createtable(L, 0, 0); }
        public static void lua_setglobal(IntPtr L, string name) { lua_setfield(L, LuaIndexes.LUA_GLOBALSINDEX, name); }
        public static void luaL_getmetatable(IntPtr L, string name) { lua_getfield(L, LuaIndexes.LUA_REGISTRYINDEX, name); }
        public static int lua_upvalueindex(int i) { return LuaIndexes.LUA_GLOBALSINDEX - i; }

        // --- calls and chunks ---
        [DllImport(LIB, CallingConvention = CallingConvention.Cdecl)] public static extern int lua_pcall(IntPtr L, int nargs, int nresults, int errfunc);
        [DllImport(LIB, CallingConvention = CallingConvention.Cdecl)] public static extern void lua_call(IntPtr L, int nargs, int nresults);
        [DllImport(LIB, CallingConvention = CallingConvention.Cdecl)] static extern int luaL_loadbuffer(IntPtr L, byte[] buff, UIntPtr sz, [MarshalAs(UnmanagedType.LPUTF8Str)] string name);
        [DllImport(LIB, CallingConvention = CallingConvention.Cdecl)] public static extern void luaL_where(IntPtr L, int lvl);
        public static int luaL_loadbuffer(IntPtr L, string chunk, string name)
        {
            byte[] b = Encoding.UTF8.GetBytes(chunk);
            return luaL_loadbuffer(L, b, (UIntPtr)b.Length, name);
        }

        // Never returns: raises the error through the callback wrapper (a native longjmp would cross managed frames).
        public static int luaL_error(IntPtr L, string message)
        {
            // Lua 5.1's luaL_error adds the caller's position itself and unwinds with longjmp.
            // This one throws instead, keeps in pendingError only the first message raised during
            // the current guarded call, and leaves adding the position to Guarded.
            if (pendingError == null) pendingError = message ?? "error";
            throw new LuaException(message);
        }
        /// <summary>
        /// Lua 5.1's luaL_typerror goes through luaL_argerror, whose message also names the
        /// function, as in "bad argument #1 to 'f'". This message has no function name.
        /// </summary>
        public static int luaL_typerror(IntPtr L, int narg, string tname)
        {
            return luaL_error(L, string.Format("bad argument #{0} ({1} expected, got {2})", narg, tname, luaL_typename(L, narg)));
        }
        public static string luaL_typename(IntPtr L, int idx)
        {
            LuaTypes t = lua_type(L, idx);
            // Light userdata is named "lightuserdata" here, while Lua 5.1's type names call it
            // "userdata". The other names match, for example LUA_TTABLE gives "table".
            return t == LuaTypes.LUA_TNONE ? "no value" : t.ToString().Substring(5).ToLowerInvariant();
        }

        // --- uLua's luanet helpers: a C# object reference is a 4-byte userdata holding its handle ---
        public static unsafe void luanet_newudata(IntPtr L, int val)
        {
            *(int*)lua_newuserdata(L, (UIntPtr)sizeof(int)) = val;
        }
        public static unsafe int luanet_rawnetobj(IntPtr L, int idx)
        {
            if (lua_type(L, idx) != LuaTypes.LUA_TUSERDATA) return -1;
            return *(int*)lua_touserdata(L, idx);
        }
        // Like rawnetobj, but only for userdata carrying one of this runtime's metatables.
        public static int luanet_tonetobject(IntPtr L, int idx)
        {
            if (lua_type(L, idx) != LuaTypes.LUA_TUSERDATA || lua_getmetatable(L, idx) == 0) return -1;
            lua_pushstring(L, ".cs");
            lua_rawget(L, -2);
            bool ours = !lua_isnil(L, -1);
            lua_settop(L, -3);
            return ours ? luanet_rawnetobj(L, idx) : -1;
        }

        internal static void PushRegistry(IntPtr L, IntPtr key)
        {
            lua_pushlightuserdata(L, key);
            lua_rawget(L, LuaIndexes.LUA_REGISTRYINDEX);
        }

        // --- C functions handed to Lua ---
        // Each LuaCSFunction runs inside a wrapper that catches everything; on failure it returns (mark, message) and
        // the Lua closure made by the state's wrap factory raises the message with error().
        [ThreadStatic] static string pendingError;
        static readonly ConcurrentDictionary<LuaCSFunction, IntPtr> wrapped = new ConcurrentDictionary<LuaCSFunction, IntPtr>();
        static readonly ConcurrentDictionary<LuaCSFunction, IntPtr> rawWrapped = new ConcurrentDictionary<LuaCSFunction, IntPtr>();
        static readonly ConcurrentBag<Delegate> keepAlive = new ConcurrentBag<Delegate>();

        /// <summary>
        /// uLua pushes the C function itself. Here the guarded closure is passed to the registry's
        /// wrap factory, and the factory's one result is what stays on the stack in its place.
        /// </summary>
        public static void lua_pushstdcallcfunction(IntPtr L, LuaCSFunction fn, int n = 0)
        {
            lua_pushcclosure(L, WrapPointer(fn), n);
            PushRegistry(L, KeyWrap);
            lua_insert(L, -2);
            lua_call(L, 1, 1);
        }

        static IntPtr WrapPointer(LuaCSFunction fn)
        {
            return wrapped.GetOrAdd(fn, f =>
            {
                LuaCSFunction w = delegate (IntPtr L) { return Guarded(L, f); };
                keepAlive.Add(w);
                return Marshal.GetFunctionPointerForDelegate(w);
            });
        }

        static int Guarded(IntPtr L, LuaCSFunction f)
        {
            string saved = pendingError;
            pendingError = null;
            string msg;
            try
            {
                int n = f(L);
                if (pendingError == null) return n;
                msg = pendingError;             // luaL_error was called and its exception swallowed by the callee
            }
            catch (Exception e)
            {
                if (e is System.Reflection.TargetInvocationException && e.InnerException != null) e = e.InnerException;
                msg = pendingError ?? (e is LuaException || e is LuaScriptException ? e.Message : e.GetType().Name + ": " + e.Message);
            }
            finally { pendingError = saved; }
            try
            {
                lua_pushlightuserdata(L, ErrorMark);
                luaL_where(L, 2);
                lua_pushstring(L, msg);
                lua_concat(L, 2);
            }
            catch { }
            return 2;
        }
        [DllImport(LIB, CallingConvention = CallingConvention.Cdecl)] public static extern void lua_concat(IntPtr L, int n);

        // The guarded C function without the Lua closure around it (the bootstrap chunk wraps it itself).
        internal static void PushGuarded(IntPtr L, LuaCSFunction fn) { lua_pushcclosure(L, WrapPointer(fn), 0); }

        // A raw C function for __gc-like slots that must never raise; exceptions are dropped.
        internal static void PushRawFunction(IntPtr L, LuaCSFunction fn)
        {
            IntPtr p = rawWrapped.GetOrAdd(fn, f =>
            {
                LuaCSFunction w = delegate (IntPtr l) { try { return f(l); } catch { return 0; } };
                keepAlive.Add(w);
                return Marshal.GetFunctionPointerForDelegate(w);
            });
            lua_pushcclosure(L, p, 0);
        }
    }
}
