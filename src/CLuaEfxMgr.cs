/*
 * Publishes the effect manager to Lua as the global table EfxMgr. Most callbacks either forward to
 * the CEfxManager singleton for creation, preloading, queues and rates, or take an FXController
 * from slot 1 and act on it. When slot 1 is not an FXController they do nothing or return nil.
 * Positions and angles arrive as {x, y, z} tables, callbacks arrive as Lua functions wrapped into
 * EVENT_ELEMENT delegates, and created controllers return to Lua as CLR userdata. The float-word
 * functions share getfloaword, which builds an effect under a given GameObject and fills in its
 * floatword element.
 */
using UnityEngine;
using System;
using LuaInterface;

public class CLuaEfxMgr
{
    private static object[,] register_sub = new object[,] 
    {
        { new LuaCSFunction(preCreateEfx), "preCreateEfx" },
        { new LuaCSFunction(addToActiveList), "addToActiveList" },
        { new LuaCSFunction(addToExcuteList), "addToExcuteList" },
        { new LuaCSFunction(createEfx), "createEfx" },
        { new LuaCSFunction(createAndPlay), "createAndPlay" },
        { new LuaCSFunction(freeEfxBuffer), "freeEfxBuffer" },
        { new LuaCSFunction(createEfxDelay), "createEfxDelay" },
        { new LuaCSFunction(setListExcuteRate), "setListExcuteRate" },
        { new LuaCSFunction(setListActiveRate), "setListActiveRate" },
        { new LuaCSFunction(setActiveListSize), "setActiveListSize" },
        { new LuaCSFunction(fxc_getSize), "fxc_getSize" },
        { new LuaCSFunction(fxc_reSize), "fxc_reSize" },
        { new LuaCSFunction(fxc_setIsPlay), "fxc_setIsPlay" },
        { new LuaCSFunction(fxc_play), "fxc_play" },
        { new LuaCSFunction(fxc_playIn), "fxc_playIn" },
        { new LuaCSFunction(fxc_stop), "fxc_stop" },
        { new LuaCSFunction(fxc_getBaseEffect), "fxc_getBaseEffect" },
        { new LuaCSFunction(createWorldFloatWord), "createWorldFloatWord" },
        { new LuaCSFunction(createScreeFloatWord), "createScreeFloatWord" },
        { new LuaCSFunction(createScreenFloatWordToList), "createScreenFloatWordToList" },
    };
    /// <summary>
    /// Name of the Lua global that Register writes and getInstance reads back.
    /// </summary>
    private static string register_name = "EfxMgr";

    public static void Register(IntPtr L)
    {
        CLuaCLRCommon.Register(L, register_sub, register_name);
    }
	
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	public static int getInstance(IntPtr L)
    {
        // Pushes the global EfxMgr table, or nil if it was never set, and returns it as the single
        // result.
        LuaDLL.lua_getfield(L, LuaIndexes.LUA_GLOBALSINDEX, register_name);
        return 1;
    }

    /// <summary>
    /// 特效预加载 只进行加载 不显示 不调用Awake和Start方法 所以会减去一个identity.play的时间
    /// 如果预加载该特效后 调用创建特效  请不要自己加载 因为预加载时已经加载该特效
    /// 需要保存特效指针（这一点和创建一致 预加载是为了提前引用 重复利用  如果只预加载一次  很浪费）
    /// </summary>
    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    public static int preCreateEfx(IntPtr L)
    {
        // A missing or non-string key falls back to "efx_null", which is passed to the manager
        // like any other key.
        string efxKey = CLuaCLRCommon.get_lua_string(L, 1, "efx_null");
        CEfxManager.getInstance().preCreateEfx(efxKey);
        return 0;
    }
	
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	public static int setListExcuteRate(IntPtr L)
    {
        // A non-number argument sets the rate to 0.
        float rate = (float)CLuaCLRCommon.get_lua_number(L, 1, 0.0);
        CEfxManager.getInstance().efxListExcuteRate = rate;
        return 0;
    }
	
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	public static int setListActiveRate(IntPtr L)
    {
        float rate = (float)CLuaCLRCommon.get_lua_number(L, 1, 0.0);
        CEfxManager.getInstance().efxListActiveRate = rate;
        return 0;
    }
	
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	public static int setActiveListSize(IntPtr L)
    {
        // The int cast truncates, so 3.7 becomes 3, and a non-number gives 0.
        int size = (int)CLuaCLRCommon.get_lua_number(L, 1, 0.0);
        CEfxManager.getInstance().activeListSize = size;
        return 0;
    }

    /// <summary>
    /// 它会将特效存入activeList 方便多帧情况下索引
    /// if you do not know, just not use it.
    /// </summary>
    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    public static int addToActiveList(IntPtr L)
    {
        // A slot holding no CLR object, or an object that is not an FXController, is ignored.
        FXController fxc = CLuaCLRCommon.get_net_object(L, 1) as FXController;
        if (fxc != null)
            CEfxManager.getInstance().addToActiveList(fxc);
        return 0;
    }
	
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	public static int addToExcuteList(IntPtr L)
    {
        FXController fxc = CLuaCLRCommon.get_net_object(L, 1) as FXController;
        if (fxc != null)
        {
            // Slot 1 holds the FXController, so the key is its name, the name the effect pool
            // matches.
            string key = fxc.name;
            // A missing position or angle table gives Vector3.zero.
            Vector3 pos = CLuaCLRCommon.get_table_vector3(L, 2);
            Vector3 angle = CLuaCLRCommon.get_table_vector3(L, 3);
            CEfxManager.getInstance().addToExcuteList(key, pos, angle);
        }
        return 0;
    }
	
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	public static int createEfx(IntPtr L)
    {
        string key = CLuaCLRCommon.get_lua_string(L, 1, "efx_null");
        // Delay defaults to 1.0 when slot 2 is not a number.
        float delay = (float)CLuaCLRCommon.get_lua_number(L, 2, 1.0);
        FXController fxc = CEfxManager.getInstance().createEfx(key, delay);
        // The controller returned by the manager becomes the single Lua result.
        CLuaCLRCommon.push_clr_object(L, fxc);
        return 1;
    }

    /// <summary>
    /// 生成特效 并播放 记得要传一个回调 最后两个参数可以不要 需要位置和角度时加上
    /// 返回 特效指针 
    /// </summary>
    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    public static int createAndPlay(IntPtr L)
    {
        // Argument order is key, position table, angle table, delay and callback. Trailing ones
        // may be left out and take their defaults: zero vectors, delay 1.0 and no callback.
        string key = CLuaCLRCommon.get_lua_string(L, 1, "efx_null");		
		Vector3 pos = CLuaCLRCommon.get_table_vector3(L, 2);
		Vector3 angle = CLuaCLRCommon.get_table_vector3(L, 3);
		
        float delay = (float)CLuaCLRCommon.get_lua_number(L, 4, 1.0);
        // A non-function in slot 5 gives a null callback.
        EVENT_ELEMENT action = CLuaCLRCommon.get_lua_delegate(L, 5);
        FXController fxc = CEfxManager.getInstance().createAndPlay(key, pos, angle, delay, action);
        CLuaCLRCommon.push_clr_object(L, fxc);
        return 1;
    }

    /// <summary>
    /// 释放特效池里面的未激活特效 需要大规模清理的时候把
    /// </summary>
    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    public static int freeEfxBuffer(IntPtr L)
    {
        CEfxManager.getInstance().freeEfxBuffer();
        return 0;
    }

    //lua调用接口
    //////////////////

    /// <summary>
    /// 特效延迟创建 参数基本和createAndPlay一样 不过不用返回特效指针 状态机会处理特效
    /// </summary>
    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    public static int createEfxDelay(IntPtr L)
    {
        string key = CLuaCLRCommon.get_lua_string(L, 1, "efx_null");		
		Vector3 pos = CLuaCLRCommon.get_table_vector3(L, 2);
		Vector3 angle = CLuaCLRCommon.get_table_vector3(L, 3);
		
        float delay = (float)CLuaCLRCommon.get_lua_number(L, 4, 1.0);
        EVENT_ELEMENT action = CLuaCLRCommon.get_lua_delegate(L, 5);
        // Nothing is pushed, so Lua gets no handle to the delayed effect.
        CEfxManager.getInstance().createEfxDelay(key, pos, angle, delay, action);
        return 0; 
    }
	
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	public static int fxc_getSize(IntPtr L)
    {
        FXController fxc = CLuaCLRCommon.get_net_object(L, 1) as FXController;
        // Pushes the size, or nil when slot 1 is not an FXController, so Lua gets exactly one
        // result either way.
        if (fxc != null)
            LuaDLL.lua_pushnumber(L, fxc.getSize());
        else
            LuaDLL.lua_pushnil(L);
        return 1;
    }

    /// <summary>
    /// 重新设置尺寸
    /// 参数model局部尺寸乘他
    /// </summary>
    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    public static int fxc_reSize(IntPtr L)
    {
        FXController fxc = CLuaCLRCommon.get_net_object(L, 1) as FXController;
        if (fxc != null)
        {
            float oldsize = fxc.getSize();
            float size = (float)CLuaCLRCommon.get_lua_number(L, 2, oldsize);//如果参数错误 默认成其本身无大小变化
            fxc.reSize(size);
        }
        return 0;
    }
	
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	public static int fxc_setIsPlay(IntPtr L)
    {
        FXController fxc = CLuaCLRCommon.get_net_object(L, 1) as FXController;
        if (fxc != null)
            fxc.setIsPlay();
        return 0;
    }
	
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	public static int fxc_play(IntPtr L)
    {
        FXController fxc = CLuaCLRCommon.get_net_object(L, 1) as FXController;
        if (fxc != null)
        {
            // Slot 2 may be left empty; play then gets a null callback.
            EVENT_ELEMENT action = CLuaCLRCommon.get_lua_delegate(L, 2);
            fxc.play(action);
        }
        return 0;
    }
	
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	public static int fxc_playIn(IntPtr L)
    {
        FXController fxc = CLuaCLRCommon.get_net_object(L, 1) as FXController;
        if (fxc != null)
        {
            // Unlike fxc_play, this also places the effect: position table in slot 2, angle table
            // in slot 3 and callback in slot 4.
            Vector3 xpos = CLuaCLRCommon.get_table_vector3(L, 2);
            Vector3 angle = CLuaCLRCommon.get_table_vector3(L, 3);
            EVENT_ELEMENT action = CLuaCLRCommon.get_lua_delegate(L, 4);
            fxc.play(xpos, angle, action);
        }
        return 0;
    }
	
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	public static int fxc_stop(IntPtr L)
    {
        FXController fxc = CLuaCLRCommon.get_net_object(L, 1) as FXController;
        if (fxc != null)
            fxc.stop();
        return 0;
    }

    /// <summary>
    /// 获取FXC包含的indentity
    /// 直接拿节点 如果以后要扩展 需要封装
    /// 可测试参数类型： string int
    /// </summary>
    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    public static int fxc_getBaseEffect(IntPtr L)
    {
        FXController fxc = CLuaCLRCommon.get_net_object(L, 1) as FXController;
        if (fxc != null)
        {
            // The type of slot 2 picks the getBaseEffect overload. A string looks up by name, and
            // a number looks up through its int cast, so 1.9 gives 1. Any other type leaves
            // base_Effect null and returns nil.
            LuaTypes ptype = LuaDLL.lua_type(L, 2);
            BaseEffect base_Effect = null;
            if (ptype == LuaTypes.LUA_TSTRING)
            {
                string item = CLuaCLRCommon.get_lua_string(L, 2, string.Empty);
                base_Effect = fxc.getBaseEffect(item);
            }
            else if(ptype == LuaTypes.LUA_TNUMBER)
            {
                int item = (int)CLuaCLRCommon.get_lua_number(L, 2, -1);
                base_Effect = fxc.getBaseEffect(item);
            }
            if (base_Effect != null)
                CLuaCLRCommon.push_clr_object(L, base_Effect);
            else
                LuaDLL.lua_pushnil(L);
        }
        else
            LuaDLL.lua_pushnil(L);
        return 1;
    }

    /// <summary>
    /// 飘字接口
    /// 不是通用特效 需要一些特殊参数 无法用id生成
    /// 参数分别是 GameObejct , 特效GUID , 飘动位置 , 文本 , 延迟 , 飘动位置偏移
    /// 在xml中几处条件处理
    /// 1="delay_1" 正常空描述 2="dely_0" fxc.setisplay
    /// </summary>
    private static FXController getfloaword(IntPtr L, bool isScreenPos)
    {
        // Needs both a GameObject in slot 1 and a non-empty key in slot 2; otherwise nothing is
        // created and null comes back.
        GameObject root = CLuaCLRCommon.get_net_object(L, 1) as GameObject;
        string efx_key = CLuaCLRCommon.get_lua_string(L, 2, string.Empty);
        FXController xfx_controller = null;
        if (root != null && efx_key != string.Empty)
        {
            Vector3 pos = CLuaCLRCommon.get_table_vector3(L, 3);
            string text = CLuaCLRCommon.get_lua_string(L, 4, string.Empty);
            // The float-word delay defaults to 0 here, unlike the 1.0 used for effect creation
            // elsewhere in this class.
            float delay = (float)CLuaCLRCommon.get_lua_number(L, 5, 0);
            Vector3 offset = CLuaCLRCommon.get_table_vector3(L, 6);

            // The effect is created with delay 1.0, and the slot 5 delay is applied to its
            // floatword element below.
            xfx_controller = CEfxManager.getInstance().createEfx(efx_key, 1.0f);
            if (xfx_controller == null)
                return null;
            // Assigning transform.parent keeps the world transform, so localScale is reset
            // afterwards to make the effect take on the scale of root.
            xfx_controller.transform.parent = root.transform;
            xfx_controller.transform.localScale = Vector3.one;

            // A missing floatword element leaves the effect unconfigured but still returned. The
            // direct cast throws InvalidCastException if the element is not an Efx_UIFloatWord.
            BaseEffect feff = xfx_controller.getBaseEffect("floatword");
            if (feff != null)
            {
                Efx_UIFloatWord u_feff = (Efx_UIFloatWord)feff;
                u_feff.delay = delay;
                u_feff.setText(text);
                u_feff.ScreenOffset = offset;
                // isScreenPos picks setScreenPosition over setPosition for the slot 3 vector; the
                // slot 6 offset is set in both cases.
                if (isScreenPos)
                    u_feff.setScreenPosition(pos);
                else
                    u_feff.setPosition(pos);
            }
        }
        return xfx_controller;
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    public static int createWorldFloatWord(IntPtr L)
    {
        FXController fxc = getfloaword(L, false);
        // The truth test skips play when getfloaword returned null; the effect plays with no
        // callback.
        if(fxc)
            fxc.play(null);
        return 0;
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    public static int createScreeFloatWord(IntPtr L)
    {
        // Same as createWorldFloatWord, except that the position is applied as a screen position.
        FXController fxc = getfloaword(L, true);
        if (fxc)
            fxc.play(null);
        return 0;
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    public static int createScreenFloatWordToList(IntPtr L)
    {
        // Uses a screen position like createScreeFloatWord, but the controller goes to the
        // manager's active list instead of being played here.
        FXController fxc = getfloaword(L, true);
        CEfxManager.getInstance().addToActiveList(fxc);
        return 0;
    }
}
