/*
 * Pools effect objects by name and plays them, either at once or through queues that Update drains
 * every frame. createEfx is the single entry for instances: it reuses a buffered controller with
 * the same name whose IsPlay is false, or loads a new object, parents it under this manager and
 * records it in m_lstEfxBffer. The create-and-play and batch helpers all go through it. Delayed
 * orders, a paced execute list and a capped active list each release effects over time.
 * freeEfxBuffer stops every buffered effect, hands it to the resource pool and empties the buffer.
 */
using UnityEngine;
using System.Collections.Generic;


public class CEfxManager:MonoBehaviour
{
    /**
     * 私有变量
     */
    private static CEfxManager g_instance;
    private AssetBundle	 m_textureSet;
    /// <summary>
    /// Frame-time accumulators for the active-list and execute-list pacing; each is reset to 0
    /// whenever an item is released.
    /// </summary>
    private float m_buf_efxActive_time=0;
    private float m_buf_efxExcute_time = 0;
    private Transform _transform;
    /// <summary>
    /// When false, createEfx bypasses the buffer and returns a fresh default effect on every call.
    /// </summary>
    public static bool IsActive = true;
    //效果顺序执行和激活间隔
    public float efxListExcuteRate { get { return m_efxListExcuteRate; } set { m_efxListExcuteRate = value; } }
    public float efxListActiveRate { get { return m_efxListActiveRate; } set { m_efxListActiveRate = value; } }
    private float m_efxListExcuteRate = 0.3f;
    private float m_efxListActiveRate = 0.3f;
    //延迟效果列表
    private List<EfxOrder> lstOrder=new List<EfxOrder>();
    /// <summary>
    /// Every controller created by createEfx, searched linearly for reuse; null entries are skipped
    /// rather than removed.
    /// </summary>
    private List<FXController> m_lstEfxBffer = new List<FXController>();
    private List<EfxListNode> lstEfxExcute = new List<EfxListNode>();
    private List<EfxListNode> lstFloatWordExcute = new List<EfxListNode>();

    private List<FXController> lstActiveList = new List<FXController>();
    /// <summary>
    /// Capacity of lstActiveList; once reached, adding evicts the oldest entry.
    /// </summary>
    public int activeListSize = 5;
    /**
     * 函数区域
     */
    //Awake
    void Awake()
    {
        _transform = transform;
    }

    public void setListExcuteRate(float val)
    {
        efxListExcuteRate = val;
    }

    public void setListActiveRate(float val)
    {
        efxListActiveRate = val;
    }

    public void setActiveListSize(int val)
    {
        activeListSize = val;
    }
    //设置父节点
    public void AddChild(Transform trans)
    {
        // Unity's overloaded bool check makes this skip null or destroyed transforms.
        if(_transform && trans)
            trans.parent = _transform;
    }

    //预先创建，创建到对象池中
    public void preCreateEfx(string strName)
    {
        FXController fxController = createEfx(strName);
        if(fxController!=null)
        {
            // Stopped right away so the instance stays buffered for a later request under the same
            // name.
            fxController.stop();
        }     
    }
    public void addToActiveList(FXController efx)
    {
        if(efx!=null)
        {
            efx.gameObject.SetActive(false);
            // At capacity the oldest queued effect is stopped and dropped before the new one is
            // appended.
            if (lstActiveList.Count >= activeListSize&&lstActiveList.Count>0)
            {
                lstActiveList[0].stop();
                lstActiveList.RemoveAt(0);

            }
            efx.setIsPlay();
            lstActiveList.Add(efx);
            
        }

    }

    private void updateActiveLst()
    {
        //播放当前激活的序列
        if (m_buf_efxActive_time < m_efxListActiveRate)
        {
            m_buf_efxActive_time += Time.deltaTime;
        }
        // At most one effect is released per interval; with rate 0.3 and about 0.0167s per frame
        // that is roughly every 18 frames.
        if (lstActiveList.Count > 0 && m_buf_efxActive_time >= m_efxListActiveRate)
        {
            lstActiveList[0].play(null);
            lstActiveList.RemoveAt(0);
            m_buf_efxActive_time = 0;
        }
    }
    //目标播放队列
    public void addToExcuteList(string sName, Vector3 vPos, Vector3 vEuler)
    {
        EfxListNode node;
        node = new EfxListNode();
        node.pos = vPos;
        node.euler = vEuler;
        node.name = sName;
        node.text = string.Empty;
        lstEfxExcute.Add(node);
    }


    private void updateExcuteLst()
    {
        // The timer only advances while nodes are waiting. When it reaches the rate one node is
        // played, and the timer goes back to 0, so any overshoot is discarded.
        if (lstEfxExcute.Count > 0)
        {         
            m_buf_efxExcute_time += Time.deltaTime;
            if (m_buf_efxExcute_time >= m_efxListExcuteRate)
            {
                EfxListNode node = lstEfxExcute[0];
                lstEfxExcute.RemoveAt(0);
                createAndPlay(node.name, node.pos, node.euler);
                m_buf_efxExcute_time = 0;
            }
        }
    }

    //创建效果节点
    public FXController createEfx(string strName)
    {
        return createEfx(strName, 1.0f);
    }
    //缩放创建一个EFX
    public FXController createEfx(string strName, float t_size)
    {
        if (!IsActive)
            return CResourceDefault.getInstance().createEffect("default_efx").GetComponent<FXController>();

        // A null or empty name is replaced with "efx_null".
        if (strName == null || strName == string.Empty)
        {
            strName = "efx_null";
        }
        for (int i = 0; i < m_lstEfxBffer.Count; i++)
        {
            if (m_lstEfxBffer[i] == null)
                continue;
            // Reuse needs an exact GameObject name match and an instance that is not playing; the
            // first match wins.
            if (strName == m_lstEfxBffer[i].name && m_lstEfxBffer[i].IsPlay == false)
            {
                m_lstEfxBffer[i].reSize(t_size);
                return m_lstEfxBffer[i];
            }
        }
        // A new object comes from the resource manager first and falls back to the default effect
        // factory.
        GameObject obj = (GameObject)(CResourceManager.getInstance().load(strName));
        if (obj == null)
        {
            obj = CResourceDefault.getInstance().createEffect(strName);
        }
        obj.transform.parent = _transform;
        FXController efx = obj.GetComponent<FXController>();
        // Only objects with an FXController are buffered; without one this returns null.
        if (efx != null)
        {
            m_lstEfxBffer.Add(efx);
            efx.reSize(t_size);
        }
        DebugConsole.update_res_unrelease_efx();
        return efx;
    }

    public string get_lst_str()
    {
        // Lists each non-null buffered effect name, ending each name with a newline; returns an
        // empty string when none exist.
        string ret = string.Empty;
        for(int i=0;i<m_lstEfxBffer.Count;i++)
        {
            if(m_lstEfxBffer[i]!=null)
                ret = ret + m_lstEfxBffer[i].name + "\n";
        }
        return ret;
    }
    //创建特效
    //strName
    public FXController createAndPlay(string strName)
    {
        FXController efx = null;
        // Unlike createEfx, a null name here returns null instead of creating "efx_null".
        if (strName != null)
        {
            efx = createEfx(strName);
        }
        if (efx != null)
        {
            efx.play(Vector3.zero, Vector3.zero, null);
        }
        return efx;
    }
    //strName  pos  euler
    public FXController createAndPlay(string strName, Vector3 pos, Vector3 euler)
    {
        return createAndPlay(strName,pos,euler,1.0f, null);
    }
    //strName  pos  euler  t_size
    public FXController createAndPlay(string strName, Vector3 pos, Vector3 euler,float t_size)
    {
        return createAndPlay(strName, pos, euler, t_size, null);
    }
    //strName  pos  euler  t_size  callback
    public FXController createAndPlay(string strName, Vector3 pos, Vector3 euler, float t_size, EVENT_ELEMENT callback)
    {
        FXController efx=null;
        if(strName!=null)
        {
            // Created at size 1.0 and then resized to t_size before playing.
            efx=createEfx(strName);
        }
        if(efx!=null)
        {
 
            efx.reSize(t_size);
            efx.play(pos, euler, callback);
         }
        return efx;
    }

    public void batchCreateAndPlay(string param, Vector3 pos,Vector3 euler)
    {
        // Splits the parameter on ';' and forwards the resulting names.
        string[] strList = CDataTranslator.StringToArray(param, ';');
        batchCreateAndPlay(strList, pos, euler);
    }

    //字符化连接批量创建特效
    public void batchCreateAndPlay(string[] strName, Vector3 pos, Vector3 euler)
    {
        // Each name is created and played at the same position and rotation; a null entry becomes
        // "efx_null" through createEfx.
        if (strName == null)
            return;
        for (int i = 0; i < strName.Length; i++)
        {
            FXController efx = createEfx(strName[i]);
            if (efx != null)
            {
                efx.play(pos, euler, null);
            }
        }
    }
    //释放缓冲区内的节点
    public void freeEfxBuffer()
    {
        for (int i = 0; i < m_lstEfxBffer.Count; i++)
        {
            if (m_lstEfxBffer[i] == null)
                continue;
            m_lstEfxBffer[i].stop();
            GameObject obj=m_lstEfxBffer[i].gameObject;
            // Each buffered GameObject is handed back to the resource pool, and the list is
            // cleared afterward, so later requests load new objects.
            CResourcePool.getInstance().recoverObject(obj, false, 1);
        }
        m_lstEfxBffer.Clear();
    }
    /***
     *内部类
     */
    //效果创建序列
    private class EfxOrder
    {
        public EfxListNode node;
        public float delay;
        public float buf_delay;
        public EVENT_ELEMENT callback;

        public EfxOrder()
        { }
    }
    //节点信息
    private struct EfxListNode
    {
        public string name;
        public string text;
        public Vector3 pos;
        public Vector3 euler;
        public float size;
    }
    /**
     * 函数区
     */
    //获取单例
    public static CEfxManager getInstance()
    {
        // Created lazily under CRoot. AddComponent runs Awake immediately on the new active
        // object, so _transform is set before the instance is returned.
        if (g_instance == null)
        {
            GameObject root = new GameObject("CEfxManager");
            CRoot.AddChild(root);
            g_instance = root.AddComponent<CEfxManager>();
            
        }
        return g_instance;
    }

    //延迟创建一个EFX
    //strName  pos  euler
    public void createEfxDelay(string strName, Vector3 pos, Vector3 euler)
    {
        createEfxDelay(strName, pos, euler, 1.0f, null);
    }
    //strName  pos  euler  t_size
    public void createEfxDelay(string strName, Vector3 pos, Vector3 euler, float t_size)
    {
        createEfxDelay(strName, pos, euler, t_size, null);
    }
    //strName  pos  euler  t_size  callback
    public void createEfxDelay(string strName, Vector3 pos, Vector3 euler,float t_size,EVENT_ELEMENT callback)
    {
        // The delay field is left at its default of 0.
        EfxOrder order=new EfxOrder();
        order.node.name=strName;
        order.node.euler=euler;
        order.node.pos=pos;
        order.node.size=t_size;
        order.callback=callback;
        lstOrder.Add(order);
    }
    //执行延迟队列
    private void updateEfxCreateDelay()
    {
        if (lstOrder.Count > 0)
        {
            for(int i=0;i<lstOrder.Count;i--,i++)
            {
                lstOrder[i].buf_delay+=Time.deltaTime;
                if(lstOrder[i].buf_delay>=lstOrder[i].delay)
                {
                    FXController efx = createEfx(lstOrder[i].node.name, lstOrder[i].node.size);
                    if (efx != null)
                    {
                        efx.play(lstOrder[i].node.pos, lstOrder[i].node.euler, lstOrder[i].callback);
                    }
                }
                lstOrder[i].callback=null;
                lstOrder.RemoveAt(i);
            }
        }
    }
    void Update()
    {
        // Runs each frame: the delayed orders first, then the paced execute list, then the active
        // list.
        updateEfxCreateDelay();
        updateExcuteLst();
        updateActiveLst();
    }



}
