/*
 * Lays out pooled copies of a UI prefab as child items in a grid that grows by rows or by columns
 * from a base position, with fixed spacing and scale, and keeps the items in m_lstItems in cell
 * order. Items are loaded through CResourceManager, inserted or removed at either end or at an
 * index, and returned to CResourcePool. Each change re-places the affected items and renumbers the
 * pos of their UIButtons. updateAllItemPlace and updateView then resize a background widget,
 * centre the grid and re-sort an attached UIWrapContent. When a parent panel with a UIScrollView
 * is set, updateShowList activates only items inside the panel's view plus a margin, scanning a
 * window around the last visible range. refreshView and the centre event tie items to the view
 * named by m_baseRefresh.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

// 格子
[ExecuteInEditMode]
public class CMonGrid : MonoBehaviour, IRefresh, IUIEvent, IUpdateControl
{
    public enum EExtendType
    {
        ExtendType_Row,              // 行扩展
        ExtendType_Column,           // 列扩展
    };
    /// <summary>
    /// Item width and height are unscaled sizes: getGameObject applies them to each item's
    /// UIWidget, and layout multiplies them by m_nScale.
    /// </summary>
    [RangeAttribute(0, 65535)]
    [SerializeField]
    private int m_nItemWidth = 100;
    [SerializeField]
    [RangeAttribute(0, 65535)]
    private int m_nItemHeight = 100;
    /// <summary>
    /// m_nSpaceRow is the horizontal gap between columns on x, and m_nSpaceColumn below is the
    /// vertical gap between rows on y; setItemPlace, updateBackSize and center all use them that
    /// way.
    /// </summary>
    [RangeAttribute(-256, 65535)]
    [SerializeField]
    private int m_nSpaceRow = 10;
    [SerializeField]
    [RangeAttribute(-256, 65535)]
    private int m_nSpaceColumn = 10;
    /// <summary>
    /// Target item count that checkItem grows or shrinks the list to.
    /// </summary>
    [SerializeField]
    private int m_nSize = 1;
    /// <summary>
    /// Prefab key without its prefix: items are loaded as "ui_" plus this name, and are renamed
    /// back to that string before they go to the pool.
    /// </summary>
    [SerializeField]
    private string m_sItemFileName;

    /// <summary>
    /// Local position of the item at index 0; later items step away from it.
    /// </summary>
    [SerializeField]
    private int m_nBaseX = 0;
    [SerializeField]
    private int m_nBaseY = 0;
    // 扩展方式
    public EExtendType m_eExtendType = EExtendType.ExtendType_Row;
    /// <summary>
    /// Items in layout order: the item at index i sits in cell i and its buttons carry pos i + 1.
    /// An entry can be null when a load fails in addItemCountBegin.
    /// </summary>
    private List<GameObject> m_lstItems = new List<GameObject>();
    /// <summary>
    /// Items per line. resetSize copies it to m_nSizeColumn, which setItemPlace divides by, so it
    /// must not be zero.
    /// </summary>
    [RangeAttribute(1, 255)]
    [SerializeField]
    private int m_nLineCount = 5;
    /// <summary>
    /// Items per page: resetSize derives m_nSizeRow from it, showCountSizeList first shows onePage
    /// + 1 items, and updateShowList never scans a shorter window.
    /// </summary>
    [SerializeField]
    private int m_nOnePage = 28;
    /// <summary>
    /// Layout multiplies item width and height by this, and it is also set as each item's
    /// localScale.
    /// </summary>
    [SerializeField]
    private float m_nScale = 1.0f;
    [SerializeField]
    private int m_nSizeRow = 1;
    /// <summary>
    /// Divisor that maps an index to a row and column; its serialized value is replaced whenever
    /// resetSize runs.
    /// </summary>
    [SerializeField]
    private int m_nSizeColumn = 1;
    [SerializeField]
    public bool createInStart = true;
    private bool m_bUpdateAll = false;

    /// <summary>
    /// Local point that center() puts the middle of the occupied block on.
    /// </summary>
    public Vector2 centerPlace = new Vector2();
    public bool isCenter = false;     //是否居中
    /// <summary>
    /// When true, columns step toward +x. yExtendAdd true makes rows step toward +y; otherwise they
    /// go down.
    /// </summary>
    public bool xExtendAdd = true;           //x方向扩展的正负
    public bool yExtendAdd = false;     //y方向扩展的正负

    //背景调整
    public Vector2 backDistance = new Vector2(0, 0);   //背景距离item的边距  
    [SerializeField]
    public bool autoCreate = false;              //自动创建item
    /// <summary>
    /// Background widget that updateBackSize resizes and moves; it is skipped when null.
    /// </summary>
    public UIWidget widgetBack = null;      //背景
    
    // 事件相关
    [SerializeField]
    public string m_strCenterEvent = string.Empty;//居中后发送的事件
    [SerializeField]
    public string m_strSetDataFinish = string.Empty;

    //一次update刷新的个数
    public int updateOneTimes;
    public float updateTime;
    /// <summary>
    /// Passed as a string with the centre event.
    /// </summary>
    [SerializeField]
    public UIButtonColor.SEND_TYPE sendType;

    [HideInInspector]
    [SerializeField]
    protected string m_strRefreshEvent = string.Empty;
    [HideInInspector]
    [SerializeField]
    protected string m_className = string.Empty;

    /// <summary>
    /// Supplies the view name for items and events, and is handed down to grids nested inside
    /// items.
    /// </summary>
    [SerializeField]
    protected CBaseRefresh m_baseRefresh = null;

    private ArrayList arrShowList;

    /// <summary>
    /// Called on nested grids found inside items, so they share this grid's view.
    /// </summary>
    public void setBaseRefresh(CBaseRefresh baseRefresh)
    {
        m_baseRefresh = baseRefresh;
    }

    public void recoverObject()
    {
        m_baseRefresh = null;
    }

    // 格子动态刷新处理
    void Start()
    {
        // resetSize runs before any layout so that m_nSizeColumn matches m_nLineCount.
        resetSize();
        // Routes UICenterOnChild's callback to onCenter so centring can raise m_strCenterEvent.
        UICenterOnChild centerme = this.GetComponent<UICenterOnChild>();
        if (centerme != null)
        {
            centerme.onCenter = onCenter;
        }
    }
    /// <summary>
    /// Margin in local units added on each side of the panel view in getPanelShowSize, so items
    /// just outside the view stay active.
    /// </summary>
    public int offsetSize = 100;

    private Vector2 parentPosChange = Vector2.zero;

    /// <summary>
    /// Optional clipping panel; without it the visibility culling methods return early.
    /// </summary>
    public UIPanel parentPanel = null;
    private UIScrollView parentScrollView = null;
    
    /// <summary>
    /// Registers this grid with its panel and the panel's UIScrollView through their addGrid
    /// methods, and caches the scroll view for culling.
    /// </summary>
    void Awake()
    {
        if (null != parentPanel)
        {
            parentScrollView = parentPanel.GetComponent<UIScrollView>();

            parentPanel.addGrid(this);
            if (null != parentScrollView)
            {
                parentScrollView.addGrid(this);
            }
        }
    }

    /// <summary>
    /// Removes from the front once per item, and each removal also shifts every later item. A null
    /// entry is skipped by delItemIndex and stays in place, yet the list is replaced afterwards
    /// regardless.
    /// </summary>
    public void clearItems()
    {
        for (int i = m_lstItems.Count; i > 0; i -- )
        {
            delItemIndex(0);
        }
        m_lstItems = new List<GameObject>();

    }

    /// <summary>
    /// Removes up to count items from the end. A count above the list size is clamped, and zero or
    /// a negative count does nothing.
    /// </summary>
    public void delItemCountEnd(int count)
    {
        int end = Mathf.Min(m_lstItems.Count, count);
        lock (m_lstItems)
        {
            for (int i = 0; i < end; ++i)
            {
                delItemIndex(m_lstItems.Count - 1);
            }
        }
    }

    /// <summary>
    /// Same as delItemCountEnd but from the front, so each removal pulls every later item back one
    /// cell.
    /// </summary>
    public void delItemCountBegin(int count)
    {
        int end = Mathf.Min(m_lstItems.Count, count);
        lock (m_lstItems)
        {
            for (int i = 0; i < end; ++i)
            {
                delItemIndex(0);
            }
        }
    }

    /// <summary>
    /// Appends count new items after the current last one. nBaseIndex is read first so each new
    /// item gets the next free index.
    /// </summary>
    public void addItemCountEnd(int count)
    {
        GameObject ogParent = gameObject;

        int nBaseIndex = m_lstItems.Count;
        if (ogParent)
        {
            lock (m_lstItems)
            {
                for (int i = 0; i < count; ++i)
                {
                    addItemIndex(nBaseIndex + i);
                }
            }
        }
    }

    /// <summary>
    /// Loads count new items for indices 0 to count - 1 and puts them ahead of the existing ones in
    /// a new list. It then re-places every item, so old ones move back count cells and their
    /// buttons get new pos values. Unlike addItemIndex it does not call updateItemActive, and a
    /// failed load leaves a null slot.
    /// </summary>
    public void addItemCountBegin(int count)
    {
        GameObject ogParent = gameObject;

        if (ogParent)
        {
            lock (m_lstItems)
            {
                List<GameObject> lstTmp = new List<GameObject>();
                int i = 0;
                int nItems = m_lstItems.Count;
                for (i = 0; i < count; ++i)
                {
                    lstTmp.Add(getGameObject(i));
                }
                for (i = 0; i < nItems; ++i)
                {
                    lstTmp.Add(m_lstItems[i]);
                }

                m_lstItems = lstTmp;
                int end = m_lstItems.Count;
                for (i = 0; i < end; ++i)
                {
                    
                    setItemPlace(m_lstItems[i], i);
                }
            }
        }
    }

    /// <summary>
    /// Removes the item at index. Walking from the end, each later item takes the position of the
    /// one before it and its buttons get pos i, so the layout is closed up before RemoveAt. For
    /// example, deleting index 1 of 4 moves item 3 to cell 2 and item 2 to cell 1. Out-of-range
    /// indexes and null entries are left as they are.
    /// </summary>
    public void delItemIndex(int index)
    {
        if (index < m_lstItems.Count)
        {
            GameObject ogTmp = m_lstItems[index];
            if (null != ogTmp)
            {
                int nCount = m_lstItems.Count;
                for (int i = nCount - 1; i > index; --i)
                {
                    // 位置前移
                    m_lstItems[i].transform.localPosition = m_lstItems[i - 1].transform.localPosition;
                    updateViewBaase(m_lstItems[i], i - 1, m_baseRefresh);
                }
                // The removed item's buttons are reset to index + 1, and it is renamed to the load
                // key before it goes back to the pool.
                updateViewBaase(ogTmp, index, null);
                ogTmp.name = "ui_" + itemFileName;
                CResourcePool.getInstance().recoverObject(ogTmp, false, 1);
                m_lstItems.RemoveAt(index);
            }
        }
    }

    /// <summary>
    /// Only the upper bound is checked; an index past the end gives null.
    /// </summary>
    public GameObject getItemByIndex(int index)
    {
        if (index < m_lstItems.Count)
        {
            return m_lstItems[index];
        }
        return null;
    }

    /// <summary>
    /// Inserts a new item at index, which must be from 0 to Count. A null slot is appended, then
    /// items from the end down to index each move one cell later through setItemPlace, which also
    /// stores them in their new slot; the new item then fills index. Example: inserting at 1 into 3
    /// items moves item 2 to 3 and item 1 to 2. Nothing changes if the load fails.
    /// </summary>
    public void addItemIndex(int index)
    {
        GameObject ogTmp = getGameObject(index);
        if (null != ogTmp)
        {
            int nCount = m_lstItems.Count;
            m_lstItems.Add(null);

            for (int i = nCount - 1; i >= index; --i)
            {
                if (i >= 0 && null != m_lstItems[i])
                {
                    setItemPlace(m_lstItems[i], i + 1);
                }
            }
            setItemPlace(ogTmp, index);

            // Shows or hides the new item against the bounds that updateShowList last stored.
            updateItemActive(index);
        }
    }

    //view里面的UIButton的pos增加
    private void updateViewBaase(GameObject item, int index, CBaseRefresh baseRefresh)
    {
        // Sets every button below the item, inactive ones included, to pos index + 1, and hands
        // m_baseRefresh to nested grids.
        UIButton[] children = item.GetComponentsInChildren<UIButton>(true);

        for (int j = 0; j < children.Length; ++j)
        {
            children[j].pos = index + 1;
        }

        CMonGrid[] gridList = item.GetComponentsInChildren<CMonGrid>(true);
        for (int j = 0; j < gridList.Length; ++j)
        {
            gridList[j].setBaseRefresh(m_baseRefresh);
        }
        // Looks for a panel starting at this grid's parent, so the grid needs a parent transform.
        // Nested panels whose depth is lower are raised by that panel's depth, so depth 2 under a
        // panel at 10 becomes 12 and draws above it.
        UIPanel panel = NGUITools.FindInParents<UIPanel>(transform.parent.gameObject);
        if (panel != null)
        {
            UIPanel[] panelList = item.GetComponentsInChildren<UIPanel>(true);
            for (int j = 0; j < panelList.Length; ++j)
            {
                if (panelList[j].depth < panel.depth)
                {
                    panelList[j].depth = panelList[j].depth + panel.depth;
                }
            }
        }
        
    }

    /// <summary>
    /// Loads one item, names it after the grid and the index, parents it to the grid and sizes its
    /// widget; returns null when the load fails.
    /// </summary>
    private GameObject getGameObject(int index)
    {
        GameObject ogTmp = null;
        ogTmp = (GameObject)CResourceManager.getInstance().load("ui_" + itemFileName);
        if (ogTmp == null)
        {
            return null;
        }
        ogTmp.name = gameObject.name + "_" + index;
        ogTmp.transform.parent = gameObject.transform;

        // Toggling off and then on leaves the item active and makes Unity run its components'
        // enable callbacks again.
        ogTmp.SetActive(false);
        ogTmp.SetActive(true);

        
        UIWidget wid = ogTmp.GetComponent<UIWidget>();
        {
            if (null != wid)
            {
                wid.width = m_nItemWidth;
                wid.height = m_nItemHeight;
            }
        }
        
        // An item with CRefreshItem takes the view name only when m_baseRefresh is set.
        CRefreshItem refreshItem = ogTmp.GetComponent<CRefreshItem>();
        if (refreshItem != null && m_baseRefresh != null)
        {
            refreshItem.strViewName = m_baseRefresh.strViewName;
        }
        updateViewBaase(ogTmp, index, m_baseRefresh);
        
        return ogTmp;
    }

    // 设置item的位置
    private void setItemPlace(GameObject ogTar, int index)
    {
        GameObject ogTmp = ogTar;
        if (null != ogTmp)
        {
            Vector3 v3 = new Vector3();
            int nRow;
            int nColumn;
            // Writes the item into slot index, so that slot must already exist; callers append a
            // slot first.
            m_lstItems[index] = ogTmp;

            // 行扩展
            if (m_eExtendType == EExtendType.ExtendType_Row)
            {
                // This is integer division, so CeilToInt has nothing to round: with 5 per line,
                // index 7 gives row 1, column 2. Column mode swaps the two.
                nRow = Mathf.CeilToInt(index / m_nSizeColumn);
                nColumn = index % m_nSizeColumn;
            }
            else
            {
                nColumn = Mathf.CeilToInt(index / m_nSizeColumn);
                nRow = index % m_nSizeColumn;
            }

            if (yExtendAdd == false)
            {
                // Rows step by scaled height plus m_nSpaceColumn: with baseY 0, height 100, scale
                // 1 and spacing 10, row 1 lands at y -110.
                v3.y = m_nBaseY - nRow * (m_nItemHeight * m_nScale + m_nSpaceColumn);         //计算公式，定下位置
            }
            else
            {
                v3.y = m_nBaseY + nRow * (m_nItemHeight * m_nScale + m_nSpaceColumn);
            }

            if (xExtendAdd == true)
            {
                // Columns step by scaled width plus m_nSpaceRow: column 2 of items 100 wide with
                // spacing 10 lands at baseX + 220.
                v3.x = m_nBaseX + nColumn * (m_nItemWidth * m_nScale + m_nSpaceRow);
            }
            else
            {
                v3.x = m_nBaseX - nColumn * (m_nItemWidth * m_nScale + m_nSpaceRow);
            }

            ogTmp.transform.localPosition = v3;
            ogTmp.transform.localScale = new Vector3(m_nScale, m_nScale, 1);      //最主要得写缩放

            // Repeats the button pos and m_baseRefresh hand-down from updateViewBaase, without the
            // panel depth change, so moved items keep matching pos values.
            UIButton[] children = ogTmp.GetComponentsInChildren<UIButton>(true);

            for (int j = 0; j < children.Length; ++j)
            {
                children[j].pos = index + 1;
            }

            CMonGrid[] gridList = ogTmp.GetComponentsInChildren<CMonGrid>(true);
            for (int j = 0; j < gridList.Length; ++j)
            {
                gridList[j].setBaseRefresh(m_baseRefresh);
            }
        }
    }

    /// <summary>
    /// Recomputes the line size, re-places every item in list order, then refreshes the background,
    /// centring and wrap content.
    /// </summary>
    public void updateAllItemPlace()
    {
        lock (m_lstItems)
        {
            resetSize();
            int end = m_lstItems.Count;
            for (int i = 0; i < end; ++i)
            {
                setItemPlace(m_lstItems[i], i);
            }

            m_bUpdateAll = false;
            updateView();
        }
    }

    public int size
    {
        get
        {
            return m_nSize;
        }
        set
        {
            m_nSize = value;
        }
    }

    public int lineCount
    {
        get
        {
            return m_nLineCount;
        }

        set
        {
            m_nLineCount = value;
        }
    }

    public int itemWidth
    {
        get
        {
            return m_nItemWidth;
        }
        set
        {
            m_nItemWidth = value;
        }
    }

    public int itemHeight
    {
        get
        {
            return m_nItemHeight;
        }
        set
        {
            m_nItemHeight = value;
        }
    }

    public int spaceRow
    {
        get
        {
            return m_nSpaceRow;
        }
        set
        {
            m_nSpaceRow = value;
        }
    }

    public int spaceColumn
    {
        get
        {
            return m_nSpaceColumn;
        }
        set
        {
            m_nSpaceColumn = value;
        }
    }

    public string itemFileName
    {
        get
        {
            return m_sItemFileName;
        }
        set
        {
            m_sItemFileName = value;
        }
    }

    public int baseX
    {
        get
        {
            return m_nBaseX;
        }
        set
        {
            m_nBaseX = value;
        }
    }

    public int baseY
    {
        get
        {
            return m_nBaseY;
        }
        set
        {
            m_nBaseY = value;
        }
    }

    public float scale
    {
        get
        {
            return m_nScale;
        }
        set
        {
            m_nScale = value;
        }
    }

    public int onePage
    {
        get
        {
            return m_nOnePage;
        }
        set
        {
            m_nOnePage = value;
        }
    }

    /// <summary>
    /// Adds or removes at the end until the count equals m_nSize: 3 items with size 5 adds 2, and 7
    /// items removes 2.
    /// </summary>
    private void checkItem()
    {
        int difference = m_lstItems.Count - m_nSize;
        if (difference > 0)
        {
            delItemCountEnd(difference);
        }
        else if (difference < 0)
        {
            addItemCountEnd(Mathf.Abs(difference));
        }
    }

    //初始化数据，在第一次使用列表或者需要重置列表数据的时候使用
    public void initData()
    {
        // Tears down all items, then builds m_nSize fresh ones and lays them out.
        clearItems();
        resetSize();
        m_lstItems = new List<GameObject>();
        size = m_nSize;
        checkItem();
        updateAllItemPlace();
    }

    /// <summary>
    /// Both branches set the same values. m_nSizeRow is onePage divided by lineCount in integer
    /// division, so 28 / 5 gives 5.
    /// </summary>
    public void resetSize()
    {
        if(m_eExtendType == EExtendType.ExtendType_Row)
        {
            m_nSizeColumn = m_nLineCount;
            m_nSizeRow = Mathf.CeilToInt(m_nOnePage / m_nSizeColumn);
        }
        else
        {
            m_nSizeColumn = m_nLineCount;
            m_nSizeRow = Mathf.CeilToInt(m_nOnePage / m_nSizeColumn);
        }
    }

    /// <summary>
    /// Returns the live list, so changes made through it skip layout and pooling.
    /// </summary>
    public List<GameObject> lstItems
    {
        get
        {
            return m_lstItems;
        }
    }

    [ContextMenu("ResetAll")]
    public void resetAll()
    {
        initData();
    }

    [ContextMenu("ResetPlace")]
    public void resetPlace()
    {
        updateAllItemPlace();
    }

    /// <summary>
    /// Expects four values: a key, a 1-based item position and two payload values. For example
    /// {key, 3, a, b} calls refresh(key, {a, b}) on the CRefreshView of item index 2. A wrong
    /// length is ignored, and a position outside 1 to Count is logged.
    /// </summary>
    public void refreshView(object[] arrData)
    {
        // 验证参数
        if (arrData.Length != 4)
        {
            return;
        }
        // 获得参数
        string strKey = System.Convert.ToString(arrData[0]);
        int nCount = System.Convert.ToInt32(arrData[1]);
        object[] arrNewData = new object[2];
        arrNewData[0] = arrData[2];
        arrNewData[1] = arrData[3];

        // 验证参数
        if (nCount <= 0 || m_lstItems.Count < nCount)
        {
            // 打印错误
            DebugConsole.Log("格子位置不正确pos：" + nCount, 1);
            return;
        }
        GameObject ogParent = m_lstItems[nCount - 1];
        CRefreshView cRefreshView = null;
        if (ogParent != null)
        {
            cRefreshView = ogParent.GetComponent<CRefreshView>();
            if (cRefreshView != null)
            {
                cRefreshView.refresh(strKey, arrNewData);
            }
        }
    }
    public string refreshEvent
    {
        get
        {
            return m_strRefreshEvent;
        }
        set
        {
            m_strRefreshEvent = value;
        }
    }

    /// <summary>
    /// Clears first so old items are renamed and pooled under the old file name before the new name
    /// is set.
    /// </summary>
    public void changeLoadFile(string strFile)
    {
        clearItems();

        itemFileName = strFile;
    }

    /// <summary>
    /// Grows or shrinks at the end to exactly count items; an equal count does nothing.
    /// </summary>
    public void addToCount(int count)
    {
        int nLength = count - m_lstItems.Count;
        if (nLength > 0)
        {
            addItemCountEnd(nLength);
        }
        else
        {
            delItemCountEnd(-nLength);
        }
    }

    // 界面隐藏关闭事件处理
    void OnDisable()
    {
        // Hands this grid to the main message handler under C_GRID_DISABLE whenever the component
        // is disabled.
        CMessageTranslator.getInstance().passToMainDirect("C_GRID_DISABLE", this);
    }

    //获得显示出来的行数和列数
    Vector2 getNowRowAndColumn()
    {
        // x is the number of columns in use and y the number of rows. For example, 7 items with 5
        // per line give (5, 2) in row mode and (2, 5) in column mode, and an empty list gives (0,
        // 0). Float division here rounds partial lines up.
        Vector2 v2 = new Vector2(1, 1);

        if (m_eExtendType == EExtendType.ExtendType_Row)
        {
            v2.x = Mathf.Min(m_nLineCount, lstItems.Count);
            v2.y = Mathf.CeilToInt((float)lstItems.Count / (float)m_nSizeColumn);
        }
        else
        {
            v2.x = Mathf.CeilToInt((float)lstItems.Count / (float)m_nSizeColumn);
            v2.y = Mathf.Min(m_nLineCount, lstItems.Count);
        }

        return v2;
    }

    /// <summary>
    /// This moves the grid so the occupied block is centred on centerPlace. For example, 5 columns
    /// of 100 wide with spacing 10 shift x by -275. Each shift goes against the way the items
    /// extend, so rows growing downward move the grid up.
    /// </summary>
    public void center()
    {
        if (isCenter && gameObject != null)
        {
            Vector2 v2 = getNowRowAndColumn();

            float one_x = (float)(centerPlace.x + (xExtendAdd ? -0.5 : 0.5) * v2.x * (spaceRow + m_nItemWidth * m_nScale));
            float two_x = (float)(centerPlace.y + (yExtendAdd ? -0.5 : 0.5) * v2.y * (spaceColumn + m_nItemHeight * m_nScale));

            gameObject.transform.localPosition = new Vector3(one_x, two_x, gameObject.transform.localPosition.z);
        }
    }

    /// <summary>
    /// Sizes the background to the block plus padding: 5 columns of 100 at scale 1, spacing 10 and
    /// padding 8 give a width of 5 * 110 - 10 + 16 = 556. It is placed at the grid's current
    /// position, moved left by padding plus half an item width and up by padding plus half an item
    /// height.
    /// </summary>
    public void updateBackSize()
    {
        if (widgetBack != null && widgetBack.gameObject != null && gameObject != null)
        {
            Vector2 v2 = getNowRowAndColumn();

            int width = (int)(v2.x * (spaceRow + m_nItemWidth * m_nScale) - spaceRow + 2 * backDistance.x);
            int height = (int)(v2.y * (spaceColumn + m_nItemHeight * m_nScale) - spaceColumn + 2 * backDistance.y);
            widgetBack.width = width;
            widgetBack.height = height;

            float one_x = (float)(gameObject.transform.localPosition.x - backDistance.x - 0.5 * m_nItemWidth * m_nScale);
            float two_y = (float)(gameObject.transform.localPosition.y + backDistance.y + 0.5 * m_nItemHeight * m_nScale);

            widgetBack.gameObject.transform.localPosition = new Vector3(one_x, two_y, widgetBack.gameObject.transform.localPosition.z);
        }
    }

    /// <summary>
    /// Lets an attached UIWrapContent re-sort its children after the layout changes.
    /// </summary>
    public void initWrapContent()
    {
        UIWrapContent content = GetComponent<UIWrapContent>();
        if (content != null)
        {
            content.SortBasedOnScrollMovement();
        }
    }

    //更新Grid下所有
    public void updateView() { 
        //添加WrapContent功能,需要重新排序，否则坐标会全重合在一起
        updateBackSize();
        // updateBackSize has already read the grid position before center() moves it.
        center();
        initWrapContent();
    }

    public string className
    {
        get
        {
            return m_className;
        }
        set
        {
            m_className = value;
        }
    }

    //条状列表中的偏移量
    public void onCenter(GameObject centeredObject)
    {
        // Finds the centred item's index and sends m_strCenterEvent with index + 1. m_baseRefresh
        // must be set whenever the event name is not empty.
        if (m_strCenterEvent != string.Empty)
        {
            for (int i = 0; i < m_lstItems.Count; ++i)
            {
                if (m_lstItems[i] == centeredObject)
                {
                    CMessageTranslator.getInstance().sendUIEvent(m_baseRefresh.strViewName, m_strCenterEvent, gameObject.transform, i + 1, 0, sendType.ToString());
                    break;
                }
            }      
        }
    }

    /// <summary>
    /// Takes a 0-based index, and does nothing without a UICenterOnChild or when the index is past
    /// the end.
    /// </summary>
    public void centerIndex(int index)
    {
        if (m_lstItems.Count > index)
        {
            UICenterOnChild child = GetComponent<UICenterOnChild>();
            if (child != null)
            {
                child.CenterOn(m_lstItems[index].transform, true);
            }
        }
    }

    private bool getItemShowState(UIPanel panel, GameObject item)
    {
        return false;
    }

    public void initShowList(UIScrollView scrollView, UIPanel panel)
    {
    }

    Vector4 getPanelShowSize()
    {
        // Maps the panel's world corners into this grid's local space, takes the middle of two
        // opposite corners and extends half the view size plus offsetSize each way. Example:
        // middle (0, -200), view 600 by 800 and offset 100 give x -400 to 400 and y -700 to 300.
        // The result is (xMin, xMax, yMin, yMax), and parentPanel must be set.
        Vector3[] vec3 = parentPanel.worldCorners;
        for (int i = 0; i < 4; i++)
        {
            Vector3 v = vec3[i];

            v = this.transform.InverseTransformPoint(v);

            vec3[i] = v;
        }
        Vector3 tcenter = Vector3.Lerp(vec3[0], vec3[2], 0.5f); 

        float yMax = tcenter.y + parentPanel.GetViewSize().y / 2 + offsetSize;
        float yMin = tcenter.y - parentPanel.GetViewSize().y / 2 - offsetSize;
        float xMax = tcenter.x + parentPanel.GetViewSize().x / 2 + offsetSize;
        float xMin = tcenter.x - parentPanel.GetViewSize().x / 2 - offsetSize;

        return new Vector4(xMin, xMax, yMin, yMax);
    }

    /// <summary>
    /// Last visible bounds in grid space. It is all zero until updateShowList first fills it, and
    /// then only items at coordinate 0 on the scroll axis count as visible.
    /// </summary>
    Vector4 m_vec4PanelShowSize = Vector4.zero;
    private List<GameObject> showingList = new List<GameObject>();
    /// <summary>
    /// Lowest visible index found; 10000 means none found yet.
    /// </summary>
    private int m_showStartIndex = 10000;

    /// <summary>
    /// Compares the item's local y (vertical scrolling) or local x (horizontal scrolling) with the
    /// stored bounds. Outside the bounds the item is deactivated; inside, it is activated, added to
    /// showingList and may lower m_showStartIndex. Other movement types leave the item alone.
    /// </summary>
    private void updateItemActive(int index)
    {
        if (parentPanel == null)
            return;
        if (parentScrollView == null)
        {
            parentScrollView = parentPanel.GetComponent<UIScrollView>();
        }
        if (parentScrollView == null)
            return;
        if (parentScrollView.movement == UIScrollView.Movement.Vertical) //竖直方向滚动
        {
            if (m_vec4PanelShowSize.w < m_lstItems[index].transform.localPosition.y || m_vec4PanelShowSize.z > m_lstItems[index].transform.localPosition.y)
            {
                m_lstItems[index].SetActive(false);
            }
            else
            {
                showingList.Add(m_lstItems[index]);
                m_lstItems[index].SetActive(true);
                if (m_showStartIndex > index)
                    m_showStartIndex = index;
            }
        }
        else if (parentScrollView.movement == UIScrollView.Movement.Horizontal)  //水平方向滚动
        {
            if (m_vec4PanelShowSize.y < m_lstItems[index].transform.localPosition.x || m_vec4PanelShowSize.x > m_lstItems[index].transform.localPosition.x)
            {
                m_lstItems[index].SetActive(false);
            }
            else
            {
                m_lstItems[index].SetActive(true);
                showingList.Add(m_lstItems[index]);
                if (m_showStartIndex > index)
                    m_showStartIndex = index;
            }
        }
    } 

    /// <summary>
    /// Resets culling to the first page: previously shown items are hidden, the first onePage + 1
    /// items are activated and the rest deactivated, and the window becomes 0 to onePage. Null
    /// entries are logged and skipped.
    /// </summary>
    public void showCountSizeList()
    {
        if (m_lstItems != null && m_lstItems.Count > 0)
        {
            if (parentPanel == null)
                return;
            if (parentScrollView == null)
            {
                parentScrollView = parentPanel.GetComponent<UIScrollView>();
            }
            if (parentScrollView == null)
                return;
            if (showingList != null)
            {
                for (int i = 0; i < showingList.Count; i++)
                {
                    if (showingList[i] == null)
                    {
                        DebugConsole.LogError("showCountSizeList showingList gameObject_name = " + gameObject.name + "  i = " + i + "  count = " + showingList.Count, 2, string.Empty, string.Empty);
                        continue;
                    }
                    showingList[i].SetActive(false);
                }
                showingList.Clear();
            }
            int minShow = Mathf.Min(m_lstItems.Count, onePage + 1);
            for (int i = 0; i < minShow; i++) //开始只显示前几个
            {
                if (m_lstItems[i] == null)
                {
                    DebugConsole.LogError("showCountSizeList gameObject_name = " + gameObject.name + "  i = " + i + "  count = " + m_lstItems.Count, 2, string.Empty, string.Empty);
                    continue;
                }
                m_lstItems[i].SetActive(true);
            }
            for (int i = minShow; i < m_lstItems.Count; i++)
            {
                if (m_lstItems[i] == null)
                {
                    DebugConsole.LogError("showCountSizeList gameObject_name = " + gameObject.name + "  i = " + i + "  count = " + m_lstItems.Count, 2, string.Empty, string.Empty);
                    continue;
                }
                m_lstItems[i].SetActive(false);
            }
            m_showStartIndex = 0;
            m_showEndIndex = onePage;
            
        }
        
    }

    public int offsetForRow = 3;
    /// <summary>
    /// Set by updateShowList to the lowest visible index plus the number of visible items.
    /// </summary>
    private int m_showEndIndex = 0;

    /// <summary>
    /// Re-culls only a window around the last visible range, padded by three lines each way and at
    /// least onePage long, then records the new range. Items outside the window keep their active
    /// state.
    /// </summary>
    public void updateShowList()
    {
        if (parentPanel == null)
            return;
        if (parentScrollView == null)
        {
            parentScrollView = parentPanel.GetComponent<UIScrollView>();
        }

        //得到m_showStartIndex 和 m_showEndIndex
        int offset = 3 * m_nLineCount;
        // Example: 5 per line, start 20, end 48 and 100 items scan 5 to 63. If nothing was visible
        // on the last pass, start is 10000, and for a list shorter than that the window start
        // passes the end and falls back to 0, so the whole list is scanned.
        int showStart = Mathf.Max(m_showStartIndex - offset, 0);
        int showEnd = Mathf.Max(m_showEndIndex + offset, onePage);
        showEnd = Mathf.Min(m_lstItems.Count, showEnd);
        if (showStart >= showEnd)
        {
            showStart = 0;  
        }
        showingList.Clear();
        m_vec4PanelShowSize = getPanelShowSize();
        m_showStartIndex = 10000;
        for (int i = showStart; i < showEnd; i++)
        {
            updateItemActive(i);
        }
        // Treats the visible items as one run starting at the lowest visible index.
        m_showEndIndex = m_showStartIndex + showingList.Count;  
        
    }
}
