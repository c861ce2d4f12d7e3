// Stand-in for uLua's LuaState, LuaFunction, LuaTable and LuaScriptException (Lua 5.1 via LuaDLL).
using System;
using System.Collections.Generic;

namespace LuaInterface
{
    public class LuaScriptException : Exception
    {
        /// <summary>
        /// The source argument is ignored in this stub, so Source is not set from it; LuaInterface
        /// keeps it and returns it from Source.
        /// </summary>
        public LuaScriptException(string message, string source) : base(message) { }
        /// <summary>
        /// This stub shows only the type name and the message; LuaInterface's ToString also puts
        /// the source before the message.
        /// </summary>
        public override string ToString() { return GetType().FullName + ": " + Message; }
    }

    public class LuaState : IDisposable
    {
        public IntPtr L { get; private set; }
        internal ObjectTranslator translator;

        public LuaState()
        {
            L = LuaDLL.luaL_newstate();
            LuaDLL.luaL_openlibs(L);
            translator = new ObjectTranslator(this, L);
        }

        // Runs chunk text; a load or run error becomes a LuaScriptException carrying the message and traceback.
        public object[] DoString(string chunk, string chunkName = "chunk")
        {
            CheckOpen();
            translator.DrainUnrefs();
            int oldTop = LuaDLL.lua_gettop(L);
            LuaDLL.PushRegistry(L, LuaDLL.KeyTraceback);
            if (LuaDLL.luaL_loadbuffer(L, chunk ?? "", chunkName) != 0 || LuaDLL.lua_pcall(L, 0, LuaDLL.LUA_MULTRET, oldTop + 1) != 0)
                throw Fail(oldTop, chunkName);
            return Results(oldTop + 1, oldTop);
        }

        internal LuaScriptException Fail(int oldTop, string source)
        {
            string err = LuaDLL.lua_tostring(L, -1) ?? "unknown Lua error";
            LuaDLL.lua_settop(L, oldTop);
            return new LuaScriptException(err, source);
        }

        // Values above `from`, converted to C#; the stack is reset to oldTop. No values gives null, as in uLua.
        internal object[] Results(int from, int oldTop)
        {
            int top = LuaDLL.lua_gettop(L);
            object[] r = null;
            if (top > from)
            {
                r = new object[top - from];
                for (int i = 0; i < r.Length; i++) r[i] = translator.getObject(L, from + 1 + i);
            }
            LuaDLL.lua_settop(L, oldTop);
            return r;
        }

        // The function at a global path such as "a.b.f", or null.
        public LuaFunction GetFunction(string fullPath)
        {
            CheckOpen();
            int top = LuaDLL.lua_gettop(L);
            PushPath(fullPath);
            LuaFunction f = translator.getFunction(L, -1);
            LuaDLL.lua_settop(L, top);
            return f;
        }

        void PushPath(string path)
        {
            string[] parts = path.Split('.');
            LuaDLL.lua_pushvalue(L, LuaIndexes.LUA_GLOBALSINDEX);
            foreach (string p in parts)
            {
                if (!LuaDLL.lua_istable(L, -1)) { LuaDLL.lua_settop(L, -2); LuaDLL.lua_pushnil(L); return; }
                LuaDLL.lua_pushstring(L, p);
                LuaDLL.lua_rawget(L, -2);
                LuaDLL.lua_remove(L, -2);
            }
        }

        internal void CheckOpen()
        {
            if (translator.closed) throw new LuaScriptException("the Lua state is closed", "");
        }

        public void Close()
        {
            if (translator.closed) return;
            translator.Close();
            LuaDLL.lua_close(L);
        }

        public void Dispose() { Close(); }
    }

    // A registry reference to a Lua value; an undisposed one is released by its state on a later call.
    public abstract class LuaBase : IDisposable
    {
        protected int reference;
        internal ObjectTranslator translator;
        protected IntPtr L { get { return translator.L; } }

        protected LuaBase(int reference, ObjectTranslator translator)
        {
            this.reference = reference;
            this.translator = translator;
        }

        ~LuaBase() { Release(); }

        public virtual void Dispose()
        {
            Release();
            GC.SuppressFinalize(this);
        }

        protected virtual void Release()
        {
            if (reference > 0) translator.pendingUnref.Enqueue(reference);
            reference = 0;
        }

        internal void push(IntPtr l, ObjectTranslator into)
        {
            if (into != translator || reference <= 0)
            {
                // a value of another (or a closed) state cannot be moved here
                UnityEngine.Debug.LogWarning("LuaInterface: a Lua value from another Lua state was passed; it arrives as nil");
                LuaDLL.lua_pushnil(l);
                return;
            }
            LuaDLL.lua_rawgeti(l, LuaIndexes.LUA_REGISTRYINDEX, reference);
        }

        public override bool Equals(object o)
        {
            LuaBase b = o as LuaBase;
            if (b == null || b.translator != translator || translator.closed) return false;
            LuaDLL.lua_rawgeti(L, LuaIndexes.LUA_REGISTRYINDEX, reference);
            LuaDLL.lua_rawgeti(L, LuaIndexes.LUA_REGISTRYINDEX, b.reference);
            bool eq = LuaDLL.lua_rawequal(L, -1, -2) != 0;
            LuaDLL.lua_settop(L, -3);
            return eq;
        }

        public override int GetHashCode() { return reference; }
    }

    public class LuaFunction : LuaBase
    {
        // When made from a coroutine's stack, callers (the wraps' closures) push arguments on that thread:
        // keep it alive and move the arguments over to the main thread in PCall.
        IntPtr pushL;
        int threadRef;
        int pushTop;

        internal LuaFunction(int reference, ObjectTranslator translator, IntPtr fromL) : base(reference, translator)
        {
            if (fromL != translator.L)
            {
                pushL = fromL;
                LuaDLL.lua_pushthread(fromL);
                threadRef = LuaDLL.luaL_ref(fromL, LuaIndexes.LUA_REGISTRYINDEX);
            }
        }

        protected override void Release()
        {
            if (threadRef > 0) translator.pendingUnref.Enqueue(threadRef);
            threadRef = 0;
            base.Release();
        }

        public object[] Call(params object[] args)
        {
            int oldTop = BeginPCall();
            if (args != null)
                foreach (object a in args) translator.push(L, a);
            PCallMain(oldTop, args == null ? 0 : args.Length);
            return translator.interpreter.Results(oldTop + 1, oldTop);
        }

        // Pushes the traceback handler and the function; returns the top to restore with EndPCall.
        public int BeginPCall()
        {
            translator.interpreter.CheckOpen();
            if (reference <= 0) throw new LuaScriptException("call of a disposed LuaFunction", "");
            translator.DrainUnrefs();
            int oldTop = LuaDLL.lua_gettop(L);
            LuaDLL.PushRegistry(L, LuaDLL.KeyTraceback);
            LuaDLL.lua_rawgeti(L, LuaIndexes.LUA_REGISTRYINDEX, reference);
            if (pushL != IntPtr.Zero) pushTop = LuaDLL.lua_gettop(pushL);
            return oldTop;
        }

        public bool PCall(int oldTop, int args)
        {
            if (pushL != IntPtr.Zero)
            {
                int moved = LuaDLL.lua_gettop(pushL) - pushTop;
                if (moved > 0) LuaDLL.lua_xmove(pushL, L, moved);
            }
            PCallMain(oldTop, args);
            return true;
        }

        void PCallMain(int oldTop, int args)
        {
            if (LuaDLL.lua_pcall(L, args, LuaDLL.LUA_MULTRET, oldTop + 1) != 0)
                throw translator.interpreter.Fail(oldTop, "");
        }

        public void EndPCall(int oldTop)
        {
            if (!translator.closed) LuaDLL.lua_settop(L, oldTop);
        }
    }

    public class LuaTable : LuaBase
    {
        internal LuaTable(int reference, ObjectTranslator translator) : base(reference, translator) { }

        object Get(object key)
        {
            translator.interpreter.CheckOpen();
            LuaDLL.lua_rawgeti(L, LuaIndexes.LUA_REGISTRYINDEX, reference);
            translator.push(L, key);
            LuaDLL.lua_rawget(L, -2);
            object o = translator.getObject(L, -1);
            LuaDLL.lua_settop(L, -3);
            return o;
        }

        void Set(object key, object value)
        {
            translator.interpreter.CheckOpen();
            LuaDLL.lua_rawgeti(L, LuaIndexes.LUA_REGISTRYINDEX, reference);
            translator.push(L, key);
            translator.push(L, value);
            LuaDLL.lua_rawset(L, -3);
            LuaDLL.lua_settop(L, -2);
        }

        public object this[string key] { get { return Get(key); } set { Set(key, value); } }

        public Dictionary<object, object> ToDictionary()
        {
            translator.interpreter.CheckOpen();
            Dictionary<object, object> d = new Dictionary<object, object>();
            LuaDLL.lua_rawgeti(L, LuaIndexes.LUA_REGISTRYINDEX, reference);
            LuaDLL.lua_pushnil(L);
            while (LuaDLL.lua_next(L, -2) != 0)
            {
                d[translator.getObject(L, -2)] = translator.getObject(L, -1);
                LuaDLL.lua_settop(L, -2);
            }
            LuaDLL.lua_settop(L, -2);
            return d;
        }
    }
}
