/*
 * Samples the avatar's position while it moves and sends batches of samples to the network as Lua
 * source under m_strLuaEventID. onUpdate must run each frame after setAvatar. It adds a point
 * about every m_fTimeDeltaPreStep seconds and sends once m_fStepCountPreSend points have gathered.
 * When movement stops it sends one final point.
 */
using UnityEngine;
using System.Collections.Generic;


//这个类可以缩小范围为任意CAvatar相关的类
public class CPlayerStep{
	
	public float m_fTimeDeltaPreStep = 0.25f;
	public float m_fStepCountPreSend = 2;
	private List<Vector3> m_lstStep = new List<Vector3>();
	bool m_bLastStep;
	float m_fTimeDeltaBuf;
	CAvatar m_Avatar;
	Transform m_Transform;

	public string m_strLuaEventID = "GW_PLAYER_MOVE";
    public bool IsActive = true;
    static CPlayerStep g_instance;
	
	
    public static CPlayerStep getInstance()
    {
        if (g_instance == null)
        {
            g_instance = new CPlayerStep();
        }

        return g_instance;
    }

    public void setAvatar(CAvatar avatar)
    {
        // A null avatar is logged and ignored, so the previous avatar stays in use.
        if (avatar != null)
        {
            m_Avatar = avatar;
            m_Transform = m_Avatar.gameObject.transform;
            m_bLastStep = false;
            m_lstStep.Clear();
            m_fTimeDeltaBuf = 0;
        }
        else
        {
            DebugConsole.LogError("CPlayerStep.setAvatar():Avatar is Null", 2, string.Empty, string.Empty);
        }
    }
    string format_ret_step = "local ret = {0} return ret";
    string format_element = "x={0},y={1},z={2}";
    /// <summary>
    /// Two points (1,0,2) and (3,0,4) become local ret = {{x=1,y=0,z=2},{x=3,y=0,z=4},} return ret,
    /// and an empty list becomes return nil.
    /// </summary>
    private string serializeListSetp(List<Vector3> lst)
    {
        if (lst.Count == 0)
        {
            return "return nil";
        }
        string str = string.Empty;
        for (int i = 0; i < lst.Count; i++)
        {
            // Lua source needs a dot as the decimal separator whatever the culture.
            str += "{" + string.Format(System.Globalization.CultureInfo.InvariantCulture, format_element, lst[i].x, lst[i].y, lst[i].z) + "},";
        }
        return string.Format(format_ret_step, "{" + str + "}");
    }

    public void onUpdate()
    {
        if (IsActive)
        {
            if (m_Avatar == null)
            {
                return;
            }
            if (!m_Avatar.moveMotion.IsMoveStop)//in move
            {
                m_bLastStep = true;
                // The frame that records a point does not add its deltaTime, and the buffer
                // restarts at zero.
                if (m_fTimeDeltaBuf > m_fTimeDeltaPreStep)
                {
                    m_lstStep.Add(m_Transform.position);
                    m_fTimeDeltaBuf = 0f;
                }
                else
                {
                    m_fTimeDeltaBuf += Time.deltaTime;
                }
                if (m_lstStep.Count >= m_fStepCountPreSend)
                {
                    CMessageTranslator.getInstance().passToNet(m_strLuaEventID, serializeListSetp(m_lstStep));

                    m_lstStep.Clear();
                }
            }
            else if (m_bLastStep)
            {
                // On the first stopped frame, any unsent samples are dropped and only the final
                // position is sent. The navigation object is then moved to the avatar's position.
                m_lstStep.Clear();
                m_lstStep.Add(m_Transform.position);
                CMessageTranslator.getInstance().passToNet(m_strLuaEventID, serializeListSetp(m_lstStep));

                CNavigationPath.getInstance().transform.position = m_Avatar.transform.position;

                m_lstStep.Clear();
                m_bLastStep = false;
            }
        }
    }

    public void release()
    {
        // After release, onUpdate returns early until setAvatar is called again.
        m_Avatar = null;
        m_Transform = null;
    }
}
