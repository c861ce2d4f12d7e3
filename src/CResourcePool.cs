/*
 * Keeps inactive GameObjects for reuse, grouped by name, plus a separate table of named global
 * objects. recoverObject deactivates an object and parks it under a hidden Garbagebag parent, in
 * its name's list. findObject hands out the oldest object of a name and reparents it under CRoot.
 * A coroutine started in Start runs a trim pass every timerGCRate unscaled seconds: names whose
 * GCPriority reports level 0 lose half their pooled objects, and a name whose list empties is
 * dropped from both tables. The tables are static and shared by the single pool instance.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

/// <summary>
/// 保存和管理资源
/// </summary>
public class CResourcePool : MonoBehaviour
{
    private static CResourcePool g_instance = null;
    #region singleton
    /// <summary>
    /// Returns null outside play mode. The first call creates the pool GameObject and the
    /// Garbagebag, both under CRoot. Garbagebag is deactivated so that pooled children stay
    /// inactive in the hierarchy.
    /// </summary>
    public static CResourcePool getInstance()
    {
        if (g_instance == null)
        {
            if (!Application.isPlaying)
            {
                return null;
            }
            GameObject gObj = new GameObject("CResourcePool");
            g_instance = gObj.AddComponent<CResourcePool>();

            Garbagebag = new GameObject("Garbagebag");
            CRoot.AddChild(gObj);
            CRoot.AddChild(Garbagebag);
            Garbagebag.SetActive(false);
        }
        return g_instance;
    }
    #endregion
    //资源缓存池
    private static Dictionary<string, List<GameObject>> m_dicBufferPool = new Dictionary<string, List<GameObject>>();
    //全局对象pool
    private static Dictionary<string, GameObject> m_dicGlobalObject = new Dictionary<string, GameObject>();

    /// <summary>
    /// Per-name GCPriority. It has an entry for exactly the names in m_dicBufferPool, because each
    /// add, removal, trim and clear changes both tables together.
    /// </summary>
    private static Dictionary<string, GCPriority> m_dicGCTick = new Dictionary<string, GCPriority>();

    /// <summary>
    /// Seconds of unscaled time between trim passes, shared with setGCTickRate and
    /// CResourceManager.setPoolGCTickRate.
    /// </summary>
    public static float timerGCRate = 15f;

    private static GameObject Garbagebag = null;

    private bool m_tickflag = true;
    #region override_func
    void Start()
    {
        m_tickflag = true;
        this.StartCoroutine(I_GC_Ticker());
    }
    #endregion
    public void setGCTickRate(float value)
    {
        timerGCRate = value;
    }

    IEnumerator I_GC_Ticker()
    {
        if (!m_tickflag)
            yield break;

        float _buf_clock_timer = 0f;
        // The loop ends on the frame after release clears m_tickflag.
        while (m_tickflag)
        {
            // Unscaled time keeps trimming running while the game is paused through the time
            // scale.
            _buf_clock_timer += Time.unscaledDeltaTime;
            // tic check
            if (_buf_clock_timer > timerGCRate)
            {
                _buf_clock_timer = 0;
                DebugConsole.Mark_Duration();
                int _count = m_dicBufferPool.Count;
                update_GC_Tick();
                DebugConsole.update_msg_gcbag();
                // The track records the duration of the pass and how many names were dropped from
                // the pool.
                DebugConsole.add_track("AB Release", string.Empty + DebugConsole.Mark_Duration() + " | " + (_count - m_dicBufferPool.Count));
            }
            yield return null;
        }
    }
    /// <summary>
    /// 当前垃圾桶成员
    /// </summary>
    public static string logGarbagebagMember
    {
        get
        {
            string str = "gc_rate: " + timerGCRate + "\n";
            foreach (KeyValuePair<string, GCPriority> pair in m_dicGCTick)
            {
                if (m_dicBufferPool.ContainsKey(pair.Key))
                {
                    // Only names whose first entry is non-null are listed, each as name<count>.
                    if (m_dicBufferPool[pair.Key].Count > 0 && m_dicBufferPool[pair.Key][0] != null)
                    {
                        str = str + "\t" + m_dicBufferPool[pair.Key][0].name + "<" + m_dicBufferPool[pair.Key].Count + ">" + "\n";
                    }
                }
            }
            return str;
        }
    }
    private static void update_GC_Tick()
    {
        if (m_dicBufferPool.Count == 0)
            return;

        // Keys are gathered first because removing from m_dicGCTick inside the foreach would throw
        // InvalidOperationException.
        List<string> tkeys = new List<string>();
        foreach (KeyValuePair<string, GCPriority> pair in m_dicGCTick)
        {
            if (pair.Value.curLevel == 0)
            {
                tkeys.Add(pair.Key);
            }
            else
            {
                pair.Value.update();
            }
        }
        for (int i = 0; i < tkeys.Count; i++)
        {
            if (m_dicBufferPool.ContainsKey(tkeys[i]))
            {
                List<GameObject> klist = m_dicBufferPool[tkeys[i]];
                if (klist.Count > 0)
                {
                    // Destroys from the front, where the oldest entries are, until half remain,
                    // rounded down. Example: 5 objects keep 2; a single object keeps 0, so the
                    // name is removed entirely.
                    int semid = klist.Count / 2;
                    while (klist.Count > semid)
                    {
                        GameObject.Destroy(klist[0]);
                        klist.RemoveAt(0);
                    }
                    if (klist.Count > 0)
                    {
                        m_dicGCTick[tkeys[i]].reset();
                    }
                    else
                    {
                        m_dicGCTick.Remove(tkeys[i]);
                        m_dicBufferPool.Remove(tkeys[i]);
                    }
                }
                else
                {
                    m_dicGCTick.Remove(tkeys[i]);
                    m_dicBufferPool.Remove(tkeys[i]);
                }
            }
        }
    }

    #region resource_cache
    /// <summary>
    /// 从全局pool中找gameobject
    /// </summary>
    /// <param name="strName"></param>
    /// <returns></returns>
    public GameObject findGlobalObject(string strName)
    {
        if (m_dicGlobalObject.ContainsKey(strName))
        {
            return m_dicGlobalObject[strName];
        }
        return null;
    }
    /// <summary>
    /// 将需要全局管理的GameObject放入pool
    /// </summary>
    /// <param name="strName"></param>
    /// <param name="gObj"></param>
    public void addToGlobal(string strName, GameObject gObj)
    {
        // Duplicate names are rejected with a logged error, and the first object stays registered.
        if (m_dicGlobalObject.ContainsKey(strName))
        {
            DebugConsole.LogError("CResourcePool.addToGlobal();key :" + strName + "has already in Dictionary", 2);
            return;
        }
        m_dicGlobalObject.Add(strName, gObj);
    }

    /// <summary>
    /// 全局管理的GameObject因为某种情况想自己管理
    /// </summary>
    /// <param name="strName"></param>
    public void removeGlobal(string strName)
    {
        if (m_dicGlobalObject.ContainsKey(strName))
        {
            m_dicGlobalObject.Remove(strName);
        }
    }

    /// <summary>
    /// 资源池中找资源
    /// </summary>
    /// <param name="strName"></param>
    /// <returns></returns>
    public UnityEngine.Object findObject(string strName)
    {
        if (m_dicBufferPool.ContainsKey(strName))
        {
            List<GameObject> klist = m_dicBufferPool[strName];
            if (klist.Count > 0)
            {
                GameObject tGameObject = klist[0];
                // Entries are taken from the front, while addToPool appends at the back, so the
                // longest-pooled object is reused first.
                klist.RemoveAt(0);
                if (klist.Count == 0)
                {
                    // An emptied name is removed from both tables, so later trim passes and
                    // lookups no longer see it.
                    m_dicBufferPool[strName] = null;
                    m_dicBufferPool.Remove(strName);
                    m_dicGCTick.Remove(strName);
                }
                else
                {
                    m_dicGCTick[strName].reset();
                }
                if (tGameObject != null)
                {
                    CRoot.AddChild(tGameObject);
                    tGameObject.transform.localScale = Vector3.one;
                }
                return tGameObject;
            }
            else
            {
                m_dicBufferPool.Remove(strName);
                m_dicGCTick.Remove(strName);
                return null;
            }
        }
        else
        {
            return null;
        }
    }

    /// <summary>
    /// 将GameObject放入资源池
    /// </summary>
    /// <param name="gObject"></param>
    /// <param name="uninstallMonoBehaviour"></param>
    public void recoverObject(UnityEngine.GameObject gObject, bool uninstallMonoBehaviour = false, int priorityLevel = 1)
    {
        if (gObject == null)
            return;
        if (!uninstallMonoBehaviour)
        {
            addToPool(gObject, priorityLevel);
        }
        else
        {
            MonoBehaviour[] mBehaviours = gObject.GetComponents<MonoBehaviour>();
            if (mBehaviours != null)
            {
                for (int i = 0; i < mBehaviours.Length; i++)
                {
                    // DestroyImmediate removes the scripts at once, so the object enters the pool
                    // already stripped of every MonoBehaviour.
                    GameObject.DestroyImmediate(mBehaviours[i]);
                }
            }
            addToPool(gObject, priorityLevel);
        }
        DebugConsole.update_msg_gcbag();
    }

    private void addToPool(GameObject gObject, int priorityLevel = 1)
    {
        gObject.SetActive(false);
        // Parenting under Garbagebag requires getInstance to have run, since that call creates it.
        gObject.transform.parent = Garbagebag.transform;


        // Keyed by the object's current name, so an instance renamed since loading lands under a
        // different key than the one findObject is asked for.
        if (m_dicBufferPool.ContainsKey(gObject.name))
        {
            m_dicBufferPool[gObject.name].Add(gObject);
            // priorityLevel takes effect only for the first object of a name; later additions keep
            // that priority and just reset it.
            m_dicGCTick[gObject.name].reset();
        }
        else
        {
            List<GameObject> keyList = new List<GameObject>();
            keyList.Add(gObject);
            m_dicBufferPool.Add(gObject.name, keyList);
            m_dicGCTick.Add(gObject.name, new GCPriority(priorityLevel));
        }
    }

    /// <summary>
    /// 清掉非全局资源
    /// </summary>
    public void clearBufferPool()
    {
        if (m_dicBufferPool.Count > 0)
        {
            List<UnityEngine.Object> obList = new List<UnityEngine.Object>();
            // Objects are collected first and destroyed afterwards; the dictionaries are cleared
            // only once every list has been walked.
            foreach (List<GameObject> node in m_dicBufferPool.Values)
            {
                if (node == null)
                    continue;
                //从缓存池中清掉
                for (int i = 0; i < node.Count; i++)
                {
                    GameObject gObj = node[i];
                    if (gObj != null)
                    {
                        obList.Add(gObj);
                    }
                }
            }
            for (int i = 0; i < obList.Count; i++)
            {
                GameObject gObj = obList[i] as GameObject;
                if (gObj != null)
                {
                    // GameObject.Destroy is deferred to the end of the frame, so the objects
                    // disappear after this method returns.
                    GameObject.Destroy(gObj);
                }
            }
            m_dicBufferPool.Clear();
            m_dicGCTick.Clear();
            DebugConsole.update_msg_gcbag();
        }
    }
    /// <summary>
    /// 清掉池
    /// </summary>
    public void clearPool()
    {
        this.clearBufferPool();
        if (m_dicGlobalObject.Count > 0)
        {
            List<UnityEngine.Object> obList = new List<UnityEngine.Object>();

            //清掉全局的
            foreach (GameObject node in m_dicGlobalObject.Values)
            {
                if (node != null)
                {
                    obList.Add(node);
                }
            }
            for (int i = 0; i < obList.Count; i++)
            {
                if (obList[i] != null)
                {
                    GameObject.Destroy(obList[i]);
                }
            }

            m_dicGlobalObject.Clear();
            DebugConsole.update_msg_gcbag();
        }
    }

    public void release()
    {
        this.clearPool();
        // Stops the trim coroutine. The pool tables are empty after clearPool but stay usable.
        m_tickflag = false;
    }

    #endregion
}
