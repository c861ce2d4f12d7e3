// Stand-in for uLua's ObjectTranslator: one per Lua state; C# objects live in Lua as userdata holding a handle.
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using UnityEngine;

namespace LuaInterface
{
    public class ObjectTranslator
    {
        // Handle -> object; a missing handle reads as null.
        public class ObjectMap
        {
            readonly Dictionary<int, object> map = new Dictionary<int, object>();
            public object this[int i]
            {
                get { object o; return map.TryGetValue(i, out o) ? o : null; }
                set { map[i] = value; }
            }
            public bool Contains(int i) { return map.ContainsKey(i); }
            public void Remove(int i) { map.Remove(i); }
        }

        static readonly ConcurrentDictionary<IntPtr, ObjectTranslator> states = new ConcurrentDictionary<IntPtr, ObjectTranslator>();

        public readonly ObjectMap objects = new ObjectMap();
        public LuaState interpreter;
        internal IntPtr L;
        internal bool closed;
        internal readonly ConcurrentQueue<int> pendingUnref = new ConcurrentQueue<int>();
        readonly Dictionary<object, int> backMap = new Dictionary<object, int>(ReferenceEqualityComparer.Instance);
        int nextHandle = 1;
        readonly Dictionary<Type, int> typeMeta = new Dictionary<Type, int>();   // RegisterLib'd type -> registry ref of its metatable
        readonly List<Type> typeById = new List<Type>();
        readonly Dictionary<Type, Type> declaredBase = new Dictionary<Type, Type>();
        readonly Dictionary<Type, int> metaCache = new Dictionary<Type, int>();   // any type -> metatable ref used when pushed
        int genericMeta;

        const string Boot = @"
local MARK, getbase, csindex, csnewindex = ...
local error, rawget, rawset, type, select, tostring, traceback = error, rawget, rawset, type, select, tostring, debug.traceback
local function chk(...)
  if (...) == MARK then error((select(2, ...)), 0) end
  return ...
end
local function wrap(f) return function(...) return chk(f(...)) end end
getbase, csindex, csnewindex = wrap(getbase), wrap(csindex), wrap(csnewindex)
local function base(mt)
  local b = rawget(mt, '.base')
  if b == nil then b = getbase(mt); rawset(mt, '.base', b) end
  return b
end
local function makeindex(mt0)
  local function index(self, k)
    local mt = mt0
    repeat
      local v = rawget(mt, k)
      if v ~= nil then return v end
      local f = rawget(mt, '.get')[k]
      if f then return f(self) end
      mt = base(mt)
    until not mt
    if type(self) == 'userdata' then return csindex(self, k) end
  end
  local function newindex(self, k, v)
    local mt = mt0
    repeat
      local f = rawget(mt, '.set')[k]
      if f then return f(self, k, v) end
      if rawget(mt, '.get')[k] then error('field ' .. tostring(k) .. ' is read-only', 2) end
      mt = base(mt)
    until not mt
    if type(self) == 'userdata' then return csnewindex(self, k, v) end
    rawset(self, k, v)
  end
  local function call(self, ...)
    local new = index(self, 'New')
    if not new then error('no constructor New', 2) end
    return new(...)
  end
  return index, newindex, call
end
local function tb(msg)
  if type(msg) ~= 'string' then msg = tostring(msg) end
  return traceback(msg, 2)
end
return wrap, makeindex, tb, csindex, csnewindex
";

        internal ObjectTranslator(LuaState state, IntPtr L)
        {
            interpreter = state;
            this.L = L;
            states[L] = this;
            int reg = LuaIndexes.LUA_REGISTRYINDEX;
            LuaDLL.lua_pushlightuserdata(L, LuaDLL.KeyTranslator);
            LuaDLL.lua_pushlightuserdata(L, L);
            LuaDLL.lua_rawset(L, reg);
            // luaNet_objects: handle -> userdata, weak, so an object pushed twice gives the same userdata while alive
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstring(L, "v");
            LuaDLL.lua_setfield(L, -2, "__mode");
            LuaDLL.lua_setmetatable(L, -2);
            LuaDLL.lua_setfield(L, reg, "luaNet_objects");
            LuaDLL.lua_pushlightuserdata(L, LuaDLL.KeyInvokers);
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_rawset(L, reg);

            if (LuaDLL.luaL_loadbuffer(L, Boot, "=[C#]") != 0) throw new LuaScriptException(LuaDLL.lua_tostring(L, -1), "boot");
            LuaDLL.lua_pushlightuserdata(L, LuaDLL.ErrorMark);
            LuaDLL.PushGuarded(L, GetBase);
            LuaDLL.PushGuarded(L, Index);
            LuaDLL.PushGuarded(L, NewIndex);
            if (LuaDLL.lua_pcall(L, 4, 5, 0) != 0) throw new LuaScriptException(LuaDLL.lua_tostring(L, -1), "boot");
            int top = LuaDLL.lua_gettop(L);   // wrap, makeindex, traceback, csindex, csnewindex
            SetReg(L, LuaDLL.KeyWrap, top - 4);
            SetReg(L, LuaDLL.KeyMakeIndex, top - 3);
            SetReg(L, LuaDLL.KeyTraceback, top - 2);
            // the generic metatable (types with no RegisterLib): members by reflection
            LuaDLL.luaL_newmetatable(L, "luaNet_metatable");
            FillCommonMeta(L);
            LuaDLL.lua_pushvalue(L, top - 1);
            LuaDLL.lua_setfield(L, -2, "__index");
            LuaDLL.lua_pushvalue(L, top);
            LuaDLL.lua_setfield(L, -2, "__newindex");
            genericMeta = LuaDLL.luaL_ref(L, reg);
            LuaDLL.lua_settop(L, top - 5);
            LuaDLL.lua_pushstdcallcfunction(L, Print);
            LuaDLL.lua_setglobal(L, "print");
        }

        static void SetReg(IntPtr L, IntPtr key, int idx)
        {
            LuaDLL.lua_pushlightuserdata(L, key);
            LuaDLL.lua_pushvalue(L, idx);
            LuaDLL.lua_rawset(L, LuaIndexes.LUA_REGISTRYINDEX);
        }

        void FillCommonMeta(IntPtr L)
        {
            LuaDLL.lua_pushboolean(L, true);
            LuaDLL.lua_setfield(L, -2, ".cs");
            LuaDLL.PushRawFunction(L, Gc);
            LuaDLL.lua_setfield(L, -2, "__gc");
            LuaDLL.lua_pushstdcallcfunction(L, Eq);
            LuaDLL.lua_setfield(L, -2, "__eq");
            LuaDLL.lua_pushstdcallcfunction(L, ToStr);
            LuaDLL.lua_setfield(L, -2, "__tostring");
        }

        // Works for the state's main thread and its coroutines (via the registry, shared by all threads of a state).
        public static ObjectTranslator FromState(IntPtr L)
        {
            ObjectTranslator t;
            if (states.TryGetValue(L, out t)) return t;
            LuaDLL.PushRegistry(L, LuaDLL.KeyTranslator);
            IntPtr main = LuaDLL.lua_touserdata(L, -1);
            LuaDLL.lua_settop(L, -2);
            return states.TryGetValue(main, out t) ? t : null;
        }

        internal void Close()
        {
            closed = true;
            ObjectTranslator t;
            states.TryRemove(L, out t);
        }

        internal void DrainUnrefs()
        {
            int r;
            while (!closed && pendingUnref.TryDequeue(out r)) LuaDLL.luaL_unref(L, LuaIndexes.LUA_REGISTRYINDEX, r);
        }

        // ---------- objects ----------
        internal static int AbsIndex(IntPtr L, int idx)
        {
            return idx < 0 && idx > LuaIndexes.LUA_REGISTRYINDEX ? LuaDLL.lua_gettop(L) + idx + 1 : idx;
        }

        // The C# object of a userdata made by this runtime; a destroyed UnityEngine.Object reads as null.
        public object getRawNetObject(IntPtr L, int idx)
        {
            int h = LuaDLL.luanet_tonetobject(L, idx);
            if (h < 0) return null;
            object o = objects[h];
            UnityEngine.Object u = o as UnityEngine.Object;
            return (object)u != null && u == null ? null : o;
        }

        public void pushObject(IntPtr L, object o, string metatable)
        {
            // The metatable argument is ignored in this stub, and the metatable comes from the
            // object's type through MetaFor; uLua's pushObject gives the new userdata the
            // metatable registered under that name.
            PushObject(L, o);
        }

        internal void PushObject(IntPtr L, object o)
        {
            if (o == null || (o is UnityEngine.Object && (UnityEngine.Object)o == null)) { LuaDLL.lua_pushnil(L); return; }
            bool byRef = !o.GetType().IsValueType;
            int h;
            if (byRef && backMap.TryGetValue(o, out h))
            {
                LuaDLL.luaL_getmetatable(L, "luaNet_objects");
                LuaDLL.lua_rawgeti(L, -1, h);
                if (!LuaDLL.lua_isnil(L, -1)) { LuaDLL.lua_remove(L, -2); return; }
                LuaDLL.lua_settop(L, -3);
                collectObject(h);   // its userdata is gone (finalizer pending): give the object a new handle
            }
            h = nextHandle++;
            objects[h] = o;
            if (byRef) backMap[o] = h;
            LuaDLL.luaL_getmetatable(L, "luaNet_objects");
            LuaDLL.luanet_newudata(L, h);
            LuaDLL.lua_rawgeti(L, LuaIndexes.LUA_REGISTRYINDEX, MetaFor(L, o.GetType()));
            LuaDLL.lua_setmetatable(L, -2);
            LuaDLL.lua_pushvalue(L, -1);
            LuaDLL.lua_rawseti(L, -3, h);
            LuaDLL.lua_remove(L, -2);
        }

        public void collectObject(int udata)
        {
            object o = objects[udata];
            objects.Remove(udata);
            int h;
            if (o != null && backMap.TryGetValue(o, out h) && h == udata) backMap.Remove(o);
        }

        // Replaces the object behind the userdata at idx (write-back of value types).
        public void SetValueObject(IntPtr L, int idx, object o)
        {
            int h = LuaDLL.luanet_tonetobject(L, idx);
            if (h >= 0 && objects.Contains(h)) objects[h] = o;
        }

        // C# value -> Lua value.
        public void push(IntPtr L, object o)
        {
            if (o == null) { LuaDLL.lua_pushnil(L); return; }
            switch (Type.GetTypeCode(o.GetType()))
            {
                case TypeCode.String: LuaDLL.lua_pushstring(L, (string)o); return;
                case TypeCode.Boolean: LuaDLL.lua_pushboolean(L, (bool)o); return;
                case TypeCode.Object: case TypeCode.DBNull: case TypeCode.DateTime: case TypeCode.Empty: break;
                default: LuaDLL.lua_pushnumber(L, Convert.ToDouble(o, CultureInfo.InvariantCulture)); return;
            }
            if (o is Vector3) { Vector3 v = (Vector3)o; PushFields(L, "x", v.x, "y", v.y, "z", v.z); }
            else if (o is Vector2) { Vector2 v = (Vector2)o; PushFields(L, "x", v.x, "y", v.y); }
            else if (o is Vector4) { Vector4 v = (Vector4)o; PushFields(L, "x", v.x, "y", v.y, "z", v.z, "w", v.w); }
            else if (o is Quaternion) { Quaternion v = (Quaternion)o; PushFields(L, "x", v.x, "y", v.y, "z", v.z, "w", v.w); }
            else if (o is Color) { Color v = (Color)o; PushFields(L, "r", v.r, "g", v.g, "b", v.b, "a", v.a); }
            else if (o is LuaBase) ((LuaBase)o).push(L, this);
            else PushObject(L, o);
        }

        static void PushFields(IntPtr L, params object[] kv)
        {
            LuaDLL.lua_createtable(L, 0, kv.Length / 2);
            for (int i = 0; i < kv.Length; i += 2)
            {
                LuaDLL.lua_pushstring(L, (string)kv[i]);
                LuaDLL.lua_pushnumber(L, (float)kv[i + 1]);
                LuaDLL.lua_rawset(L, -3);
            }
        }

        // Lua value -> C# value with no target type: numbers are double, tables LuaTable, functions LuaFunction.
        public object getObject(IntPtr L, int idx)
        {
            switch (LuaDLL.lua_type(L, idx))
            {
                case LuaTypes.LUA_TNUMBER: return LuaDLL.lua_tonumber(L, idx);
                case LuaTypes.LUA_TSTRING: return LuaDLL.lua_tostring(L, idx);
                case LuaTypes.LUA_TBOOLEAN: return LuaDLL.lua_toboolean(L, idx);
                case LuaTypes.LUA_TTABLE: return getTable(L, idx);
                case LuaTypes.LUA_TFUNCTION: return getFunction(L, idx);
                case LuaTypes.LUA_TUSERDATA: return getRawNetObject(L, idx);
                case LuaTypes.LUA_TLIGHTUSERDATA: return LuaDLL.lua_touserdata(L, idx);
                default: return null;
            }
        }

        public LuaFunction getFunction(IntPtr L, int idx)
        {
            if (LuaDLL.lua_type(L, idx) != LuaTypes.LUA_TFUNCTION) return null;
            DrainUnrefs();
            LuaDLL.lua_pushvalue(L, idx);
            return new LuaFunction(LuaDLL.luaL_ref(L, LuaIndexes.LUA_REGISTRYINDEX), this, L);
        }

        public LuaTable getTable(IntPtr L, int idx)
        {
            if (LuaDLL.lua_type(L, idx) != LuaTypes.LUA_TTABLE) return null;
            DrainUnrefs();
            LuaDLL.lua_pushvalue(L, idx);
            return new LuaTable(LuaDLL.luaL_ref(L, LuaIndexes.LUA_REGISTRYINDEX), this);
        }

        static float Field(IntPtr L, int idx, string k, float def)
        {
            LuaDLL.lua_pushstring(L, k);
            LuaDLL.lua_rawget(L, idx);
            float v = LuaDLL.lua_type(L, -1) == LuaTypes.LUA_TNUMBER ? (float)LuaDLL.lua_tonumber(L, -1) : def;
            LuaDLL.lua_settop(L, -2);
            return v;
        }

        internal static bool IsValueTable(Type t)
        {
            return t == typeof(Vector3) || t == typeof(Vector2) || t == typeof(Vector4) || t == typeof(Quaternion) || t == typeof(Color);
        }

        // Reads {x,y,z[,w]} / {r,g,b,a} tables.
        internal static object ReadValueTable(IntPtr L, int idx, Type t)
        {
            idx = AbsIndex(L, idx);
            if (t == typeof(Vector3)) return new Vector3(Field(L, idx, "x", 0), Field(L, idx, "y", 0), Field(L, idx, "z", 0));
            if (t == typeof(Vector2)) return new Vector2(Field(L, idx, "x", 0), Field(L, idx, "y", 0));
            if (t == typeof(Vector4)) return new Vector4(Field(L, idx, "x", 0), Field(L, idx, "y", 0), Field(L, idx, "z", 0), Field(L, idx, "w", 0));
            if (t == typeof(Quaternion)) return new Quaternion(Field(L, idx, "x", 0), Field(L, idx, "y", 0), Field(L, idx, "z", 0), Field(L, idx, "w", 1));
            return new Color(Field(L, idx, "r", 0), Field(L, idx, "g", 0), Field(L, idx, "b", 0), Field(L, idx, "a", 1));
        }

        // Lua value -> C# value of type t; false when the value does not fit.
        internal bool TryGet(IntPtr L, int idx, Type t, out object v)
        {
            v = null;
            if (t.IsByRef) t = t.GetElementType();
            Type nt = Nullable.GetUnderlyingType(t);
            if (nt != null) t = nt;
            switch (LuaDLL.lua_type(L, idx))
            {
                case LuaTypes.LUA_TNONE:
                case LuaTypes.LUA_TNIL:
                    return !t.IsValueType || nt != null;
                case LuaTypes.LUA_TNUMBER:
                    double d = LuaDLL.lua_tonumber(L, idx);
                    if (t == typeof(double) || t == typeof(object)) v = d;
                    else if (t.IsEnum) v = Enum.ToObject(t, (long)d);
                    else if (t == typeof(float)) v = (float)d;
                    else if (t == typeof(decimal)) v = (decimal)d;
                    else if (t.IsPrimitive && t != typeof(bool) && t != typeof(IntPtr) && t != typeof(UIntPtr))
                        v = Convert.ChangeType(t == typeof(ulong) ? (object)(ulong)d : (long)d, t, CultureInfo.InvariantCulture);
                    else if (t == typeof(string)) v = LuaDLL.lua_tostring(L, idx);
                    else return false;
                    return true;
                case LuaTypes.LUA_TSTRING:
                    if (t != typeof(string) && t != typeof(object)) return false;
                    v = LuaDLL.lua_tostring(L, idx);
                    return true;
                case LuaTypes.LUA_TBOOLEAN:
                    if (t != typeof(bool) && t != typeof(object)) return false;
                    v = LuaDLL.lua_toboolean(L, idx);
                    return true;
                case LuaTypes.LUA_TTABLE:
                    if (t == typeof(LuaTable) || t == typeof(object)) v = getTable(L, idx);
                    else if (IsValueTable(t)) v = ReadValueTable(L, idx, t);
                    else if (t.IsArray && t.GetArrayRank() == 1) return TryGetArray(L, idx, t.GetElementType(), out v);
                    else return false;
                    return true;
                case LuaTypes.LUA_TFUNCTION:
                    if (t == typeof(LuaFunction) || t == typeof(object)) v = getFunction(L, idx);
                    else if (typeof(Delegate).IsAssignableFrom(t) && t != typeof(Delegate) && t != typeof(MulticastDelegate))
                        v = CodeGeneration.Instance.GetDelegate(t, getFunction(L, idx));
                    else return false;
                    return true;
                case LuaTypes.LUA_TUSERDATA:
                    v = getRawNetObject(L, idx);
                    if (v == null) return !t.IsValueType;
                    if (t.IsInstanceOfType(v)) return true;
                    if (t.IsPrimitive && v is IConvertible && !(v is string))
                    {
                        try { v = Convert.ChangeType(v, t, CultureInfo.InvariantCulture); return true; } catch { }
                    }
                    v = null;
                    return false;
                case LuaTypes.LUA_TLIGHTUSERDATA:
                    if (t != typeof(IntPtr) && t != typeof(object)) return false;
                    v = LuaDLL.lua_touserdata(L, idx);
                    return true;
            }
            return false;
        }

        internal bool TryGetArray(IntPtr L, int idx, Type et, out object v)
        {
            idx = AbsIndex(L, idx);
            int n = LuaDLL.lua_objlen(L, idx);
            Array a = Array.CreateInstance(et, n);
            v = null;
            for (int i = 0; i < n; i++)
            {
                LuaDLL.lua_rawgeti(L, idx, i + 1);
                object e;
                bool ok = TryGet(L, -1, et, out e);
                LuaDLL.lua_settop(L, -2);
                if (!ok) return false;
                a.SetValue(e, i);
            }
            v = a;
            return true;
        }

        // ---------- metatables ----------
        int MetaFor(IntPtr L, Type t)
        {
            int r;
            if (metaCache.TryGetValue(t, out r)) return r;
            r = genericMeta;
            for (Type b = t; b != null; b = b.BaseType)
                if (typeMeta.TryGetValue(b, out r)) break;
                else r = genericMeta;
            metaCache[t] = r;
            return r;
        }

        void PushTypeMeta(IntPtr L, Type t)
        {
            int r;
            if (typeMeta.TryGetValue(t, out r)) { LuaDLL.lua_rawgeti(L, LuaIndexes.LUA_REGISTRYINDEX, r); return; }
            LuaDLL.luaL_newmetatable(L, t.AssemblyQualifiedName);
            int mt = LuaDLL.lua_gettop(L);
            FillCommonMeta(L);
            LuaDLL.lua_pushnumber(L, typeById.Count);
            LuaDLL.lua_setfield(L, mt, ".tid");
            typeById.Add(t);
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_setfield(L, mt, ".get");
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_setfield(L, mt, ".set");
            LuaDLL.PushRegistry(L, LuaDLL.KeyMakeIndex);
            LuaDLL.lua_pushvalue(L, mt);
            LuaDLL.lua_call(L, 1, 3);
            LuaDLL.lua_setfield(L, mt, "__call");
            LuaDLL.lua_setfield(L, mt, "__newindex");
            LuaDLL.lua_setfield(L, mt, "__index");
            LuaDLL.lua_pushvalue(L, mt);
            typeMeta[t] = LuaDLL.luaL_ref(L, LuaIndexes.LUA_REGISTRYINDEX);
        }

        internal void RegisterLib(IntPtr L, string libName, Type t, LuaMethod[] regs, LuaField[] fields, Type baseType)
        {
            int top = LuaDLL.lua_gettop(L);
            PushTypeMeta(L, t);
            int mt = top + 1;
            if (regs != null)
                foreach (LuaMethod m in regs)
                {
                    LuaDLL.lua_pushstring(L, m.name);
                    LuaDLL.lua_pushstdcallcfunction(L, m.func);
                    LuaDLL.lua_rawset(L, mt);
                }
            if (fields != null)
            {
                LuaDLL.lua_getfield(L, mt, ".get");
                LuaDLL.lua_getfield(L, mt, ".set");
                foreach (LuaField f in fields)
                    for (int k = 0; k < 2; k++)
                    {
                        LuaCSFunction fn = k == 0 ? f.getter : f.setter;
                        if (fn == null) continue;
                        LuaDLL.lua_pushstring(L, f.name);
                        LuaDLL.lua_pushstdcallcfunction(L, fn);
                        LuaDLL.lua_rawset(L, mt + 1 + k);
                    }
                LuaDLL.lua_settop(L, mt);
            }
            declaredBase[t] = baseType;
            // new registrations may change which metatable or base a type resolves to
            metaCache.Clear();
            foreach (int r in typeMeta.Values)
            {
                LuaDLL.lua_rawgeti(L, LuaIndexes.LUA_REGISTRYINDEX, r);
                LuaDLL.lua_pushstring(L, ".base");
                LuaDLL.lua_pushnil(L);
                LuaDLL.lua_rawset(L, -3);
                LuaDLL.lua_settop(L, -2);
            }
            // the global lib table, whose metatable gives Lib.Method and the static fields
            LuaDLL.lua_pushstring(L, libName);
            LuaDLL.lua_rawget(L, LuaIndexes.LUA_GLOBALSINDEX);
            if (!LuaDLL.lua_istable(L, -1))
            {
                LuaDLL.lua_settop(L, mt);
                LuaDLL.lua_newtable(L);
                LuaDLL.lua_pushstring(L, libName);
                LuaDLL.lua_pushvalue(L, -2);
                LuaDLL.lua_rawset(L, LuaIndexes.LUA_GLOBALSINDEX);
            }
            LuaDLL.lua_pushvalue(L, mt);
            LuaDLL.lua_setmetatable(L, -2);
            LuaDLL.lua_settop(L, top);
        }

        // ---------- functions handed to Lua ----------
        // getbase(mt): metatable of the nearest registered base of mt's type, or false.
        static int GetBase(IntPtr L)
        {
            ObjectTranslator tr = FromState(L);
            LuaDLL.lua_getfield(L, 1, ".tid");
            Type t = tr.typeById[(int)LuaDLL.lua_tonumber(L, -1)];
            Type b;
            if (!tr.declaredBase.TryGetValue(t, out b)) b = t.BaseType;
            for (; b != null; b = b.BaseType)
            {
                int r;
                if (tr.typeMeta.TryGetValue(b, out r)) { LuaDLL.lua_rawgeti(L, LuaIndexes.LUA_REGISTRYINDEX, r); return 1; }
            }
            LuaDLL.lua_pushboolean(L, false);
            return 1;
        }

        static int Gc(IntPtr L)
        {
            ObjectTranslator tr = FromState(L);
            int h = LuaDLL.luanet_rawnetobj(L, 1);
            if (tr != null && !tr.closed && h >= 0) tr.collectObject(h);
            return 0;
        }

        static int Eq(IntPtr L)
        {
            ObjectTranslator tr = FromState(L);
            LuaDLL.lua_pushboolean(L, Equals(tr.getRawNetObject(L, 1), tr.getRawNetObject(L, 2)));
            return 1;
        }

        static int ToStr(IntPtr L)
        {
            object o = FromState(L).getRawNetObject(L, 1);
            LuaDLL.lua_pushstring(L, o == null ? "null" : o.ToString());
            return 1;
        }

        static int Print(IntPtr L)
        {
            Debug.Log(LuaStatic.JoinArgs(L));
            return 0;
        }

        // Reflection over public members for objects whose type has no RegisterLib'd member of that name.
        static readonly ConcurrentDictionary<KeyValuePair<Type, string>, MemberInfo[]> members = new ConcurrentDictionary<KeyValuePair<Type, string>, MemberInfo[]>();
        static MemberInfo[] Members(Type t, string name)
        {
            return members.GetOrAdd(new KeyValuePair<Type, string>(t, name), k =>
                k.Key.GetMember(k.Value, MemberTypes.Field | MemberTypes.Property | MemberTypes.Method,
                    BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static | BindingFlags.FlattenHierarchy));
        }

        static object Target(IntPtr L, ObjectTranslator tr, string what)
        {
            object o = tr.getRawNetObject(L, 1);
            if (o == null)
                LuaDLL.luaL_error(L, string.Format("attempt to {0} '{1}' on a null or destroyed object", what,
                    LuaDLL.lua_type(L, 2) == LuaTypes.LUA_TSTRING ? LuaDLL.lua_tostring(L, 2) : LuaDLL.luaL_typename(L, 2)));
            return o;
        }

        static int Index(IntPtr L)
        {
            ObjectTranslator tr = FromState(L);
            object o = Target(L, tr, "index");
            if (LuaDLL.lua_type(L, 2) == LuaTypes.LUA_TNUMBER)
            {
                IList list = o as IList;
                int i = (int)LuaDLL.lua_tonumber(L, 2);
                tr.push(L, list != null && i >= 0 && i < list.Count ? list[i] : null);
                return 1;
            }
            string name = LuaDLL.lua_tostring(L, 2);
            MemberInfo[] ms = name == null ? new MemberInfo[0] : Members(o.GetType(), name);
            if (ms.Length == 0) { LuaDLL.lua_pushnil(L); return 1; }
            FieldInfo f = ms[0] as FieldInfo;
            PropertyInfo p = ms[0] as PropertyInfo;
            if (f != null) tr.push(L, f.GetValue(o));
            else if (p != null && p.CanRead && p.GetIndexParameters().Length == 0) tr.push(L, p.GetValue(o, null));
            else if (ms[0] is MethodInfo)
            {
                LuaDLL.PushRegistry(L, LuaDLL.KeyInvokers);
                LuaDLL.lua_getfield(L, -1, name);
                if (LuaDLL.lua_isnil(L, -1))
                {
                    LuaDLL.lua_settop(L, -2);
                    LuaDLL.lua_pushstring(L, name);
                    LuaDLL.lua_pushstdcallcfunction(L, Invoke, 1);
                    LuaDLL.lua_pushvalue(L, -1);
                    LuaDLL.lua_setfield(L, -3, name);
                }
            }
            else LuaDLL.lua_pushnil(L);
            return 1;
        }

        static int NewIndex(IntPtr L)
        {
            ObjectTranslator tr = FromState(L);
            object o = Target(L, tr, "assign");
            object v;
            IList list = o as IList;
            if (list != null && LuaDLL.lua_type(L, 2) == LuaTypes.LUA_TNUMBER)
            {
                Type et = o.GetType().IsArray ? o.GetType().GetElementType() : typeof(object);
                if (!tr.TryGet(L, 3, et, out v)) LuaDLL.luaL_error(L, "value does not fit " + et.Name);
                list[(int)LuaDLL.lua_tonumber(L, 2)] = v;
                return 0;
            }
            string name = LuaDLL.lua_tostring(L, 2);
            foreach (MemberInfo m in name == null ? new MemberInfo[0] : Members(o.GetType(), name))
            {
                FieldInfo f = m as FieldInfo;
                PropertyInfo p = m as PropertyInfo;
                Type t = f != null ? f.FieldType : p != null && p.CanWrite ? p.PropertyType : null;
                if (t == null) continue;
                if (!tr.TryGet(L, 3, t, out v)) LuaDLL.luaL_error(L, string.Format("cannot assign {0} to {1}.{2} ({3})", LuaDLL.luaL_typename(L, 3), o.GetType().Name, name, t.Name));
                if (f != null) f.SetValue(o, v); else p.SetValue(o, v, null);
                return 0;
            }
            return LuaDLL.luaL_error(L, string.Format("no writable member {0} on {1}", name, o.GetType().Name));
        }

        // obj:Method(args) for reflected methods; the method name is upvalue 1.
        static int Invoke(IntPtr L)
        {
            ObjectTranslator tr = FromState(L);
            string name = LuaDLL.lua_tostring(L, LuaDLL.lua_upvalueindex(1));
            object o = tr.getRawNetObject(L, 1);
            if (o == null) LuaDLL.luaL_error(L, string.Format("method {0} needs a live object as self (call it as obj:{0}(...))", name));
            int n = LuaDLL.lua_gettop(L) - 1;
            foreach (MemberInfo m in Members(o.GetType(), name))
            {
                MethodInfo mi = m as MethodInfo;
                if (mi == null || mi.ContainsGenericParameters) continue;
                ParameterInfo[] ps = mi.GetParameters();
                if (n > ps.Length) continue;
                object[] args = new object[ps.Length];
                bool ok = true;
                for (int i = 0; i < ps.Length && ok; i++)
                {
                    if (i >= n) { ok = ps[i].HasDefaultValue; args[i] = ps[i].DefaultValue; }
                    else ok = tr.TryGet(L, i + 2, ps[i].ParameterType, out args[i]);
                }
                if (!ok) continue;
                object r = mi.Invoke(mi.IsStatic ? null : o, args);
                if (mi.ReturnType == typeof(void)) return 0;
                tr.push(L, r);
                return 1;
            }
            return LuaDLL.luaL_error(L, string.Format("no overload of {0}.{1} takes these {2} arguments", o.GetType().Name, name, n));
        }
    }
}
