/*
 * Central UI registry. Static dictionaries hold the open views by name and the loaded atlases by
 * name, and a lazily built shared instance binds NGUI to the scene's "UI Root" object and records
 * the screen size. Event and input requests are routed by view name to the registered view, and
 * names with no entry are ignored. Positioning helpers convert bottom-left screen points into a
 * centre-origin UI space using NGUI's stored widget size and scale. onUpdate and onLateUpdate
 * together raise NGUITools.resize for the single frame in which a screen size change is applied.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class CMonUIManager : IUIEventTranslator
{
    private static CMonUIManager _instance;    
    public static  Dictionary<string, UIAtlas> m_dicUIAtlasSet = new Dictionary<string, UIAtlas>();
    public GameObject m_goRoot;
    // all UIViews
    public static Dictionary<string, CMonViewBase> m_dicViewBase = new Dictionary<string, CMonViewBase>();
    public static int ScreenWidth = 0;
    public static int ScreenHeight = 0;
	public CMonUIManager()
	{
	}
    
    /// <summary>
    /// The instance is initialised and face data loaded only on first access; after release the
    /// next call builds everything again, including new empty dictionaries.
    /// </summary>
    public static CMonUIManager getInstance()
    {
        if (_instance == null)
        {
            _instance = new CMonUIManager();
            _instance.init();
            // init face pag
            CFaceManager.getInstance().initFace();
        }
        return _instance;
    }
    
    public static CMonViewBase GetViewBase(string viewName)
    {
        if(m_dicViewBase.ContainsKey(viewName))
        {
            return m_dicViewBase[viewName];
        }
        return null;
    }

    public static void AddViewBase(string view_name, CMonViewBase viewBase)
    {
        // A name that is already registered keeps its first view, and the new one is dropped
        // without notice.
        if (!m_dicViewBase.ContainsKey(view_name))
        {
            m_dicViewBase.Add(view_name, viewBase);
        }
    }
    public static void RemoveViewBase(string view_name)
    {
        if (m_dicViewBase.ContainsKey(view_name))
        {
            m_dicViewBase.Remove(view_name);
        }
    }
    public static void ForeachViewBases(EVENT_ELEMENT LoopCall)
    {
        foreach (CMonViewBase v in m_dicViewBase.Values)
        {
            if (LoopCall != null)
            {
                LoopCall(v);
            }
        }
    }
    /// <summary>
    /// Returns a cached atlas, or loads the bundle at the UI path for this name and takes the
    /// UIAtlas from the GameObject asset of the same name. Only successful loads are cached, so a
    /// missing atlas is retried on every call; a bundle lacking that asset or component returns
    /// null without logging.
    /// </summary>
    public UIAtlas getAtlas(string atlasName)
    {
        //asset is exist
        if (m_dicUIAtlasSet.ContainsKey(atlasName))
            return m_dicUIAtlasSet[atlasName];

        //asset is not exist,make it
        UIAtlas atlas = null;
        string AtlasBundlePath = GlobalPath.PATH_UI + "/" + atlasName +GlobalPath.Extension;
        AssetBundle assetbundle = CResourceManager.getInstance().loadAssetBundleAtPath(AtlasBundlePath, false);
        if (assetbundle != null)
        {
            GameObject obj = (GameObject)assetbundle.LoadAsset(atlasName, typeof(GameObject));
            if (obj != null)
            {
                atlas = obj.GetComponent<UIAtlas>();
                if (atlas != null)
                {
                    m_dicUIAtlasSet.Add(atlasName, atlas);
                }
            }
        }
        else
            Debug.LogError("No such atlas name:" + atlasName);
        return atlas;
    }
    public void setAtlas(UIAtlas _atlas)
    {
        if (_atlas != null)
        {
            // Keyed by the atlas object's name; an atlas already stored under that name is kept.
            if (!m_dicUIAtlasSet.ContainsKey(_atlas.name))
                m_dicUIAtlasSet.Add(_atlas.name, _atlas);
        }

    }

    //-----------------------------------------------------------------
    // private function 
    //-----------------------------------------------------------------
    private void init()
    {
        // Replacing the static dictionaries here discards anything registered before the instance
        // existed.
        m_dicViewBase = new Dictionary<string, CMonViewBase>();
        m_dicUIAtlasSet = new Dictionary<string, UIAtlas>();
        // Needs a scene object named "UI Root" carrying UIPanel and UIRoot; NGUITools reads both
        // through these static fields.
        m_goRoot = GameObject.Find("UI Root");
        NGUITools.RootPanel = m_goRoot.GetComponent<UIPanel>();
        NGUITools.MyUIRoot = m_goRoot.GetComponent<UIRoot>();
        ScreenHeight = Screen.height;
        ScreenWidth = Screen.width;
    }

    public GameObject copyUI(GameObject target)
    {
        GameObject balanceObj = GameObject.Instantiate(target) as GameObject;
        // The copy is given the source's world position and rotation explicitly.
        balanceObj.transform.position = target.transform.position;
        balanceObj.transform.eulerAngles = target.transform.eulerAngles;
        return balanceObj;
    }
    public void destoryGridItem(GameObject gameobject)
    {
        // Inactive children are included, so hidden grids are cleared too.
        CMonGrid[] t_arrayGrid = gameobject.transform.GetComponentsInChildren<CMonGrid>(true);
        for (int item_grid = 0; item_grid < t_arrayGrid.Length; item_grid++)
        {
            t_arrayGrid[item_grid].clearItems();
        }
    }
    public void sendEvent(string strViewName , string strEvent , Transform transformTar , object param ,  int pos = 0, string sendType = "NET")
    {
        if (m_dicViewBase.ContainsKey(strViewName))
        {
            CMonViewBase t_ViewBase = m_dicViewBase[strViewName];
            if (t_ViewBase != null)
                t_ViewBase.sendEvent(strEvent, transformTar, param, pos, sendType);
        }
    }
    public void updateUIInputByUser(string strViewName, IUpdateControl updateTarget, object objValue)
    {
        if (m_dicViewBase.ContainsKey(strViewName))
        {
            CMonViewBase t_ViewBase = m_dicViewBase[strViewName];
            if (t_ViewBase != null)
                t_ViewBase.updateUIInputByUser(updateTarget, objValue);
        }
    }
    //UIpoint是以屏幕中心为原点的坐标系上的一个点，根据点的屏幕原始坐标算出该点的以屏幕中心为原点的坐标系中的坐标， 
    //由于手机只支持ios， android 两种分辨率的系统，这个函数在某些尺寸的设备上可能会出现误差，算出的坐标与理论坐标有偏差
    public Vector3 ScreenPointToPositionPoint(Vector3 screenPoint)
    {
        // Example: with a widget screen width of 1280, a scale of 1 and a screen x of 0, the x
        // result is -640 + 0 + 20 = -620; y follows the same form, and z passes through unchanged.
        return new Vector3((float)(-0.5 * NGUITools.WidgetScreenSize.x + screenPoint.x * NGUITools.ScreenHeightScale + 20), (float)(-0.5 * NGUITools.WidgetScreenSize.y + screenPoint.y * NGUITools.ScreenHeightScale + 20), screenPoint.z);
    }
    public Vector3 GetShowPlace(float tp1, float tp2, float tp3, float ts1, float ts2, float d1, float d2)
    {
        return GetShowPlace(new Vector3(tp1, tp2, tp3), new Vector2(ts1, ts2), new Vector2(d1, d2));
    }
    /// <summary>
    /// UI是以其中心点为UI位置进行定位
    /// </summary>
    /// <param name="targetScreenPosition"> 一个笔直原点在屏幕左下角的坐标系，代表ui应该显示的位置屏幕坐标系中的屏幕坐标 </param>
    /// <param name="targetSize"> 一个矩阵，代表ui的大小 </param>
    /// <param name="distance">一个矩形，代表ui和 “targetScreenPosition” 代表的位置的隔值 </param>
    /// <returns></returns>
    public Vector3 GetShowPlace(Vector3 targetScreenPosition, Vector2 targetSize, Vector2 distance)
    {
        //先将给定屏幕坐标转换成以屏幕中心为原点的坐标系上的一个点
        Vector3 basePoint = ScreenPointToPositionPoint(targetScreenPosition);
        //屏幕坐标转换为nguiworld坐标
        //缩放比 = 屏幕长度/游戏分辨率长度
        //NGUIWorld = 屏幕长度/缩放比
        Vector2 ModelSize = new Vector2(targetSize.x / NGUITools.ScreenHeightScale, targetSize.y / NGUITools.ScreenHeightScale);
        Vector2 Distance = new Vector2(distance.x / NGUITools.ScreenHeightScale, distance.y / NGUITools.ScreenHeightScale);
        Vector3 ShowPlace = Vector3.zero;
        //右方给定位置是否溢出
        if (targetScreenPosition.x + ModelSize.x + Distance.x > ScreenWidth)
        {
            ShowPlace.x = targetScreenPosition.x - ModelSize.x - Distance.x;
        }
        else
        {
            ShowPlace.x = targetScreenPosition.x + Distance.x;
        }
        //上方给定位置是否溢出
        if (targetScreenPosition.y - ModelSize.y - Distance.y < 0)
        {
            ShowPlace.y = targetScreenPosition.y + Distance.y + ModelSize.y;
        }
        else
        {
            ShowPlace.y = targetScreenPosition.y - Distance.y;
        }
        //转换显示位置
        ShowPlace = ScreenPointToPositionPoint(ShowPlace);
        return ShowPlace;
    }

    //Release Memory
    public void release()//release the memery
    {
        // Nulling the instance means the next getInstance runs init again.
        _instance = null;
        if (m_dicViewBase != null)
            m_dicViewBase.Clear();
        if (m_dicUIAtlasSet != null)
            m_dicUIAtlasSet.Clear();
    }
    
    public void SaveFile(string strValue, string strFileName)
    {
        // Save file path
        string allPath = Application.dataPath + "/"+strFileName+".lua";
        // Appends to the file instead of overwriting it, so calling again with the same name adds
        // more text. The writer encodes the string as GBK.
        StreamWriter sw = new StreamWriter(allPath, true, System.Text.Encoding.GetEncoding("GBK"));
        sw.Write(strValue);
        sw.Flush();
        sw.Close();
    }

    // call on update
    public void onUpdate()
    {
        //to deal with display device changed
        //we must reset somethings when the changes occur in our game
        //so , we add code to detect the changes in here.
        if (ScreenHeight != Screen.height || ScreenWidth != Screen.width)
        {
            //if MyUIRoot is exist , we must call the function to set some value of changes
            if (NGUITools.MyUIRoot != null)
            {
                // The stored sizes are updated only when MyUIRoot exists, so without it the
                // mismatch is detected again on every frame.
                NGUITools.MyUIRoot.SaveWidgetScreenSize();
                ScreenHeight = Screen.height;
                ScreenWidth = Screen.width;
                NGUITools.resize = true;
            }
            
        }
    }

    public void onLateUpdate()
    {
        // Clearing here limits the resize flag to the frame in which it was set, between onUpdate
        // and this call.
        NGUITools.resize = false;
    }

}
