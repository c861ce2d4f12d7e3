/*
 * Exposes resource loading to Lua as the ResourceMgr table. It covers synchronous and asynchronous
 * loads of objects, avatars, asset bundles and levels, recoverObject, cache and GC tick settings,
 * and adding or fetching components. Each function reads positional arguments and passes them to
 * CResourceManager, or to CAssetBundleManager, CMainwork or CTimer for a few. It then pushes at
 * most one result back as a CLR object, boolean or number. Asynchronous loads take a Lua callback
 * turned into an EVENT_ELEMENT, so their results arrive through that callback rather than as
 * return values.
 */
using System;
using UnityEngine;
using LuaInterface;


public class CLuaResourceMgr 
{
    
    /// <summary>
    /// Function-and-name rows handed to CLuaCLRCommon.Register. The Lua name can differ from the C#
    /// one, as with addcomponent and addComponent.
    /// </summary>
    private static object[,] register_sub = new object[,]
    {

        {new LuaCSFunction(CLuaResourceMgr.loadAvatar),     "loadAvatar"},

        {new LuaCSFunction(CLuaResourceMgr.loadAsyn),      "loadAsyn"},

        {new LuaCSFunction(CLuaResourceMgr.load),          "load"},

        {new LuaCSFunction(CLuaResourceMgr.loadAssetBundle),       "loadAssetBundle"},

        {new LuaCSFunction(CLuaResourceMgr.loadAssetBundleAsyn),   "loadAssetBundleAsyn"},

        {new LuaCSFunction(CLuaResourceMgr.loadLevelAsyn),         "loadLevelAsyn"},

        {new LuaCSFunction(CLuaResourceMgr.setAsynEndPoint),       "setAsynEndPoint"},

        {new LuaCSFunction(CLuaResourceMgr.removeStaticBundle),       "removeStaticBundle"},

        {new LuaCSFunction(CLuaResourceMgr.recoverObject),         "recoverObject"},

        {new LuaCSFunction(CLuaResourceMgr.getLevelProgress),      "getLevelProgress"},

        {new LuaCSFunction(CLuaResourceMgr.checkAssetExist),       "checkAssetExist"},

        {new LuaCSFunction(CLuaResourceMgr.checkObjectExist),      "checkObjectExist"},

        {new LuaCSFunction(CLuaResourceMgr.cleanCache),            "cleanCache"},

        {new LuaCSFunction(CLuaResourceMgr.checkBundleGCTick),     "checkBundleGCTick"},

        {new LuaCSFunction(CLuaResourceMgr.setBundleGCTickRate),   "setBundleGCTickRate"},

        {new LuaCSFunction(CLuaResourceMgr.setPoolGCTickRate),     "setPoolGCTickRate"},

        {new LuaCSFunction(CLuaResourceMgr.addcomponent),          "addComponent"},

        {new LuaCSFunction(CLuaResourceMgr.getcomponent),          "getComponent"},

        {new LuaCSFunction(CLuaResourceMgr.BackToStartView),       "backToStartView"},

        
    };

    public static void Register(IntPtr L)
    {
        CLuaCLRCommon.Register(L, register_sub, "ResourceMgr");
        
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int BackToStartView(IntPtr L)
    {

        // Deferred to the next frame: going back releases this Lua state, which must not close inside its own call.
        CTimer.getInstance().addTimer(0, delegate(object p) { CMainwork.getInstance().backToStartView(); });

        return 0;
    }

    /// <summary>
    /// Reads a required path string. A missing or empty argument throws LuaScriptException carrying
    /// the Lua stack, so the loaders that use it fail instead of asking for an empty path. The
    /// message names loadAvtar whichever function called it.
    /// </summary>
    public static string getResName(IntPtr L, int index)
    {
        string path = CLuaCLRCommon.get_lua_string(L, index, string.Empty);
        if (path == string.Empty)
        {
            throw new LuaScriptException(CLuaCLRCommon.get_throw_stack(L, "CLuaResourceMgr.loadAvtar : param 1 is nil"),string.Empty);
        }
        return path;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int checkObjectExist(IntPtr L)
    {
        // Whatever check_clr_object reports for argument 1 is pushed as a Lua boolean.
        bool exist = CLuaCLRCommon.check_clr_object(L, 1);

        LuaDLL.lua_pushboolean(L, exist);

        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int loadAvatar(IntPtr L)
    {
        string path = getResName(L, 1);

        GameObject nObejct = CResourceManager.getInstance().loadAvatar(path);

        CLuaCLRCommon.push_clr_object(L, nObejct);

        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int loadAsyn(IntPtr L)
    {
        string path = getResName(L, 1);
        // Argument 2 is the completion callback, and argument 3 defaults to true when absent.
        // Nothing is returned to Lua; the result comes through the callback.
        EVENT_ELEMENT nCallback = CLuaCLRCommon.get_lua_delegate(L, 2);
        bool bLimit = CLuaCLRCommon.get_lua_boolean(L, 3, true);

        // The two middle arguments are fixed at 0 and null for every Lua call.
        CResourceManager.getInstance().loadAsyn(path, nCallback, 0, null, bLimit);
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int load(IntPtr L)
    {
        string path = getResName(L, 1);
        bool bLimit = CLuaCLRCommon.get_lua_boolean(L, 2, true);

        // The cast throws InvalidCastException if load returns an object that isn't a GameObject;
        // a null result passes through.
        GameObject nObejct = (GameObject)CResourceManager.getInstance().load(path, bLimit);

        CLuaCLRCommon.push_clr_object(L, nObejct);

        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int getcomponent(IntPtr L)
    {
        // Argument 1 must be a GameObject; any other object, or none, pushes null, so Lua always
        // gets exactly one value.
        GameObject nObject = CLuaCLRCommon.get_net_object(L, 1) as GameObject;
        if (nObject != null)
        {
            string nType = CLuaCLRCommon.get_lua_string(L, 2, string.Empty);
            if (string.IsNullOrEmpty(nType))
            {
                CLuaCLRCommon.push_clr_object(L, null);
                return 1;
            }

            // Type.GetType looks only in the calling assembly and the core library unless the name
            // is assembly-qualified, and it returns null when no type matches.
            Type type = Type.GetType(nType);

            Component a = nObject.GetComponent(type);

            CLuaCLRCommon.push_clr_object(L, a);
        }
        else
        {
            CLuaCLRCommon.push_clr_object(L, null);
        }

        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int addcomponent(IntPtr L)
    {
        GameObject nObject = CLuaCLRCommon.get_net_object(L, 1) as GameObject;
        if (nObject != null)
        {
            string nType = CLuaCLRCommon.get_lua_string(L, 2, string.Empty);
            if (string.IsNullOrEmpty(nType))
            {
                CLuaCLRCommon.push_clr_object(L, null);
                return 1;
            }

            // The type name resolves the same way as in getcomponent, so a type from another
            // assembly needs an assembly-qualified name.
            Type type = Type.GetType(nType);

            Component a = nObject.AddComponent(type);

            CLuaCLRCommon.push_clr_object(L, a);
        }
        else
        {
            CLuaCLRCommon.push_clr_object(L, null);
        }

        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int recoverObject(IntPtr L)
    {
        GameObject nObject = CLuaCLRCommon.get_net_object(L, 1) as GameObject;
        if (nObject != null)
        {
            // bGC defaults to false and maxCount to 1. A first argument that isn't a GameObject
            // makes the call do nothing.
            bool bGC = CLuaCLRCommon.get_lua_boolean(L, 2, false);
            int maxCount = (int)CLuaCLRCommon.get_lua_number(L, 3, 1);
            CResourceManager.getInstance().recoverObject(nObject, bGC, maxCount);
        }
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int removeStaticBundle(IntPtr L)
    {
        string resName = CLuaCLRCommon.get_lua_string(L, 1, string.Empty);
        // bLimit defaults to false here, while the loaders default it to true.
        bool bLimit = CLuaCLRCommon.get_lua_boolean(L, 2, false);
        CResourceManager.getInstance().removeStaticBundle(resName,bLimit);
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int loadAssetBundle(IntPtr L)
    {
        // Uses plain get_lua_string rather than getResName, so an empty name is not rejected here
        // as it is in loadAssetBundleAsyn.
        string resName = CLuaCLRCommon.get_lua_string(L, 1, string.Empty);
        bool bLimit = CLuaCLRCommon.get_lua_boolean(L, 2, true);
        object nAsset = CResourceManager.getInstance().loadAssetBundle(resName, bLimit);
        CLuaCLRCommon.push_clr_object(L, nAsset);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int loadAssetBundleAsyn(IntPtr L)
    {
        string path = getResName(L, 1);

        EVENT_ELEMENT nCallback = CLuaCLRCommon.get_lua_delegate(L, 2);
        bool bLimit = CLuaCLRCommon.get_lua_boolean(L, 3, true);
        CResourceManager.getInstance().loadAssetBundleAsyn(path, nCallback, bLimit);

        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int loadLevelAsyn(IntPtr L)
    {
        string resName = getResName(L, 1);

        EVENT_ELEMENT nCallback = CLuaCLRCommon.get_lua_delegate(L, 2);
        CResourceManager.getInstance().loadLevelAsyn(resName, nCallback);
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int setAsynEndPoint(IntPtr L)
    {
        EVENT_ELEMENT nAsynEndPoint = CLuaCLRCommon.get_lua_delegate(L, 1);
        CResourceManager.getInstance().setAsynEndPoint(nAsynEndPoint);
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int setBundleGCTickRate(IntPtr L)
    {
        // -1 is the "not given" marker: no argument leaves the rate unchanged, and so does an
        // explicit -1, while 0.5 is passed on as 0.5.
        float time = (float)CLuaCLRCommon.get_lua_number(L, 1, -1);
        if (time != -1)
        {
            CResourceManager.getInstance().setBundleGCTickRate(time);
        }

        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int setPoolGCTickRate(IntPtr L)
    {
        float time = (float)CLuaCLRCommon.get_lua_number(L, 1, -1);
        if (time != -1)
        {
            CResourceManager.getInstance().setPoolGCTickRate(time);
        }

        return 0;
    }


    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int getLevelProgress(IntPtr L)
    {
        float pro = CResourceManager.getInstance().getLevelProgress();
        // The level progress float is pushed as a Lua number.
        LuaDLL.lua_pushnumber(L, pro);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int checkAssetExist(IntPtr L)
    {
        // Missing folder or file arguments become the literal string "null" before the existence
        // check.
        string folder = CLuaCLRCommon.get_lua_string(L, 1, "null");
        string file = CLuaCLRCommon.get_lua_string(L, 2, "null");

        bool isExist = CResourceManager.checkAssetExist(folder, file);

        LuaDLL.lua_pushboolean(L, isExist);

        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int cleanCache(IntPtr L)
    {
        CResourceManager.cleanCache();
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int checkBundleGCTick(IntPtr L)
    {
        // Goes to CAssetBundleManager directly rather than through CResourceManager. The seconds
        // value is truncated to int, so 2.9 becomes 2.
        int second = (int)CLuaCLRCommon.get_lua_number(L, 1, 0);
        bool bLimit = CLuaCLRCommon.get_lua_boolean(L, 2, false);
        CAssetBundleManager.getInstance().checkForGCTick(second, bLimit);

        return 0;
    }

    
}
