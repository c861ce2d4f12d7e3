/*
 * Draws a bowed line between two transforms and recomputes it every update so it follows them.
 * setChain binds the transforms, sizes the point array to section + 1 points and sets that vertex
 * count on every LineRenderer. onUpdate recomputes the points and writes them with length-based
 * tiling. It also moves optional start and end markers. stop unbinds the transforms and marks the
 * line invalid so updates are skipped.
 */
using UnityEngine;

public class Efx_ChainLine : BaseEffect
{
    public Transform tran_form;
    public Transform tran_to;

    public Transform point_start;
    public Transform point_end;

    /// <summary>
    /// Bulge at the line's midpoint; setChain overwrites it with offs.
    /// </summary>
    public Vector3 vec_radian = Vector3.up;

    /// <summary>
    /// Number of segments; the line has section + 1 points.
    /// </summary>
    public int section      = 16;

    public float scale_param = 0.3f;

    public Vector3 offset = Vector3.zero;

    public LineRenderer[] lineSet;

    private Vector3[] point_set;

    public Vector3 form_ofs = Vector3.zero;

    public Vector3 to_ofs = Vector3.zero;

    /// <summary>
    /// While true, onUpdate draws nothing; setChain clears it.
    /// </summary>
    public bool m_isInvalid = true;

    public void setChain(GameObject from, GameObject to, Vector3 offs)
    {
        // A null end is ignored, leaving any earlier binding in place.
        if (from == null || to == null)
        {
            return;
        }

        this.setChain(from.transform, to.transform, offs);
    }

    public void setChain(GameObject from, GameObject to, Vector3 offs, Vector3 tform_ofs, Vector3 tto_ofs)
    {
        // These endpoint offsets persist and apply to later setChain calls as well.
        this.form_ofs = tform_ofs;
        this.to_ofs = tto_ofs;

        this.setChain(from.transform, to.transform, offs);
    }

    public void setChain(Transform from, Transform to, Vector3 offs)
    {
        if (from == null || to == null)
        {
            return;
        }

        this.vec_radian = offs;

        this.tran_form = from;
        this.tran_to = to;

        m_isInvalid = false;

        // 16 sections give 17 points. Zero or fewer sections still give 2 points.
        this.fillPointList(this.section + 1);

        for (int i = 0; i < this.lineSet.Length; i++)
        {
            this.lineSet[i].SetVertexCount(this.point_set.Length);
        }
    }

    private float calc_point_set()
    {
        float currentRate = 0f;
        float bulgeX = 0f;
        float bulgeY = 0f;
        float bulgeZ = 0f;
        float lineX = 0f;
        float lineY = 0f;
        float lineZ = 0f;

        float dis = 0f;

        for (int i = 0; i < this.point_set.Length; i++)
        {
            // With 17 points, i = 8 gives t = 0.5 and sin(pi/2) = 1, so the full bulge lies at the
            // middle and none at the two ends.
            currentRate = (float)i / ((float)this.point_set.Length - 1f);

            bulgeX = Mathf.Sin(Mathf.PI * currentRate) * this.vec_radian.x;

            bulgeY = Mathf.Sin(Mathf.PI * currentRate) * this.vec_radian.y;

            bulgeZ = Mathf.Sin(Mathf.PI * currentRate) * this.vec_radian.z;

            // The straight part runs from 'from' plus form_ofs to 'to' plus to_ofs.
            lineX = Mathf.Lerp(this.tran_form.position.x + this.form_ofs.x, this.tran_to.position.x + this.to_ofs.x, currentRate);
            
            lineY = Mathf.Lerp(this.tran_form.position.y + this.form_ofs.y, this.tran_to.position.y + this.to_ofs.y, currentRate);

            lineZ = Mathf.Lerp(this.tran_form.position.z + this.form_ofs.z, this.tran_to.position.z + this.to_ofs.z, currentRate);

            this.point_set[i] = new Vector3(lineX + bulgeX, lineY + bulgeY, lineZ + bulgeZ);           

            if (i > 0)
            {
                // Sums segment lengths, so the returned length includes the bulge.
                dis += Vector3.Distance(this.point_set[i - 1], this.point_set[i]);
            }
        }

        return dis;
    }

    private void fillPointList(int tSession)
    {
        if (tSession <= 1)
        {
            tSession = 2;
        }

        this.point_set = new Vector3[tSession];

        for (int i = 0; i < this.point_set.Length; i++)
        {
            this.point_set[i] = Vector3.zero;
        }
    }

    protected override void onUpdate()
    {
        if (this.m_isInvalid)
        {
            return;
        }

        float distance = this.calc_point_set();

        for (int i = 0; i < this.lineSet.Length; i++)
        {
            for (int k = 0; k < this.point_set.Length; k++)
            {
                this.lineSet[i].SetPosition(k, this.point_set[k]);

                this.lineSet[i].material.mainTextureScale = new Vector2(distance * this.scale_param, 1f);
            }
        }

        // Optional markers snap to the first and last points.
        if (this.point_start != null) 
        {
            this.point_start.position = this.point_set[0];
        }

        if (this.point_end != null) 
        {
            this.point_end.position = this.point_set[this.point_set.Length - 1];
        }
    }

    public override void stop()
    { 
        this.tran_form = null;
        this.tran_to = null;

        // The line is marked invalid before the base stop runs.
        this.m_isInvalid = true;

        base.stop();
    }

    protected override void onInit()
    {
        // Collects lines, inactive ones included, and switches them to world space for the
        // world-space points.
        this.lineSet = this.gameObject.GetComponentsInChildren<LineRenderer>(true);
        if (this.lineSet != null)
        {
            for (int i = 0; i < this.lineSet.Length; i++)
            {
                this.lineSet[i].useWorldSpace = true;
            }
        }
    }

    void Awake()
    {
        this.NameEffect = "ChainLine";
    }

    void Start()
    {
        if (this.lineSet == null || this.lineSet.Length == 0)
        {
            this.onInit();
        }
    }
}
