/*
 * Drives two camera effects through the shared TCameraController: a vertical shake and clip-driven
 * camera moves. The shake runs in Update. setShakeMotion resets the counters, and updateShake then
 * writes a posOffset whose sign flips and whose size shrinks at each step, until the duration
 * passes and the offset is zeroed. The camera move runs in LateUpdate. playCameraAnimation records
 * the controller's pose, look-at target and smooth, locks input and plays a clip on the child
 * camPoint. updateCamAnimation copies camPoint's pose to the controller each frame and calls
 * stopAnimation when the clip ends. stopAnimation either eases back to the recorded pose, with
 * camAniamtionRecovery finishing the restore, or keeps the pose and releases input at once.
 */
using System.Globalization;
using UnityEngine;

public class CCameraMotion : MonoBehaviour
{
    // 单例
    private static CCameraMotion g_instance;

    // 抖动效果 - 持续时间
    private float m_duration = 0.5f;

    // 抖动效果 - 抖动范围
    private float m_shakeRange = 0.2f;

    // 抖动效果 - 抖动频率
    private float m_shakeRate = 0.02f;

    // 抖动效果 - 衰减系数
    private float m_attenuation = 0.02f;

    /// <summary>
    /// Current shake amplitude. It starts at m_shakeRange, drops by m_attenuation at each step and
    /// is clamped to [0, m_shakeRange].
    /// </summary>
    private float buf_shakeRange;

    /// <summary>
    /// Elapsed shake time, compared against m_duration to end the shake.
    /// </summary>
    private float m_bufduration;

    /// <summary>
    /// Time since the last sign flip; it is reset to 0 on each flip.
    /// </summary>
    private float m_bufRate;

    /// <summary>
    /// Sign of the offset, negated at every step. setShakeMotion does not reset it, so a new shake
    /// starts from whatever sign the last one ended on.
    /// </summary>
    private float m_padd = -1f;

    /// <summary>
    /// Only the y component is ever written, so the shake is purely vertical.
    /// </summary>
    private Vector3 m_shakeVector = Vector3.zero;

    /// <summary>
    /// Holds the copied clips. It stays null if the loaded "anim_camera" object has no Animation,
    /// and then playCameraAnimation does nothing.
    /// </summary>
    private Animation camAnimation;

    /// <summary>
    /// Child of this object that the clips animate. Its world position and forward become the
    /// camera's pose while a clip plays.
    /// </summary>
    private GameObject camPoint;

    /// <summary>
    /// Lazily creates a GameObject carrying this component, parents it through CRoot.AddChild and
    /// caches it in g_instance.
    /// </summary>
    public static CCameraMotion getInstance()
    {
        if (CCameraMotion.g_instance == null)
        {
            GameObject node = new GameObject("CCameraMotion");
            CRoot.AddChild(node);

            CCameraMotion.g_instance = node.AddComponent<CCameraMotion>();
        }
        return CCameraMotion.g_instance;
    }

    /// <summary>
    /// m_isShake gates updateShake. m_isCamAnim gates updateCamAnimation and decides whether
    /// playCameraAnimation records the source pose.
    /// </summary>
    private bool m_isShake;
    private bool m_isCamAnim;
    
    public bool IsAnimation
    {
        get { return m_isCamAnim; }
    }

    // 摄像机复位时间
    private float m_fRecover = 0.3f;

    /// <summary>
    /// Controller state captured at the start of a camera move and restored by stopAnimation and
    /// camAniamtionRecovery.
    /// </summary>
    private Vector3 m_source_pos;
    private Vector3 m_source_euler;
    private GameObject m_source_target;
    private float source_smooth = 0.2f;

    /// <summary>
    /// Chooses the stopAnimation branch: keep the final pose, or ease back to the recorded one.
    /// </summary>
    private bool m_bIfStay;

    /// <summary>
    /// Fired at most once when a camera move finishes, then cleared.
    /// </summary>
    private EVENT_ELEMENT callback;

    void Awake()
    {
        GameObject camAnim = CResourceManager.getInstance().load("anim_camera", false) as GameObject;
        Animation animation = camAnim.GetComponent<Animation>();

        if (animation != null)
        {
            this.camPoint = new GameObject("camPoint");
            this.camPoint.transform.parent = this.transform;
            this.camAnimation = this.camPoint.AddComponent<Animation>();
            // Autoplay is off, so nothing moves camPoint until playCameraAnimation picks a clip.
            // The loop copies each clip by its state name.
            this.camAnimation.playAutomatically = false;

            // 把动作库添加到当前对象的动作库中
            foreach (AnimationState iter in animation)
            {
                this.camAnimation.AddClip(iter.clip, iter.name);
            }

        }
    }

    /// <summary>
    /// 设置摄像机抖动
    /// </summary>
    /// <param name="param"></param>
    public void setShakeMotion(string param)
    {
        // Expects three ';'-separated numbers, range;rate;attenuation, parsed with the invariant
        // culture, e.g. "0.2;0.02;0.02". With fewer than three parts the call is ignored.
        string[] tParam = CDataTranslator.StringToArray(param, ';');

        if (tParam != null && tParam.Length >= 3)
        {
            setShakeMotion(float.Parse(tParam[0], CultureInfo.InvariantCulture), float.Parse(tParam[1], CultureInfo.InvariantCulture), float.Parse(tParam[2], CultureInfo.InvariantCulture));
        }
    }

    /// <summary>
    /// 设置摄像机抖动
    /// </summary>
    public void setShakeMotion()
    {
        // Same values as the field defaults: duration = 0.02 * 0.2 / 0.02 = 0.2 s.
        setShakeMotion(0.2f, 0.02f, 0.02f);
    }

    /// <summary>
    /// 设置摄像机抖动
    /// </summary>
    /// <param name="fRange">抖动范围</param>
    /// <param name="fRate">抖动频率</param>
    /// <param name="fAttenuation">衰减系数</param>
    public void setShakeMotion(float fRange, float fRate, float fAttenuation)
    {
        // The duration is the time for the amplitude to reach zero: range/attenuation steps, each
        // lasting about rate seconds. For 0.2, 0.02, 0.02 that is 10 steps of 0.02 s = 0.2 s. An
        // attenuation of 0 with a non-zero range gives an infinite duration, so the shake never
        // ends on its own.
        this.m_duration = fRate * fRange / fAttenuation;

        this.m_shakeRange = fRange;
        this.m_shakeRate = fRate;
        this.m_attenuation = fAttenuation;

        this.m_bufduration = 0f;

        // Resetting the amplitude and timers here means a call during a running shake restarts it
        // from full range.
        this.buf_shakeRange = this.m_shakeRange;
        this.m_bufRate = 0f;

        this.m_isShake = true;

        this.m_shakeVector = Vector3.zero;
    }

    /// <summary>
    /// 设置动画（作用在现有的camera上）
    /// </summary>
    /// <param name="anima"></param>
    public void setAnimation(Animation anima)
    {
        if (anima != null)
        {
            // 把动作库添加到当前对象的动作库中
            foreach (AnimationState iter in anima)
            {
                // Adds clips from another Animation to camPoint's clip set so playCameraAnimation
                // can play them by name.
                this.camAnimation.AddClip(iter.clip, iter.name);
            }
        }
    }

    public void stopAnimation()
    {
        // smooth is restored in both branches. The ease-back branch restores it again in
        // camAniamtionRecovery.
        TCameraController.getInstance().smooth = this.source_smooth;

        // Without stay the camera eases back to the recorded pose over the recovery time; with
        // stay it keeps the final pose, input is unlocked and the callback fires.
        if (!this.m_bIfStay)
        {
            // Input stays locked until setToTramsform calls camAniamtionRecovery at the end of the
            // ease-back.
            TCameraController.getInstance().setToTramsform(this.m_source_pos, this.m_source_euler, this.m_fRecover, this.camAniamtionRecovery);
        }
        else
        {
            TCameraController.getInstance().setLockInput(false);
            if (this.callback != null) { this.callback(null); this.callback = null; }
        }

        this.m_isCamAnim = false;
    }

    /// <summary>
    /// 播放自定义动画
    /// </summary>
    /// <param name="clipName"></param>
    public void playCameraAnimation(string clipName, Vector3 pos, Vector3 euler, float recover)
    {
        // Plays without stay and without a callback.
        playCameraAnimation(clipName, pos, euler, recover, false, null);
    }

    public void playCameraAnimation(string clipName, Vector3 pos, Vector3 euler, float recover, bool bStay)
    {
        playCameraAnimation(clipName, pos, euler, recover, bStay, null);
    }

    /// <summary>
    /// 播放自定义动画
    /// </summary>
    /// <param name="clipName"></param>
    public void playCameraAnimation(string clipName, Vector3 pos, Vector3 euler, float recover, bool bStay, EVENT_ELEMENT eCall)
    {
        // Nothing happens when there is no camAnimation. A missing clip only logs a warning,
        // leaving the camera untouched.
        if (this.camAnimation != null)
        {
            if (this.camAnimation[clipName] != null)
            {
                // Places camPoint's parent, so the clip's local motion plays relative to pos and
                // euler.
                this.transform.position         = pos;
                this.transform.eulerAngles      = euler;

                // The pose is recorded only when no move is running. A second play during a move
                // still recovers to the camera as it was before the first move.
                if (!this.m_isCamAnim)
                {
                    // 原始摄像机数据记录
                    this.m_source_pos       = TCameraController.getInstance().transform.position;
                    this.m_source_euler     = TCameraController.getInstance().transform.eulerAngles;
                    this.m_source_target    = TCameraController.getInstance().targetLookAt;
                    this.source_smooth      = TCameraController.getInstance().smooth;
                }

                // 设置摄像机为自由状态
                TCameraController.getInstance().setFree();

                this.m_fRecover         = recover;

                this.m_isCamAnim = true;

                // A callback from an earlier move that has not finished is replaced without being
                // called.
                this.callback = eCall;

                this.m_bIfStay = bStay;

                TCameraController.getInstance().setLockInput(true);

                this.camAnimation.Play(clipName);
            }
            else
            {
                DebugConsole.LogWarn("can not find the animation : " + clipName, 3);
            }
        }
    }

    public void setViewBetween(GameObject from, GameObject to, float distance, float height, float smooth)
    {
        // The view direction runs from 'from' to 'to'. If both sit at the same spot, normalized
        // yields a zero vector.
        Vector3 dirTo = to.transform.position - from.transform.position;
        TCameraController.getInstance().setViewBetween(from.transform.position, to.transform.position, dirTo.normalized, distance, height, smooth);
    }

    void updateShake()
    {
        if (this.m_isShake)
        {
            this.m_bufduration += Time.deltaTime;

            // Once the elapsed time passes the duration, the offset is cleared so the camera
            // returns to its unshaken position.
            if (this.m_bufduration > this.m_duration)
            {
                this.m_isShake = false;

                TCameraController.getInstance().posOffset = Vector3.zero;
            }
            else
            {
                this.m_bufRate += Time.deltaTime;

                // A step fires only after more than m_shakeRate seconds, so steps snap to frame
                // times.
                if (this.m_bufRate > this.m_shakeRate)
                {
                    // The amplitude shrinks before the first offset is applied. With range 0.2 and
                    // attenuation 0.02 the offsets run +0.18, -0.16, +0.14 and so on, with the
                    // clamp stopping at 0.
                    this.buf_shakeRange -= this.m_attenuation;

                    this.buf_shakeRange = Mathf.Clamp(this.buf_shakeRange, 0f, this.m_shakeRange);

                    this.m_padd = -this.m_padd;

                    this.m_shakeVector.y = this.m_padd * this.buf_shakeRange;

                    TCameraController.getInstance().posOffset = this.m_shakeVector;

                    this.m_bufRate = 0f;
                }
            }
        }
    }

    /// <summary>
    /// Completion handler for the ease-back; its argument is ignored.
    /// </summary>
    void camAniamtionRecovery(object e)
    {
        TCameraController.getInstance().smooth = this.source_smooth;
        if (this.m_source_target != null)
        {
            TCameraController.getInstance().setTargetLookAt(this.m_source_target);

            this.m_source_target = null;
        }
        // Input is unlocked after recovery whether or not a look-at target was recorded.
        TCameraController.getInstance().setLockInput(false);

        if (this.callback != null)
        {
            this.callback(null);
            this.callback = null;
        }
    }

    void updateCamAnimation()
    {
        if (this.m_isCamAnim)
        {
            // Runs in LateUpdate, after Unity's animation step has moved camPoint this frame.
            TCameraController.getInstance().setPosition(this.camPoint.transform.position);

            // The camera looks along camPoint's negative forward, so clips must point camPoint
            // away from the view.
            Vector3 camDir = -this.camPoint.transform.forward;
            Vector3 camEuler = Quaternion.LookRotation(camDir).eulerAngles;

            TCameraController.getInstance().setEuler(camEuler);

            // 动作结束
            if (!this.camAnimation.isPlaying)
            {
               
                this.stopAnimation();
            }
        }
    }

    void Update()
    {
        // The shake runs in Update and the camera move in LateUpdate. Both write to the same
        // controller.
        this.updateShake();
    }

    void LateUpdate() 
    {
        this.updateCamAnimation();
    }
}
