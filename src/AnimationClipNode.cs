/*
 * Tracks playback of one animation clip and fires its timed events. init or a length or speed
 * setter derives the effective length from the raw length and the speed. update, called each
 * frame, advances elapsed time, turns it into a play ratio and fires every event whose trigger
 * ratio has been reached. When the ratio reaches 1, the next update either restarts a looping clip
 * through reset or marks the clip over. stop and reset rearm all events.
 */
using UnityEngine;
using System;
using System.Linq;
using System.Collections.Generic;

/// <summary>
/// 动画片段数据
/// </summary>
[Serializable]
public class AnimationClipNode
{
    public enum CrossMode
    {
        DIRECT,
        CROSSFABE
    }

    [SerializeField]
    [HideInInspector]
    private string m_strNames;
    public float m_AnimSpeed = 1f;
    public float m_FadeFactor = 0.3f;

    public WrapMode wrapMode;
    public CrossMode crossMode;

    public float m_fLength;
    //运行时有效
    public float m_fTimePlay;
    float m_fPlayRate;
    public string m_animParam = "1";
    public bool activeEvent = true;
    public List<AnimationClipEventNode> m_lstClipEvent = new List<AnimationClipEventNode>();

    bool m_bIsOver;

    public bool m_ingoreTimeScale = true;
    float m_curLength;
    public string name { get { return m_strNames; } set { m_strNames = value; } }

    [SerializeField]
    private string m_clipName = string.Empty;
    public string clipName { get { return m_clipName; } set { m_clipName = value; } }

    public float animationRatio { get { return Mathf.Clamp01(m_fPlayRate); } }
    public bool IsPlaying { get { return !m_bIsOver; } }

    public bool IsOver { get { return m_bIsOver; } }

    public AnimationClipNode(string strName, float fClipLength)
    {
        this.m_strNames = strName;
        this.m_fLength = fClipLength;
    }

    public AnimationClipNode clone()
    {
        // The constructor argument is overwritten by m_fLength below, and the clone's m_curLength
        // is not copied, so init or a setter must run on the clone before update.
        AnimationClipNode node = new AnimationClipNode(m_strNames, m_curLength);
        node.wrapMode = this.wrapMode;
        node.crossMode = this.crossMode;

        node.m_animParam = this.m_animParam;
        node.m_FadeFactor = this.m_FadeFactor;
        node.activeEvent = this.activeEvent;

        node.m_fLength = this.m_fLength;
        node.m_fTimePlay = this.m_fTimePlay;
        node.m_fPlayRate = this.m_fPlayRate;

        for (int i = 0; i < m_lstClipEvent.Count; i++)
        {
            node.addClipEvent(m_lstClipEvent[i].clone());
        }

        node.m_clipName = m_clipName;

        return node;
    }

    public float getClipLength()
    {
        return this.m_curLength;
    }

    public void init()
    {
        // Example: a length of 3 at speed 1.5 gives 2 seconds. A speed of 0 gives an infinite
        // length, so the play ratio stays 0 and the clip never ends.
        m_curLength = 1f / m_AnimSpeed * m_fLength;
    }

    public void setAnimationLength(float len)
    {
        this.m_fLength = len;
        m_curLength = 1f / m_AnimSpeed * m_fLength;
    }
    public void setAnimationSpeed(float speed)
    {
        this.m_AnimSpeed = speed;
        m_curLength = 1f / m_AnimSpeed * m_fLength;
    }

    public void setCrossMode(string mode)
    {
        // Enum.Parse is case-sensitive here and throws ArgumentException for a name that is not in
        // the enum.
        crossMode = (CrossMode)Enum.Parse(typeof(CrossMode), mode);
    }
    public void setWrapMode(string mode)
    {
        wrapMode = (WrapMode)Enum.Parse(typeof(WrapMode), mode);

    }

    public AnimationClipEventNode getClipEvent(string strName)
    {
        if (m_lstClipEvent == null)
            return null;

        for (int i = 0; i < m_lstClipEvent.Count; i++)
        {
            // Matches on the node name and returns only the first match; getClipEvents below
            // matches on the event ID instead.
            if (m_lstClipEvent[i].m_strName == strName)
            {
                return m_lstClipEvent[i];
            }
        }
        return null;
    }

    public AnimationClipEventNode[] getClipEvents(string strName)
    {
        List<AnimationClipEventNode> lstEvents = new List<AnimationClipEventNode>();
        if (m_lstClipEvent != null)
        {
            for (int i = 0; i < m_lstClipEvent.Count; i++)
            {
                if (m_lstClipEvent[i].m_strEventID == strName)
                {
                    lstEvents.Add(m_lstClipEvent[i]);
                }
            }
        }
        return lstEvents.ToArray();
    }

    public int getTypeEventCount(string sType)
    {
        if (sType == null || sType == string.Empty)
            return 0;

        int nCount = 0;
        for (int i = 0; i < m_lstClipEvent.Count; i++)
        {
            if (m_lstClipEvent[i].m_strEventID == sType)
                nCount++;
        }
        return nCount;
    }

    public void addClipEvent(string strName, string strEventID, float fTriggerRatio, string strParam = "")
    {
        if (m_lstClipEvent == null)
            m_lstClipEvent = new List<AnimationClipEventNode>();

        AnimationClipEventNode clip = new AnimationClipEventNode(strName, strEventID, fTriggerRatio);
        clip.m_strParamSet = strParam;
        m_lstClipEvent.Add(clip);
    }

    public void addClipEvent(AnimationClipEventNode node)
    {
        // Unlike the overload above, this one does not create the list when it is null, so the
        // node is dropped.
        if (node != null && m_lstClipEvent != null)
        {
            m_lstClipEvent.Add(node);
        }
    }

    public void removeClipEvent(string strName)
    {
        if (m_lstClipEvent == null)
            return;
        for (int i = 0; i < m_lstClipEvent.Count; i++)
        {
            if (m_lstClipEvent[i].m_strName == strName)
            {
                m_lstClipEvent.RemoveAt(i);
                // Steps back so the element that shifted into index i after RemoveAt is checked
                // too.
                i--;
            }
        }
    }

    public void clearClipEvent()
    {
        if (m_lstClipEvent == null)
            return;
        m_lstClipEvent.Clear();
    }

    public void update(object entity)
    {
        if (m_bIsOver)
            return;

        if (m_fPlayRate < 1.0f)
        {
            // When m_ingoreTimeScale is set, time comes from CTimer.RealDelta instead of Unity's
            // scaled Time.deltaTime.
            m_fTimePlay += m_ingoreTimeScale ? CTimer.RealDelta : Time.deltaTime;
            // Example: with m_curLength 2 and 0.5 seconds per frame, the ratios are 0.25, 0.5,
            // 0.75 and 1.0. An event at 0.6 fires on the third update. The ratio may pass 1, which
            // animationRatio clamps.
            m_fPlayRate = m_fTimePlay / m_curLength;
            //边界
            if (activeEvent)
            {
                for (int i = 0; i < m_lstClipEvent.Count; i++)
                {
                    if (m_fPlayRate >= m_lstClipEvent[i].m_fRateTrigger)
                    {
                        m_lstClipEvent[i].CallEvent(entity);
                    }
                }
            }
            return;
        }
        // Reached only on the update after the ratio hit 1, so a looping clip restarts one frame
        // later with its events rearmed.
        if (wrapMode == WrapMode.Loop)
        {
            reset();
            return;
        }
        m_bIsOver = true;
    }

    public void stop()
    {
        this.reset();
        // reset clears m_bIsOver, so the flag is set again afterwards; the clip then ignores
        // update until reset is called.
        m_bIsOver = true;
    }

    public void reset()
    {
        m_bIsOver = false;
        m_fTimePlay = 0f;
        m_fPlayRate = 0f;
        for (int i = 0; i < m_lstClipEvent.Count; i++)
        {
            m_lstClipEvent[i].reset();
        }
    }
}
