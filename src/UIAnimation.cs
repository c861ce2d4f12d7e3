/*
 * Plays a named clip on the first Animation among its children. It calls a callback once the
 * clip's length has passed in unscaled time. A missing clip logs a warning and calls the callback
 * at once, so callers are not left waiting. refreshEvent and className only store strings here.
 */
using UnityEngine;

public class UIAnimation : MonoBehaviour ,IUpdateControl
{
    public GameObject efx_point;

    Animation anima;

    private float m_current_time;
    private float m_clip_length;

    private bool m_isPlay;

    public bool isPlay {
        get {
            return m_isPlay;
        }
    }

    EVENT_ELEMENT callback;
    private string m_clipName = string.Empty;
    
    public string clipName
    {
        get { return m_clipName; }
    }

    public string t_refreshEvent = string.Empty;
    public string refreshEvent
    {
        get { return t_refreshEvent; }
        set { t_refreshEvent = value; }
    }

    [SerializeField, HideInInspector]
    protected string m_className = string.Empty;

    public string className { get { return m_className; } set { m_className = value; } }

    void Awake()
    {
        anima = gameObject.GetComponentInChildren<Animation>();
    }

   
    void Start()
    {
        // Defaults the effect anchor to this object.
        if (efx_point == null) {
            efx_point = this.gameObject;
        }
    }

    /// <summary>
    /// Besides checking, it records the clip's length and name, which play and Update rely on.
    /// </summary>
    bool checkClipExist(string clipName)
    {
        if (anima != null)
        {
            AnimationClip clips = anima.GetClip(clipName);
            if (clips != null)
            {
                m_clip_length = clips.length;
                m_clipName = clipName;
                return true;
            }
        }
        return false;
    }

    public void play(string clipName)
    {
        play(clipName, null);
    }
    public void play(string clipName, EVENT_ELEMENT ecall)
    {
        if (checkClipExist(clipName))
        {
            anima.Play(clipName);

            callback = ecall;
            m_current_time = 0;
            m_isPlay = true;
        }
        else
        {
            DebugConsole.LogWarn("UIAnimation can not find clip :" + clipName,PLAYER_SKILL_LOGTYPE.SKILL_LOG_DEFAULT);
            if (ecall != null)
            {
                ecall(null);
            }
        }
    }

    void Update()
    {
        if (m_isPlay)
        {
            // Unscaled time keeps the countdown running while Time.timeScale is slowed or zero.
            // The callback is cleared after it fires, so it runs once.
            m_current_time += Time.unscaledDeltaTime;
            if (m_current_time > m_clip_length)
            {
                if (callback != null)
                {
                    callback(null);
                    callback = null;
                }
            }
        }
    }
}
