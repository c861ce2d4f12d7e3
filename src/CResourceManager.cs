/*
 * Gives one entry point for loading game objects, textures, asset bundles and scenes. An asset
 * name is turned into a bundle path by the prefix before its first underscore. Object loads first
 * look in CResourcePool for a recycled instance, then in the bundle through CAssetBundleManager,
 * and finally ask CResourceDefault for a default. Recovered objects go back to the pool for reuse,
 * and bundle and pool garbage collection rates and ticks are forwarded to their managers. The
 * instance is created lazily on the first getInstance call and holds no state of its own.
 */
using UnityEngine;
using System.IO;

/// <summary>
/// 资源访问接口
/// </summary>
public class CResourceManager
{
    private static CResourceManager g_instance = null;

    /// <summary>
    /// Lazy singleton with no locking; the first call creates the instance.
    /// </summary>
    public static CResourceManager getInstance()
    {
        if (g_instance == null)
        {
            g_instance = new CResourceManager();
        }
        return g_instance;
    }

    public Texture getPackageTexture(string packName, string texName)
    {
        TexturePackage tPack = this.getPackage<TexturePackage>(packName);
        if (tPack != null)
            return tPack.getTexture(texName);
        return null;
    }
    private T getPackage<T>(string packName) where T : Component
    {
        // Loads the bundle as non-static, then takes the GameObject asset named like the package
        // and returns its component of type T, or null if any step finds nothing.
        AssetBundle tAB = loadAssetBundle(packName, false);
        if (tAB != null)
        {
            GameObject tObj = tAB.LoadAsset<GameObject>(packName);
            if (tObj != null)
                return tObj.GetComponent<T>();
        }
        return null;
    }

    public GameObject loadAvatar(string strName)
    {
        Object tOb = this.load(strName, true);
        return tOb as GameObject;
    }
    /// <summary>
    /// 恢复一个GameObject 放在池里
    /// </summary>
    /// <param name="Obj"></param>
    public void recoverObject(GameObject Obj)
    {
        // Defaults: MonoBehaviours are kept and the GC priority level is 1.
        recoverObject(Obj, false, 1);         
    }
    /// <summary>
    /// 可选择是否删除Monobehaviour
    /// </summary>
    /// <param name="Obj"></param>
    /// <param name="uninstallMonoBehaviour"></param>
    public void recoverObject(GameObject Obj, bool uninstallMonoBehaviour)
    {
        recoverObject(Obj, uninstallMonoBehaviour, 1);
    }

    public void recoverObject(GameObject Obj, bool uninstallMonoBehaviour, int priorityLevel)
    {
        CResourcePool.getInstance().recoverObject(Obj, uninstallMonoBehaviour, priorityLevel);
    }
    /// <summary>
    /// load的是prefab 无法被卸载
    /// </summary>
    /// <param name="strName"></param>
    /// <param name="strType"></param>
    /// <param name="isClone"></param>
    /// <returns></returns>
    public GameObject loadPrefabObject(string strName, string strType, bool isClone)
    {
        GameObject tGameObject = null;
        // A pooled instance is reused and reactivated, which skips Resources.Load and isClone
        // entirely.
        tGameObject = findInPool(strName);
        if (tGameObject != null)
        {
            tGameObject.SetActive(true);
            return tGameObject;
        }

        // Loads from a Resources folder at strType/strName; returns null when no such prefab
        // exists.
        tGameObject = Resources.Load<GameObject>(strType + "/" + strName);
        if (isClone && tGameObject != null)
        {
            GameObject tClone = GameObject.Instantiate(tGameObject) as GameObject;
            // Instantiate appends a clone suffix to the name. Restoring the asset name matters
            // because the pool keys recovered objects by their name.
            tClone.name = tGameObject.name;
            CRoot.AddChild(tClone);
            return tClone;
        }
        // Without isClone this returns the loaded prefab asset itself, not an instance.
        return tGameObject;
    }


    public void loadAsyn(string strName, EVENT_ELEMENT eCall)
    {
        this.loadAsyn(strName, eCall, 0, null, true);
    }

    public void loadAsyn(string strName, EVENT_ELEMENT eCall,int nid)
    {
        this.loadAsyn(strName, eCall, nid, null, true);
    }

    public void loadAsyn(string strName, EVENT_ELEMENT eCall,int nid, object param)
    {
        this.loadAsyn(strName, eCall, nid, param, true);
    }

    public void loadAsyn(string strName,EVENT_ELEMENT eCall,int nid,object param,bool isClone)
    {
        // A null or empty name logs a warning, and the callback is never called.
        if (strName == null || strName == string.Empty)
        {
            DebugConsole.LogWarn("ResourceManager.loadAsys()>asset name is null", 3);
            return;
        }

        AssetInfo tInfo = new AssetInfo();
        // tInfo carries everything CAssetBundleManager needs to finish the load and call eCall
        // later.
        tInfo.path = get_asset_path(strName);
        tInfo.id = nid;
        tInfo.isClone = isClone;
        tInfo.param = param;
        tInfo.name = strName;
        tInfo.callback = eCall;

        // A pool hit completes synchronously: the callback runs before this method returns, with
        // tInfo.data holding the reactivated object.
        tInfo.data = this.findInPool(strName);
        if (tInfo.data != null)
        {
            GameObject tObj = (GameObject)tInfo.data;
            if (!tObj.activeSelf)
            {
                tObj.SetActive(true);
            }
            eCall(tInfo);
            return;
        }
        //加载
        CAssetBundleManager.getInstance().loadObjectAsyn(tInfo);
    }

    /// <summary>
    /// 加载的都是非静态AB
    /// </summary>
    /// <param name="strName"></param>
    /// <returns></returns>
    public Object load(string strName) 
    {
        return load(strName, true);
    }

    public Object load(string strName, bool isClone)
    {
        if (strName == null || strName == string.Empty)
        {
            DebugConsole.LogWarn("ResourceManager.load()>asset name is null", 3);
            return null;
        }
        GameObject gObj = null;
        //从pool中找资源
        if (null == (gObj = this.findInPool(strName)))
        {
            //从bundle中找
            if (null == (gObj = this.findInBundle(strName, isClone)))
            {
                // Reached only when both the pool lookup and the bundle lookup return null.
                gObj = CResourceDefault.getInstance().createDefault(strName);
            }
        }
        if (gObj != null)
        {
            // Pooled objects are stored inactive, so every object returned here is switched on.
            gObj.SetActive(true);
        }
        else
        {
            DebugConsole.LogWarn("CResourceMoanager.load()> can not find asset to load : " + strName, 3);
        }
        
        return gObj;
    }

    /// <summary>
    /// 卸载静态AB
    /// </summary>
    /// <param name="strName"></param>
    public void removeStaticBundle(string strName,bool unLoadUseAsset = false)
    {
        CAssetBundleManager.getInstance().removeStaticBundle(strName,unLoadUseAsset);
    }

    /// <summary>
    /// load的默认是静态AB
    /// </summary>
    /// <param name="strName"></param>
    /// <returns></returns>
    public AssetBundle loadAssetBundle(string strName)
    {
        return loadAssetBundle(strName, true);
    }
    /// <summary>
    /// 静态AB
    /// </summary>
    /// <param name="strName"></param>
    /// <returns></returns>
    public AssetBundle loadAssetBundle(string strName, bool isStatic)
    {
        // strName is mapped through get_asset_path, while loadAssetBundleAtPath below takes a
        // ready path.
        return CAssetBundleManager.getInstance().loadAssetBundle(get_asset_path(strName), isStatic);
    }
    /// <summary>
    /// 异步加载静态AB
    /// </summary>
    /// <param name="strName"></param>
    /// <param name="callback"></param>
    public void loadAssetBundleAsyn(string strName, EVENT_ELEMENT callback)
    {
        // Defaults to a static bundle, like loadAssetBundle.
        loadAssetBundleAsyn(strName, callback, true);
    }
    /// <summary>
    /// 异步加载AB
    /// </summary>
    /// <param name="strName"></param>
    /// <param name="callback"></param>
    /// <param name="isStatic"></param>
    public void loadAssetBundleAsyn(string strName, EVENT_ELEMENT callback,bool isStatic)
    {
        CAssetBundleManager.getInstance().loadAssetBundleAsyn(get_asset_path(strName), callback, isStatic);
    }

    public void setAsynEndPoint(EVENT_ELEMENT eCall)
    {
        CAssetBundleManager.getInstance().setEndPoint(eCall);
    }

    public void loadLevelAsyn(string strScene,EVENT_ELEMENT callback)
    {        
        CAssetBundleManager.getInstance().loadLevelAsyn(strScene,callback);
    }
    public AssetBundle loadAssetBundleAtPath(string strPath)
    {
        return loadAssetBundleAtPath(strPath, true);
    }
    public AssetBundle loadAssetBundleAtPath(string strPath, bool isStatic)
    {
        // Forwards the path unchanged; the one-argument overload loads it as static.
        return CAssetBundleManager.getInstance().loadAssetBundle(strPath, isStatic);
    }
    


    #region 内用
    private GameObject findInPool(string strName)
    {
        // findObject removes the object from the pool, so each hit hands out an instance only once
        // until it is recovered again.
        return CResourcePool.getInstance().findObject(strName) as GameObject;
    }

    private GameObject findInBundle(string strName, bool isClone)
    {
        string strPath = get_asset_path(strName);
        // isClone is passed through to CAssetBundleManager.loadObject along with the name and the
        // bundle path.
        return CAssetBundleManager.getInstance().loadObject(strPath, strName, isClone) as GameObject;
    }
    #endregion

    /// <summary>
    /// 估算异步加载进度
    /// </summary>
    /// <returns></returns>
    public float getLevelProgress()
    {
        // Reads a static progress value kept by CAssetBundleManager for the level load started by
        // loadLevelAsyn.
        return CAssetBundleManager.LoadLevelProgress;
    }

    /// <summary>
    /// 资源包的垃圾回收
    /// </summary>
    /// <param name="p">优先级</param>
    /// <param name="isMove">是否转移优先</param>
    public void checkBundleGCTick(int p, bool isMove)
    {
        CAssetBundleManager.getInstance().checkForGCTick(p, isMove);
    }

    public void setBundleGCTickRate(float value)
    {
        // Bundle and pool collection rates are separate static values; setPoolGCTickRate below
        // sets the seconds between CResourcePool trimming passes.
        CAssetBundleManager.timerGCRate = value;
    }
    public void setPoolGCTickRate(float value)
    {
        CResourcePool.timerGCRate = value;
    }


    public static bool checkAssetExist(string tType, string fileName)
    {
        // Here tType is the tag itself, and no GlobalPath.Extension is appended, unlike in
        // get_asset_path.
        string path = get_file_path(tType, fileName);

        FileInfo info = new FileInfo(path);
        if (info.Exists)
        {
            return true;
        }
        return false;
    }

    private static bool checkfile(string path)
    {
        FileInfo info = new FileInfo(path);
        return info.Exists;
    }
    public static void cleanCache()
    {
        // Collects managed memory first, then asks Unity to unload assets that nothing references
        // any more.
        System.GC.Collect();
        DebugConsole.update_gc_use();
        Resources.UnloadUnusedAssets();
    }

    private static string get_asset_path(string strName)
    {
        if (strName == null || strName == string.Empty)
        {
            DebugConsole.LogWarn("CResourceManager.parseName(); param is Invalid", 3);
        }
        string strPathTag = string.Empty;
        // The tag is the text before the first underscore, or the whole name if it has none.
        // Example: ava_knight gives tag ava and the path GlobalPath.PATH_AVATAR/ava_knight plus
        // GlobalPath.Extension. A name like hero, with no known tag, falls into the default asset
        // bundle folder.
        int idx = strName.IndexOf('_');
        if (idx != -1)
        {
            strPathTag = strName.Substring(0, idx);
        }
        else
        {
            strPathTag = strName;
        }

        string filepath = get_file_path(strPathTag, strName);

        return filepath + GlobalPath.Extension;
    }

    private static string get_file_path(string tag, string strName)
    {
        switch (tag)
        {
            case "efx":
                // Every efx-tagged name maps to the same bundle, named efx, so strName is ignored
                // here.
                return GlobalPath.PATH_EFFECT + "/efx";
            case "ava":
                // AltDirectorySeparatorChar is '/' on both Windows and Unix-like systems, so paths
                // use forward slashes.
                return GlobalPath.PATH_AVATAR + Path.AltDirectorySeparatorChar + strName;
            case "obj":
                return GlobalPath.PATH_OBJECT + Path.AltDirectorySeparatorChar + strName;
            case "sce":
                return GlobalPath.PATH_SCENE + Path.AltDirectorySeparatorChar + strName;
            case "tex":
                return GlobalPath.PATH_TEX + Path.AltDirectorySeparatorChar + strName;
            case "wav":
                return GlobalPath.PATH_WAV + Path.AltDirectorySeparatorChar + strName;
            case "sky":
                return GlobalPath.PATH_SKY + Path.AltDirectorySeparatorChar + strName;
            case "cfg":
                return GlobalPath.PATH_CONFIGURE + Path.AltDirectorySeparatorChar + strName;
            case "ui":
                return GlobalPath.PATH_UI + Path.AltDirectorySeparatorChar + strName;
            case "anim":
                return GlobalPath.PATH_ANIM + Path.AltDirectorySeparatorChar + strName;
            default:
                // Unknown tags use the general asset bundle folder with the full name.
                return GlobalPath.PATH_ASSETBUNDLE + Path.AltDirectorySeparatorChar + strName;
        }
    }

    private static string get_file_path(string partName, string tag, string strName)
    {
        switch (tag)
        {
            case "efx":
                // Paths sit under GlobalPath.PATH_LUA_ASSETBUNDLE, followed directly by partName
                // with no separator added, then the tag folder. As in the two-argument version,
                // efx ignores strName.
                return GlobalPath.PATH_LUA_ASSETBUNDLE + partName + Path.AltDirectorySeparatorChar + "efx" + Path.AltDirectorySeparatorChar + "efx";
            case "ava":
                return GlobalPath.PATH_LUA_ASSETBUNDLE + partName + Path.AltDirectorySeparatorChar + "ava" + Path.AltDirectorySeparatorChar + strName;
            case "obj":
                return GlobalPath.PATH_LUA_ASSETBUNDLE + partName + Path.AltDirectorySeparatorChar + "obj" + Path.AltDirectorySeparatorChar + strName;
            case "sce":
                return GlobalPath.PATH_LUA_ASSETBUNDLE + partName + Path.AltDirectorySeparatorChar + "sce" + Path.AltDirectorySeparatorChar + strName;
            case "tex":
                return GlobalPath.PATH_LUA_ASSETBUNDLE + partName + Path.AltDirectorySeparatorChar + "tex" + Path.AltDirectorySeparatorChar + strName;
            case "wav":
                return GlobalPath.PATH_LUA_ASSETBUNDLE + partName + Path.AltDirectorySeparatorChar + "wav" + Path.AltDirectorySeparatorChar + strName;
            case "sky":
                return GlobalPath.PATH_LUA_ASSETBUNDLE + partName + Path.AltDirectorySeparatorChar + "sky" + Path.AltDirectorySeparatorChar + strName;
            case "cfg":
                return GlobalPath.PATH_LUA_ASSETBUNDLE + partName + Path.AltDirectorySeparatorChar + "cfg" + Path.AltDirectorySeparatorChar + strName;
            case "ui":
                return GlobalPath.PATH_LUA_ASSETBUNDLE + partName + Path.AltDirectorySeparatorChar + "ui" + Path.AltDirectorySeparatorChar + strName;
            case "anim":
                return GlobalPath.PATH_LUA_ASSETBUNDLE + partName + Path.AltDirectorySeparatorChar + "anim" + Path.AltDirectorySeparatorChar + strName;
            default:
                // The default ignores partName and falls back to the general asset bundle folder.
                return GlobalPath.PATH_ASSETBUNDLE + Path.AltDirectorySeparatorChar + strName;
        }
    }
}
