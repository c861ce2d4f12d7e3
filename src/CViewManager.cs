/*
 * Streams scene objects in and out depending on the camera view. Each BaseViewObject stores a
 * prefab name, a saved transform and a ground-plane footprint. CViewManager is a lazily created
 * singleton that periodically tests those footprints against the main camera and asks each entry
 * to load or release its instance. GenerateViewObjectList builds the footprints from child meshes
 * into a SceneOcclusionGroup, whose copied list is later installed with setOcclusionViewList.
 * Loading goes through CResourceManager asynchronously, and a release hands instances back to it,
 * including loads that finish after the release.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class BaseViewObject
{
    public string objectName;

    /// <summary>
    /// Footprint corners in world space at y = 0, as built by createViewNode: vp_left is (minX,
    /// minZ), vp_down is (minX, maxZ), vp_right is (maxX, maxZ) and vp_up is (maxX, minZ). The
    /// tests in CViewManager rely on this layout.
    /// </summary>
    public Vector3 vp_left;
    public Vector3 vp_right;
    public Vector3 vp_up;
    public Vector3 vp_down;
    /// <summary>
    /// Saved transform that is applied to the loaded instance. vp_center is the object's position
    /// with y set to 0, not the middle of the footprint.
    /// </summary>
    public Vector3 vp_euler;
    public Vector3 vp_position;
    public Vector3 vp_scale;
    public Vector3 vp_center;

    /// <summary>
    /// check_Corner_Collider sets these for corners found inside the view angle. reset_bvp clears
    /// them before each corner test.
    /// </summary>
    public bool bvp_left;
    public bool bvp_right;
    public bool bvp_up;
    public bool bvp_down;

    /// <summary>
    /// True while an asynchronous load is pending, so createViewObject does not start a second
    /// request.
    /// </summary>
    bool lock_load;

    /// <summary>
    /// Set by release, so a load that completes afterwards gives its object back instead of showing
    /// it.
    /// </summary>
    private bool is_release;
    private GameObject viewObject;

    public bool  objectExist
    {
        get
        {
            if (viewObject != null)
            {
                return true;
            }

            return false;
        }
    }

    /// <summary>
    /// Copies the layout and transform with cleared flags and load state. The GameObject reference
    /// is shared, not duplicated.
    /// </summary>
    public BaseViewObject copy()
    {
        BaseViewObject vo = new BaseViewObject();

        vo.objectName = objectName;

        vo.vp_left = this.vp_left;
        vo.vp_right = this.vp_right;
        vo.vp_up = this.vp_up;
        vo.vp_down = this.vp_down;
        vo.vp_euler = this.vp_euler;
        vo.vp_position = this.vp_position;
        vo.vp_scale = this.vp_scale;
        vo.vp_center = this.vp_center;
        vo.bvp_left = false;
        vo.bvp_right = false;
        vo.bvp_up = false;
        vo.bvp_down = false;

        vo.lock_load = false;

        vo.viewObject = viewObject;
        vo.is_release = false;
        return vo;
    }

    public void reset_bvp()
    {
        bvp_left = false;
        bvp_right = false;
        bvp_up = false;
        bvp_down = false;
    }

    /// <summary>
    /// Called when loadAsyn finishes. A null asset.data attaches nothing. lock_load is cleared in
    /// every case, so a later pass can retry.
    /// </summary>
    void callback_objectLoaded(object param)
    {
        AssetInfo asset = (AssetInfo)param;
        if (asset.data != null)
        {
            GameObject loadobj;
            loadobj = asset.data as GameObject;
            if (is_release)
            {
                CResourceManager.getInstance().recoverObject(loadobj);
            }
            else
            {
                viewObject = loadobj;
                // Parents the instance under the manager, then applies the saved world position,
                // rotation and local scale.
                viewObject.transform.parent = CViewManager.getInstance().transform;
                viewObject.transform.position = vp_position;
                viewObject.transform.eulerAngles = vp_euler;
                viewObject.transform.localScale = vp_scale;
            }
        }
        lock_load = false;
    }

    /// <summary>
    /// Joins entries 0 and 1 returned by CDataTranslator.StringToCountArray with an underscore.
    /// </summary>
    string getSceneName(string sceneObjectName)
    {
        var strs = CDataTranslator.StringToCountArray(sceneObjectName, 2, '_');
        return string.Format("{0}_{1}", strs[0], strs[1]);
    }

    public void createViewObject()
    {
        // If a load is still pending after release, calls here are skipped until the callback has
        // recovered that object; a later pass then loads it again.
        if (viewObject == null && !lock_load)
        {
            lock_load = true;
            is_release = false;
            CResourceManager.getInstance().loadAsyn(objectName, new EVENT_ELEMENT(callback_objectLoaded));
        }
    }

    /// <summary>
    /// Marks the entry as released even when nothing is attached, so any pending load is recovered
    /// on arrival.
    /// </summary>
    public void release()
    {
        if (viewObject != null)
        {
            CResourceManager.getInstance().recoverObject(viewObject);
            
        }
        viewObject = null;
        is_release = true;
    }



}

/// <summary>
/// Singleton that owns the active entry list and decides, from the main camera, which entries to
/// load or release.
/// </summary>
public class CViewManager : MonoBehaviour
{
    /// <summary>
    /// When false, udpateView returns at once and instances keep their current state.
    /// </summary>
    public bool isActive = true;
    public Vector3 offset_cam_pos = Vector3.zero;
    public int viewLevel = 3;

    /// <summary>
    /// Half-width along x and length toward -z of the rectangle built around the camera's ground
    /// position.
    /// </summary>
    Vector2 view_rect_size = new Vector2(5, 16);
    /// <summary>
    /// Stored as (maxX, minX, maxZ, minZ), the order check_point_in_Rect expects. It is rebuilt on
    /// each check_viewObject_Collider call.
    /// </summary>
    Vector4 m_view_rect_range;
    /// <summary>
    /// Kept in step with half_angle_range and max_dot_value by the viewRange setter. The default of
    /// 120 gives a half angle of 60 and a cosine of 0.5, matching their initial values.
    /// </summary>
    private float m_view_range = 120;
    private float half_angle_range = 60;
    private float max_dot_value = 0.5f;
    /// <summary>
    /// Frames between visibility passes.
    /// </summary>
    private float m_update_rate = 45;
    /// <summary>
    /// Viewport bounds used by the corner test. The range 0 to 1 covers the screen.
    /// </summary>
    private float m_max_viewPort = 1;
    private float m_min_viewPort;

    static CViewManager g_instance;

    List<BaseViewObject> m_lstViewObject = new List<BaseViewObject>();

    //当前摄像机
    protected Transform m_view;
    /// <summary>
    /// Camera position plus offset_cam_pos with y = 0. It is refreshed for each tested entry and
    /// read by the later tests.
    /// </summary>
    protected Vector3 m_viewPos;
    protected Camera m_viewCam;

    public void setActive(bool active)
    {
        isActive = active;
    }

    public void set_ViewRectSize(float width,float length)
    {
        view_rect_size.x = width;
        view_rect_size.y = length;
    }

    /// <summary>
    /// Example: a factor of 0.2 gives bounds from -0.2 to 1.2, which accepts corners up to a fifth
    /// of the screen beyond each edge.
    /// </summary>
    public void setOffsetViewFactor(float val)
    {
        m_min_viewPort = -val;
        m_max_viewPort = 1 + val;
    }

    public void setUpdateRate(float rate)
    {
        m_update_rate = rate;
    }

    /// <summary>
    /// Only angles strictly between 1 and 180 are accepted. This keeps max_dot_value positive, so
    /// points beside or behind the camera are rejected.
    /// </summary>
    public void setViewAngleRange(float angle)
    {
        if (angle > 1 && angle < 180)
        {
            viewRange = angle;
        }
    }

    /// <summary>
    /// Example: setting 90 gives a half angle of 45 and max_dot_value of about 0.707. The setter
    /// itself does no range check.
    /// </summary>
    public float viewRange
    {
        get
        {
            return m_view_range;
        }
        set
        {
            m_view_range = value;
            half_angle_range = m_view_range / 2;
            max_dot_value = Mathf.Cos(half_angle_range * Mathf.Deg2Rad);
        }

    }


    /// <summary>
    /// On first use, creates a GameObject, passes it to CRoot.AddChild and adds this component to
    /// it.
    /// </summary>
    public static CViewManager getInstance()
    {
        if (g_instance == null)
        {
            GameObject obj = new GameObject("CViewManager");
            CRoot.AddChild(obj);
            g_instance = obj.AddComponent<CViewManager>();
        }

        return g_instance;
    }

    /// <summary>
    /// Passing the current list does nothing, which keeps its instances loaded. A null list is
    /// accepted and pauses passes until another list is set.
    /// </summary>
    public void setOcclusionViewList(List<BaseViewObject> viewlst)
    {
        if (viewlst == m_lstViewObject)
        {
            return;
        }

        // A previous list that is empty is simply replaced.
        if (m_lstViewObject != null && m_lstViewObject.Count > 0)
        {
            for (int i = 0; i < m_lstViewObject.Count; i++)
            {
                m_lstViewObject[i].release();
            }
            m_lstViewObject.Clear();
            m_lstViewObject = null;
        }
        m_lstViewObject = viewlst;
    }

    /// <summary>
    /// After this, a list must be installed again before addViewObject or findViewObject can be
    /// used.
    /// </summary>
    public void clearOcclusionViewList()
    {
        if (m_lstViewObject == null)
        {
            return;
        }
        for (int i = 0; i < m_lstViewObject.Count; i++)
        {
            m_lstViewObject[i].release();
        }
        m_lstViewObject.Clear();
        m_lstViewObject = null;
    }

    public void addViewObject(BaseViewObject baseView)
    {
        if (baseView != null)
        {
            m_lstViewObject.Add(baseView);
        }
    }

    /// <summary>
    /// Linear search where the first name match wins, so later entries with a duplicate name are
    /// not found.
    /// </summary>
    public BaseViewObject findViewObject(string strName)
    {
        for (int i = 0; i < m_lstViewObject.Count; i++)
        {
            if (m_lstViewObject[i].objectName == strName)
            {
                return m_lstViewObject[i];
            }
        }
        return null;
    }

    public void removeViewObject(string strName)
    {
        BaseViewObject viewObject = findViewObject(strName);
        if (viewObject != null)
        {
            viewObject.release();
            m_lstViewObject.Remove(viewObject);
        }
    }

    /// <summary>
    /// Keeps the entries, so the next pass reloads the ones still in view.
    /// </summary>
    public void clearView()
    {
        for (int i = 0; i < m_lstViewObject.Count; i++)
        {
            m_lstViewObject[i].release();
        }
    }

    void udpateView()
    {
        if (!isActive || m_lstViewObject == null)
        {
            return;
        }
        // Example: with a rate of 45, passes run on frames 45, 90, 135 and so on.
        if (Time.frameCount % m_update_rate == 0)
        {
            for (int i = 0; i < m_lstViewObject.Count; i++)
            {
                // Entries that fail the test are released, even if their load is still pending.
                if (check_viewObject_Collider(m_lstViewObject[i]))
                {
                    m_lstViewObject[i].createViewObject();
                }
                else
                {
                    m_lstViewObject[i].release();
                }
            }
        }
    }

    /// <summary>
    /// m_viewPos and m_view_rect_range must be set first because every test below reads them. The
    /// overlap tests run first. The cone test then requires the center inside the view angle and
    /// one corner both inside the angle and on the viewport.
    /// </summary>
    bool check_viewObject_Collider(BaseViewObject viewObject)
    {
        m_viewPos = m_view.position + offset_cam_pos;
        m_viewPos.y = 0;
        // Example: with the camera at ground position (10, 20) and a size of (5, 16), the
        // rectangle spans x from 5 to 15 and z from 4 to 20.
        m_view_rect_range = new Vector4(m_viewPos.x + view_rect_size.x, m_viewPos.x - view_rect_size.x, m_viewPos.z, m_viewPos.z - view_rect_size.y);
        if (check_AABB_Collider(viewObject))
        {
            return true;
        }
        if (check_viewObj_AABB_Collider(viewObject))
        {
            return true;
        }
        if (check_viewCam_AABB_Collider(viewObject))
        {
            return true;
        }
        if (check_Center_Collider(viewObject))
        {
            return check_Corner_Collider(viewObject);
        }
        return false;
    }

    /// <summary>
    /// Example: a threshold of 0.5 accepts points within 60 degrees either side of forward.
    /// Identical points normalize to a zero vector, giving a dot of 0, which fails any positive
    /// threshold.
    /// </summary>
    bool check_pointInRange(Vector3 from, Vector3 to, Vector3 forward, float max_value, BaseViewObject viewObj = null)
    {
        Vector3 dir = Vector3.Normalize(to - from);
        float dot = Vector3.Dot(forward, dir);
        if (dot > max_value)
        {
            return true;
        }
        return false;
    }

    Vector3 getViewForward()
    {
        // Flattened onto the ground plane so camera pitch does not affect the horizontal angle
        // test.
        Vector3 viewForward = m_view.forward;
        viewForward.y = 0;
        viewForward.Normalize();
        return viewForward;
    }

    bool check_AABB_Collider(BaseViewObject viewObject)
    {
        // True when the camera's ground position lies strictly inside the footprint. Here vp_up.z
        // is minZ, vp_down.z is maxZ, vp_up.x is maxX and vp_down.x is minX.
        if (viewObject.vp_up.z < m_viewPos.z && viewObject.vp_down.z > m_viewPos.z && viewObject.vp_up.x > m_viewPos.x && viewObject.vp_down.x < m_viewPos.x)
        {
            return true;
        }

        return false;
    }

    bool check_point_in_Rect(Vector3 point, Vector4 rect)
    {
        // Points lying exactly on an edge count as outside.
        if (point.x < rect.x && point.x > rect.y && point.z < rect.z && point.z > rect.w)
        {
            return true;
        }
        return false;
    }

    bool check_viewCam_AABB_Collider(BaseViewObject viewObject)
    {
        // Tests whether the object's center or any of its four corners lies inside the camera
        // rectangle.
        if (check_point_in_Rect(viewObject.vp_center, m_view_rect_range) || check_point_in_Rect(viewObject.vp_left, m_view_rect_range) || check_point_in_Rect(viewObject.vp_right, m_view_rect_range) || check_point_in_Rect(viewObject.vp_up, m_view_rect_range) || check_point_in_Rect(viewObject.vp_down, m_view_rect_range))
        {
            return true;
        }
        return false;
    }

    bool check_viewObj_AABB_Collider(BaseViewObject viewObject)
    {
        // Tests whether a corner of the camera rectangle lies inside the footprint, rearranged
        // into the same (maxX, minX, maxZ, minZ) order. This covers objects that enclose part of
        // the rectangle.
        Vector3 cam_v_1 = new Vector3(m_view_rect_range.x, 0, m_view_rect_range.z);
        Vector3 cam_v_2 = new Vector3(m_view_rect_range.x, 0, m_view_rect_range.w);
        Vector3 cam_v_3 = new Vector3(m_view_rect_range.y, 0, m_view_rect_range.z);
        Vector3 cam_v_4 = new Vector3(m_view_rect_range.y, 0, m_view_rect_range.w);
        Vector4 obj_v_rect = new Vector4(viewObject.vp_right.x, viewObject.vp_left.x, viewObject.vp_down.z, viewObject.vp_up.z);
        if (check_point_in_Rect(cam_v_1, obj_v_rect) || check_point_in_Rect(cam_v_2, obj_v_rect) || check_point_in_Rect(cam_v_3, obj_v_rect) || check_point_in_Rect(cam_v_4, obj_v_rect))
        {
            return true;
        }
        return false;
    }

    bool check_Center_Collider(BaseViewObject viewObject)
    {
        if (viewObject != null)
        {
            if (check_pointInRange(m_viewPos, viewObject.vp_center, getViewForward(), max_dot_value, viewObject))
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Tests the corners in the order down, right, up, left and returns at the first one inside
    /// both the angle and the viewport bounds; flags for corners after it stay false. Requires
    /// m_viewCam.
    /// </summary>
    bool check_Corner_Collider(BaseViewObject viewObject)
    {
        if (viewObject != null)
        {
            viewObject.reset_bvp();
            if (check_pointInRange(m_viewPos, viewObject.vp_down, getViewForward(), max_dot_value))
            {
                viewObject.bvp_down = true;
                if (check_viewPort_Collider(m_viewCam, viewObject.vp_down))
                {
                    return true;
                }
            }
            if (check_pointInRange(m_viewPos, viewObject.vp_right, getViewForward(), max_dot_value))
            {
                viewObject.bvp_right = true;
                if (check_viewPort_Collider(m_viewCam, viewObject.vp_right))
                {
                    return true;
                }
            }
            if (check_pointInRange(m_viewPos, viewObject.vp_up, getViewForward(), max_dot_value))
            {
                viewObject.bvp_up = true;
                if (check_viewPort_Collider(m_viewCam, viewObject.vp_up))
                {
                    return true;
                }
            }
            if (check_pointInRange(m_viewPos, viewObject.vp_left, getViewForward(), max_dot_value))
            {
                viewObject.bvp_left = true;
                if (check_viewPort_Collider(m_viewCam, viewObject.vp_left))
                {
                    return true;
                }
            }
        }
        return false;
    }

    bool check_viewPort_Collider(Camera cam, Vector3 point)
    {
        // Only the viewport x and y are compared against the bounds.
        Vector3 m_viewPortPos = cam.WorldToViewportPoint(point);
        if (m_viewPortPos.x < m_min_viewPort || m_viewPortPos.x > m_max_viewPort || m_viewPortPos.y < m_min_viewPort || m_viewPortPos.y > m_max_viewPort)
        {
            return false;
        }

        return true;
    }

    // Update is called once per frame
    void Update()
    {
        // the camera goes with its scene: take the main camera of the scene now loaded
        if (m_viewCam == null && Camera.main != null)
        {
            // The transform supplies position and forward for the tests; the Camera supplies the
            // viewport projection.
            m_view = Camera.main.transform;
            m_viewCam = Camera.main;
        }
        udpateView();
    }

    //创建一个视口物体节点
    public static BaseViewObject createViewNode(GameObject Obj, MeshFilter[] filter, Matrix4x4 matrix)
    {
        // Returns null when there are no filters. Otherwise filter[0] needs a mesh with at least
        // one vertex, because it seeds the extremes, even though later null meshes are skipped.
        if (filter == null || filter.Length <= 0)
        {
            return null;
        }

        BaseViewObject viewObject = new BaseViewObject();
        viewObject.objectName = Obj.name;
        viewObject.vp_position = Obj.transform.position;
        viewObject.vp_center = new Vector3(Obj.transform.position.x, 0, Obj.transform.position.z);
        viewObject.vp_scale = Obj.transform.localScale;
        viewObject.vp_euler = Obj.transform.eulerAngles;

        Vector3 origin = Obj.transform.position;
        viewObject.vp_down = viewObject.vp_up = viewObject.vp_right = viewObject.vp_left = filter[0].transform.localToWorldMatrix.MultiplyPoint3x4(filter[0].sharedMesh.vertices[0]) - origin;

        for (int i = 0; i < filter.Length; i++)
        {
            if (filter[i].sharedMesh == null)
            {
                continue;
            }

            var localToWorld = filter[i].transform.localToWorldMatrix;
            var nVertexCount = filter[i].sharedMesh.vertexCount;
            var nVertexes = filter[i].sharedMesh.vertices;

            for (int j = 0; j < nVertexCount; j++)
            {
                // Relative to the object's position, which is added after the loop; a child mesh
                // keeps its own offset from the root.
                var vLocalPoint = localToWorld.MultiplyPoint3x4(nVertexes[j]) - origin;

                // vp_left keeps the minimum x, vp_right the maximum x, vp_up the minimum z and
                // vp_down the maximum z.
                if (viewObject.vp_left.x > vLocalPoint.x)
                {
                    viewObject.vp_left = vLocalPoint;
                }
                if (viewObject.vp_right.x < vLocalPoint.x)
                {
                    viewObject.vp_right = vLocalPoint;
                }
                if (viewObject.vp_up.z > vLocalPoint.z)
                {
                    viewObject.vp_up = vLocalPoint;
                }
                if (viewObject.vp_down.z < vLocalPoint.z)
                {
                    viewObject.vp_down = vLocalPoint;
                }
            }
        }

        float xl = viewObject.vp_left.x;
        float xr = viewObject.vp_right.x;
        float zu = viewObject.vp_up.z;
        float zd = viewObject.vp_down.z;


        // Example: an object at (100, 0, 50) with relative x from -2 to 3 and z from -1 to 4 ends
        // with vp_left (98, 0, 49), vp_down (98, 0, 54), vp_right (103, 0, 54) and vp_up (103, 0,
        // 49).
        viewObject.vp_left = new Vector3(xl, 0, zu);
        viewObject.vp_down = new Vector3(xl, 0, zd);
        viewObject.vp_right = new Vector3(xr, 0, zd);
        viewObject.vp_up = new Vector3(xr, 0, zu);

        viewObject.vp_right += new Vector3(Obj.transform.position.x, 0, Obj.transform.position.z);
        viewObject.vp_left += new Vector3(Obj.transform.position.x, 0, Obj.transform.position.z);
        viewObject.vp_down += new Vector3(Obj.transform.position.x, 0, Obj.transform.position.z);
        viewObject.vp_up += new Vector3(Obj.transform.position.x, 0, Obj.transform.position.z);

        return viewObject;
    }

    /// <summary>  
    /// 生成所有静态场景物体的Bound  
    /// 只需生成一次，之后就忽略了。  
    /// 建议在编辑器加载完场景时调用此函数，生成列表。以便从此以后，使用序列化过的列表即可。  
    /// </summary>  
    public static void GenerateViewObjectList(Transform root)
    {
        if (root == null)
        {
            return;
        }

        // The list is stored on this component on root.
        SceneOcclusionGroup occlusionGroup = root.gameObject.GetComponent<SceneOcclusionGroup>();
        if (occlusionGroup == null)
        {
            occlusionGroup = root.gameObject.AddComponent<SceneOcclusionGroup>();
        }


        //获得场景中所有<静态物体>  
        List<GameObject> allMeshList = new List<GameObject>();//物体列表  

        // With no children, the stored list is left unchanged.
        if (root.childCount == 0)
        {
            return;
        }

        for (int i = 0; i < root.childCount; i++)
        {
            allMeshList.Add(root.GetChild(i).gameObject);
        }

        occlusionGroup.m_lstViewObject.Clear();

        for (int i = 0; i < allMeshList.Count; i++)//遍历每个物体，获得其相关meshfilter  
        {
            // Each direct child becomes one entry, covering meshes anywhere below it, inactive
            // ones included. A child without a MeshFilter adds a null entry.
            MeshFilter[] filter = allMeshList[i].GetComponentsInChildren<MeshFilter>(true);
            occlusionGroup.m_lstViewObject.Add(createViewNode(allMeshList[i], filter, allMeshList[i].transform.localToWorldMatrix));
        }
    }

}
