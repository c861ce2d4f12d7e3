/*
 * Caches Unity AssetBundles in two static pools and loads objects and scenes from them. Static
 * bundles stay until removeStaticBundle or release. Each buffer bundle carries a GCPriority that a
 * coroutine started in Start lowers every timerGCRate seconds; checkForGCTick unloads those at
 * zero, and any lookup through loadAssetBundleFormBuffer restores the level. Queued object loads
 * run one at a time: Update starts start_Asyn_Load for the head of m_LstLoaderList, which pins the
 * bundle during the load, runs the item's callback and dequeues it. The end-point callback fires
 * once the queue drains, and CResourceDefault supplies placeholders for assets that fail to load.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Countdown for one buffer bundle: each GC tick lowers curLevel by one down to 0, and a bundle at
/// or below the tick threshold is unloaded, so sorLevel sets how many idle ticks it survives.
/// </summary>
public class GCPriority
{
    public int curLevel;    //现有级别
    public int sorLevel;    //原有级別
    /// <summary>
    /// While true, update leaves curLevel unchanged and checkForGCTick skips the entry, so the
    /// bundle cannot be unloaded mid-load.
    /// </summary>
    public bool isPinned = false;

    public GCPriority(int level)
    {
        sorLevel = level;
        curLevel = level;
    }

    /// <summary>
    /// Called on every pool hit, so a bundle that keeps being used never reaches 0.
    /// </summary>
    public void reset()
    {
        curLevel = sorLevel;
    }

    public void update()
    {
        if (isPinned)
        {
            return;
        }

        if (curLevel > 0)
        {
            curLevel--;
        }
    }
}

public class CAssetBundleManager : MonoBehaviour
{
    private static CAssetBundleManager g_instance;
    /// <summary>
    /// Keeps the GC tick coroutine looping; release clears it so the loop ends on its next frame.
    /// </summary>
    private bool m_tickflag = true;

    /// <summary>
    /// Bundles eligible for timed unloading; every key here is expected to have a matching entry in
    /// m_dicGCTick, which loadAssetBundleFormBuffer and get_ab_list_info index without checking.
    /// </summary>
    private static Dictionary<string, AssetBundle> m_dicBundleBufferPool = new Dictionary<string, AssetBundle>();
    private static Dictionary<string, GCPriority> m_dicGCTick = new Dictionary<string, GCPriority>();

    /// <summary>
    /// Bundles never touched by the GC tick; a buffer bundle later requested with isStatic moves
    /// here.
    /// </summary>
    private static Dictionary<string, AssetBundle> m_dicBundleStaticPool = new Dictionary<string, AssetBundle>();

    /// <summary>
    /// Static and read every frame by the tick loop, so setGCTickRate takes effect on the running
    /// timer at once.
    /// </summary>
    public static float timerGCRate = 5f;	//每5秒掃瞄

    private List<AssetInfo> m_LstLoaderList = new List<AssetInfo>();    //异步加载列表
    /// <summary>
    /// 当前异步加载的组件总数量
    /// </summary>
    public int loadCount { get { return m_LstLoaderList.Count; } }

    //progress procedure
    private int m_loaderListMaxCount = 0;
    private float m_fUintProgress = 0; //单个项目加载进度
    private float m_fGlobalProgress = 0;//总计加载进度
    private bool m_isUnitLoading = false;   //是否正在加载单位

    private WWW www = null;

    /// <summary>
    /// End-point callback run once, then cleared, when the async object queue becomes empty; see
    /// setEndPoint and check_ansy_load_list.
    /// </summary>
    private EVENT_ELEMENT EP_callBack;
    private System.Object EP_param;

    private AssetBundleManifest mManifest = null;

    /// <summary>
    /// Set only while startLoadLevel waits on the scene load, so LoadLevelProgress returns 0 before
    /// and after it.
    /// </summary>
    private static AsyncOperation m_loadLevelAsyncOpera = null;
    /// <summary>
    /// 取得当前异步加载场景的进度
    /// </summary>
    public static float LoadLevelProgress
    {
        get
        {
            if (m_loadLevelAsyncOpera != null)
            {
                return m_loadLevelAsyncOpera.progress;
            }

            return 0f;
        }
    }



    /// <summary>
    /// Lazily creates a GameObject carrying this component and hands it to CRoot.AddChild; after
    /// release clears g_instance, the next call builds a fresh one.
    /// </summary>
    public static CAssetBundleManager getInstance()
    {
        if (g_instance == null)
        {
            GameObject _obj = new GameObject("CAssetBundleManager");
            CRoot.AddChild(_obj);

            g_instance = _obj.AddComponent<CAssetBundleManager>();
        }
        return g_instance;
    }

    /// <summary>
    /// 会获取最近的加载进度
    /// </summary>
    /// <returns></returns>
    public float getUnitProgress()
    {
        // Returns the www field's progress while it is set, otherwise 1.
        if (www != null)
        {
            return www.progress;
        }

        return 1f;
    }

    /// <summary>
    /// 获取最近加载列队的进度
    /// </summary>
    /// <returns></returns>
    public float getGlobalProgress()
    {
        // An empty queue counts as complete, and a zero maximum is guarded against division by
        // zero.
        if (m_LstLoaderList.Count > 0)
        {
            if (m_loaderListMaxCount == 0)
            {
                return 1f;
            }

            // Fraction of items finished since the queue last emptied, e.g. 4 queued and 3 left
            // gives 1 - 3/4 = 0.25.
            return 1f - (float)m_LstLoaderList.Count / (float)m_loaderListMaxCount;
        }

        return 1f;
    }

    public void callGC()
    {
        GC.Collect();
    }

    public void callCachingClear()
    {
        Caching.CleanCache();
    }

    public void callUnloadUnusedAssets()
    {
        Resources.UnloadUnusedAssets();
    }

    void Start()
    {
        m_tickflag = true;
        // Starts the periodic bundle-release loop for the life of this component.
        StartCoroutine(start_timer_cg_tick());
    }

    public void setGCTickRate(float value)
    {
        timerGCRate = value;
    }

    //计时器
    IEnumerator start_timer_cg_tick()
    {
        if (!m_tickflag)
        {
            yield break;
        }

        float _buf_clock_timer = 0;

        while (m_tickflag)
        {
            // Unscaled time keeps the release interval unaffected by Time.timeScale, including
            // when the game is paused.
            _buf_clock_timer += Time.unscaledDeltaTime;
            if (_buf_clock_timer > timerGCRate)
            {
                _buf_clock_timer = 0;

                DebugConsole.Mark_Duration(string.Empty);
                // Buffer count before the sweep; the difference after it is the number of bundles
                // released this tick, reported to the debug console.
                int _count = m_dicBundleBufferPool.Count;
                // Threshold 0 with isMove true unloads bundles already at level 0 and lowers the
                // rest. A sync-loaded bundle starting at 2 goes 2→1 on the first tick, 1→0 on the
                // second and is unloaded on the third.
                checkForGCTick(0, true);

                //update "bundle view"
                DebugConsole.update_msg_abbag();

                DebugConsole.add_track("RP Release", string.Empty
                            + DebugConsole.Mark_Duration(string.Empty) + " | "
                            + (_count - m_dicBundleBufferPool.Count));
            }

            yield return null;
        }
    }

    /* used to debug */
    private void check_render(UnityEngine.Object obj)
    {
    }

    //清除容器中指定優先級的資源
    //清除的必須是沒有被其他資源、畫面、材質球使用的資源包
    //(即AssetBundle.LoadFromXXX沒有被使用過的情況)
    public void checkForGCTick(int p, bool isMove)
    {
        // With nothing in the buffer pool the tick returns early, so no levels are lowered.
        if (m_dicBundleBufferPool.Count == 0)
        {
            return;
        }

        List<string> keyLst = new List<string>();

        // Keys are first gathered into keyLst because removing from the dictionaries while
        // enumerating them would throw.
        foreach (KeyValuePair<string, GCPriority> kvp in m_dicGCTick)
        {
            // Pinned or above-threshold entries survive, and only they are lowered when isMove is
            // set.
            if (kvp.Value.curLevel <= p && !kvp.Value.isPinned)
            {
                keyLst.Add(kvp.Key);
            }
            else
            if (isMove) kvp.Value.update();
        }

        for (int i = 0; i < keyLst.Count; i++)
        {
            if (m_dicBundleBufferPool.ContainsKey(keyLst[i]))
            {
                // Unload(false) frees the bundle but leaves assets already loaded from it alive.
                m_dicBundleBufferPool[keyLst[i]].Unload(false);
                m_dicBundleBufferPool.Remove(keyLst[i]);
                m_dicGCTick.Remove(keyLst[i]);
            }
        }

        //gc
        if (keyLst.Count > 0)
        {
            // Runs only when at least one bundle was unloaded, so the costly asset sweep is
            // skipped on idle ticks.
            callUnloadUnusedAssets();
            keyLst.Clear();
        }
    }

    public void unLoadStaticBundle(string strName, bool unLoadUseAsset = false)
    {
        removeStaticBundle(strName, unLoadUseAsset);
    }

    /// <summary>
    /// A missing name is ignored; unLoadUseAsset is passed to Unload, so true also destroys assets
    /// loaded from the bundle.
    /// </summary>
    public void removeStaticBundle(string strName, bool unLoadUseAsset = false)
    {
        AssetBundle tempAB;

        if (m_dicBundleStaticPool.ContainsKey(strName))
        {
            tempAB = m_dicBundleStaticPool[strName];
            m_dicBundleStaticPool.Remove(strName);
            tempAB.Unload(unLoadUseAsset);
        }
    }

    /// <summary>
    /// 自動取得內部包名 : 去除附檔名、去掉資料夾
    /// </summary>
    /// <param name="strPath"></param>
    /// <returns></returns>
    private string get_bundle_name(string strPath)
    {
        // Drops the folder and the last extension, e.g. "data/ava_hero.ab" gives "ava_hero"; with
        // no '/' LastIndexOf returns -1, so the whole string is kept.
        string bundleName = strPath.Substring(strPath.LastIndexOf('/') + 1);

        int extIndex = bundleName.LastIndexOf('.');
        if (extIndex >= 0)
        {
            bundleName = bundleName.Substring(0, extIndex);
        }

        return bundleName;
    }

    //load Level
    public void loadLevelAsyn(string strScene, System.Object callback)
    {
        loadLevelAsyn(strScene, Helper.get_delegate(callback));
    }

    public void loadLevelAsyn(string strScene, EVENT_ELEMENT callback)
    {
        // A null or empty scene name skips loading and calls the callback at once with null.
        if (strScene != null && (!strScene.Equals(string.Empty)))
        {
            StartCoroutine(startLoadLevel(strScene, callback));
        }
        else
        {
            if (callback != null)
            {
                callback(null);
            }
        }
    }

    IEnumerator startLoadLevel(string strName, EVENT_ELEMENT callback)
    {
        //for check "gc"
        CResourceManager.getInstance().loadAssetBundle(strName, false);
        // Loads the bundle named after the scene as a buffer bundle, then waits one frame before
        // starting the scene load.
        yield return null;

        m_loadLevelAsyncOpera = SceneManager.LoadSceneAsync(strName);
        yield return m_loadLevelAsyncOpera;

        if (callback != null)
        {
            callback(null);
        }

        // Cleared after the callback, so LoadLevelProgress still reads the finished operation
        // inside the callback.
        m_loadLevelAsyncOpera = null;
    }

    /// <summary>
    /// Pool lookup only; it never reads from disk. Static hits are returned as they are. A buffer
    /// hit is either promoted to the static pool when isStatic is true, leaving GC tracking, or has
    /// its GCPriority reset. A miss returns null.
    /// </summary>
    public AssetBundle loadAssetBundleFormBuffer(string bundle_name, bool isStatic = false)
    {
        AssetBundle _ab = null;

        if (m_dicBundleStaticPool.ContainsKey(bundle_name))
        {
            _ab = m_dicBundleStaticPool[bundle_name];
            //static not need checkfor GC
        }
        else
        {
            if (m_dicBundleBufferPool.ContainsKey(bundle_name))
            {
                _ab = m_dicBundleBufferPool[bundle_name];

                if (isStatic)
                {
                    m_dicBundleBufferPool.Remove(bundle_name);
                    m_dicGCTick.Remove(bundle_name);
                    m_dicBundleStaticPool.Add(bundle_name, _ab);
                }
                else
                {
                    //reset ab priority
                    m_dicGCTick[bundle_name].reset();
                }
            }
        }

        return _ab;
    }

    /// <summary>
    /// Names with no GC entry, such as static bundles, are ignored.
    /// </summary>
    private void setBundlePinnedState(string bundle_name, bool pinned)
    {
        if (m_dicGCTick.ContainsKey(bundle_name))
        {
            m_dicGCTick[bundle_name].isPinned = pinned;
        }
    }

    /// <summary>
    /// Prefixes a folder taken from the text before the first underscore, e.g. "ava_hero" becomes
    /// "ava/ava_hero"; names already holding '/' or lacking '_' come back unchanged.
    /// </summary>
    private string fixbundleName(string bundleName)
    {
        if (bundleName.LastIndexOf("/") < 0)
        {
            string folderName = string.Empty;
            int _temp = bundleName.IndexOf('_');
            if (_temp != -1)
            {
                //對照相對應資料夾名
                folderName = bundleName.Substring(0, _temp);
                bundleName = folderName + "/" + bundleName;
            }
        }

        return bundleName;
    }

    public void CheckDependenBundles(string bundleName)
    {
    }

    /// <summary>
    /// Derives the pool key from the file name, so two paths with the same file name share one pool
    /// entry.
    /// </summary>
    public AssetBundle loadAssetBundle(string strPath, bool isStatic = true)
    {
        string bundle_name = get_bundle_name(strPath);

        return loadAssetBundle(bundle_name, strPath, isStatic);
    }

    public AssetBundle loadAssetBundle(string bundle_name, string strPath, bool isStatic = true)
    {
        CheckDependenBundles(bundle_name);

        AssetBundle _ab = loadAssetBundleFormBuffer(bundle_name, isStatic); //or another

        if (_ab == null)
        {
            // Reached only on a pool miss, so Dictionary.Add below does not meet a duplicate key.
            _ab = AssetBundle.LoadFromFile(strPath);

            if (_ab != null)     //載進來的bundle丟進去dictionary
            {
                if (isStatic)
                {
                    m_dicBundleStaticPool.Add(bundle_name, _ab);
                }
                else
                {
                    m_dicBundleBufferPool.Add(bundle_name, _ab);
                    // Synchronously loaded buffer bundles start at level 2 and survive two idle
                    // ticks before the third unloads them.
                    m_dicGCTick.Add(bundle_name, new GCPriority(2));
                }

                //update "bundle view"
                DebugConsole.update_msg_abbag();
            }
            else
            {
                DebugConsole.LogWarn(string.Format("AssetBundle not exist :{0} ", strPath), 3);
            }
        }

        return _ab;
    }

    public void loadAssetBundleAsyn(string path, object callBack, bool isStatic = true)
    {
        loadAssetBundleAsyn(path, Helper.get_delegate(callBack), isStatic);
    }

    /// <summary>
    /// On a pool hit the callback runs synchronously before this method returns; otherwise the file
    /// is read in a coroutine and the callback runs in a later frame.
    /// </summary>
    public void loadAssetBundleAsyn(string path, EVENT_ELEMENT callBack, bool isStatic = true)
    {
        string bundle_name = get_bundle_name(path);

        AssetBundle _ab = loadAssetBundleFormBuffer(bundle_name, isStatic);
        if (_ab != null)
        {
            callBack(_ab);
        }
        else
        {
            StartCoroutine(start_Asyn_assetbundle(path, bundle_name, callBack, isStatic));
        }
    }

    /// <summary>
    /// 取得AssetBundle,須註冊EndPoint
    /// </summary>
    /// <param name="path"></param>
    /// <param name="callBack"></param>
    /// <param name="isStatic"></param>
    /// <returns></returns>
    IEnumerator start_Asyn_assetbundle(string path, string bundle_name, EVENT_ELEMENT callBack, bool isStatic = true)
    {
        string url_prefix = "file:///";
        // Reads the local file through WWW by prefixing the path with a file URL scheme.
        WWW www = new WWW(url_prefix + path);

        yield return www;
        // A null or empty error string counts as success.
        if (www.error == null || www.error.Equals(string.Empty))
        {
            if (callBack != null)
            {
                CheckDependenBundles(bundle_name);

                // The pools are checked again after the wait because another load may have added
                // this bundle meanwhile, and Add would throw on the duplicate key. With a null
                // callback nothing is pooled or handed over.
                AssetBundle pooled = loadAssetBundleFormBuffer(bundle_name, isStatic);
                AssetBundle ab = pooled != null ? pooled : www.assetBundle;
                if (ab != null)
                {
                    if (pooled == null && isStatic)
                    {
                        m_dicBundleStaticPool.Add(bundle_name, ab);
                    }
                    else if (pooled == null)
                    {
                        m_dicBundleBufferPool.Add(bundle_name, ab);
                        // Async-loaded buffer bundles start at level 1, one tick less than
                        // synchronous ones, so the second idle tick unloads them.
                        m_dicGCTick.Add(bundle_name, new GCPriority(1));
                    }

                    callBack(ab);

                    //update "bundle view"
                    DebugConsole.update_msg_abbag();
                }
                else
                {
                    DebugConsole.LogWarn(string.Format("Streaming AssetBundle not exist :{0} ", path), 3);
                }
            }
        }
        else
        {
            DebugConsole.LogWarn(string.Format("WWW error :{0} ", www.error), 3);
        }

        // Disposed on every path, including errors.
        www.Dispose();
    }

    public void setEndPoint(System.Object ecall)
    {
        setEndPoint(Helper.get_delegate(ecall));
    }

    /// <summary>
    /// Replaces any earlier end point. If the queue is already empty it fires now with null and is
    /// cleared; otherwise check_ansy_load_list fires it when the last item is dequeued.
    /// </summary>
    public void setEndPoint(EVENT_ELEMENT ecall)
    {
        EP_callBack = ecall;
        if (m_LstLoaderList.Count == 0 && EP_callBack != null)
        {
            EP_callBack(null);
            EP_callBack = null;
        }
    }


    /// <summary>
    /// Loads through the buffer pool, so the bundle is subject to GC ticks. The asset is requested
    /// as a GameObject, which keeps the cast on the clone valid. With isClone false the bundle's
    /// own asset is returned; a missing asset logs a warning and returns null.
    /// </summary>
    public UnityEngine.Object loadObject(string strPath, string assetName, bool isClone = true)
    {
        UnityEngine.Object _object = null;

        AssetBundle _ab = loadAssetBundle(strPath, false);

        if (_ab != null)
        {
            UnityEngine.Object temp = _ab.LoadAsset(assetName, typeof(GameObject));

            if (temp != null)
            {
                if (isClone)
                {
                    _object = Instantiate(temp);
                    CRoot.AddChild((GameObject)_object);
                    check_render(_object);
                    _object.name = assetName;
                }
                else
                {
                    _object = temp;
                }
            }
            else
            {
                DebugConsole.LogWarn(string.Format("Object {0} not exist in AssetBundle ", assetName), 3);
            }
        }

        return _object;
    }

    /// <summary>
    /// Queues a prepared item; the max count grows with it, so getGlobalProgress measures against
    /// everything queued since the queue last emptied.
    /// </summary>
    public void loadObjectAsyn(AssetInfo ai)
    {
        m_LstLoaderList.Add(ai);
        m_loaderListMaxCount++;
    }

    /// <summary>
    /// Asyn 〔call帮你Instantiate〕
    /// </summary>
    /// <param name="path"></param>
    /// <param name="assetName"></param>
    /// <param name="eCall"></param>
    /// <param name="id"></param>
    /// <param name="isClone"></param>
    public void loadObjectAsyn(string path, string assetName, object eCall, int id = 0, System.Object param = null, bool isClone = true)
    {
        loadObjectAsyn(path, assetName, Helper.get_delegate(eCall), id, param, isClone);
    }

    /// <summary>
    /// Only queues the request; Update starts loading when no other item is in flight.
    /// </summary>
    public void loadObjectAsyn(string path, string assetName, EVENT_ELEMENT eCall, int id = 0, System.Object param = null, bool isClone = true)
    {
        AssetInfo _ai_temp = new AssetInfo();
        _ai_temp.path = path; _ai_temp.name = assetName; _ai_temp.id = id; _ai_temp.param = param; _ai_temp.isClone = isClone;
        _ai_temp.callback = eCall;
        m_LstLoaderList.Add(_ai_temp);
        m_loaderListMaxCount++;
    }

    /// <summary>
    /// 异步加载，默认cache ab包
    /// </summary>
    /// <returns></returns>
    IEnumerator start_Asyn_Load()
    {
        // Set before the first yield, which StartCoroutine runs synchronously, so the next Update
        // will not start a second item.
        m_isUnitLoading = true;

        AssetInfo _info = m_LstLoaderList[0];

        string bundle_name = get_bundle_name(_info.path);
        AssetBundle tmpBundle = loadAssetBundle(_info.path, false);

        if (tmpBundle != null)
        {
            //需要将之转为LoadFromFile，并占为pinned状态
            setBundlePinnedState(bundle_name, true);

            // The bundle is pinned across the yield so a GC tick during the async load cannot
            // unload it, then unpinned as soon as the asset is obtained.
            AssetBundleRequest abrq = tmpBundle.LoadAssetAsync(_info.name, typeof(GameObject));
            yield return abrq;

            UnityEngine.Object tload = abrq.asset;

            setBundlePinnedState(bundle_name, false);

            if (tload != null)
            {
                if (_info.isClone)
                {
                    UnityEngine.Object clone = Instantiate(tload);
                    CRoot.AddChild((GameObject)clone);

                    check_render(clone);

                    clone.name = _info.name;
                    _info.data = clone;
                }
                else
                {
                    _info.data = tload;
                }
            }
            else
            {
                DebugConsole.LogWarn(string.Format("AssetBundleRequest :{0} fail to loadAsync at path({1}) not exist", _info.name, _info.path), 3);
            }
        }

        // A missing bundle or asset falls back to a placeholder chosen by name prefix, which can
        // itself be null.
        if (_info.data == null)
        {
            _info.data = CResourceDefault.getInstance().createDefault(_info.name);
        }

        if (_info.callback != null)
        {
            _info.callback(_info);
        }

        // The callback runs before the item is released and dequeued, so it sees the item's data
        // intact.
        check_ansy_load_list();

        yield break;
    }

    /// <summary>
    /// Releases and removes the head item. When the queue becomes empty it fires the end point once
    /// and resets the max count, then clears the loading flag so the next Update can start another
    /// item.
    /// </summary>
    void check_ansy_load_list()
    {
        if (m_LstLoaderList.Count > 0)
        {
            AssetInfo _info = m_LstLoaderList[0];
            _info.release();
            m_LstLoaderList.RemoveAt(0);

            if (m_LstLoaderList.Count <= 0)
            {
                m_LstLoaderList.Clear();
                if (EP_callBack != null)
                {
                    EP_callBack(null);
                    EP_callBack = null;
                }

                m_loaderListMaxCount = 0;
            }

            m_isUnitLoading = false;
        }
    }

    void Update()
    {
        // Starts at most one load per frame and only while no item is in flight.
        if (m_LstLoaderList.Count > 0 && (!m_isUnitLoading))
        {
            StartCoroutine(start_Asyn_Load());
        }
    }

    /// <summary>
    /// Drops every buffer bundle without destroying assets loaded from them; static bundles are
    /// untouched.
    /// </summary>
    public void unloadBuffer()
    {
        foreach (KeyValuePair<string, AssetBundle> kvp in m_dicBundleBufferPool)
        {
            if (kvp.Value != null)
            {
                kvp.Value.Unload(false);
            }
        }
        m_dicBundleBufferPool.Clear();
        m_dicGCTick.Clear();
    }

    public static string get_ab_list_info()
    {
        string _msg = "gc_rate: " + timerGCRate + "\n";

        _msg += "\tstatic:\n";
        foreach (string str in m_dicBundleStaticPool.Keys)
        {
            _msg += ("\t\t" + str + "\n");
        }

        _msg += "\tbuffer:\n";
        foreach (string str in m_dicBundleBufferPool.Keys)
        {
            // Shows each buffer bundle with its current GC level, relying on every buffer key
            // having a GCPriority.
            _msg += ("\t\t" + str + " > " + m_dicGCTick[str].curLevel + "\n");
        }

        return _msg;
    }

    //释放资源
    public void release()
    {
        // Ends the tick loop, releases queued items and unloads both pools with Unload(true),
        // which also destroys assets loaded from them.
        m_tickflag = false;

        for (int i = 0; i < m_LstLoaderList.Count; i++)
        {
            m_LstLoaderList[i].release();
        }
        m_LstLoaderList.Clear();

        foreach (KeyValuePair<string, AssetBundle> kvp in m_dicBundleBufferPool)
        {
            if (kvp.Value != null)
            {
                kvp.Value.Unload(true);
            }
        }

        foreach (KeyValuePair<string, AssetBundle> kvp in m_dicBundleStaticPool)
        {
            if (kvp.Value != null)
            {
                kvp.Value.Unload(true);
            }
        }

        m_dicBundleBufferPool.Clear();
        m_dicBundleStaticPool.Clear();
        m_dicGCTick.Clear();

        // Clears the singleton so getInstance builds a new component; the static pools were
        // emptied above, so the new instance starts with no bundles.
        g_instance = null;
    }
}

/// brief 资源管理器，负责创建消失时的default，连同AssetBundleManager
public class CResourceDefault : MonoBehaviour
{
    private static CResourceDefault g_instance;
    public GameObject deafult_object;
    public GameObject deafult_effect;
    public GameObject deafult_avatar;

    public static CResourceDefault getInstance()
    {
        if (g_instance == null)
        {
            GameObject _obj = new GameObject("CResourceDefault");
            CRoot.AddChild(_obj);

            g_instance = _obj.AddComponent<CResourceDefault>();
        }
        return g_instance;
    }

    /// <summary>
    /// Picks a placeholder by the text before the first underscore: "ava_x" gives an avatar and
    /// "efx_x" an effect. Any other prefix, such as "ui_x", returns null, a name without an
    /// underscore gets the plain object, and null or empty input returns null.
    /// </summary>
    public GameObject createDefault(string strName)
    {
        if (strName == null || strName.Equals(string.Empty))
        {
            return null;
        }

        int _temp = strName.IndexOf('_');
        if (_temp > -1)
        {
            string strType = strName.Substring(0, _temp);
            switch (strType)
            {
                case "ava":
                    return createAvatar(strName);
                case "efx":
                    return createEffect(strName);
            }
            return null;
        }

        return createObject(strName);
    }

    public GameObject createObject(string strName)
    {
        // Loads the prefab from Resources on every call; the copy is renamed to the requested
        // name, activated and handed to CRoot.AddChild.
        deafult_effect = Resources.Load<GameObject>("default_obj");

        if (deafult_effect != null)
        {
            GameObject _obj = Instantiate<GameObject>(deafult_effect);
            _obj.name = strName;
            _obj.SetActive(true);
            CRoot.AddChild(_obj);

            return _obj;
        }

        return null;
    }

    public GameObject createEffect(string strName)
    {
        deafult_effect = Resources.Load<GameObject>("default_efx");

        if (deafult_effect != null)
        {
            GameObject _obj = Instantiate<GameObject>(deafult_effect);
            _obj.name = strName;
            _obj.SetActive(true);
            CRoot.AddChild(_obj);

            return _obj;
        }

        return null;
    }

    public GameObject createAvatar(string strName)
    {
        deafult_object = Resources.Load<GameObject>("default_ava");

        if (deafult_object != null)
        {
            GameObject _obj = Instantiate<GameObject>(deafult_object);
            // The avatar prefab must carry a CAvatar component, since findModelSelf is called on
            // it without a check.
            CAvatar _ava = _obj.GetComponent<CAvatar>();
            _ava.findModelSelf();

            _obj.name = strName;
            _obj.SetActive(true);
            CRoot.AddChild(_obj);

            return _obj;
        }

        return null;
    }
}
