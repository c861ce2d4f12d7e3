/*
 * Floating UI text placed over a world or screen point. Positioning moves the parent transform,
 * setText fills the label, and playing restarts every collected UITweener from its beginning.
 * onInit gathers the tweeners from children, inactive ones included, and the first child label;
 * Start calls it again when none were found.
 */
using UnityEngine;

public class Efx_UIFloatWord : BaseEffect
{
    public UITweener[] tweeners;

    public UILabel label;

    public Vector3 Offset = Vector3.zero;

    //偏移角色头顶端点的位置
    public Vector3 ScreenOffset = Vector3.zero;

    //角色透视坐标位置
    private Vector3 m_uiSpacePos = Vector3.zero;

    #region public methods

    public void setPosition(Vector3 worldPos)
    {
        // Projects through the main camera to screen pixels, then through the UI camera back into
        // its world space, so the parent follows the point. z is pinned to 1 before ScreenOffset
        // is added.
        Vector3 screenPos = Camera.main.WorldToScreenPoint(worldPos + Offset);

        m_uiSpacePos = UICamera.currentCamera.ScreenToWorldPoint(screenPos);
        this.transform.parent.position = new Vector3(m_uiSpacePos.x, m_uiSpacePos.y, 1) + ScreenOffset;
    }

    public void setScreenPosition(Vector3 screenPos) {
        this.transform.parent.localPosition = new Vector3(screenPos.x, screenPos.y, -3000) + ScreenOffset;
    }

    public void setText(string strText)
    {
        if (label == null)
        {
            label = this.gameObject.GetComponentInChildren<UILabel>();
        }
        if (label != null)
        {
            label.text = strText;
        }
    }

    protected override void onEffectPlay()
    {
        if (tweeners != null)
        {
            for (int i = 0; i < tweeners.Length; ++i)
            {
                tweeners[i].ResetToBeginning();
                tweeners[i].Play();
            }
        }
    }
    #endregion

    #region fragment---------------------------------->
    protected override void onInit()
    {
        tweeners = this.gameObject.GetComponentsInChildren<UITweener>(true);
        label = this.gameObject.GetComponentInChildren<UILabel>();
    }

    void Start()
    {
        if (label == null)
        {
            label = this.gameObject.GetComponentInChildren<UILabel>();
        }

        if (tweeners == null || tweeners.Length == 0)
        {
            onInit();
        }
    }

    #endregion	


}
