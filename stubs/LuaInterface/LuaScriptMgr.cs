// Stand-in for uLua's LuaScriptMgr (state owner plus the static push/read helpers the generated wraps call).
using System;
using System.Globalization;
using LuaInterface;
using UnityEngine;

public struct LuaMethod
{
    public string name;
    public LuaCSFunction func;
    public LuaMethod(string name, LuaCSFunction func) { this.name = name; this.func = func; }
}

public struct LuaField
{
    public string name;
    public LuaCSFunction getter;
    public LuaCSFunction setter;
    public LuaField(string name, LuaCSFunction getter, LuaCSFunction setter) { this.name = name; this.getter = getter; this.setter = setter; }
}

// Marks members the wrap generator skipped.
[AttributeUsage(AttributeTargets.All)]
public sealed class NoToLuaAttribute : Attribute { }

public class LuaScriptMgr
{
    public LuaState lua;

    // A new state with the standard libraries and every wrapped class registered by the project's binder.
    public LuaScriptMgr()
    {
        lua = new LuaState();
        LuaBinder.Bind(lua.L);
    }

    // Everything is ready after the constructor; kept for the callers' start sequence.
    public void Start() { }

    // Logs a failing chunk with Debug.LogError and throws its LuaScriptException, as uLua does.
    public object[] DoString(string str)
    {
        try { return lua.DoString(str); }
        catch (LuaScriptException e)
        {
            Debug.LogError(e.Message);
            throw;
        }
    }

    public void Destroy()
    {
        if (lua != null) lua.Close();
    }

    static ObjectTranslator Tr(IntPtr L) { return ObjectTranslator.FromState(L); }

    // ---------- registration and checks ----------
    public static void RegisterLib(IntPtr L, string libName, Type t, LuaMethod[] regs, LuaField[] fields, Type baseType)
    {
        Tr(L).RegisterLib(L, libName, t, regs, fields, baseType);
    }

    public static void CheckArgsCount(IntPtr L, int count)
    {
        int n = LuaDLL.lua_gettop(L);
        if (n != count) LuaDLL.luaL_error(L, string.Format("no overload for method takes '{0}' arguments (expected {1})", n, count));
    }

    public static bool CheckTypes(IntPtr L, int begin, params Type[] types)
    {
        for (int i = 0; i < types.Length; i++)
            if (!CheckType(L, types[i], begin + i)) return false;
        return true;
    }

    static bool CheckType(IntPtr L, Type t, int pos)
    {
        if (t == typeof(object)) return true;
        Type nt = Nullable.GetUnderlyingType(t);
        switch (LuaDLL.lua_type(L, pos))
        {
            case LuaTypes.LUA_TNIL: case LuaTypes.LUA_TNONE: return !t.IsValueType || nt != null;
            case LuaTypes.LUA_TNUMBER: t = nt ?? t; return (t.IsPrimitive && t != typeof(bool)) || t.IsEnum || t == typeof(decimal);
            case LuaTypes.LUA_TSTRING: return t == typeof(string);
            case LuaTypes.LUA_TBOOLEAN: return (nt ?? t) == typeof(bool);
            case LuaTypes.LUA_TTABLE: return t == typeof(LuaTable) || ObjectTranslator.IsValueTable(nt ?? t) || t.IsArray;
            case LuaTypes.LUA_TFUNCTION: return t == typeof(LuaFunction) || typeof(Delegate).IsAssignableFrom(t);
            case LuaTypes.LUA_TUSERDATA:
                object o = Tr(L).getRawNetObject(L, pos);
                return o == null ? !t.IsValueType : t.IsInstanceOfType(o);
            case LuaTypes.LUA_TLIGHTUSERDATA: return t == typeof(IntPtr);
        }
        return false;
    }

    static void TypeError(IntPtr L, int pos, string expected)
    {
        LuaDLL.luaL_typerror(L, pos, expected);
    }

    // ---------- readers ----------
    // The C# object of a userdata, else null (tables, numbers... and destroyed Unity objects give null).
    public static object GetLuaObject(IntPtr L, int pos) { return Tr(L).getRawNetObject(L, pos); }

    public static object GetNetObjectSelf(IntPtr L, int pos, string type)
    {
        object o = Tr(L).getRawNetObject(L, pos);
        if (o == null) LuaDLL.luaL_error(L, string.Format("attempt to index {0} on a nil value", type));
        return o;
    }

    public static object GetUnityObjectSelf(IntPtr L, int pos, string type)
    {
        return GetNetObjectSelf(L, pos, type);
    }

    // A value of type t (nil gives null); a value that does not fit raises a Lua error.
    public static object GetNetObject(IntPtr L, int pos, Type t)
    {
        object v;
        if (!Tr(L).TryGet(L, pos, t, out v)) TypeError(L, pos, t.Name);
        return v;
    }

    public static UnityEngine.Object GetUnityObject(IntPtr L, int pos, Type t)
    {
        return (UnityEngine.Object)GetNetObject(L, pos, t);
    }

    public static object GetVarObject(IntPtr L, int pos) { return Tr(L).getObject(L, pos); }

    public static string GetString(IntPtr L, int pos)
    {
        LuaTypes t = LuaDLL.lua_type(L, pos);
        if (t == LuaTypes.LUA_TSTRING || t == LuaTypes.LUA_TNUMBER) return LuaDLL.lua_tostring(L, pos);
        if (t == LuaTypes.LUA_TNIL || t == LuaTypes.LUA_TNONE) return null;
        TypeError(L, pos, "string");
        return null;
    }

    // Any value as text: strings as they are, numbers and booleans formatted, objects by ToString(), nil as null.
    public static string GetLuaString(IntPtr L, int pos)
    {
        switch (LuaDLL.lua_type(L, pos))
        {
            case LuaTypes.LUA_TSTRING: return LuaDLL.lua_tostring(L, pos);
            case LuaTypes.LUA_TNUMBER: return LuaDLL.lua_tonumber(L, pos).ToString(CultureInfo.InvariantCulture);
            case LuaTypes.LUA_TBOOLEAN: return LuaDLL.lua_toboolean(L, pos).ToString();
            case LuaTypes.LUA_TNIL: case LuaTypes.LUA_TNONE: return null;
            case LuaTypes.LUA_TUSERDATA:
                object o = Tr(L).getRawNetObject(L, pos);
                if (o == null) LuaDLL.luaL_error(L, string.Format("argument {0} is null", pos));
                return o.ToString();
        }
        return LuaDLL.luaL_typename(L, pos);
    }

    public static double GetNumber(IntPtr L, int pos)
    {
        if (LuaDLL.lua_type(L, pos) != LuaTypes.LUA_TNUMBER) TypeError(L, pos, "number");
        return LuaDLL.lua_tonumber(L, pos);
    }

    public static bool GetBoolean(IntPtr L, int pos)
    {
        LuaTypes t = LuaDLL.lua_type(L, pos);
        if (t == LuaTypes.LUA_TNIL || t == LuaTypes.LUA_TNONE) return false;
        if (t != LuaTypes.LUA_TBOOLEAN) TypeError(L, pos, "boolean");
        return LuaDLL.lua_toboolean(L, pos);
    }

    static object GetValueTable(IntPtr L, int pos, Type t)
    {
        if (LuaDLL.lua_type(L, pos) != LuaTypes.LUA_TTABLE) TypeError(L, pos, t.Name + " table");
        return ObjectTranslator.ReadValueTable(L, pos, t);
    }
    public static Vector3 GetVector3(IntPtr L, int pos) { return (Vector3)GetValueTable(L, pos, typeof(Vector3)); }
    public static Vector2 GetVector2(IntPtr L, int pos) { return (Vector2)GetValueTable(L, pos, typeof(Vector2)); }
    public static Quaternion GetQuaternion(IntPtr L, int pos) { return (Quaternion)GetValueTable(L, pos, typeof(Quaternion)); }
    public static Color GetColor(IntPtr L, int pos) { return (Color)GetValueTable(L, pos, typeof(Color)); }

    public static LuaFunction GetLuaFunction(IntPtr L, int pos)
    {
        LuaTypes t = LuaDLL.lua_type(L, pos);
        if (t != LuaTypes.LUA_TFUNCTION && t != LuaTypes.LUA_TNIL && t != LuaTypes.LUA_TNONE) TypeError(L, pos, "function");
        return Tr(L).getFunction(L, pos);
    }

    public static LuaFunction ToLuaFunction(IntPtr L, int pos) { return Tr(L).getFunction(L, pos); }

    // An array from a Lua table (1..n) or from an array userdata.
    public static T[] GetArrayObject<T>(IntPtr L, int pos)
    {
        return (T[])GetNetObject(L, pos, typeof(T[]));
    }

    public static string[] GetArrayString(IntPtr L, int pos)
    {
        if (LuaDLL.lua_type(L, pos) != LuaTypes.LUA_TTABLE) return (string[])GetNetObject(L, pos, typeof(string[]));
        pos = ObjectTranslator.AbsIndex(L, pos);
        string[] r = new string[LuaDLL.lua_objlen(L, pos)];
        for (int i = 0; i < r.Length; i++)
        {
            LuaDLL.lua_rawgeti(L, pos, i + 1);
            r[i] = GetLuaString(L, -1);
            LuaDLL.lua_settop(L, -2);
        }
        return r;
    }

    // count strings from consecutive stack slots (a params string[] argument).
    public static string[] GetParamsString(IntPtr L, int begin, int count)
    {
        string[] r = new string[Math.Max(count, 0)];
        for (int i = 0; i < r.Length; i++) r[i] = GetLuaString(L, begin + i);
        return r;
    }

    public static void SetValueObject(IntPtr L, int pos, object o) { Tr(L).SetValueObject(L, pos, o); }

    // ---------- pushers ----------
    public static void Push(IntPtr L, bool b) { LuaDLL.lua_pushboolean(L, b); }
    public static void Push(IntPtr L, int n) { LuaDLL.lua_pushnumber(L, n); }
    public static void Push(IntPtr L, long n) { LuaDLL.lua_pushnumber(L, n); }
    public static void Push(IntPtr L, float n) { LuaDLL.lua_pushnumber(L, n); }
    public static void Push(IntPtr L, string s) { LuaDLL.lua_pushstring(L, s); }
    public static void Push(IntPtr L, Vector2 v) { Tr(L).push(L, v); }
    public static void Push(IntPtr L, Vector3 v) { Tr(L).push(L, v); }
    public static void Push(IntPtr L, Enum e) { Tr(L).PushObject(L, e); }   // as the boxed enum, which the wraps' enum overloads read back
    public static void Push(IntPtr L, UnityEngine.Object o) { Tr(L).PushObject(L, o); }
    public static void Push(IntPtr L, object o) { Tr(L).push(L, o); }

    // Objects as userdata; strings, numbers, booleans and Lua values as themselves.
    public static void PushObject(IntPtr L, object o)
    {
        if (o == null || o is string || o is LuaBase || (o.GetType().IsPrimitive)) Tr(L).push(L, o);
        else Tr(L).PushObject(L, o);
    }

    public static void PushValue(IntPtr L, object o) { Tr(L).PushObject(L, o); }
    public static void PushVarObject(IntPtr L, object o) { Tr(L).push(L, o); }
    public static void PushArray(IntPtr L, Array a) { Tr(L).PushObject(L, a); }
}
