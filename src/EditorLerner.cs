/*
 * Lets the user drag an object between numbered node children of this transform and reports each
 * move. Start collects the node children and picks a camera. Each frame, updateRayTrigger grabs
 * the object held by a touched node. updateDrag then makes it follow the finger and, on release,
 * sends eventID with the source and target index, or -1 when it is dropped outside any node.
 * setObjectInNode, swapObjectInNode and removeObjectInNode change node contents from outside.
 */
using UnityEngine;

public class CDeploymentGrid : MonoBehaviour, IUIEvent, IUpdateControl
{
    public int raylayer = 10;
    public float rayDistance = 100;

    public Vector3 offset = new Vector3(0, -0.25f, -2);

    public string eventID = "DEPLOYMENT_CHANGE";

    private Camera m_viewCamera;
    [SerializeField]
    private string m_refreshEvent;

    private int select_index = 0;
    private int closer_index = 0;

    private System.Collections.Generic.List<GameObject> m_lstNode =
		new System.Collections.Generic.List<GameObject>();

    private RaycastHit m_hit;
    private bool m_bIsDrag = false;

    [SerializeField]
    protected CBaseRefresh m_baseRefresh;

    Vector3 source_screemPoint;
    GameObject m_grabObject = null;

    public string refreshEvent
    {
        set { m_refreshEvent = value; }
        get { return m_refreshEvent; }
    }
    
    public void setBaseRefresh(CBaseRefresh baseRefresh)
	{
		m_baseRefresh = baseRefresh;
	}
	
	public void recoverObject()
	{
		m_baseRefresh = null;
	}

    public void setCamera(Camera cam)
    {
        if (cam != null)
        {
            m_viewCamera = cam;
       }
    }

    void Start()
    {
        initGrid();

        // A camera given through setCamera before Start is kept; otherwise the UI main camera is
        // used.
        if (m_viewCamera == null)
        {
            m_viewCamera = UICamera.mainCamera;
        }
    }

    /// <summary>
    /// Nodes are kept in child order, while getIndex reads the number after the last underscore of
    /// a name. So a node's number must equal its position among the matching children, since that
    /// number indexes m_lstNode.
    /// </summary>
    void initGrid()
    {
        m_lstNode.Clear();
        int count = 0;
        for (int i = 0; i < transform.childCount; i++)
        {
            GameObject obj = transform.GetChild(i).gameObject;
            if (getIndex(obj.name) > -1)
            {
                m_lstNode.Add(obj);
            }
        }
    }

    /// <summary>
    /// node_3 gives 3 and any name without node gives -1. A name containing node but with no
    /// integer after its last underscore makes int.Parse throw.
    /// </summary>
    int getIndex(string str)
    {
        int index = str.IndexOf("node");

        if (index > -1)
        {
            int num = int.Parse(str.Substring(str.LastIndexOf('_') + 1));

            return num;

        }else
        {
            return -1;
        }
    }

    void updateRayTrigger()
    {
        if (InputMotion.DeviceInputDown(0, true))
        {
            if (Physics.Raycast(
                m_viewCamera.ScreenPointToRay(InputMotion.DevicePosition)
                , out m_hit, rayDistance))
            {
                    GameObject obj = m_hit.collider.gameObject;

                    select_index = getIndex(obj.name);

                    if (select_index > -1)
                    {
                        // An empty node cannot be grabbed.
                        if (m_lstNode[select_index].transform.childCount <= 0)
                        {
                            return;
                        }

                        m_grabObject = m_lstNode[select_index].transform.GetChild(0).gameObject;

                        if (m_grabObject != null)
                        {
                            // This screen-space position is replaced in the same frame, because
                            // Update runs updateDrag right after this method.
                            m_grabObject.transform.position = InputMotion.DevicePosition;
                        }

                        m_bIsDrag = true;
                    }
            }
        }
    }

    void updateDrag()
    {
        if (m_bIsDrag)
        {
            if (m_grabObject != null)
            {
                // While the drag lasts, the object stays displaced from the touch's world point by
                // offset.
                m_grabObject.transform.position = m_viewCamera.ScreenToWorldPoint(InputMotion.DevicePosition) + offset;
            }else
            {
                return;
            }

            if (InputMotion.DeviceInputUp(0, true))
            {
                if (Physics.Raycast(
                m_viewCamera.ScreenPointToRay(InputMotion.DevicePosition)
                , out m_hit, rayDistance)){

                    GameObject obj = m_hit.collider.gameObject;

                   int index = getIndex(obj.name);
                    // Dropped on something that is not a node: {from, -1} is sent and the object
                    // is removed and recycled.
                    if (index == -1)
                    {
                        int[] ob = new int[]{ select_index, -1 };
                        CMessageTranslator.getInstance().passToNet(eventID, ob);

                        removeObjectInNode(select_index);
                        m_grabObject = null;
                    }
                    else if (select_index != index)
                    {
                        // On another node only {from, to} is sent; the object is left where it was
                        // dropped and is not re-parented here.
                        int[] ob = new int[] { select_index, index };
                        CMessageTranslator.getInstance().passToNet(eventID, ob);
                    }
                    else
                    {
                        // Dropped on its own node, the object snaps back.
                        m_grabObject.transform.position = m_lstNode[select_index].transform.position;
                    }
                }
                else
                {
                    // A release whose ray hits nothing is handled like a drop off the grid.
                    int[] ob = new int[] { select_index, -1 };
                    CMessageTranslator.getInstance().passToNet(eventID, ob);

                    removeObjectInNode(select_index);
                    m_grabObject = null;
                }

                m_bIsDrag = false;
            }
        }
    }

	public string getChildName(int index)
	{
		if (m_lstNode[index].transform.childCount > 0)
        {
            return m_lstNode[index].transform.GetChild(0).name;
        }
        // An empty node gives the text null, not a null reference.
        return "null";
	}

    /// <summary>
    /// from must hold an object. The moved child is appended last, so if to was occupied, its
    /// original object is still child 0 and goes back to from.
    /// </summary>
    public void swapObjectInNode(int from, int to)
    {
        Transform ftrans = m_lstNode[from].transform.GetChild(0);
        ftrans.parent = m_lstNode[to].transform;
        ftrans.position = m_lstNode[to].transform.position;

        if (m_lstNode[to].transform.childCount > 1)
        {
            Transform totrans = m_lstNode[to].transform.GetChild(0);
            totrans.parent = m_lstNode[from].transform;
            totrans.position = m_lstNode[from].transform.position;
        }
    }

    /// <summary>
    /// An object with the same name as the current occupant leaves the node unchanged, and any
    /// other occupant is removed first. Nothing happens while no nodes were collected.
    /// </summary>
    public void setObjectInNode(GameObject obj, int index)
    {
        if (m_lstNode.Count > 0)
        {
			if (m_lstNode[index].transform.childCount > 0)
			{
				GameObject node_obj = m_lstNode[index].transform.GetChild(0).gameObject;
				if(node_obj.name != obj.name)
				{
					removeObjectInNode(index);
				}
				else
				{
					return;
				}
			}

            obj.transform.parent = m_lstNode[index].transform;
            obj.transform.localPosition = Vector3.zero;
        }
    }

    public void removeObjectInNode(int index)
    {
        if (m_lstNode.Count > 0)
        {
            if (m_lstNode[index].transform.childCount > 0)
            {
                GameObject obj = m_lstNode[index].transform.GetChild(0).gameObject;
				// The object is detached and its scale reset to one before it is handed back to
				// CResourcePool.
				obj.transform.parent = null;
				obj.transform.localScale = Vector3.one;
                CResourcePool.getInstance().recoverObject(obj, false, 1);
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        updateRayTrigger();
        updateDrag();
    }

    [SerializeField, HideInInspector]
	protected string m_className = string.Empty;
    
    public string className
	{
		set { m_className = value; }
		get { return this.m_className; }
	}
}


public class DeploymentNode : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
