/*
 * Keeps one shared instance that owns a CLuaBase and holds the main script text until it is
 * loaded, then forwards init and event calls to two fixed Lua global function names. Call start,
 * then startLuaMainScript, then lua_init, before dispatching events.
 */
using UnityEngine;
public class CLuaMain{
    #region private 
    private static CLuaMain g_instance;

    private CLuaBase m_laubase;

	//这里“_init” “_eventDispatch”这两个函数名单是与脚本中定义的相同 初始化与派送消息的函数
	//脚本后缀名如果不是.lua 虽然可以执行,但是在unity脚本编辑里打开的时候会有编码问题导致执行异常.
	/*初始化脚本函数 && 消息派送函数*/
	//在每一个LUA脚本里面都需要有这个函数
	//功能有游戏数值表的初始化 other
    private string m_strInit = "Execute_init";
	//每一个LUA脚本里面都需要有这个函数
	//功能消息派送 other
	private string m_strEventDispatch = "Execute_eventDispatch";
	private string txt_lua_script= string.Empty;
    #endregion

    #region public
    public CLuaBase luaBase { get { return m_laubase; } }
    public static CLuaMain getInstance()
    {
        if (g_instance == null)
        {
            g_instance = new CLuaMain();
        }
        return g_instance;
    }
    /// <summary>
    /// 关联LUA脚本的目的(与脚本的绑定)与科蒙关联起来，目的是科蒙管理程序可以于LUA虚拟机通信，达到数据交换的目的
    /// </summary>
    public void start(string lua)
    {
        m_laubase = new CLuaBase();
        m_laubase.Start();
		// Nothing runs yet; the text is only stored for startLuaMainScript.
		txt_lua_script = lua;
    }

	public void startLuaMainScript()
	{	
		if(!string.IsNullOrEmpty(txt_lua_script))
		{
			//注册Unity功能到Lua虚拟机
	        CLuaTransform.Register(m_laubase.getLuaState().L);
	        CLuaTimer.Register(m_laubase.getLuaState().L);
	        CLuaResourceMgr.Register(m_laubase.getLuaState().L);
			CLuaEfxMgr.Register(m_laubase.getLuaState().L);
			CLuaAvatar.Register(m_laubase.getLuaState().L);
	        m_laubase.buildLua(txt_lua_script);
	        m_laubase.addFunction(m_strEventDispatch);
		}
		// Cleared whether or not it was loaded, so a second call does nothing.
		txt_lua_script = string.Empty;
	}
	
    /** 在游戏主体前调用一次此函数 */
    public void lua_init()
    {
        if (m_laubase != null)
        {
            m_laubase.callFunction(m_strInit, string.Empty);
        }
    }

    public void release()
    {
        if (m_laubase != null)
        {
            m_laubase.release();
        }
        g_instance = null;
    }
	public void callEvnetDispatch(string strFuncID, object tParam)
	{
		if(m_laubase != null)
		{
			// The dispatch function was cached by startLuaMainScript, so this normally takes the
			// cached path; addToList only matters if that earlier lookup found nothing.
			m_laubase.callFunction(m_strEventDispatch, strFuncID, tParam, true);
		}else
		{
			DebugConsole.Log("you must start the LuaMian first");
		}
	}
    #endregion
}
