/*
 * Draws a line that grows from a source point to a target over the effect's duration, then spawns
 * a head effect at the target. setChain stores the endpoints and draws the full line once. Each
 * onUpdate moves the tip along the segment by durationRate and scales texture tiling by the drawn
 * length. onEffectEnd asks CEfxManager to create and play head_efx at the target.
 */
using UnityEngine;

public class Efx_Chain : BaseEffect
{
    public LineRenderer[] lineSet;

    /// <summary>
    /// 头尾特效
    /// </summary>
    public string head_efx = string.Empty;

    /// <summary>
    /// 移动的速度参数
    /// </summary>
    public float scale_param = 0.5f;

    private Vector3 target_pos = Vector3.forward * 10f;

    private Vector3 source_pos = Vector3.zero;

    private Vector3 current_pos = Vector3.zero;

    /// <summary>
    /// Length from the source to the current tip, used for texture tiling.
    /// </summary>
    private float getDistance
    {
        get
        {
            return Vector3.Distance(this.source_pos, this.current_pos);
        }
    }

    /// <summary>
    /// 设置（途中加入过的方法）
    /// </summary>
    /// <param name="from">开始</param>
    /// <param name="to">目标</param>
    /// <param name="headPoint"></param>
    /// <param name="dur"></param>
    public void setChain(Vector3 from, Vector3 to, string headPoint)
    {
        // Keeps the effect's current duration.
        setChain(from, to, headPoint, this.duration);
    }

    public void setChain(Vector3 from, Vector3 to, string headPoint, float dur)
    { 
        this.target_pos = to;
        this.source_pos = from;

        this.head_efx = headPoint;

        this.duration = dur;

        this.current_pos = this.source_pos;

        // Draws the full source-to-target line at once; the next onUpdate redraws it to the tip's
        // position.
        onEffectPlay();
    }

    protected override void onEffectPlay()
    {
        this.current_pos = this.source_pos;

        if (this.lineSet != null)
        {
            for (int i = 0; i < this.lineSet.Length; i++)
            {
                this.lineSet[i].SetPosition(0, this.source_pos);
                this.lineSet[i].SetPosition(1, this.target_pos);
            }
        }
    }

    protected override void onEffectEnd()
    {
        if (string.IsNullOrEmpty(this.head_efx))
        {
            return;
        }

        CEfxManager.getInstance().createAndPlay(this.head_efx, this.target_pos, Vector3.zero, 1f, null);
    }

    protected override void onUpdate()
    {
        // Each axis is lerped by durationRate. At 0.5 the tip sits halfway between source and
        // target.
        this.current_pos.x = Mathf.Lerp(this.source_pos.x, this.target_pos.x, this.durationRate);
        this.current_pos.y = Mathf.Lerp(this.source_pos.y, this.target_pos.y, this.durationRate);
        this.current_pos.z = Mathf.Lerp(this.source_pos.z, this.target_pos.z, this.durationRate);

        if (this.lineSet != null)
        {
            for (int i = 0; i < this.lineSet.Length; i++)
            {
                this.lineSet[i].SetPosition(0, this.source_pos);
                this.lineSet[i].SetPosition(1, this.current_pos);

                // 设置贴图滚动
                this.lineSet[i].material.mainTextureScale = new Vector2(this.getDistance * scale_param, 1f);
            }
        }
    }

    protected override void onInit()
    {
        // Includes inactive children. World space lets SetPosition take world points directly.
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
        this.NameEffect = "Chain";
    }

    void Start()
    {
        // Lines are collected only when none were assigned in the inspector.
        if (this.lineSet == null || this.lineSet.Length == 0)
        {
            this.onInit();
        }
    }
}
