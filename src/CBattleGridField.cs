/*
 * Maps named formation grids placed in a scene to their slot transforms and answers lookups for
 * positions and rotations by grid name and slot index. Awake indexes the inspector list gridFields
 * into a dictionary by each grid's object name; the name-based lookups go through that dictionary,
 * while the integer getField reads the list directly. Name lookups that find nothing fall back to
 * this object's own transform or position rather than returning null. createField builds a new
 * grid of evenly spaced child nodes from the editor context menu, and OnDrawGizmos draws every
 * node in the scene view.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// One grid transform plus the ordered transforms of its standing slots. It is serializable so it
/// can be edited as a list entry in the inspector.
/// </summary>
[System.Serializable]
public class GridField
{
    public Transform grid;
    public Transform[] gridNodes;
}

public class CBattleGridField : MonoBehaviour
{
    public GameObject lookAtTarget;
    public List<GridField> gridFields = new List<GridField>();
    private Dictionary<string, GridField> m_dicGridFields = new Dictionary<string,GridField>();

    private Color[] colorL = new Color[]{Color.gray,Color.green,Color.red,Color.cyan,Color.blue,Color.yellow,Color.white,Color.black};

    public Vector3 Center
    {
        get
        {
            return transform.position;
        }
    }

    /// <summary>
    /// Dictionary.Add throws if two fields share a grid name, so grid names must be unique. Without
    /// an assigned target, this object itself becomes the look-at target.
    /// </summary>
    void Awake()
    {
        m_dicGridFields.Clear();
        for (int i = 0; i < gridFields.Count; i++)
        {
            m_dicGridFields.Add(gridFields[i].grid.name,gridFields[i]);
        }
        if (lookAtTarget == null)
        {
            lookAtTarget = gameObject;
        }
    }

    public GameObject getLookAtTarget()
    {
        return lookAtTarget;
    }

    /// <summary>
    /// Sets localPosition, so the value is read in the target's parent space, not world space.
    /// </summary>
    public void setLookAtTargetPosition(Vector3 positon)
    {
        lookAtTarget.transform.localPosition = positon;
    }

    public GridField getField(string fieldName)
    {
        if (m_dicGridFields.ContainsKey(fieldName))
        {
            return m_dicGridFields[fieldName];
        }
        return null;
    }

    public Vector3 getFieldPosition()
    {
        return transform.position;
    }

    public Vector3 getFieldEuler()
    {
        return transform.eulerAngles;
    }

    /// <summary>
    /// An unknown name or a field without a grid yields this object's transform, so callers always
    /// get a usable Transform.
    /// </summary>
    public Transform getGrid(string gridName)
    {
        GridField field = getField(gridName);
        if (field != null && field.grid != null)
        {
            return field.grid;
        }
        return transform;
    }

    public Vector3 getGridEuler(string gridName)
    {
        return getGrid(gridName).eulerAngles;
    }

    public Vector3 getGridPosition(string gridName)
    {
        return getGrid(gridName).position;
    }

    /// <summary>
    /// Indices past the end clamp to the last node, and negative indices count from the end. With 4
    /// nodes, 7 gives 3 and -1 gives 3. An index of -6 first wraps by remainder to -2 and then
    /// becomes 2. A null node or unknown grid returns this object's transform.
    /// </summary>
    public Transform getGridNode(string gridName, int pos_index)
    {
        GridField field = getField(gridName);
        if (field != null && field.gridNodes != null)
        {
            if (pos_index >= field.gridNodes.Length)
            {
                pos_index = field.gridNodes.Length - 1;
            }
            if (pos_index < 0)
            {
                if (Mathf.Abs(pos_index) > field.gridNodes.Length)
                {
                    pos_index = pos_index % (-field.gridNodes.Length);
                }
                pos_index = field.gridNodes.Length + pos_index;
            }
            if (field.gridNodes[pos_index] != null)
            {
                return field.gridNodes[pos_index];
            }
        }
        return transform;
    }

    public Vector3 getGridNodePosition(string gridName, int pos_index)
    {
        return getGridNode(gridName, pos_index).position;
    }
    public Vector3 getGridNodeEuler(string gridName, int pos_index)
    {
        return getGridNode(gridName, pos_index).eulerAngles;
    }

    /// <summary>
    /// Returns the midpoint of the two grids' world positions, or this object's position if either
    /// grid cannot be found.
    /// </summary>
    public Vector3 getCenterBetweenGrid(string grid_a, string grid_b)
    {
        GridField field_a = getField(grid_a);
        GridField field_b = getField(grid_b);
        if (field_a != null && field_b != null && field_a.grid != null && field_b.grid != null)
        {
            return (field_a.grid.transform.position + field_b.grid.transform.position) / 2;
        }
        return getFieldPosition();
    }

    /// <summary>
    /// An index past the end is clamped to the last field and a warning is logged.
    /// </summary>
    public GridField getField(int fieldIdx)
    {
        if (fieldIdx >= gridFields.Count)
        {
            fieldIdx = gridFields.Count - 1;
            DebugConsole.LogWarn("fieldIdx out of gridFields.Count", DebugConsole.DEBUG_TYPE.GAME);
        }
        return gridFields[fieldIdx];
    }

    [ContextMenu("Create New Field")]
    public void createNewField()
    {
        createField("newField", 3, 2, 1.5f, 1.8f);
    }

    /// <summary>
    /// Rows run toward -z and columns toward +x, centered on the grid origin. For rows 3, columns 2
    /// and spacings 1.5 and 1.8, x is -0.9 or 0.9 and z is 1.5, 0 or -1.5. Nodes are named ng1 to
    /// ng6 in row-major order.
    /// </summary>
    public void createField(string fieldName, int rows, int columns, float rows_spacing, float columns_spacing)
    {
        GameObject grid_obj = new GameObject(fieldName);
        GridField grid_field = new GridField();
        grid_field.grid = grid_obj.transform;
        List<Transform> lst = new List<Transform>();
        float half_rows_height = Mathf.Max(0,(rows - 1) * rows_spacing) / 2;
        float half_columns_len = Mathf.Max(0,(columns - 1) * columns_spacing) / 2;
        for (int i = 0; i < rows; i++)
        {
            for (int j = 0; j < columns; j++)
            {
                GameObject grid_node_obj = new GameObject("ng" + (i * columns + j + 1));
                grid_node_obj.transform.parent = grid_obj.transform;
                grid_node_obj.transform.localPosition = new Vector3(grid_node_obj.transform.localPosition.x + j * columns_spacing - half_columns_len, 0, grid_node_obj.transform.localPosition.z - i * rows_spacing + half_rows_height);
                lst.Add(grid_node_obj.transform);
            }
        }
        grid_field.gridNodes = lst.ToArray();
        gridFields.Add(grid_field);
        // The grid is parented only after its nodes are placed, and it is zeroed locally so the
        // node offsets are measured from this object's origin.
        grid_obj.transform.parent = this.transform;
        grid_obj.transform.localPosition = Vector3.zero;
        lst.Clear();
    }

    /// <summary>
    /// Draws a ring at the node and a one-unit line along the node's forward direction, which shows
    /// the way a unit placed there will face.
    /// </summary>
    void drawGridNode(Transform trans, Color color)
    {
        Gizmos.color = color;
        Gizmos.DrawWireSphere(trans.position, 0.25f);
        Gizmos.color = Color.blue;
        if (GUIUtility.guiDepth > 0)
        {
            GUI.Label(new Rect(0,0,100,100),"llllll");
        }
        Gizmos.DrawLine(trans.position, trans.position + trans.forward);
    }

    /// <summary>
    /// The cross uses world axes, so it does not rotate with the object.
    /// </summary>
    void drawStar(Vector3 pos,Color color,float len)
    {
        Gizmos.color = color;
        Vector3 a = pos - Vector3.forward * len / 2;
        Vector3 b = pos + Vector3.forward * len / 2;
        Vector3 c = pos + Vector3.right * len / 2;
        Vector3 d = pos - Vector3.right * len / 2;
        Gizmos.DrawLine(a, b);
        Gizmos.DrawLine(c, d);
    }

    /// <summary>
    /// Each field's nodes take the color at that field's index in colorL, so adjacent fields are
    /// told apart by color. The white cross marks this object's position.
    /// </summary>
    void OnDrawGizmos()
    {
        if (gridFields == null)
            return;
        drawStar(transform.position,Color.white,1);
        for (int j = 0; j < gridFields.Count;j++ )
        {
            GridField gf = gridFields[j];
            if (gf.gridNodes != null)
            {
                for (int i = 0; i < gf.gridNodes.Length; i++)
                {
                    if (gf.gridNodes[i] != null)
                    {
                        drawGridNode(gf.gridNodes[i],colorL[j]);
                    }
                }
            }
        }
    }
}
