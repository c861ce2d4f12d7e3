/*
 * Holds one animation event: an ID, a parameter string and the play ratio at which it fires. The
 * owning clip calls CallEvent as playback passes that ratio. The node posts the event once through
 * the message translator under a shared event name, then stays silent until reset rearms it.
 */
using UnityEngine;
using System;
/// <summary>
/// 动画事件数据
/// </summary>
[Serializable]
public class AnimationClipEventNode
{
    [HideInInspector]
    public string m_strName = "event";
    public string m_strEventID;
    public float m_fRateTrigger;
    public string m_strParamSet;

    public bool IsTriggered { get { return m_bIsTriggered; } }
    bool m_bIsTriggered;

    /// <summary>
    /// Shared by every node, so setEventName changes the message name for all events posted
    /// afterwards.
    /// </summary>
    public static string eventName = "ANIMA_EVENT";
    public static void setEventName(string name)
    {
        eventName = name;
    }

    public AnimationClipEventNode(string strName, string strEventID, float fTriggerRatio)
    {
        this.m_strName = strName;
        this.m_strEventID = strEventID;
        this.m_fRateTrigger = fTriggerRatio;
    }

    public string getParamSet()
    {
        return m_strParamSet;
    }


    public AnimationClipEventNode clone()
    {
        AnimationClipEventNode node = new AnimationClipEventNode(m_strName, m_strEventID, m_fRateTrigger);
        node.m_strName = this.m_strName;
        node.m_strEventID = this.m_strEventID;
        node.m_fRateTrigger = this.m_fRateTrigger;
        node.m_strParamSet = this.m_strParamSet;
        node.m_bIsTriggered = this.m_bIsTriggered;

        return node;
    }

    public void CallEvent(object entity)
    {
        // Makes firing one-shot: the clip calls this on every update past the ratio, so without
        // the flag the event would repeat each frame.
        if (m_bIsTriggered)
            return;

        ClipEventParam tEvent;
        tEvent.eventType = m_strEventID;
        tEvent.param = m_strParamSet;
        tEvent.entity = entity;

        CMessageTranslator.getInstance().passToMainDirect(eventName, tEvent);
        m_bIsTriggered = true;
    }

    public void reset()
    {
        m_bIsTriggered = false;
    }
}
