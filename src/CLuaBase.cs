/*
 * Wraps one Lua state: the constructor creates the script manager, exposes three C# callbacks as
 * Lua globals and registers the table bindings, buildLua runs a script's text, and the function
 * methods look up, cache and call the script's global functions by name. addFunction,
 * removeFunction and callFunction return early until buildLua has succeeded, because each checks
 * the build flag first. The expected order is construct, Start, any extra registration, buildLua,
 * then lookups and calls. release disposes every cached function handle, destroys the manager and
 * clears the flag.
 */
using UnityEngine;
using System.Collections.Generic;
using LuaInterface;
public class CLuaBase{
    #region private 
    /// <summary>
    /// Owns the Lua state; every global registration and function lookup goes through its lua.L
    /// handle.
    /// </summary>
    LuaScriptMgr       luascript;//关联LUA脚本的目的
	/// <summary>
	/// Cache of function handles keyed by Lua global name; an entry is disposed when it is removed
	/// or on release.
	/// </summary>
	private Dictionary<string , LuaFunction>    m_dicFuncionSet = new Dictionary<string,LuaFunction>();//脚本中注册类的方法
    #endregion
    #region unity 
    private bool m_isBuild;
    #endregion
    #region property
    /// <summary>
    /// Logs and yields false while no script has been built, which lets the lookup and call methods
    /// return early.
    /// </summary>
    private bool assertBuild
    {
        get
        {
            if (!m_isBuild)
            {
                DebugConsole.Log("you must build the luastate first");
                return false;
            }
            return true;
        }
    }
    #endregion

    #region public

    public CLuaBase()
    {
        //LUA脚本实体
        luascript = new LuaScriptMgr();

        //注册一个全局回调C函数被lua脚本引用，例子send_tread_msg
        //LUA脚本中调用C#的功能
        RegisterGlobalFunction(LuaStatic.send_tread_msg, "send_thread_msg");
        RegisterGlobalFunction(LuaStatic.print_error, "print_error");
        RegisterGlobalFunction(LuaStatic.print_warn, "print_warn");

        //KPTable 中加载 tolua.dll
        CLuaTableData.Register(luascript.lua.L);
    }

    public void Start()
    {
        if (luascript != null)
        {
            luascript.Start();
        }
    }

    public LuaState getLuaState()
    {
        return luascript.lua;
    }

    public void buildLua(string strScript)
    {
        // A null or empty script leaves the build flag false, so later add, remove and call
        // requests stay no-ops.
        if (strScript == null || strScript == string.Empty)
        {
            DebugConsole.Log("LusBase.buildLua()>lua script file param is Invalid");
            return;
        }
        luascript.DoString(strScript);
        m_isBuild = true;
    }
    /// <summary>
    /// 一个lua脚本中会引用至少1个的c#的函数，这些函数的名字(NAME)就是在这个地方注册，
    /// 注册的目的是科蒙管理类可以让LUA调用C#的函数功能，如果lua脚本中引用了不存在的C#function
    /// 就会导致异常
    /// </summary>
    public void RegisterGlobalFunction(LuaCSFunction function , string name)
    {
        // Pushes the delegate as a C function with no upvalues, then stores it in the globals
        // table under the given name, which pops it; doing this before buildLua lets the script's
        // top-level code see it.
        LuaDLL.lua_pushstdcallcfunction(luascript.lua.L, function, 0);
        LuaDLL.lua_setfield(luascript.lua.L, LuaIndexes.LUA_GLOBALSINDEX, name);
    }
    /// <summary>
    /// 删掉一个脚本中的一个function
    /// </summary>
    /// <param name="strName"></param>
    public void removeFunction(string strName)
    {
        if (assertBuild == false)
            return;
        if (m_dicFuncionSet.ContainsKey(strName))
        {
            // The handle is disposed before the entry is dropped so that its Lua reference is
            // released.
            m_dicFuncionSet[strName].Dispose();
            m_dicFuncionSet[strName] = null;
            m_dicFuncionSet.Remove(strName);
        }
    }

    /// <summary>
    /// 还在谈调用lua脚本中的的方法
    /// </summary>
    /// <param name="strName"></param>
    public void addFunction(string strName)
    {
        if (assertBuild == false)
            return;

        if (m_dicFuncionSet == null)
        {
            m_dicFuncionSet = new Dictionary<string,LuaFunction>();
        }
        if (strName == null || strName == string.Empty)
        {
            return;
        }
        //dictionary is exist
        if (!m_dicFuncionSet.ContainsKey(strName))
        {
            LuaFunction getFunction = luascript.lua.GetFunction(strName);
            if (getFunction != null)
            {
                m_dicFuncionSet.Add(strName , getFunction);
            }else
            {
                DebugConsole.Log("lua file count not find the function: " + strName);
            }
        }
        else
        {
            DebugConsole.Log("can't not add the same key: " + strName + " in function set");
        }
    }
    /// <summary>
    /// call the lua function what is named "strName" , in this case , two params will be pass to lua
    /// </summary>
    /// <param name="strName"></param>
    /// <param name="eventID"></param>
    public void callFunction(string strName , object eventID, object param = null, bool addToList = false)
    {
        if (assertBuild == false)
            return;
        if (strName != null)
        {
            // A cached function gets both eventID and param, even when param is null, and is
            // skipped entirely when eventID is null; either way the method returns without a fresh
            // lookup.
            if (m_dicFuncionSet != null && m_dicFuncionSet.ContainsKey(strName))
            {
                if (eventID != null)
                {
                    m_dicFuncionSet[strName].Call(eventID, param);
                }
                return;
            }
            // An uncached function is looked up on each call; with a null param only eventID is
            // passed, and addToList keeps the handle so later calls take the cached path.
            LuaFunction getFunction = luascript.lua.GetFunction(strName);
            if (getFunction != null)
            {
                if (param != null)
                {
                    getFunction.Call(eventID, param);
                }
                else
                {
                    getFunction.Call(eventID);
                }
                if(addToList)
                    m_dicFuncionSet.Add(strName, getFunction);
            }
        }
    }

    public void release()
    {
        foreach (var item in m_dicFuncionSet)
        {
            item.Value.Dispose();
        }
        m_dicFuncionSet.Clear();
        if (luascript != null)
        {
            luascript.Destroy();
            luascript = null;
        }
        m_isBuild = false;
    }
    #endregion
}
