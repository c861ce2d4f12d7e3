/*
 * Drives a Unity legacy Animation component from a list of named clip nodes, which are looked up
 * either by full name or by a tag taken from the name. A request either starts at once through
 * play, which swaps the current node and starts its clip, or is queued through playQueue or
 * playQueueParse, and onUpdate then starts the queued nodes one at a time as each current node
 * finishes. onUpdate must run every frame: it advances the current node, fires the one-shot
 * completion callback when the node's ratio reaches 1, and separately steps clips that ignore time
 * scale by sampling them against real time. Once an Animation is bound, play looks only in the two
 * lookup dictionaries, so createMapping must run after the node list is filled. The lock flag
 * makes every play entry point return without effect.
 */
using UnityEngine;
using System.Collections.Generic;


[System.Serializable]
public class AvatarAnimation 
{
    /// <summary>
    /// The component that clips are played on. It stays null until setAnimation or the Aniamtor
    /// setter assigns it, and while it is null play requests are queued instead of started.
    /// </summary>
    private Animation m_Animation;
    /// <summary>
    /// When false, onUpdate skips node and queue advancement but still steps the real-time driver.
    /// </summary>
    public bool IsActive = true;
    /// <summary>
    /// When set, setAnimation first copies clips from the package named by name_animaPackage into
    /// the bound component.
    /// </summary>
    public bool m_isUseAnimaPackage;

    /// <summary>
    /// The node list that everything else is built from. Edits to it reach play only after
    /// createMapping rebuilds the dictionaries, although getAnimation also scans this list
    /// directly.
    /// </summary>
    public List<AnimationClipNode> lstAniamtion = new List<AnimationClipNode>();
    public string name_animaPackage = string.Empty;
    protected AnimationClipNode m_curAnimation = null;
    /// <summary>
    /// Full name to node. Only the first node with a given name is kept, and empty names are
    /// skipped.
    /// </summary>
    private Dictionary<string, AnimationClipNode> m_dicAnimation = new Dictionary<string, AnimationClipNode>();
    /// <summary>
    /// Tag to node. changeTagMapping can point a tag, or any new key, at another node.
    /// </summary>
    private Dictionary<string, AnimationClipNode> m_dicTagAnimation = new Dictionary<string, AnimationClipNode>();
    
    /// <summary>
    /// Set when a clip starts or a queue is accepted. Cleared when the current node is over and the
    /// queue is empty, and by stopAnimation, setInvalid and reset. updateAnimation does nothing
    /// while it is false.
    /// </summary>
    private bool m_bIsPlaying = false;
    /// <summary>
    /// Holds both the node update and the real-time driver. It is cleared by continueAnimation or
    /// by a new immediate play.
    /// </summary>
    private bool m_bIsPause = false;

    /// <summary>
    /// One-shot completion callback. It is invoked with null and then cleared, either when the node
    /// ratio reaches 1 or at once when the clip is missing. Each immediate play replaces it, and
    /// stopAnimation drops it.
    /// </summary>
    private EVENT_ELEMENT m_callBack;

    private float cb_trigger = 1f;
    /// <summary>
    /// Pending nodes. checkPlayingList removes the front entry only after starting it.
    /// </summary>
    private List<AnimationClipNode> m_playList = new List<AnimationClipNode>();
    /// <summary>
    /// Passed to the current node's update each frame.
    /// </summary>
    private object entity = null; // the target of play animation
    private bool m_lockAnimation = false;

    #region animaCombinStatic
    /// <summary>
    /// State of the real-time driver for clips that ignore time scale. poxyAnimationPlay and
    /// poxyAnimationCrossFade arm it, updatePoxyAnimation advances it, and poxyAnimationStop resets
    /// it.
    /// </summary>
    private bool mPoxy_isPlaying = false;
    private float mPoxy_progressTime = 0;
    private bool mPoxy_inReversePlaying = false;
    private AnimationState mPoxy_currState;

    /// <summary>
    /// Duration in seconds that the driver maps onto normalized time 0 to 1. It is 1 while the
    /// driver is idle.
    /// </summary>
    private float mPoxy_realLenght = 1;
    #endregion // end of animaStatic

    #region public property & function

    public Animation Aniamtor
    {
        get
        {
            return m_Animation;
        }
        set
        {
            m_Animation = value;
        }
    }

    public bool IsPlaying
    {
        get
        {
            return m_bIsPlaying;
        }

    }

    public AnimationClipNode CurrentAnimation
    {
        get { return m_curAnimation; }
    }

    public bool lockAnimation
    {
        get
        {
            return m_lockAnimation;
        }
        set
        {
            m_lockAnimation = value;
        }
    }

    public void setLock(bool islock)
    {
        this.m_lockAnimation = islock;
    }

    public void setEntity(object ent)
    {
        this.entity = ent;
    }

    public float getCurrentClipLength()
    {
        if (m_curAnimation != null)
        {
            return m_curAnimation.getClipLength();
        }
        return 0;
    }

    public AnimationClipEventNode getCurrentClipEvent(string tNode)
    {
        if (m_curAnimation != null)
        {
            return m_curAnimation.getClipEvent(tNode);
        }
        return null;
    }

    public AnimationClipEventNode[] getCurrentClipEvents(string tNode)
    {
        if (m_curAnimation != null)
        {
            return m_curAnimation.getClipEvents(tNode);
        }
        return null;
    }

    /// <summary>
    /// Loads the prefab named packaName through the resource manager and adds each clip from its
    /// Animation component to tAnimation under the clip's own name. Names the target already has
    /// are skipped, so existing clips are never replaced. A missing prefab or a missing component
    /// only logs a warning, and a null target or an empty name returns at once.
    /// </summary>
    public void loadAnimationPackage(Animation tAnimation, string packaName)
    {
        if (tAnimation == null || packaName == string.Empty)
        {
            return;
        }
        GameObject tGameObject = CResourceManager.getInstance().load(packaName,false) as GameObject;
        if (tGameObject != null)
        {
            Animation _source_Ani = tGameObject.GetComponent<Animation>();
            if (_source_Ani != null)
            {
                if (_source_Ani.GetClipCount() > 0)
                {
                    foreach (AnimationState state in _source_Ani)
                    {
                        if (tAnimation.GetClip(state.clip.name) == null)
                        {
                            tAnimation.AddClip(state.clip, state.clip.name);
                        }

                    }
                }

            }
            else 
            {
                DebugConsole.LogWarn(string.Format("AnimationPackage :{0} not contain Animation Component",packaName),DebugTreeView.CHANNEL.CHANNEL_GAME);
            }

        }
        else 
        {
            DebugConsole.LogWarn(string.Format("can not find AnimationPackage :{0}",packaName), DebugTreeView.CHANNEL.CHANNEL_GAME);
        }
    }

    /// <summary>
    /// Builds the mappings only when nodes exist, so an empty list leaves the dictionaries as they
    /// were.
    /// </summary>
    public void onAwake()
    {
        if (lstAniamtion.Count > 0)
        {
            createMapping();

        }
    }

    /// <summary>
    /// A null argument is ignored. Package clips are merged before the component is refreshed.
    /// </summary>
    public void setAnimation(Animation tAnimation)
    {
       
        if (tAnimation != null)
        {
            m_Animation = tAnimation;

            if (m_isUseAnimaPackage)
            {
                loadAnimationPackage(m_Animation,name_animaPackage);
            }
            refreshComponent();
        }

    }
    /// <summary>
    /// Turns the bound component off and back on, and does nothing when none is bound.
    /// </summary>
    public void refreshComponent()
    {
        if (m_Animation != null)
        {
            m_Animation.enabled = false;

            m_Animation.enabled = true;
        }
    }

    public void setAnimationCullType(string cullType)
    {
        if (m_Animation != null)
        {
            // Enum.Parse matches member names case-sensitively and throws on an unknown name, so
            // cullType must be an exact AnimationCullingType name such as "AlwaysAnimate".
            m_Animation.cullingType = (AnimationCullingType)System.Enum.Parse(typeof(AnimationCullingType), cullType);
        }
    }

    /// <summary>
    /// Concatenates every clip event's parameter string across all nodes in list order, each
    /// followed by ';'. For example, two events "a" and "b" give "a;b;". Null nodes are skipped,
    /// and an empty list gives an empty string.
    /// </summary>
    public string serializeAnimationNodeList()
    {
        string strOut = string.Empty;
        AnimationClipNode tNode = null;
        for (int i = 0; i < lstAniamtion.Count; i++)
        {
            tNode = lstAniamtion[i];
            if (tNode != null)
            {
                for (int j = 0; j < tNode.m_lstClipEvent.Count; j++)
                {
                    strOut += (tNode.m_lstClipEvent[j].m_strParamSet + ";");
                }
            }
        }

        return strOut;
    }

    /// <summary>
    /// Empties the nodes, both mappings and the current node. The queue, the playing flag and the
    /// callback are left as they are.
    /// </summary>
    public void clear()
    {
        m_dicAnimation.Clear();
        m_dicTagAnimation.Clear();
        this.lstAniamtion.Clear();
        this.m_curAnimation = null;
    }

    /// <summary>
    /// Rebuilds both lookups from the node list. For nodes "atk_run", "idle" and "def_run", the
    /// name map gets all three, while the tag map gets "run" pointing to atk_run and "idle"
    /// pointing to idle, because def_run's tag is already taken.
    /// </summary>
    public void createMapping()
    {
        m_dicAnimation.Clear();
        m_dicTagAnimation.Clear();

        for (int i = 0; i < lstAniamtion.Count; i++)
        {
            if (m_dicAnimation.ContainsKey(lstAniamtion[i].name))
            {
                continue;
            }
            if (lstAniamtion[i].name == string.Empty)
            {
                continue;
            }
            m_dicAnimation.Add(lstAniamtion[i].name, lstAniamtion[i]);

            // The tag is the text after the last underscore, so "atk_run" gives "run"; a name
            // without an underscore is its own tag.
            string _tag = lstAniamtion[i].name;
            // With no underscore, LastIndexOf gives -1, so Substring(0) keeps the whole name.
            int a = _tag.LastIndexOf('_');

            _tag = _tag.Substring(a + 1);
            // As with full names, the first node with a given tag wins.
            if (!m_dicTagAnimation.ContainsKey(_tag))
                m_dicTagAnimation.Add(_tag, lstAniamtion[i]);
        }
    }

    /// <summary>
    /// Same effect as createMapping. Call it after adding nodes or renaming them.
    /// </summary>
    public void resetMapping()
    {
        createMapping();
    }

    /// <summary>
    /// use this api after all components setup
    /// lstAniamtion and m_dicAnimation
    /// </summary>
    /// <param name="source"></param>
    /// <param name="target"></param>
    public void changeTagMapping(string source, string target)
    {
        // The target is resolved as a tag first and then as a full name. An unknown target leaves
        // both maps unchanged. The source key is added or overwritten in the tag map only, so
        // after changeTagMapping("run", "idle") a tag lookup of "run" yields the idle node.
        AnimationClipNode tmp = null;
        if (m_dicTagAnimation.ContainsKey(target))
        {
            tmp = m_dicTagAnimation[target];
        }
        else if (m_dicAnimation.ContainsKey(target))
        {
            tmp = m_dicAnimation[target];
        }
        else
        {
            return;
        }
        if (m_dicTagAnimation.ContainsKey(source))
        {
            m_dicTagAnimation[source] = tmp;
        }
        else
        {
            m_dicTagAnimation.Add(source, tmp);
        }
    }

    /// <summary>
    /// Returns the first node with this name, or appends a new one built with 1f. The dictionaries
    /// are not updated, so play will not find the node until createMapping runs.
    /// </summary>
    public AnimationClipNode addAnimationNode(string strName)
    {
        for (int i = 0; i < lstAniamtion.Count; i++)
        {
            if (lstAniamtion[i].name == strName)
            {
                return lstAniamtion[i];
            }
        }
        AnimationClipNode _new = new AnimationClipNode(strName, 1f);
        lstAniamtion.Add(_new);
        return _new;
    }

    public string getAnimationParam(string strName)
    {
        // Returns an empty string when no node resolves.
        AnimationClipNode tmp = getAnimation(strName);
        if (tmp != null)
        {
            return tmp.m_animParam;
        }
        return string.Empty;
    }

    /// <summary>
    /// Resolves a tag first, then a full name, and then scans the list, which finds nodes added
    /// since the last mapping. This order differs from play, which tries the full name before the
    /// tag, so a string that is both a name and a tag resolves to different nodes in the two paths.
    /// </summary>
    public AnimationClipNode getAnimation(string strName)
    {
        if (m_dicTagAnimation.ContainsKey(strName))
        {
            return m_dicTagAnimation[strName];
        }
        else if (m_dicAnimation.ContainsKey(strName))
        {
            return m_dicAnimation[strName];
        }

        for (int i = 0; i < lstAniamtion.Count; i++)
        {
            if (lstAniamtion[i].name == strName)
            {
                return lstAniamtion[i];
            }
        }
        return null;
    }

    /// <summary>
    /// check if the current animation is the one we want
    /// </summary>
    /// <param name="sName"></param>
    /// <returns></returns>
    public bool checkIfCurrentClip(string sName)
    {
        if (sName != string.Empty && sName!=null)
        {
            AnimationClipNode tmpNode = getAnimation(sName);
            if (m_curAnimation != null && tmpNode != null)
            {
                if (tmpNode.name == m_curAnimation.name)
                {
                    return true;
                }
            }

        }
        return false;
    }

    /// <summary>
    /// Sets the speed on both the Unity state and the node. Nothing changes when the name resolves
    /// to no node or the component has no state for the node's clip.
    /// </summary>
    public void setAnimationSpeed(string clipName, float speed)
    {
        AnimationClipNode tmp = getAnimation(clipName);
        if (tmp != null)
        {
            AnimationState tStat = m_Animation[tmp.clipName];
            if (tStat != null)
            {
                tStat.speed = speed;
                tmp.setAnimationSpeed(speed);
            }
        }
    }

    /// <summary>
    /// check whether the animation is playing being
    /// </summary>
    /// <param name="sName"></param>
    /// <returns></returns>
    public bool checkIfPlay(string sName)
    {
        if (sName != string.Empty && sName != null)
        {
            if (m_curAnimation != null)
            {
                if (m_curAnimation.name == sName)
                {
                    if (m_curAnimation.IsPlaying)
                    {
                        return true;
                    }

                }
                else
                {
                    if (m_dicTagAnimation.ContainsKey(sName) && m_dicTagAnimation[sName].IsPlaying)
                    {
                        return true;
                    }
                }
            }
        }
        return false;
    }
    /// <summary>
    /// play animation clip string is an parse string :
    ///  animaName1;animaName2;animaName3;
    /// </summary>
    /// <param name="strParse"></param>
    public void playQueueParse(string strParse)
    {
        if (m_lockAnimation)
        {
            return;
        }
        // Empty pieces are dropped, so "idle;run;" queues ["idle", "run"].
        string[] lstAnima = strParse.Split(";".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);
        playQueue(lstAnima);
    }

    /// <summary>
    /// the queue animations will execute at this frame    
    /// </summary>
    /// <param name="animationClipName"></param>
    public void playQueue(params string[] lstAnima)
    {
        if (m_lockAnimation)
        {
            return;
        }
        if (lstAnima == null)
        {
            return;
        }
        m_playList.Clear();
        for (int i=0;i<lstAnima.Length;i++)
        {
            AnimationClipNode tmp = getAnimation(lstAnima[i]);
            if (tmp != null)
            {
                m_playList.Add(tmp);
            }
            else 
            {
                DebugConsole.LogWarn("Count not found the Animation: " + lstAnima[i], DebugTreeView.CHANNEL.CHANNEL_GAME);
            }
        }

        if (m_playList.Count > 0)
        {
            if (m_curAnimation != null)
            {
                if (m_curAnimation.wrapMode == WrapMode.Loop)
                {
                    stopAnimation();
                }
            }
            else
            {
                m_curAnimation = m_playList[0];
                m_curAnimation.stop();
            }
            // Set after stopAnimation so that it cleared flag is restored and updateAnimation
            // keeps running.
            m_bIsPlaying = true;
        }

    }


    /// <summary>
    /// the animation will not be execute at this frame
    /// it will execute at the play frame
    /// </summary>
    /// <param name="strName"></param>
    public void playAsyn(string strName)
    {
        if (m_lockAnimation)
        {
            return;
        }
        playQueueParse(strName);
    }

    /// <summary>
    /// play the animation immedately    
    /// </summary>
    /// <param name="strName"></param>
    public void play(string strName)
    {
        play(strName, true, null);
    }

    public void play(string strName, bool activeEvent)
    {
        play(strName,activeEvent,null);
    }

    /// <summary>
    /// Looks up the full name first and then the tag. An unknown name invokes eCall(null) at once
    /// and logs a warning, leaving the current node and the queue untouched. A known name resets
    /// the previous node if it was unfinished, cancels the queue, restarts the new node even if it
    /// was already current, replaces the callback (possibly with null) and starts the clip.
    /// </summary>
    public void play(string strName,bool activeEvent,EVENT_ELEMENT eCall)
    {
        if (m_lockAnimation)
        {
            return;
        }
        // Without a bound Animation the request is queued, with its callback, and runs from
        // updateAnimation once an Animation is set.
        if (m_Animation == null)
        {
            // 第一次load prefab时，不会执行awake，animation还没有绑定
            // 等到第一次调用play时暂时放到队列中
            // 等下一帧才可以执行
            playAsyn(strName);
            m_callBack = eCall;

            return;
        }

        // update the current animationClipNode
        if (m_dicAnimation.ContainsKey(strName))
        {
            AnimationClipNode ttNode = m_dicAnimation[strName];
            m_bIsPause = false;
            if (m_curAnimation != null)
            {
                if (!m_curAnimation.IsOver)
                {
                    m_curAnimation.reset();
                }

            }
            m_curAnimation = ttNode;

        }
        else if (m_dicTagAnimation.ContainsKey(strName))
        {
            AnimationClipNode ttNode = m_dicTagAnimation[strName];
            m_bIsPause = false;
            if (m_curAnimation != null)
            {
                if (!m_curAnimation.IsOver)
                {
                    m_curAnimation.reset();
                }

            }
            m_curAnimation = ttNode;
        }
        else
        {
            if (eCall != null)
            { 
                eCall(null);
            }
            DebugConsole.LogWarn(string.Format("Count not found the Animation Node {0} ", strName), DebugTreeView.CHANNEL.CHANNEL_GAME);
            return;
        }
        
        // An immediate play cancels any queued nodes.
        m_playList.Clear();
        m_curAnimation.activeEvent = activeEvent;
        m_curAnimation.reset();
        m_callBack = eCall;


        playAniamtionClip();
    }

    /// <summary>
    /// Replaces the callback only while a current node is playing and the new callback is non-null,
    /// so it cannot be used to clear one.
    /// </summary>
    public void setCurrentAnimationCallBack(EVENT_ELEMENT ecall)
    {
        if (m_curAnimation != null && m_curAnimation.IsPlaying)
        {
            if (ecall != null)
            {
                m_callBack = ecall;

            }
        }
    }

    /// <summary>
    /// 在animaplay后继续animation播放
    /// </summary>
    public void continueAnimation()
    {
        if (m_curAnimation != null)
        {
            if (!m_curAnimation.IsOver)
            {
                if (this.m_bIsPause)
                {
                    this.m_bIsPause = false;
                    // Resuming enables the state again, so the clip goes on from the time it was
                    // paused at; real-time driving goes on with it.
                    AnimationState tStat = m_Animation[this.CurrentAnimation.clipName];
                    if (tStat != null)
                        tStat.enabled = true;
                }
            }
        }
    }

    /// <summary>
    /// 暂停目前animation播放
    /// </summary>
    public void pauseAnimation()
    {

        if (m_curAnimation != null)
        {
           if (!m_curAnimation.IsOver)
           {
                this.m_bIsPause = true;
                // Disabling the state halts the clip where it stands (Stop would rewind it), and
                // the real-time driver waits while paused.
                AnimationState tStat = this.m_Animation[m_curAnimation.clipName];
                if (tStat != null)
                    tStat.enabled = false;
           }

        }
    }

    /// <summary>
    /// stop the current play Animation
    /// 停止目前的播放的动画
    /// </summary>
    public void stopAnimation()
    {
        
        if (m_curAnimation != null)
        {
            m_curAnimation.stop();
            this.poxyAnimationStop(m_Animation, m_curAnimation.clipName);
        }

        this.m_callBack = null;
        this.m_bIsPlaying = false;
    }

    /// <summary>
    /// Clears only the playing flag. The current node, the queue and the callback are kept.
    /// </summary>
    public void setInvalid()
    {
        m_bIsPlaying = false;
    }

    #endregion //end of public


    public bool check_clip(string clipName) 
    {


        // Uses UnityEngine.Object's bool conversion, so a destroyed component counts as having no
        // clip.
        if (m_Animation && m_Animation[clipName] != null) 
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// private function
    /// </summary>
    #region functions
    /// <summary>
    /// play animation Node
    /// 播放目前的动画片段
    /// </summary>
    protected void playAniamtionClip()
    {
        // A "none" node has no Unity clip. Its length and speed come from its own fields, the
        // component is not touched, and the node's own update times it.
        if (m_curAnimation.clipName == "none")
        {
            this.m_bIsPlaying = true;
            
            m_curAnimation.setAnimationLength(m_curAnimation.m_fLength);

            m_curAnimation.setAnimationSpeed(m_curAnimation.m_AnimSpeed);
            return;
        }

        // A missing clip fires the callback at once, and only once.
        if (!check_clip(m_curAnimation.clipName) && m_callBack != null) 
        {
            m_callBack(null);
            m_callBack = null;
        }

        if (m_Animation == null)
        {
            return;
        }
        AnimationState tAnimationState = m_Animation[m_curAnimation.clipName];

        if (tAnimationState == null)
        {
            // important without this line the animation will cause a bug
            DebugConsole.LogWarn(string.Format("Animation could not have clip {0}", m_curAnimation.clipName), DebugTreeView.CHANNEL.CHANNEL_GAME);
            return;
        }

        #region animation real length
        // The clip's real length feeds the node; getClipLength is then passed to the drivers below
        // as the duration.
        m_curAnimation.setAnimationLength(tAnimationState.clip.length);
        #endregion

        #region animation speed 
        m_curAnimation.setAnimationSpeed(m_curAnimation.m_AnimSpeed);
        #endregion

        tAnimationState.wrapMode = m_curAnimation.wrapMode;

        // Non-looping clips restart from 0. Looping clips keep their time, so replaying a loop
        // continues from where it is.
        if(m_curAnimation.wrapMode != WrapMode.Loop)
        {
            tAnimationState.time = 0;
        }

        tAnimationState.speed = m_curAnimation.m_AnimSpeed;

        m_bIsPlaying = true;

        // CROSSFABE fades over m_FadeFactor seconds and DIRECT switches at once; both honour
        // m_ingoreTimeScale. Any other mode falls back to a plain Play driven by scaled time.
        switch (m_curAnimation.crossMode)
        {
            case AnimationClipNode.CrossMode.CROSSFABE:
                poxyAnimationCrossFade(m_Animation,m_curAnimation.clipName, m_curAnimation.getClipLength(),m_curAnimation.m_FadeFactor,m_curAnimation.m_ingoreTimeScale);
                break;
            case AnimationClipNode.CrossMode.DIRECT:
                poxyAnimationPlay(m_Animation, m_curAnimation.clipName, m_curAnimation.getClipLength(), m_curAnimation.m_ingoreTimeScale);
                break;
            default:
                m_Animation.Play(m_curAnimation.clipName);
                break;
        }

    }

    /// <summary>
    /// play the next animation in the queue
    /// </summary>
    /// <returns></returns>
    private bool checkPlayingList()
    {
        if (m_playList.Count > 0)
        {
            if (m_curAnimation != null)
            {
                if (!m_curAnimation.IsOver)
                {
                    m_curAnimation.reset();
                }

            }
            m_curAnimation = m_playList[0];
            m_curAnimation.reset();
            playAniamtionClip();
            m_playList.RemoveAt(0);
            return true;

        }
        return false;
    }
    #endregion
    #region anima on animation state

    /// <summary>
    /// Resets the real-time driver to idle; the component's own playback is not stopped here.
    /// </summary>
    public void poxyAnimationStop(Animation animation,string clipName)
    {
        mPoxy_isPlaying = false;
        mPoxy_progressTime = 0;
        mPoxy_inReversePlaying = false;
        mPoxy_currState = null;
        mPoxy_realLenght = 1;
    }

    /// <summary>
    /// With ignoreTimeScale, plays the clip and arms the driver with lenght as its real-time
    /// duration; a missing state plays nothing. Without it, Unity advances the clip at scaled time.
    /// </summary>
    public void poxyAnimationPlay(Animation animation, string clipName,float lenght,bool ignoreTimeScale)
    {
        if (animation == null)
            return;
        if (ignoreTimeScale)
        {
            mPoxy_currState = animation[clipName];
            if (mPoxy_currState != null)
            {
                animation.Play(clipName);

                mPoxy_isPlaying = true;
                mPoxy_progressTime = 0;
                mPoxy_inReversePlaying = false;
                mPoxy_realLenght = lenght;
            }
        }
        else
        {
            animation.Play(clipName);
        }
    }

    /// <summary>
    /// Same as poxyAnimationPlay, except that it blends in over fadeLenght seconds.
    /// </summary>
    public void poxyAnimationCrossFade(Animation animation, string clipName, float lenght, float fadeLenght, bool ignoreTimeScale)
    {
        if (animation == null)
            return;
        if (ignoreTimeScale)
        {
            mPoxy_currState = animation[clipName];
            if (mPoxy_currState != null)
            {
                animation.CrossFade(clipName, fadeLenght);
                mPoxy_isPlaying = true;
                mPoxy_progressTime = 0;
                mPoxy_inReversePlaying = false;
                mPoxy_realLenght = lenght;
            }
        }
        else
        {
            animation.CrossFade(clipName, fadeLenght);
        }
    }

    /// <summary>
    /// Accumulates unscaled delta time and sets normalizedTime to progress divided by length, then
    /// samples so the pose applies at once. With a length of 2 and 0.5 s elapsed, the time is 0.25,
    /// or 0.75 when playing in reverse. This runs regardless of IsActive.
    /// </summary>
    private void updatePoxyAnimation()
    {
        if (mPoxy_isPlaying && !m_bIsPause)
        {
            mPoxy_progressTime += CTimer.RealDelta;
            mPoxy_currState.normalizedTime = mPoxy_inReversePlaying ? 1 - (mPoxy_progressTime / mPoxy_realLenght) : (mPoxy_progressTime / mPoxy_realLenght);
            m_Animation.Sample();

            // At the end, Loop restarts and PingPong restarts with the direction flipped.
            // ClampForever keeps counting, so normalizedTime rises past 1. Once, Default and any
            // other mode stop driving, leaving the last sampled pose.
            if (mPoxy_progressTime >= mPoxy_realLenght)
            {
                switch (mPoxy_currState.wrapMode)
                {
                    case WrapMode.Loop:
                        mPoxy_progressTime = 0;
                        break;
                    case WrapMode.PingPong:
                        mPoxy_progressTime = 0;
                        mPoxy_inReversePlaying = !mPoxy_inReversePlaying;
                        break;
                    case WrapMode.ClampForever:
                        break;
                    case WrapMode.Default:
                        mPoxy_isPlaying = false;
                        break;
                    case WrapMode.Once:
                    default:
                        mPoxy_isPlaying = false;
                        break;
                }
            }
        }
    }
    #endregion //end of animationstatic
    /// <summary>
    /// update the animation
    /// </summary>
    private void updateAnimation()
    {
        if (m_bIsPlaying && m_Animation != null)
        {
            if (m_curAnimation != null)
            {
                if (m_curAnimation.IsOver)
                {
                    if (!this.checkPlayingList())
                    {
                        this.m_bIsPlaying = false;
                    }
                }
                else
                {
                    if (!this.m_bIsPause)
                    {
                        m_curAnimation.update(entity);

                        if (m_curAnimation.animationRatio >= 1f && m_callBack != null)
                        {
                            m_callBack(null);
                            m_callBack = null;
                        }
                    }

                }
            }
            else
            {
                this.checkPlayingList();
            }


        }

    }

    /// <summary>
    /// update
    /// </summary>
    public void onUpdate()
    {
        if (IsActive)
        {
            updateAnimation();
        }
        updatePoxyAnimation();
    }
    /// <summary>
    /// reset
    /// </summary>
    public void reset()
    {
        if (m_dicAnimation == null)
        {
            return;
        }
        this.m_bIsPlaying = false;
        this.m_playList.Clear();
        /// update 当前转播放的值
        if (m_curAnimation != null)
        {
            m_curAnimation.reset();
        }
        this.m_curAnimation = null;
    }
    /// <summary>
    /// release
    /// </summary>
    public void release()
    {
        m_dicAnimation.Clear();
        m_dicTagAnimation.Clear();
        lstAniamtion.Clear();
        entity = null;
    }

    

};
