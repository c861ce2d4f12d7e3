/*
 * Drives an editor preview scene for attack animations. A configured avatar and three cloned
 * target avatars are posed facing each other, and an IMGUI window lets the user play any of the
 * avatar's animation nodes against them. Clicking a node starts a run-in, play, run-back sequence
 * built from chained callbacks and guarded by a lock flag that the return step clears. While the
 * clip plays, its clip events arrive through the message translator, and dispatchAnimationEvent
 * routes each event name to a handler. Each handler parses ';'-separated fields and fires effects,
 * projectiles, camera work, time scaling or hit reactions on the active targets.
 */
using UnityEngine;
using System.Collections.Generic;

public class EditorToolAvatarAction : MonoBehaviour, IMsgTranslator {

    /// <summary>
    /// Set in Awake and returned by getInstance, so it stays null until this component has
    /// awakened, and the last one to awaken wins.
    /// </summary>
    public static EditorToolAvatarAction instance;

    /// <summary>
    /// The attacker that is previewed. Start and OnGUI skip all avatar work when it is not
    /// assigned, and initTargetAvatar clones it to make the targets.
    /// </summary>
    public CAvatar mainAvatar;

    /// <summary>
    /// Look-at anchor for the tool camera, created in Start. Its forward axis also sets which way
    /// the cloned targets face.
    /// </summary>
    private GameObject mCenter;
    private GameObject mCenter_A_Aligment;
    private GameObject mCenter_B_Aligment;
    private TCameraController mTCamera;

	// Use this for initialization
	void Awake () {
        // Registering the singleton and building the float-word manager here, before any Start,
        // Update or OnGUI, means those methods can use both without null checks.
        instance = this;
        mSampleFloatwordMgr = new ToolSampleFloatWordManager();
        // The tool scene has no Lua state: the previewed avatars' clip events come here.
        CMessageTranslator.getInstance().createLuaMsgDispatcher(this);
	}

    /// <summary>
    /// Clip events and main-thread messages take the same path; anything sent toward the network is
    /// dropped by passToNet.
    /// </summary>
    public void passToMain(string strID, object param) { passToMainDirect(strID, param); }
    public void passToNet(string strID, object param) { }
    public void passToMainDirect(string strID, object param)
    {
        // Only clip events are handled, and param must then be a ClipEventParam or the casts
        // throw; every other message id is ignored.
        if (strID == AnimationClipEventNode.eventName)
            dispatchAnimationEvent(((ClipEventParam)param).eventType, ((ClipEventParam)param).param);
    }

    public static EditorToolAvatarAction getInstance()
    {
        return instance;
    }

    /// <summary>
    /// Maps an event type string to its handler, passing the type through so each handler can ask
    /// AvatarActionDefine for that type's field count. A type that matches no case does nothing.
    /// </summary>
    public void dispatchAnimationEvent(string type, string param)
    {
        switch (type)
        {
            case "Anim_Null":
                action_Anim_Null(type, param);
                break;
            case "Anim_Hit":
                action_Anim_Hit(type, param);
                break;
            case "Anim_Dip":
                action_Anim_Dip(type, param);
                break;
            case "Anim_Dip_MP":
                action_Anim_Dip_MP(type, param);
                break;
            case "Anim_Dip_Op":
                action_Anim_Dip_Op(type, param);
                break;
            case "Anim_Efx":
                action_Anim_Efx(type, param);
                break;
            case "Anim_Efx_Op":
                action_Anim_Efx_Op(type, param);
                break;
            case "Anim_Efx_Fol":
                action_Anim_Efx_Fol(type, param);
                break;
            case "Anim_Time":
                action_Anim_Time(type, param);
                break;
            case "Anim_Shake":
                action_Anim_Shake(type, param);
                break;
            case "Anim_Sound":
                action_Anim_Sound(type, param);
                break;
            case "Anim_Rush":
                action_Anim_Rush(type, param);
                break;
            case "Anim_Mask":
                action_Anim_Mask(type, param);
                break;
            case "Anim_Queen":
                action_Anim_Queen(type, param);
                break;
            case "Anim_Flash":
                action_Anim_Flash(type, param);
                break;
            case "Anim_Camera":
                action_Anim_Camera(type, param);
                break;
            case "Anim_UnlimitCamera":
                action_Anim_UnlimitCamera(type, param);
                break;
            case "Anim_HitBack":
                action_Anim_HitBack(type, param);
                break;
            case "Anim_Chain":
                action_Anim_Chain(type, param);
                break;
            case "Anim_Puncture":
                action_Anim_Puncture(type, param);
                break;
            case "Anim_DipBounce":
                action_Anim_DipBounce(type, param);
                break;
            case "Anim_ChainBounce":
                action_Anim_ChainBounce(type, param);
                break;
            case "Anim_IMGE":
                action_Anim_IMGE(type, param);
                break;
            case "Anim_RushGhost":
                action_Anim_RushGhost(type, param);
                break;
            case "Anim_Dps":
                action_Anim_Dps(type, param);
                break;
            case "Anim_Dip_Sub":
                action_Anim_Dip_Sub(type, param);
                break;
            case "Anim_Efx_Involve":
                action_Anim_Efx_Involve(type, param);
                break;
            case "Anim_Hit_Sub":
                action_Anim_Hit_Sub(type, param);
                break;
        }
    }

    /// <summary>
    /// Returns the CAvatar on a full Instantiate copy of the given avatar's GameObject, or null
    /// when given null.
    /// </summary>
    private CAvatar cloneAvatar(CAvatar ava) 
    {
        if (ava != null)
        {
            GameObject avatarObject = Instantiate(ava.gameObject) as GameObject;
            return avatarObject.GetComponent<CAvatar>();
        }
        return null;
    }

    /// <summary>
    /// Reads the target dictionary by key (1, 2 or 3 once initTargetAvatar has run). A key that is
    /// not present throws KeyNotFoundException, so callers must not run before the targets exist.
    /// </summary>
    private CAvatar getTargetAvatar(int pos = 2)
    {
        return mLstTargetAvatar[pos];
    }

    /// <summary>
    /// Destroys every target GameObject at once and then empties the dictionary, so the same keys
    /// can be added again without a duplicate-key error.
    /// </summary>
    private void destoryTarget()
    {
        foreach (CAvatar ava in mLstTargetAvatar.Values)
        {
            DestroyImmediate(ava.gameObject);
        }
        mLstTargetAvatar.Clear();
    }

    /// <summary>
    /// Maps the slider rate 0..1 to a target distance. Example: boundRadius 0.5 gives a minimum of
    /// 2, and rate 0.4 gives 2 + 6 * 0.4 = 4.4. At rate 1 the value is 8, which setTargetDistance
    /// then clamps to 6.
    /// </summary>
    private float calcDistanecAligement(float rate) {
        return mDistanceAligment_Min + mDistanceAligment_Max * rate;
    }

    private void initTargetAvatar()
    {
        // Clearing first lets this run more than once; Dictionary.Add on an existing key would
        // otherwise throw.
        if (mLstTargetAvatar.Count > 0)
        {
            destoryTarget();
        }
        mLstTargetAvatar.Clear();

        // Builds exactly three targets with keys 1, 2 and 3. Key 2 is the main target that the
        // rush, flash and hit-back handlers use.
        for (int i = 1; i < 4; i++)
        {
            CAvatar ava = cloneAvatar(mainAvatar);
            // Each clone is set up the way Start sets up mainAvatar, but starts inactive. It is
            // turned to face -Z, the reverse of the center object's default forward, so it looks
            // back toward the attacker near the origin.
            ava.findModelSelf();
            ava.avatarRender.setRenderQueue(3000);
            ava.animationMotion.playAsyn("idle");
            ava.gameObject.SetActive(false);
            ava.moveMotion.setTurn(-mCenter.transform.forward, 0);
            mLstTargetAvatar.Add(i,ava);
        }

        // The minimum gap is four capsule radii of the attacker. It has to be known before
        // calcDistanecAligement is called on the next line.
        mDistanceAligment_Min = mainAvatar.avatarCapsule.boundRadius * 4;
        mDistanceAligment = calcDistanecAligement(rateDistance);
        // Target 2 sits straight ahead on the Z axis, and targets 1 and 3 sit targetBetween to
        // either side at the same depth. Only target 2 starts visible; the multi-target button or
        // a bounce event shows the other two.
        getTargetAvatar(2).transform.position = new Vector3(0, 0, mDistanceAligment);
        getTargetAvatar(1).transform.position = new Vector3(targetBetween, 0, mDistanceAligment);
        getTargetAvatar(3).transform.position = new Vector3(-targetBetween, 0, mDistanceAligment);
        getTargetAvatar(2).gameObject.SetActive(true);
    }

    /// <summary>
    /// Moves every target, active or not, to the clamped depth and keeps its X and Y. Example:
    /// value 8 with min 2 and max 6 places them at z = 6.
    /// </summary>
    private void setTargetDistance(float value)
    {
        float dis = Mathf.Clamp(value, mDistanceAligment_Min, mDistanceAligment_Max);
        Vector3 pos = Vector3.zero;
        foreach (CAvatar enumer in mLstTargetAvatar.Values)
        {
            pos = enumer.transform.position;
            enumer.transform.position = new Vector3(pos.x, pos.y, dis);
        }
    }

    /// <summary>
    /// Chooses where an effect spawns. With no target, tag falls back to the attacker. Codes 1 and
    /// 2 give the target's position and focus points. Codes 3 and 5 give the attacker's position
    /// and 4 its focus. Code 6 gives a point 4 units along world +Z from the attacker. Any other
    /// string is looked up as one of the attacker's mark point names.
    /// </summary>
    private Vector3 getEfxPos(CAvatar ava, CAvatar tag, string param)
    {
        if (tag == null)
        {
            tag = ava;
        }
        if (param == "1") { 
            return tag.getPosPoint(); 
        }else if (param == "2") 
        { 
            return tag.getFocusPoint(); 
        }else if (param == "3") 
        { 
            return ava.getPosPoint(); 
        }else if (param == "4") 
        { 
            return ava.getFocusPoint(); 
        }else if (param == "5") 
        {
            return ava.getPosPoint();
        }else if (param == "6") 
        { 
            return ava.getPosPoint() + Vector3.forward * 4; 
        }

        return ava.avatarMarkPoint.getMarkPointPosition(param);
    }

    /// <summary>
    /// Returns null for a null or empty name, or when CResourceDefault cannot create the effect.
    /// Otherwise the new object gets a SampleDestory component and its FXController is returned.
    /// </summary>
    private FXController loadEfx(string name)
    {
        if (name == string.Empty || name == null)
        {
            return null;
        }

        GameObject efxObj = null;
        if (efxObj == null)
        {
            efxObj = CResourceDefault.getInstance().createEffect(name);
            if (efxObj == null)
            {
                return null;
            }

            efxObj.AddComponent<SampleDestory>();
            return efxObj.GetComponent<FXController>();
        }

        efxObj = Instantiate(efxObj) as GameObject;
        efxObj.AddComponent<SampleDestory>();
        return efxObj.GetComponent<FXController>();
    }

    /// <summary>
    /// 获取移动目标.
    /// </summary>
    public Vector3 getActionPosition(CAvatar cAvatar, CAvatar tAvatar, float t = 1.0f)
    {
        if (cAvatar == null || tAvatar == null)
        {
            DebugConsole.LogError("CBattleAction.getActionPosition(); param is null");
            return Vector3.zero;
        }
        // t is clamped to 0..1, so callers can only shorten the approach, never pass the contact
        // point.
        t = Mathf.Clamp01(t);

        // Distances use each avatar's character transform, not the CAvatar's own transform.
        Vector3 dir = tAvatar.character.transform.position - cAvatar.character.transform.position;
        dir = dir.normalized;
        float dis = Vector3.Distance(tAvatar.character.transform.position, cAvatar.character.transform.position);

        Vector3 result = cAvatar.character.transform.position + t * dir * (dis - cAvatar.avatarCapsule.boundRadius - tAvatar.avatarCapsule.boundRadius);
        return result;
    }

    /// <summary>
    /// Plays one copy of the effect for each active target. The given avatar is the source, so
    /// position codes 3 to 6 and mark names resolve on it.
    /// </summary>
    private void playerEffect(CAvatar avatar, string efxName, string posParam) {
        foreach (CAvatar ava in mLstTargetAvatar.Values)
        {
            if (ava.gameObject.activeSelf) {
                playerTargetEffect(avatar, ava, efxName, posParam);
            }
        }
    }

    /// <summary>
    /// Loads a new effect instance each call and plays it at the resolved point, rotated to the
    /// source avatar's euler angles. Only a log entry is written if the effect cannot be loaded.
    /// </summary>
    private void playerTargetEffect(CAvatar avatar, CAvatar target, string efxName, string posParam) {
        FXController effectObj = loadEfx(efxName);
        if (effectObj != null)
        {
            effectObj.play(getEfxPos(avatar, target, posParam), avatar.transform.eulerAngles);
        }
        else
        {
            Debug.Log("找不到特效文件: " + efxName);
        }
    }

	// Use this for initialization
	void Start () {
        // The center sits one unit ahead of the origin, between the attacker and the targets. The
        // camera orbits it with both rotation axes unlocked.
        mCenter = new GameObject("center");
        mCenter.transform.position = new Vector3(0, 0, 1);

        mTCamera = TCameraController.getInstance();
        mTCamera.setTargetLookAt(mCenter);
        mTCamera.lockRaw = false;
        mTCamera.lockRot = false;
        mTCamera.distance = 5;
        mTCamera.angle_raw = -40;
        mTCamera.angle_rot = 120;

        // initTargetAvatar must come after mCenter is created, because it reads mCenter's forward
        // to turn the clones; it also needs mainAvatar set up first so the clones copy its state.
        if (mainAvatar)
        {
            mainAvatar.findModelSelf();
            mainAvatar.avatarRender.setRenderQueue(3000);
            mainAvatar.animationMotion.play("idle");

            initTargetAvatar();
        }
	}
	
	void Update () {
        // Float words and the shared CTimer only advance here, so the delayed callbacks in the
        // flash, bounce, ghost and damage-over-time handlers fire only while this component
        // updates.
        mSampleFloatwordMgr.onUpdate();

        //  添加更新定时器
        CTimer.getInstance().onUpdate();
	}


    // Only for UI
    Rect rect_win_animation_action = new Rect(1, 1, 200, 25);
    bool mShowFloatWord = true;
    /// <summary>
    /// The float words are drawn on every GUI pass, and the control window appears only when an
    /// attacker is assigned.
    /// </summary>
    void OnGUI()
    {
        mSampleFloatwordMgr.onShow();

        if (mainAvatar)
        {
            int i = mainAvatar.animationMotion.lstAniamtion.Count;
            rect_win_animation_action = GUILayout.Window(1, rect_win_animation_action, win_animation_action_list, "Animation Node List");
        }
    }

    void win_animation_action_list(int id)
    {
        if (GUILayout.Button("reset"))
        {
        }
        GUILayout.Space(3);

        // Toggles the two side targets together. Target 2 stays active in both states.
        if (GUILayout.Button("show multi target"))
        {
            mShowMultiTarget = !mShowMultiTarget;
            if (mShowMultiTarget)
            {
                getTargetAvatar(1).gameObject.SetActive(true);
                getTargetAvatar(3).gameObject.SetActive(true);
            }
            else
            {
                getTargetAvatar(1).gameObject.SetActive(false);
                getTargetAvatar(3).gameObject.SetActive(false);
            }
        }
        GUILayout.Space(3);

        if (GUILayout.Button("show float word"))
        {
            mShowFloatWord = !mShowFloatWord;
        }
        GUILayout.Space(3);

        // The slider value is read here but applied only after the buttons and DragWindow, by
        // comparing it with the stored rate.
        float width_val = GUILayout.HorizontalSlider(rateDistance, 0, 1);
        GUILayout.Space(18);

        GUILayout.Label("node: ");
        
        foreach (AnimationClipNode anim in mainAvatar.animationMotion.lstAniamtion)
        {
            if (GUILayout.Button(anim.name))
            {
                // While a sequence runs, clicks on node buttons are ignored. The lock is cleared
                // only by the return callback of playAnimationNode or by the flash handler's
                // return step.
                if (!lockAnimationPlaying)
                {
                    lockAnimationPlaying = true;
                    playAnimationNode(anim.name);
                }
            }
            GUILayout.Space(3);
        }

        GUI.DragWindow();
        // On a frame where the slider moved, the new rate is turned into a distance, the targets
        // are moved, and camera input is locked. On a frame without a change, camera input is
        // released.
        if (width_val != rateDistance)
        {
            rateDistance = width_val;
            mDistanceAligment = calcDistanecAligement(rateDistance);
            setTargetDistance(mDistanceAligment);
            mTCamera.setLockInput(true);
        }
        else
        {
            mTCamera.setLockInput(false);
        }
    }

    /// <summary>
    /// Returns the default whenever float.Parse throws, for example on null, empty or non-numeric
    /// text such as "abc". Parsing follows the current culture's number format.
    /// </summary>
    float tryfloatparse(string val, float deafultValue) {
        try
        {
            return float.Parse(val);

        } catch { 
            return deafultValue; 
        }
    }

    /// <summary>
    /// Set when a node starts playing and cleared when its sequence finishes. Several handlers read
    /// or clear it through closures.
    /// </summary>
    bool lockAnimationPlaying = false;
    /// <summary>
    /// Tracks whether targets 1 and 3 were shown by the button. Bounce events activate those
    /// targets without changing this flag.
    /// </summary>
    bool mShowMultiTarget = false;
    /// <summary>
    /// Sideways offset of targets 1 and 3 from the center line. It is read only in
    /// initTargetAvatar, so changing it later does not move the targets.
    /// </summary>
    public float targetBetween = 1.5f;
    /// <summary>
    /// Runs one node as a chain of callbacks: run to the target, play the clip, run back, then go
    /// idle, turn back and unlock. Each step starts inside the previous step's completion callback.
    /// </summary>
    void playAnimationNode(string nodeName)
    {
        // The node's parameter string is split into four fields. Field 0 is the approach fraction
        // passed as t to getActionPosition and field 1 is the path type.
        string[] args = CDataTranslator.StringToCountArray(mainAvatar.animationMotion.getAnimationParam(nodeName), 4, ';');
        float arg1 = tryfloatparse(args[0], 0.0f);
        string arg2 = args[1];
        string arg3 = args[2];

        //子弹路径: 1:直线,2:抛物线,3:直线快速.
        if (arg2 == "2")
        {
            // For path type 2 the attacker stops halfway, whatever field 0 held.
            arg1 = 0.5f;
        }

        // The start position and yaw are captured before moving, so the return callback can
        // restore them.
        Vector3 source_pos = mainAvatar.getPosPoint();
        Vector3 target_pos = getActionPosition(mainAvatar, getTargetAvatar(2), arg1);

        float source_euler_y = mainAvatar.getEulerPoint().y;

        // The last step: back to idle, a turn to the original yaw over 0.25, and the lock released
        // so another node can be clicked.
        EVENT_ELEMENT callback_moveback = delegate(object e)
        {
            mainAvatar.animationMotion.play("idle");
            mainAvatar.moveMotion.setAngleDesireY(source_euler_y, 0.25f);
            this.lockAnimationPlaying = false;
        };

        // Runs when the node's clip finishes and sends the attacker running back to where it
        // started.
        EVENT_ELEMENT callback_animation = delegate(object e)
        {
            mainAvatar.animationMotion.play("run");
            mainAvatar.moveMotion.setDestination(source_pos, callback_moveback);
        };

        // Runs on arrival at the target and plays the node with a completion callback. The clip's
        // events reach dispatchAnimationEvent while it plays.
        EVENT_ELEMENT action_start = delegate(object e)
        {
            mainAvatar.animationMotion.play(nodeName, true, callback_animation);
        };

        mainAvatar.animationMotion.play("run");
        mainAvatar.moveMotion.setDestination(target_pos, action_start);
    }

    #region 动作
        
    /// <summary>
    /// Common hit reaction: a default camera shake, an optional floating word, and the "hurt;idle"
    /// animation string on the target.
    /// </summary>
    void hitShake(CAvatar target)
    {
        CCameraMotion.getInstance().setShakeMotion();
        if (mShowFloatWord) {
            Vector3 screen_pos = Camera.main.WorldToScreenPoint(target.getFocusPoint());
            // Screen coordinates count Y up from the bottom, while IMGUI counts down from the top,
            // so Y is flipped before the word is placed.
            screen_pos.y = Screen.height - screen_pos.y;
            mSampleFloatwordMgr.addFloatWord(screen_pos);
        }
        target.animationMotion.playAsyn("hurt;idle");
    }

    /// <summary>
    /// Launches one parabolic projectile per active target from the attacker's mark point. On
    /// arrival, the hit effect and hitShake play for that target. If the projectile effect cannot
    /// be loaded, the arrival runs at once.
    /// </summary>
    void dip(float duration, string efx_ball, string efx_hit, string posparam, float rad, string markpoint = "mark_firepoint")
    {
        foreach (CAvatar target_value in this.mLstTargetAvatar.Values)
        {
            if (target_value.gameObject.activeSelf)
            {
                // Each closure gets its own copy of the target so that each projectile's arrival
                // acts on the target it was fired at.
                CAvatar curTarget = target_value;
                EVENT_ELEMENT action_end = delegate(object e)
                {
                    playerTargetEffect(mainAvatar, curTarget, efx_hit, posparam);
                    hitShake(curTarget);
                };

                // A separate projectile is loaded for each target. If one fails to load, its
                // arrival effect and shake run at once and the loop moves on.
                FXController fx = loadEfx(efx_ball);
                if (fx == null)
                {
                    action_end(null);
                    continue;
                }
                // An empty mark name, as an Anim_Dip_MP event may supply, falls back to the
                // default fire point.
                if (markpoint == string.Empty)
                {
                    markpoint = "mark_firepoint";
                }
                fx.transform.position = mainAvatar.avatarMarkPoint.getMarkPointPosition(markpoint);
                // The projectile follows a parabola from the fire point to the target's focus
                // point over duration seconds, with rad as the arc parameter, and action_end runs
                // on arrival.
                CMotion.getInstance().addParabolaMotion(fx.transform, curTarget.getFocusPoint(), duration, rad, action_end);
            }
        }
    }
    #endregion

    #region 攻击事件行为
    private void action_Anim_Null(string type, string param)
    {
        string[] param_node = CDataTranslator.StringToCountArray(param, AvatarActionDefine.getParamCount(type), ';');
    }

    /// <summary>
    /// Fields are effect name then position code. The effect plays once per active target, then
    /// every active target shakes, with no projectile or delay.
    /// </summary>
    private void action_Anim_Hit(string type, string param)
    {
        string[] param_node = CDataTranslator.StringToCountArray(param, AvatarActionDefine.getParamCount(type), ';');
        playerEffect(mainAvatar, param_node[0], param_node[1]);

        foreach (CAvatar target_value in this.mLstTargetAvatar.Values)
        {
            if (target_value.gameObject.activeSelf) {
                hitShake(target_value);
            }
        }
    }

    private void action_Anim_Dip(string type, string param)
    {
        string[] param_node = CDataTranslator.StringToCountArray(param, AvatarActionDefine.getParamCount(type), ';');
        // Fields: duration (default 0.5), projectile effect, hit effect, position code for the hit
        // effect, and arc value (default 0). The fire point is the default mark point.
        float arg1 = tryfloatparse(param_node[0], 0.5f);
        string arg2 = param_node[1];
        string arg3 = param_node[2];
        string arg4 = param_node[3];
        float arg5 = tryfloatparse(param_node[4], 0f);
        dip(arg1, arg2, arg3, arg4, arg5);
    }

    /// <summary>
    /// Same as Anim_Dip, with a sixth field naming the attacker mark point the projectile starts
    /// from.
    /// </summary>
    private void action_Anim_Dip_MP(string type, string param)
    {
        string[] param_node = CDataTranslator.StringToCountArray(param, AvatarActionDefine.getParamCount(type), ';');
        float arg1 = tryfloatparse(param_node[0], 0.5f);
        string arg2 = param_node[1];
        string arg3 = param_node[2];
        string arg4 = param_node[3];
        float arg5 = tryfloatparse(param_node[4], 0f);
        string arg6 = param_node[5];
        dip(arg1, arg2, arg3, arg4, arg5, arg6);
    }

    /// <summary>
    /// Unlike dip, each active target reacts at once. The second effect then moves from that
    /// target's focus point to the same point over field 0 seconds, and the hit effect plays when
    /// it ends.
    /// </summary>
    private void action_Anim_Dip_Op(string type, string param)
    {
        string[] param_node = CDataTranslator.StringToCountArray(param, AvatarActionDefine.getParamCount(type), ';');
        float arg1 = tryfloatparse(param_node[0], 0.5f);
        string arg2 = param_node[1];
        string efx_hit = param_node[2];
        string posparam = param_node[3];
        float arg5 = tryfloatparse(param_node[4], 0f);

        foreach (CAvatar target_value in this.mLstTargetAvatar.Values)
        {
            CAvatar target = target_value;
            if (target.gameObject.activeSelf)
            {
                CAvatar curTarget = target;
                EVENT_ELEMENT action_end = delegate(object e)
                {
                    playerTargetEffect(mainAvatar, curTarget, efx_hit, posparam);
                };

                // The shake comes before the effect is loaded, so a target reacts even when the
                // effect cannot be loaded.
                hitShake(target);

                FXController fx = loadEfx(arg2);
                if (fx == null)
                {
                    action_end(null);
                    continue;
                }
                fx.transform.position = curTarget.getFocusPoint();
                CMotion.getInstance().addPositionMotion(fx.transform, curTarget.getFocusPoint(), arg1, arg5, action_end);
            }
        }
    }

    /// <summary>
    /// Plays a single effect with no target, so codes 1 and 2 fall back to the attacker's own
    /// points.
    /// </summary>
    private void action_Anim_Efx(string type, string param)
    {
        string[] param_node = CDataTranslator.StringToCountArray(param, AvatarActionDefine.getParamCount(type), ';');
        playerTargetEffect(mainAvatar, null, param_node[0], param_node[1]);
    }

    private void action_Anim_Efx_Op(string type, string param)
    {
        string[] param_node = CDataTranslator.StringToCountArray(param, AvatarActionDefine.getParamCount(type), ';');
        // The original type is passed on, so the field count for Anim_Efx_Op, not for Anim_Efx,
        // governs how the fields are split.
        action_Anim_Efx(type, param);
    }

    /// <summary>
    /// Fields are effect name then mark point name. The effect is parented to that mark point with
    /// a zero local offset and rotation, so it moves with the attacker.
    /// </summary>
    private void action_Anim_Efx_Fol(string type, string param)
    {
        string[] param_node = CDataTranslator.StringToCountArray(param, AvatarActionDefine.getParamCount(type), ';');
        string arg1 = param_node[0];
        string arg2 = param_node[1];
        FXController efo = loadEfx(arg1);
        // Unity's bool conversion of the component is false for both null and destroyed objects.
        if (efo)
        {
            efo.transform.parent = mainAvatar.avatarMarkPoint.getMarkPoint(arg2).transform;
            efo.transform.localPosition = Vector3.zero;
            efo.transform.localEulerAngles = Vector3.zero;
            efo.play();
        }
    }

    /// <summary>
    /// Fields go to CTimeScale as three values, defaulting to 0.3, 0.5 and 0.5 when a field fails
    /// to parse.
    /// </summary>
    private void action_Anim_Time(string type, string param)
    {
        string[] param_node = CDataTranslator.StringToCountArray(param, AvatarActionDefine.getParamCount(type), ';');
        float arg1 = tryfloatparse(param_node[0], 0.3f);
        float arg2 = tryfloatparse(param_node[1], 0.5f);
        float arg3 = tryfloatparse(param_node[2], 0.5f);
        CTimeScale.getInstance().setScaleMotion(arg1, arg2, arg3);
    }

    /// <summary>
    /// Fields go to the camera shake as three values, defaulting to 0.2, 0.02 and 0.02.
    /// </summary>
    private void action_Anim_Shake(string type, string param)
    {
        string[] param_node = CDataTranslator.StringToCountArray(param, AvatarActionDefine.getParamCount(type), ';');
        float arg1 = tryfloatparse(param_node[0], 0.2f);
        float arg2 = tryfloatparse(param_node[1], 0.02f);
        float arg3 = tryfloatparse(param_node[2], 0.02f);
        CCameraMotion.getInstance().setShakeMotion(arg1, arg2, arg3);
    }

    private void action_Anim_Sound(string type, string param)
    {
        string[] param_node = CDataTranslator.StringToCountArray(param, AvatarActionDefine.getParamCount(type), ';');
        // Each ';'-separated field is treated as a sound name.
        foreach (string name in param_node)
        {
            GameObject player = null;
            if (player != null)
            {
                player = Instantiate(player) as GameObject;
                player.AddComponent<SampleDestory>();
                SoundPlayer sf = player.GetComponent<SoundPlayer>();
                if (sf != null)
                {
                    sf.play();
                }
                else
                {
                    Debug.Log("找不到声音组件: " + name);
                }
            }
            else
            {
                Debug.Log("找不到声音文件: " + name);
            }
        }
    }

    /// <summary>
    /// Slides the attacker's transform to the contact point with target 2 over field 0 seconds
    /// (default 0.25), with field 1 (default 0) as the motion's fourth argument. Nothing moves it
    /// back here; the run-back in playAnimationNode does that after the clip ends.
    /// </summary>
    private void action_Anim_Rush(string type, string param)
    {
        string[] param_node = CDataTranslator.StringToCountArray(param, AvatarActionDefine.getParamCount(type), ';');
        Vector3 target_pos = getActionPosition(this.mainAvatar, getTargetAvatar(2));
        float arg1 = tryfloatparse(param_node[0], 0.25f);
        float arg2 = tryfloatparse(param_node[1], 0.0f);

        Vector2 source_pos = this.mainAvatar.getPosPoint();
        float source_euler_y = this.mainAvatar.getEulerPoint().y;
        CMotion.getInstance().addPositionMotion(mainAvatar.transform, target_pos, arg1, arg2);
    }

    /// <summary>
    /// Four mask timings with defaults 0.2, 0.2, 0.5 and 0.2 go to the screen masker.
    /// </summary>
    private void action_Anim_Mask(string type, string param)
    {
        string[] param_node = CDataTranslator.StringToCountArray(param, AvatarActionDefine.getParamCount(type), ';');
        float arg1 = tryfloatparse(param_node[0],0.2f);
        float arg2 = tryfloatparse(param_node[1],0.2f);
        float arg3 = tryfloatparse(param_node[2],0.5f);
        float arg4 = tryfloatparse(param_node[3],0.2f);
        CScreenMasker.getInstance().playViewMask(arg1, arg2, arg3, arg4);
        // The attacker's render queue is set to 3000 again, the value it was given in Start.
        mainAvatar.avatarRender.setRenderQueue(3000);
    }

    /// <summary>
    /// The whole param string, not the split field, is parsed as the render queue, so int.Parse
    /// throws unless the event carries exactly one integer.
    /// </summary>
    private void action_Anim_Queen(string type, string param)
    {
        string[] param_node = CDataTranslator.StringToCountArray(param, AvatarActionDefine.getParamCount(type), ';');
        mainAvatar.avatarRender.setRenderQueue(int.Parse(param));
    }

    /// <summary>
    /// Teleport strike. A flash effect plays where the attacker stands, and the attacker is moved
    /// to target 2 and hidden. After 0.25 seconds it reappears, and when the current clip ends it
    /// jumps back, restores its yaw and releases the lock.
    /// </summary>
    private void action_Anim_Flash(string type, string param)
    {
        string[] param_node = CDataTranslator.StringToCountArray(param, AvatarActionDefine.getParamCount(type), ';');
        string efx_flash = param_node[0];
        string param1 = param_node[1];

        CAvatar target = getTargetAvatar(2);
        FXController fx = loadEfx(efx_flash);
        if (fx != null)
        {
            fx.play(mainAvatar.getFocusPoint(), this.mainAvatar.transform.eulerAngles);
        }

        Vector3 source_pos = mainAvatar.getPosPoint();
        float source_euler_y = mainAvatar.getEulerPoint().y;

        Vector3 target_pos = getActionPosition(mainAvatar, target);
        Vector3 flash_pos = Vector3.zero;
        
        // Code 1 places the attacker behind the target, mirroring the contact point through the
        // target. Example: target at (0,0,4.4), contact at (0,0,3.4) gives (0,0,5.4), and the
        // attacker turns along (0,0,-1) to face the target.
        if (param1 == "1")
        {
            flash_pos = 2 * target.transform.position - target_pos;
            mainAvatar.moveMotion.setTurn(target_pos - target.transform.position, 0);
        }
        else
        {
            flash_pos = target_pos;
        }

        mainAvatar.transform.position = flash_pos;
        // Hidden until the 0.25-second timer fires callback_flash.
        mainAvatar.avatarRender.displayAvatar(false);

        // Return step: one flash plays where the attacker ends the strike and another at its start
        // position after the move. Clearing the lock here ends the node sequence.
        EVENT_ELEMENT callback_flash_back = delegate(object e)
        {
            fx = loadEfx(efx_flash);
            if (fx != null)
            {
                fx.play(mainAvatar.getFocusPoint(), this.mainAvatar.transform.eulerAngles);
            }

            mainAvatar.transform.position = source_pos;
            mainAvatar.moveMotion.setAngleDesireY(source_euler_y, 0.25f);
            mainAvatar.animationMotion.play("idle");

            fx = loadEfx(efx_flash);
            if (fx != null)
            {
                fx.play(mainAvatar.getFocusPoint(), this.mainAvatar.transform.eulerAngles);
            }

            this.lockAnimationPlaying = false;
        };

        EVENT_ELEMENT callback_flash = delegate(object e)
        {
            mainAvatar.avatarRender.displayAvatar(true);
            // The return step is attached to the clip that is playing when the timer fires, so the
            // jump back waits for that clip to finish.
            mainAvatar.animationMotion.setCurrentAnimationCallBack(callback_flash_back);

            fx = loadEfx(efx_flash);
            if (fx != null)
            {
                fx.play(mainAvatar.getFocusPoint(), this.mainAvatar.transform.eulerAngles);
            }
        };

        // The delay runs on CTimer, which advances only in this component's Update.
        CTimer.getInstance().addTimer(0.25f, callback_flash);
    }

    /// <summary>
    /// Field 0 names a camera animation and field 1 (default 0) is passed with it. The animation is
    /// placed at the attacker's position and rotation.
    /// </summary>
    private void action_Anim_Camera(string type, string param)
    {
        string[] param_node = CDataTranslator.StringToCountArray(param, AvatarActionDefine.getParamCount(type), ';');
        float arg2 = tryfloatparse(param_node[1], 0.0f);
        CCameraMotion.getInstance().playCameraAnimation(param_node[0], mainAvatar.transform.position, mainAvatar.transform.eulerAngles, arg2);
    }

    /// <summary>
    /// Passes the original type through, so the field count for Anim_UnlimitCamera governs the
    /// split.
    /// </summary>
    private void action_Anim_UnlimitCamera(string type, string param)
    {
        string[] param_node = CDataTranslator.StringToCountArray(param, AvatarActionDefine.getParamCount(type), ';');
        action_Anim_Camera(type, param);
    }

    /// <summary>
    /// Pushes target 2 away from the attacker by field 0 units over field 1 seconds, with field 2
    /// as the motion's fourth argument. The target then walks back to where it stood. float.Parse
    /// throws on any field that is not a number.
    /// </summary>
    private void action_Anim_HitBack(string type, string param)
    {
        string[] param_node = CDataTranslator.StringToCountArray(param, AvatarActionDefine.getParamCount(type), ';');
        float back_dis = float.Parse(param_node[0]);
        float arg2 = float.Parse(param_node[1]);
        float arg3 = float.Parse(param_node[2]);

        CAvatar target_avatar = getTargetAvatar(2);
        Vector3 direction = target_avatar.transform.position - mainAvatar.gameObject.transform.position;
        direction.Normalize();
        // Example: attacker at the origin, target at (0,0,4.4), distance 1 gives (0,0,5.4).
        Vector3 back_to = target_avatar.transform.position + direction * back_dis;

        // The return point is taken before the push, so the walk back ends at the original spot.
        Vector3 source_pos = target_avatar.getPosPoint();
        EVENT_ELEMENT on_event_end = delegate(object e)
        {
            target_avatar.moveMotion.setDestination(source_pos);
        };

        CMotion.getInstance().addPositionMotion(target_avatar.transform, back_to, arg2, arg3, on_event_end);
    }

    /// <summary>
    /// Plays a chain effect from one point to another. Nothing plays unless the loaded effect has a
    /// base effect named "Chain" of type Efx_Chain.
    /// </summary>
    private void chainHit(Vector3 from, Vector3 to, string efxName, string efxheadp)
    {
        FXController fxe = loadEfx(efxName);
        if (fxe != null)
        {
            Efx_Chain chain = fxe.getBaseEffect("Chain") as Efx_Chain;
            if (chain != null)
            {
                chain.setChain(from, to, efxheadp);
                fxe.play(to, Vector3.zero);
            }
        }
    }

    private void action_Anim_Chain(string type, string param)
    {
        string[] param_node = CDataTranslator.StringToCountArray(param, AvatarActionDefine.getParamCount(type), ';');
        string chain_efx = param_node[0];
        string heads = param_node[1];
        string taglinepos = param_node[2];

        foreach (CAvatar target_value in this.mLstTargetAvatar.Values)
        {
            if (target_value.gameObject.activeSelf) {
                Vector3 from = Vector3.zero;
                // The chain start follows its own codes: an empty field means the fire point, 3
                // and 4 mean the attacker's position and focus points, and anything else is a mark
                // point name.
                if (taglinepos == string.Empty)
                {
                    from = mainAvatar.avatarMarkPoint.getMarkPointPosition("mark_firepoint");
                }
                else if (taglinepos == "3")
                {
                    from = mainAvatar.getPosPoint();
                }
                else if (taglinepos == "4")
                {
                    from = mainAvatar.getFocusPoint();
                }
                else
                {
                    from = mainAvatar.avatarMarkPoint.getMarkPointPosition(taglinepos);
                }
                // Each active target gets its own chain to its focus point and then shakes.
                Vector3 to = target_value.getFocusPoint();
                chainHit(from, to, chain_efx, heads);

                if (target_value.gameObject.activeSelf)
                {
                    hitShake(target_value);
                }
            }
        }
    }

    private void action_Anim_Puncture(string type, string param)
    {
        string[] param_node = CDataTranslator.StringToCountArray(param, AvatarActionDefine.getParamCount(type), ';');
    }

    /// <summary>
    /// Hop counter shared by the dip and chain bounce handlers. It runs 1, 2, 3 and then resets to
    /// 0 when it reaches 4, which is not a target key.
    /// </summary>
    int bonce_index = 0;
    /// <summary>
    /// Bounces a projectile across targets 1, 2 and 3 in turn. Each arrival plays the hit effect,
    /// shakes the target and calls this method again for the next hop. Example: the first call
    /// moves the counter from 0 to 1 and fires from the attacker to target 1, then hops to 2 and 3,
    /// and the fourth call resets the counter.
    /// </summary>
    private void action_Anim_DipBounce(string type, string param)
    {
        string[] param_node = CDataTranslator.StringToCountArray(param, AvatarActionDefine.getParamCount(type), ';');
        float arg1 = tryfloatparse(param_node[0], 0.5f);
        string arg2 = param_node[1];
        string efx_hit = param_node[2];
        string posparam = param_node[3];
        float arg5 = tryfloatparse(param_node[4], 0f);
        // The side targets are forced active so that every hop has a visible target.
        getTargetAvatar(1).gameObject.SetActive(true);
        getTargetAvatar(3).gameObject.SetActive(true);

        this.bonce_index++;
        if (this.mLstTargetAvatar.ContainsKey(this.bonce_index))
        {
            CAvatar target_avatar = getTargetAvatar(this.bonce_index);
            if (target_avatar.gameObject.activeSelf)
            {
                CAvatar curTarget = target_avatar;
                EVENT_ELEMENT action_end = delegate(object e)
                {
                    playerTargetEffect(mainAvatar, curTarget, efx_hit, posparam);
                    hitShake(target_avatar);
                    this.action_Anim_DipBounce(type, param);
                };

                FXController fx = loadEfx(arg2);
                // If the effect cannot be loaded, action_end runs at once, so the remaining hops
                // all happen within this same call.
                if (fx == null)
                {
                    action_end(null);
                    return;
                }
                // The first hop starts at the attacker's fire point; each later hop starts at the
                // fire point of the target hit before it.
                if (this.bonce_index - 1 == 0)
                {
                    fx.transform.position = this.mainAvatar.avatarMarkPoint.getMarkPointPosition("mark_firepoint");
                }
                else
                {
                    fx.transform.position = getTargetAvatar(this.bonce_index - 1).avatarMarkPoint.getMarkPointPosition("mark_firepoint");
                }

                // The projectile travels in a straight position motion over field 0 seconds
                // (default 0.5), with field 4 (default 0) as the fourth argument.
                CMotion.getInstance().addPositionMotion(fx.transform, curTarget.getFocusPoint(), arg1, arg5, action_end);
            }
        }
        else
        {
            this.bonce_index = 0;
        }
    }

    /// <summary>
    /// Chain version of the bounce. Each hop draws a chain to the next target and shakes it, then
    /// schedules the next hop 0.35 seconds later on CTimer. It uses the same counter as the dip
    /// bounce.
    /// </summary>
    private void action_Anim_ChainBounce(string type, string param)
    {
        string[] param_node = CDataTranslator.StringToCountArray(param, AvatarActionDefine.getParamCount(type), ';');
        string arg2 = param_node[0];
        string arg3 = param_node[1];
        string arg4 = param_node[2];
        getTargetAvatar(1).gameObject.SetActive(true);
        getTargetAvatar(3).gameObject.SetActive(true);

        this.bonce_index++;
        if (this.mLstTargetAvatar.ContainsKey(this.bonce_index))
        {
            CAvatar target_avatar = getTargetAvatar(this.bonce_index);
            if (target_avatar.gameObject.activeSelf)
            {
                Vector3 from = Vector3.zero;
                // The first chain starts at the attacker, picked by the same codes as Anim_Chain.
                // Later chains start at the focus point of the target hit before.
                if (this.bonce_index - 1 == 0)
                {
                    if (arg4 == string.Empty)
                    {
                        from = mainAvatar.avatarMarkPoint.getMarkPointPosition("mark_firepoint");
                    }
                    else if (arg4 == "3")
                    {
                        from = this.mainAvatar.getPosPoint();
                    }
                    else if (arg4 == "4")
                    {
                        from = this.mainAvatar.getFocusPoint();
                    }
                    else
                    {
                        from = this.mainAvatar.avatarMarkPoint.getMarkPointPosition(arg4);
                    }
                }
                else
                {
                    from = this.getTargetAvatar(this.bonce_index - 1).getFocusPoint();
                }
                Vector3 to = target_avatar.getFocusPoint();
                chainHit(from, to, arg2, arg3);

                hitShake(target_avatar);

                EVENT_ELEMENT on_bounce_end = delegate(object e)
                {
                    this.action_Anim_ChainBounce(type, param);
                };
                CTimer.getInstance().addTimer(0.35f, on_bounce_end);
            }
        }
        else
        {
            this.bonce_index = 0;
        }
    }

    /// <summary>
    /// Field 0 picks the image effect: 1 bloom, 2 vortex, 3 radial blur. Any other value does
    /// nothing. Fields 1 to 4 go to tween, and float.Parse and int.Parse throw if any of them is
    /// not a number.
    /// </summary>
    private void action_Anim_IMGE(string type, string param)
    {
        string[] param_node = CDataTranslator.StringToCountArray(param, AvatarActionDefine.getParamCount(type), ';');
        string arg1 = param_node[0];
        float arg2 = float.Parse(param_node[1]);
        float arg3 = float.Parse(param_node[2]);
        float arg4 = float.Parse(param_node[3]);
        int arg5 = int.Parse(param_node[4]);

        switch (arg1)
        {
            case "1":
                ImageEffectManager.getInstance().bloom.tween(arg2, arg3, arg4, arg5);
                break;
            case "2":
                ImageEffectManager.getInstance().vortex.tween(arg2, arg3, arg4, arg5);
                break;
            case "3":
                ImageEffectManager.getInstance().radialBlur.tween(arg2, arg3, arg4, arg5);
                break;
        }
    }

    /// <summary>
    /// A dash like Anim_Rush that leaves afterimages. While the attacker slides to target 2, a
    /// repeating timer spawns additive copies of its render entity, and the timer is stopped when
    /// the slide ends.
    /// </summary>
    private void action_Anim_RushGhost(string type, string param)
    {
        string[] param_node = CDataTranslator.StringToCountArray(param, AvatarActionDefine.getParamCount(type), ';');
        float arg1 = tryfloatparse(param_node[0], 0.25f);
        float arg2 = tryfloatparse(param_node[1], 0.0f);
        float arg3 = tryfloatparse(param_node[2], 0.2f);
        float arg4 = tryfloatparse(param_node[3], 0.02f);

        Vector3 target_pos = getActionPosition(this.mainAvatar, getTargetAvatar(2));
        Vector3 source_pos = this.mainAvatar.getPosPoint();
        float source_euler_y = this.mainAvatar.getEulerPoint().y;

        EVENT_ELEMENT action_end_loop = delegate(object e)
        {
            GameObject clone = this.mainAvatar.avatarRender.createAvatarEntity("Character/Additive");
            // Each copy gets a SampleDestory whose duration is the dash time from field 0.
            clone.AddComponent<SampleDestory>().duration = arg1;
        };

        // The timer's id is kept so the end callback can stop this exact timer. Field 3 (default
        // 0.02) sets the spawn interval.
        int timer_loop = CTimer.getInstance().addTimer(arg4, action_end_loop, false, -1);

        EVENT_ELEMENT action_end = delegate(object e)
        {
            CTimer.getInstance().stopTimer(timer_loop);
        };

        CMotion.getInstance().addPositionMotion(mainAvatar.transform, target_pos, arg1, arg2, action_end);
    }

    /// <summary>
    /// Damage over time. Field 0 (default 6, truncated, so "3.7" gives 3) and field 1 (the
    /// interval, default 0.25) go to addTimer, and each tick plays the effect and a hit reaction on
    /// every active target.
    /// </summary>
    private void action_Anim_Dps(string type, string param)
    {
        string[] param_node = CDataTranslator.StringToCountArray(param, AvatarActionDefine.getParamCount(type), ';');
        int arg1 = (int)tryfloatparse(param_node[0], 6);
        float arg2 = tryfloatparse(param_node[1], 0.25f);
        string dps_efx = param_node[2];
        string dps_posParam = param_node[3];

        EVENT_ELEMENT on_dps = delegate(object e)
        {
            foreach (CAvatar target_value in this.mLstTargetAvatar.Values)
            {
                if (target_value.gameObject.activeSelf)
                {
                    // playerEffect loops over all active targets itself, with target_value as the
                    // source, so with three active targets each tick plays nine effects and three
                    // hit reactions.
                    playerEffect(target_value, dps_efx, dps_posParam);

                    if (target_value.gameObject.activeSelf)
                    {
                        hitShake(target_value);
                    }
                }
            }
        };

        CTimer.getInstance().addTimer(arg2, on_dps, false, arg1);
    }

    /// <summary>
    /// Passes the original type through, so the field count for Anim_Dip_Sub governs the split in
    /// action_Anim_Dip.
    /// </summary>
    private void action_Anim_Dip_Sub(string type, string param)
    {
        string[] param_node = CDataTranslator.StringToCountArray(param, AvatarActionDefine.getParamCount(type), ';');
        action_Anim_Dip(type, param);
    }

    /// <summary>
    /// Fields 1 and 2 are the effect and position code. As in Anim_Dps, each active target acts as
    /// the source for a copy on every active target.
    /// </summary>
    private void action_Anim_Efx_Involve(string type, string param)
    {
        string[] param_node = CDataTranslator.StringToCountArray(param, AvatarActionDefine.getParamCount(type), ';');
        string arg1 = param_node[0];
        string arg2 = param_node[1];
        string arg3 = param_node[2];

        foreach (CAvatar target_value in this.mLstTargetAvatar.Values)
        {
            if (target_value.gameObject.activeSelf)
            {
                playerEffect(target_value, arg2, arg3);
            }
        }
    }

    /// <summary>
    /// Passes the original type through, so the field count for Anim_Hit_Sub governs the split in
    /// action_Anim_Hit.
    /// </summary>
    private void action_Anim_Hit_Sub(string type, string param)
    {
        string[] param_node = CDataTranslator.StringToCountArray(param, AvatarActionDefine.getParamCount(type), ';');
        action_Anim_Hit(type, param);
    }

    #endregion

    #region 可操作显示区域块（测试瞄准点）

    /// <summary>
    /// Target avatars keyed 1 to 3 and filled by initTargetAvatar. Keys 1 and 3 are the side
    /// targets and key 2 is the center target.
    /// </summary>
    Dictionary<int, CAvatar> mLstTargetAvatar = new Dictionary<int, CAvatar>();
    /// <summary>
    /// Current target depth on the Z axis, recomputed from rateDistance when the targets are built
    /// and when the slider moves.
    /// </summary>
    float mDistanceAligment = 5.0f;
    /// <summary>
    /// Replaced in initTargetAvatar by four times the attacker's capsule radius. It is both the
    /// offset added in calcDistanecAligement and the lower clamp bound.
    /// </summary>
    float mDistanceAligment_Min = 1.0f;
    /// <summary>
    /// Upper clamp for the target depth, and the amount calcDistanecAligement scales by the rate.
    /// </summary>
    float mDistanceAligment_Max = 6.0f;
    /// <summary>
    /// Slider position in 0..1 that selects the target depth.
    /// </summary>
    float rateDistance = 0.4f;

    #endregion

    /// <summary>
    /// Created in Awake, advanced in Update, drawn in OnGUI, and fed a screen point by each
    /// hitShake while float words are shown.
    /// </summary>
    private ToolSampleFloatWordManager mSampleFloatwordMgr;
}
