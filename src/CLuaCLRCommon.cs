/*
 * Shared helpers for the Lua-to-CLR bridge. Register publishes a table of C# callbacks as a named
 * Lua global. The get_ and check_ readers take typed arguments off the Lua stack and return a
 * caller-supplied default when the slot holds another type. Table readers copy the table to the
 * top, read named fields and then restore the stack height, so callers find the stack unchanged.
 * CLR objects pass through the state's ObjectTranslator, whose objects list is indexed by the
 * number that luanet keeps in the userdata.
 */
using UnityEngine;
using System;
using LuaInterface;

public class CLuaCLRCommon
{
    /// <summary>
    /// 当lua调用clr的方法时，对参数的检查工作比较烦琐
    /// 我认为用registSubFunction传入参数
    /// 可以有效的简化检查的代码,参数的个数和类型一看便知
    /// </summary>
    public static void Register(IntPtr L, object[,] register_sub, string registerName)
    {
        // Records the absolute index of the current top. The table will sit at top + 1, and later
        // setfield calls use that absolute index, which stays valid while function values are
        // pushed above it.
        int top = LuaDLL.lua_gettop(L);
        top = top < 0 ? 0 : top;
		
		/*如果有已经注册过的datamgr,直接从已注册的datamgr中将方法重新注册进去*/
        LuaDLL.lua_pushstring(L, registerName);
        LuaDLL.lua_rawget(L, LuaIndexes.LUA_GLOBALSINDEX);
        LuaTypes type = LuaDLL.lua_type(L, -1);
        // An existing global table of this name is reused and extended. Anything else (nil or a
        // non-table value) is popped and replaced by a fresh table, so either way one table sits
        // at top + 1.
        if (type != LuaTypes.LUA_TTABLE)
        {
            LuaDLL.lua_pop(L, 1);
            LuaDLL.lua_newtable(L);
        }

        // Length of a two-dimensional array counts every cell, so halving it gives the row count:
        // ten rows of {function, name} give Length 20 and count 10.
        int count = register_sub.Length / 2;

        for (int i = 0; i < count; i++)
        {
            LuaCSFunction method = (LuaCSFunction)register_sub[i, 0];
            string lua_function_name = register_sub[i, 1].ToString();
            // Pushes the delegate as a C function with no upvalues. setfield then pops it into the
            // table at top + 1 under its Lua name, so a later row with the same name overwrites an
            // earlier one.
            LuaDLL.lua_pushstdcallcfunction(L, method, 0);
            LuaDLL.lua_setfield(L, top + 1, lua_function_name);
        }
        // Pops the table and stores it as the global, which leaves the stack at its original
        // height.
        LuaDLL.lua_setfield(L, LuaIndexes.LUA_GLOBALSINDEX, registerName);
    }
    
    /// <summary>
    /// 当lua在调用clr的方法时,如果有lua error
    /// 就会抛出异常,异常有两种,clr error或者lua error
    /// lua error还会添加lua 的堆栈信息.这样的话lua方法调用的堆栈就丢失了
    /// </summary>
    public static string get_throw_stack(IntPtr L, string msg)
    {
        // Appends the Lua traceback of L so the message keeps the Lua call stack as well as the
        // CLR one.
        string tb = LuaStatic.getTraceback(L);

        return msg + "\n" + tb;
    }
    public static void push_clr_object(IntPtr L, object o)
    {
        ObjectTranslator translator = ObjectTranslator.FromState(L);
        translator.pushObject(L, o, "luaNet_metatable");
    }

    /// <summary>
    /// Builds {x=, y=, z=} on the stack and returns 1, the count a LuaCSFunction returns when this
    /// table is its only result.
    /// </summary>
    public static int push_vector3(IntPtr L, Vector3 vec)
    {
        int top = LuaDLL.lua_gettop(L);
        LuaDLL.lua_newtable(L);
        int vec_table = top + 1;

        LuaDLL.lua_pushnumber(L, vec.x);
        LuaDLL.lua_setfield(L, vec_table, "x");

        LuaDLL.lua_pushnumber(L, vec.y);
        LuaDLL.lua_setfield(L, vec_table, "y");

        LuaDLL.lua_pushnumber(L, vec.z);
        LuaDLL.lua_setfield(L, vec_table, "z");
        return 1;
    }

    /// <summary>
    /// A non-table slot yields Vector3.zero, and inside a table a missing or non-numeric field
    /// reads as 0 through lua_tonumber. The copy pushed first lets a relative index work, because
    /// fields are read from the absolute index table + 1. settop to the saved height then drops the
    /// copy and the three field values.
    /// </summary>
    public static Vector3 get_table_vector3(IntPtr L, int index)
    {
        Vector3 vec = Vector3.zero;
        if (LuaDLL.lua_type(L, index) == LuaTypes.LUA_TTABLE)
        {
            int table = LuaDLL.lua_gettop(L);
            LuaDLL.lua_pushvalue(L, index);
            int vec_table = table + 1;
            LuaDLL.lua_getfield(L, vec_table, "x");
            vec.x = (float)LuaDLL.lua_tonumber(L, -1);

            LuaDLL.lua_getfield(L, vec_table, "y");
            vec.y = (float)LuaDLL.lua_tonumber(L, -1);

            LuaDLL.lua_getfield(L, vec_table, "z");

            vec.z = (float)LuaDLL.lua_tonumber(L, -1);
            LuaDLL.lua_settop(L, table);
        }
        return vec;
    }

    /// <summary>
    /// Reads three consecutive stack slots starting at index, for callers that pass x, y and z as
    /// separate numbers. An absent or non-numeric slot gives 0.
    /// </summary>
    public static Vector3 get_number_vector3(IntPtr L, int index)
    {
        Vector3 vec = Vector3.zero;
        vec.x = (float)LuaDLL.lua_tonumber(L, index);//此处参数会有空处理
        vec.y = (float)LuaDLL.lua_tonumber(L, index + 1);
        vec.z = (float)LuaDLL.lua_tonumber(L, index + 2);
        return vec;
    }

    /// <summary>
    /// Uses the same pattern as get_table_vector3, but a non-table slot yields Color.white while a
    /// missing field inside a table reads as 0. For example, {r=1} gives (1, 0, 0, 0), which is red
    /// with alpha 0.
    /// </summary>
    public static Color get_table_color(IntPtr L, int index)
    {
        Color color = Color.white;
        if (LuaDLL.lua_type(L, index) == LuaTypes.LUA_TTABLE)
        {
            int table = LuaDLL.lua_gettop(L);
            LuaDLL.lua_pushvalue(L, index);
            int vec_table = table + 1;
            LuaDLL.lua_getfield(L, vec_table, "r");
            color.r = (float)LuaDLL.lua_tonumber(L, -1);

            LuaDLL.lua_getfield(L, vec_table, "g");
            color.g = (float)LuaDLL.lua_tonumber(L, -1);

            LuaDLL.lua_getfield(L, vec_table, "b");
            color.b = (float)LuaDLL.lua_tonumber(L, -1);

            LuaDLL.lua_getfield(L, vec_table, "a");

            color.a = (float)LuaDLL.lua_tonumber(L, -1);
            LuaDLL.lua_settop(L, table);
        }
        return color;
    }
//////////////////////////////////////////////////
    /**
     *  跳动事件的代理转换 
     **/
    public static EVENT_ELEMENT get_lua_delegate (IntPtr L, int index)
    {
        // Wraps the Lua function in that slot. A non-function slot gives null, which the object
        // overload turns into a null delegate.
        return get_lua_delegate(get_lua_function(L, index));
    }
    
    public static void clear_stack(IntPtr L)
    {
        // Drops every value on the stack of L.
        LuaDLL.lua_settop(L, 0);
    }
//////////////////////////////////////////////////////////

    public static EVENT_ELEMENT get_lua_delegate (object luafunction)
    {
        if (luafunction == null) {
            return null;
        }
        // A Lua function is wrapped in a closure that calls it with no arguments when the event
        // passes null, and with that one argument otherwise. Any other object is returned only if
        // it already is an EVENT_ELEMENT; otherwise the result is null.
        if (luafunction.GetType () == typeof(LuaFunction)) {
            EVENT_ELEMENT e = delegate(object aa) {
                LuaFunction lua_function = (LuaFunction)luafunction;
                if (aa == null) {
                    lua_function.Call ();
                } else {
                    lua_function.Call (aa);
                }
            };
            return e;
        }
        return luafunction as EVENT_ELEMENT;
    }

    /// <summary>
    /// Returns true only when the slot is userdata that maps to a UnityEngine.Object which is not
    /// null under Unity's overloaded null test. Otherwise the entry is cleared in the
    /// luaNet_objects table and released through collectObject, and any exception is swallowed so
    /// the result is false.
    /// </summary>
    public static bool check_clr_object(IntPtr L, int index)
    {
        try
        {
            ObjectTranslator translator = ObjectTranslator.FromState(L);

            UnityEngine.Object o = null;
            int udata = -1;
            if (LuaDLL.lua_type(L, index) == LuaTypes.LUA_TUSERDATA)
            {
                udata = LuaDLL.luanet_tonetobject(L, index);//此处是luanet获取qq对象的方法
                if (udata != -1)
                {
                    o = translator.objects[udata] as UnityEngine.Object;
                }
            }
            if (o != null)
            {
                return true;
            }
            //从objects中移除空对象，方法来自元表中的__gc
            LuaDLL.luaL_getmetatable(L, "luaNet_objects");
            LuaDLL.lua_pushnil(L);
            LuaDLL.lua_rawseti(L, -2, udata);
            LuaDLL.lua_pop(L, 1);
            translator.collectObject(udata);
        }
        catch (Exception e)
        {

        }
        return false;
    }

    public static bool check_lua_nil(IntPtr L, int index)
    {
        return LuaDLL.lua_type(L, index) == LuaTypes.LUA_TNIL;
    }

    /// <summary>
    /// The type test is strict: a numeric string such as "5" is not LUA_TNUMBER, so it yields the
    /// default.
    /// </summary>
    public static double get_lua_number(IntPtr L, int index, double deafult)
    {
        if (LuaDLL.lua_type(L, index) == LuaTypes.LUA_TNUMBER)
        {
            return LuaDLL.lua_tonumber(L, index);
        }
        return deafult;
    }

    public static bool get_lua_boolean(IntPtr L, int index, bool deafult)
    {
        if (LuaDLL.lua_type(L, index) == LuaTypes.LUA_TBOOLEAN)
        {
            return LuaDLL.lua_toboolean(L, index);
        }
        return deafult;
    }

    public static object get_net_object(IntPtr L, int index)
    {
        if (LuaDLL.lua_type(L, index) == LuaTypes.LUA_TUSERDATA)
        {
            // Gives -1 when the userdata is not a luanet object; otherwise it gives the index into
            // the translator's objects list.
            int lu_index = LuaDLL.luanet_rawnetobj(L, index);
            if (lu_index != -1)
            {
                return ObjectTranslator.FromState(L).objects[lu_index];
            }
        }

        return null;
    }

    public static LuaFunction get_lua_function(IntPtr L, int index)
    {
        if (LuaDLL.lua_type(L, index) == LuaTypes.LUA_TFUNCTION)
        {
            // getFunction wraps the stack value in a LuaFunction reference that C# can call later.
            return ObjectTranslator.FromState(L).getFunction(L, index);
        }
        return null;
    }
    
    public static string get_lua_string(IntPtr L, int index, string deafult)
    {
        // Only a real Lua string is accepted; a number in this slot returns the default.
        if (LuaDLL.lua_type(L, index) == LuaTypes.LUA_TSTRING)
        {
            return LuaDLL.lua_tostring(L, index);
        }
        return deafult;
    }

    public static void push_lua_boolean(IntPtr L, bool pObj)
    {
        LuaDLL.lua_pushboolean(L, pObj);
    }

    public static void push_lua_number(IntPtr L, double pObj)
    {
        LuaDLL.lua_pushnumber(L, pObj);
    }

    public static void push_lua_nil(IntPtr L)
    {
        LuaDLL.lua_pushnil(L);
    }
}
