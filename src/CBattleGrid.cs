/*
 * Lays out two mirrored formations of standing positions on either side of this object's
 * transform, one for side A ahead along transform.forward and one for side B behind it. Each
 * formation is an m_fieldSize by m_fieldSize grid. getInstance creates the single shared component
 * under CRoot, and Awake allocates both arrays and fills them. setTo or moveToLocalGrid move the
 * transform, and the arrays only follow once updateArrayVec runs; moveToLocalGrid calls it itself.
 * The getters return slot [0,0] for any index outside the grid rather than throwing.
 */
using UnityEngine;
using System.Collections.Generic;

public class CBattleGrid : MonoBehaviour
{
    /// <summary>
    /// The m_B_* offsets are read when building m_arrayVecA and the m_A_* offsets when building
    /// m_arrayVecB. Spacing widens the gap between columns, row widens the gap between rows, and
    /// line shifts each later row sideways by unitSize times the row index.
    /// </summary>
    public float m_row_offset;         //行偏移
    public float m_spacing_offset;     //间距偏移
    public float m_A_spacing_offset;   //A单位间距偏移
    public float m_B_spacing_offset;   //B单位间距偏移
    public float m_A_row_offset;      //A单位行偏移
    public float m_B_row_offset;       //B单位行偏移
    public float m_A_line_offset;      //A单位前后偏移
    public float m_B_line_offset;      //B单位前后偏移

    /// <summary>
    /// Both position arrays are sized from this value once, in Awake. updateArrayVec and the
    /// getters loop and bound-check with the current value, so it must not change after Awake.
    /// </summary>
    public int m_fieldSize = 3;
    /// <summary>
    /// Distance of each side's center point from the transform, forward for A and backward for B.
    /// </summary>
    public float m_alignpoint_offset = 1;

    public float m_halfDisance = 1.8f;        //中线到战斗圈距离
    public float m_unitSize = 1.5f;           //站位单元大小

    GameObject[] m_markGrid;

    /// <summary>
    /// Indexed [row, column]. The row index moves away from the center line and the column index
    /// moves across it.
    /// </summary>
    Vector3[,] m_arrayVecA;
    Vector3[,] m_arrayVecB;

    Vector3 m_centerPointA;
    Vector3 m_centerPointB;
    Vector3 m_eularA;               //南的朝向
    Vector3 m_eularB;               //北的朝向

    /// <summary>
    /// Created in Awake as a separate CRoot child, so moving the grid does not move it.
    /// </summary>
    GameObject battleLookAtPoint;

    private static CBattleGrid g_instance;

    /// <summary>
    /// Candidate anchor objects gathered by loadGridInScene and searched by moveToLocalGrid.
    /// </summary>
    private List<GameObject> m_lstGrid = new List<GameObject>();
    //----------------------------------------------------
    public Vector3 Center//网格组的中心
    {
        get
        {
            return gameObject.transform.position;
        }
    }

    public Vector3 CenterPointA
    {
        get
        {
            return m_centerPointA;
        }
    }
    public Vector3 CenterPointB
    {
        get
        {
            return m_centerPointB;
        }
    }

    public Vector3[,] PosGroudA
    {
        get
        {
            return m_arrayVecA;
        }
    }

    public Vector3[,] PosGroudB
    {
        get
        {
            return m_arrayVecB;
        }
    }

    public Vector3 EularA
    {
        get
        {
            return m_eularA;
        }
    }

    public Vector3 EularB
    {
        get
        {
            return m_eularB;
        }
    }

    /// <summary>
    /// Side A stands on the +forward side, so facing -forward turns it back toward the center and
    /// toward side B. This is the same direction that EularA encodes.
    /// </summary>
    public Vector3 ForwardA
    {
        get
        {
            return -transform.forward;
        }
    }

    public Vector3 ForwardB
    {
        get
        {
            return transform.forward;
        }
    }

    public GameObject LookAtPoint
    {
        get
        {
            return battleLookAtPoint;
        }
    }

    public float HalfDistance
    {
        get 
        {
            return m_halfDisance;
        }
    }

   //----------------------------------------------------

    public static CBattleGrid getInstance()
    {
        if (g_instance == null)
        {
            GameObject obj = new GameObject(typeof(CBattleGrid).ToString());
            CRoot.AddChild(obj);
            g_instance = obj.AddComponent<CBattleGrid>();
        }
        return g_instance;
    }

    void Awake()
    {
        if (battleLookAtPoint == null)
        {
            battleLookAtPoint = new GameObject("BattleLookAtPoint");
            CRoot.AddChild(battleLookAtPoint);
        }

        // The arrays must exist before updateArrayVec, which writes into them without allocating.
        m_arrayVecA = new Vector3[m_fieldSize, m_fieldSize];
        m_arrayVecB = new Vector3[m_fieldSize, m_fieldSize];
        updateArrayVec();
    }

    /// <summary>
    /// Keeps the look-at point's x and z and replaces only its height. With no argument it drops
    /// the point to y = 0.
    /// </summary>
    public void setBattleAtHeight(float height = 0)
    {
        Vector3 trans = battleLookAtPoint.transform.position;
        battleLookAtPoint.transform.position = new Vector3(trans.x,height,trans.z);
    }

    public void setBattleAtPos(Vector3 vec)
    {
        battleLookAtPoint.transform.position = vec;
    }

    /// <summary>
    /// Moves and rotates the grid without recomputing positions; call resetGrid afterwards so the
    /// arrays match the new transform.
    /// </summary>
    public void setTo(Vector3 pos,Vector3 eul)
    {
        this.gameObject.transform.position = pos;
        this.gameObject.transform.eulerAngles = eul;
    }

    //取位置,根据给定的x,y
    public Vector3 getAPos(int px, int py)
    {
        // Any coordinate outside 0 to m_fieldSize-1 falls back to slot [0,0] instead of throwing.
        if (px > -1 && px < m_fieldSize && py > -1 && py < m_fieldSize)
        {
            return m_arrayVecA[px, py];
        }
        return m_arrayVecA[0, 0];
    }

    //根据给定的index值
    public Vector3 getAPos(int index)
    {
        // The index is read row-major: with m_fieldSize 3, index 5 gives px = 1 and py = 2. A
        // negative index or one of 9 or more returns slot [0,0].
        if (index < m_fieldSize * m_fieldSize && index >= 0)
        {
            int px = index / m_fieldSize;
            int py = index % m_fieldSize;
            return m_arrayVecA[px, py];
        }
        return m_arrayVecA[0, 0];
    }

    public Vector3 getBPos(int px, int py)
    {
        if (px > -1 && px < m_fieldSize && py > -1 && py < m_fieldSize)
        {
            return m_arrayVecB[px, py];
        }
        return m_arrayVecB[0, 0];
    }

    public Vector3 getBPos(int index)
    {
        if (index < m_fieldSize * m_fieldSize && index >= 0)
        {
            int px = index / m_fieldSize;
            int py = index % m_fieldSize;
            return m_arrayVecB[px, py];
        }
        return m_arrayVecB[0, 0];
    }

    /// <summary>
    /// Only direct children named exactly "battleGrid" are collected, not deeper descendants. A
    /// null scene leaves the previous list untouched, while any other scene replaces it.
    /// </summary>
    public void loadGridInScene(GameObject scene)
    {
        if (scene == null)
            return;
        m_lstGrid.Clear();
        for (int i = 0; i < scene.transform.childCount; i++)
        {
            if (scene.transform.GetChild(i).name == "battleGrid")
            {
                m_lstGrid.Add(scene.transform.GetChild(i).gameObject);
            }
        }
    }

    /// <summary>
    /// With one candidate the grid takes its pose. With several it takes the pose of the one
    /// nearest to from. With none it resets to the world origin with zero rotation. In every case
    /// the slot arrays are then recomputed.
    /// </summary>
    public void moveToLocalGrid(Vector3 from)
    {
        if (m_lstGrid.Count == 1)
        {
            gameObject.transform.position = m_lstGrid[0].transform.position;
            gameObject.transform.eulerAngles = m_lstGrid[0].transform.eulerAngles;
        }
        else if (m_lstGrid.Count > 0)
        {
            //找到最近的grid
            float distance = Vector3.Distance(m_lstGrid[0].transform.position, from);
            float dis = 0; 
            GameObject grid_p = m_lstGrid[0];
            for (int i = 1; i < m_lstGrid.Count; i++)
            {
                dis = Vector3.Distance(m_lstGrid[i].transform.position, from);
                // The strict less-than keeps the earlier grid when two are equally near.
                if (dis < distance)
                {
                    grid_p = m_lstGrid[i];
                    distance = dis;
                }
            }
            gameObject.transform.position = grid_p.transform.position;
            gameObject.transform.eulerAngles = grid_p.transform.eulerAngles;
        }
        else
        {
            gameObject.transform.position = Vector3.zero;
            gameObject.transform.eulerAngles = Vector3.zero;
        }
        updateArrayVec();
    }


    public void resetGrid()
    {
        updateArrayVec();
    }

	/// <summary>
    /// 重新设置站位坐标
	/// </summary>
    public void updateArrayVec()
    {
        // Side A looks along -forward and side B along +forward, so the two sides face each other
        // across the center.
        m_eularA = Quaternion.LookRotation(-transform.forward).eulerAngles;
        m_eularB = Quaternion.LookRotation(transform.forward).eulerAngles;

        //3是最大站位大小
        float beginOff = (m_fieldSize - 1) * m_unitSize / 2;
        // Both center points sit m_alignpoint_offset from the transform, A forward and B backward.
        m_centerPointA = transform.forward * m_alignpoint_offset + transform.position;
        Vector3 firstPointPosA = transform.forward * m_halfDisance + transform.position;
        for (int i = 0; i < m_fieldSize; i++)
        {
            for (int j = 0; j < m_fieldSize; j++)
            {
                // Example with m_fieldSize 3, unitSize 1.5, halfDistance 1.8 and zero offsets:
                // beginOff is (3-1)*1.5/2 = 1.5. The columns land at -1.5, 0 and 1.5 along right,
                // and the rows at 1.8, 3.3 and 4.8 along forward.
                Vector3 vec = firstPointPosA + transform.right * (m_unitSize + m_B_spacing_offset) * j + transform.forward * i * (m_unitSize + m_B_row_offset) - beginOff * transform.right + transform.right * m_unitSize * (float)i * m_B_line_offset;
                m_arrayVecA[i, j] = vec;
            }
        }

        // Side B mirrors side A. Its first row starts halfDistance behind the transform, and rows
        // then advance along -forward.
        Vector3 firstPointPosB = -transform.forward * m_halfDisance + transform.position;
        m_centerPointB = -transform.forward * m_alignpoint_offset + transform.position;
        for (int i = 0; i < m_fieldSize; i++)
        {
            for (int j = 0; j < m_fieldSize; j++)
            {
                // Columns still run along +right, so column 0 lies on the same side of the field
                // for both teams. The row-wise line shift is subtracted, which mirrors A's shift.
                Vector3 vec = firstPointPosB + transform.right * (m_unitSize + m_A_spacing_offset) * j - transform.forward * i * (m_unitSize + m_A_row_offset) - beginOff * transform.right - transform.right * m_unitSize * (float)i * m_A_line_offset;
                m_arrayVecB[i, j] = vec;
            }
        }
    }

    /// <summary>
    /// Recomputes the same formulas from the live transform instead of reading the arrays, so the
    /// gizmos show the layout even before Awake. Side A is drawn with a red center and green slots,
    /// side B with a green center and red slots. Slot [0,0] of each side is blue.
    /// </summary>
    void OnDrawGizmos()
    {
        Gizmos.color = Color.white;
        Gizmos.DrawWireSphere(transform.position, 0.1f);


        Gizmos.color = Color.red;
        float beginOff = (m_fieldSize - 1) * m_unitSize / 2;
        Vector3 centerPoint = transform.forward * m_alignpoint_offset + transform.position;
        Vector3 firstPointPos = transform.forward * m_halfDisance + transform.position;
        Gizmos.DrawSphere(centerPoint, 0.25f);
        for (int i = 0; i < m_fieldSize; i++)
        {
            for (int j = 0; j < m_fieldSize; j++)
            {
                if (j == 0 && i == 0)
                {
                    Gizmos.color = Color.blue;
                }
                else
                {
                    Gizmos.color = Color.green;
                }
                Vector3 pos = firstPointPos + transform.right * (m_unitSize + m_B_spacing_offset) * j + transform.forward * i * (m_unitSize + m_B_row_offset) - beginOff * transform.right + transform.right * m_unitSize * (float)i * m_B_line_offset;
                Gizmos.DrawWireSphere(pos, 0.15f);
                
            }
        }

        firstPointPos = -transform.forward * m_halfDisance + transform.position;
        Gizmos.color = Color.green;
        
        centerPoint = -transform.forward * m_alignpoint_offset + transform.position;
        Gizmos.DrawSphere(centerPoint, 0.25f);
        for (int i = 0; i < m_fieldSize; i++)
        {
            for (int j = 0; j < m_fieldSize; j++)
            {
                if (j == 0 && i == 0)
                {
                    Gizmos.color = Color.blue;
                }
                else
                {
                   Gizmos.color = Color.red;
                }
                Vector3 pos = firstPointPos + transform.right * (m_unitSize + m_A_spacing_offset) * j - transform.forward * i * (m_unitSize + m_A_row_offset) - beginOff * transform.right - transform.right * m_unitSize * (float)i * m_A_line_offset;
                Gizmos.DrawWireSphere(pos, 0.15f);
                
            }
        }
    }
}
