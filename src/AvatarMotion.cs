/*
 * Moves an avatar and turns its model every frame using a small state machine. The set methods
 * only store targets, speeds, directions and flags. onUpdate must then be called once per frame to
 * run the current state and to ease the model's yaw toward the desired angle. Each position step
 * goes through Move, which either shifts the avatar transform or hands the step to a
 * CharacterController, depending on the drive type. The avatar transform, model and controller
 * must be assigned first, and release drops them again.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class AvatarMotion
{
    /// <summary>
    /// Selects how Move applies a step: TRANSFORM adds it to the avatar's position, while CHARACTER
    /// passes it to the CharacterController so that collisions apply.
    /// </summary>
    public enum DRIVE_TYPE
    {
        TRANSFORM = 0
        , CHARACTER = 1
    };

    /// <summary>
    /// onUpdate handles RUN, SLIDE and TRACK. STAY and the combined values produce no movement,
    /// only the yaw easing.
    /// </summary>
    public enum MOTION_STATE
    {
        STAY = 0
        , TRACK = 1
        , RUN = 2
        , SLIDE = 3
        , RUN_SLIDE = 4
        , TRACK_SLIDE = 5
    }

    /// <summary>
    /// Sub-mode used while in RUN: updateRun sends DIRECTION and DIRECTION_BUFFER to
    /// runToDirection, SLOW_DOWN to runToSlow and THROUGH to runThrough.
    /// </summary>
    public enum MOVE_TYPE
    {
        DIRECTION = 0           // move to point 
        , DIRECTION_BUFFER = 1
        , SLOW_DOWN = 2         // Move and slow down
        , THROUGH = 3           // go through 
    }

    /// <summary>
    /// Speed curve for a slide in updateSlide. With t as the elapsed fraction of the slide, the
    /// plain types scale speed by t to the power 1, 2 or 3, so they start slow. The _OP types use
    /// (1 - t) to the same power, so they start fast and fall toward zero.
    /// </summary>
    public enum SLIDE_TYPE
    {
        UNIFORM = 0
        , LINER = 1
        , LINER_OP = 2
        , SQUARE = 3
        , SQUARE_OP = 4
        , CUBIC = 5
        , CUBIC_OP = 6
    }

    #region property
    /// <summary>
    /// Seconds that runToSlow keeps full speed before factorRunSlow starts to decay.
    /// </summary>
    public float deltaSlowDown = 2.0f;
    /// <summary>
    /// Rate per second at which factorRunSlow falls once decay begins; with 1.0 the speed goes from
    /// full to zero in one second.
    /// </summary>
    public float speedSlowDown = 1.0f;
    /// <summary>
    /// Smooth time in seconds passed to Mathf.SmoothDampAngle; larger values turn more slowly.
    /// </summary>
    public float speedTurn = 0.15f;
    public float speedSlide = 6;			    // 滑行速度
    public float speedMove = 10;				// 跑动速度

    /// <summary>
    /// Speed multiplier for SLOW_DOWN runs; updateSetMotionRun resets it to 1, and runToSlow clamps
    /// it to 0 when it runs out.
    /// </summary>
    private float factorRunSlow = 1.0f;
    /// <summary>
    /// Holds the slide duration in seconds set by setMotionSlide; updateSlide compares the elapsed
    /// time against it.
    /// </summary>
    private float factorSlideSlow = 1.0f;
    #endregion

    #region field
    private MOTION_STATE Motion_State = MOTION_STATE.STAY;
    private DRIVE_TYPE Drive_Type = DRIVE_TYPE.TRANSFORM;
    private SLIDE_TYPE Slide_Type = SLIDE_TYPE.UNIFORM;
    private MOVE_TYPE Move_Type = MOVE_TYPE.DIRECTION;

    /// <summary>
    /// The visual whose yaw is turned, kept apart from m_go_avatar, which is the transform that
    /// gets moved.
    /// </summary>
    private Transform m_model;
    private Transform m_go_avatar;
    private CharacterController m_characterController;
    /// <summary>
    /// When true, onUpdate skips yaw easing, so the model keeps whatever rotation it is given
    /// elsewhere.
    /// </summary>
    private bool m_lockModelTurn = false;

    /// <summary>
    /// Distance at or below which runToDirection treats the current target as reached; the
    /// distanceBounds setter keeps it non-negative.
    /// </summary>
    private float m_distanceBounds = 0.01f;
    private float m_fAngleDesire_Y = 0;			// at (-180 - 180)
    private float m_fVelocity_Y = 0;			// 贴图转动加速度

    private bool m_isActive = true;
    /// <summary>
    /// Flags that callers poll through IsMoveStop, IsSlowing and IsTurnTo. m_bReachTurn becomes
    /// true once updateCharacterTurn gets the yaw within 0.001 degrees of the target.
    /// </summary>
    private bool m_bIsStop = true;
    private bool m_bIsSlow = true;
    private bool m_bReachTurn = false;

    private Vector3 m_vDirectionMove = Vector3.forward;
    private Vector3 m_vDirectionSlide = Vector3.forward;
    /// <summary>
    /// Current target point of a run; runToDirection measures the distance to it and snaps onto it
    /// on overshoot.
    /// </summary>
    private Vector3 m_vDirectionPos = Vector3.zero;

    /// <summary>
    /// Elapsed-time accumulators for the run slow-down delay and for the slide duration.
    /// </summary>
    private float m_fTimeBuf_runSlow = 0;
    private float m_fTimeBuf_slideSlow = 0;

    // point to point handle
    private Transform m_trackTransform;
    /// <summary>
    /// First-in, first-out queue of waypoints for DIRECTION_BUFFER runs; index 0 is the point
    /// currently being approached.
    /// </summary>
    private List<Vector3> m_lstRunDirectionBuffer = new List<Vector3>();
    /// <summary>
    /// Distance measured on the previous frame; runToDirection detects an overshoot when the new
    /// distance is larger.
    /// </summary>
    private float m_fPreBuf_lastDistance;
    private float m_fBuf_currentDistance;
    // callback handle
    private EVENT_ELEMENT m_rpCallback = null;
    private object m_callbackparam = null;
    #endregion

    #region get | set
    public bool IsActive
    {
        get { return m_isActive; }
        set { m_isActive = value; }
    }

    public bool IsMoveStop
    {
        get { return m_bIsStop; }
    }

    public bool IsSlowing
    {
        get { return m_bIsSlow; }
    }

    public bool IsTurnTo
    {
        get { return m_bReachTurn; }
    }

    public float distanceBounds
    {
        // Negative input is stored as its absolute value, so -0.5 becomes 0.5.
        set { m_distanceBounds = Mathf.Abs(value); }
        get { return m_distanceBounds; }
    }
    #endregion

    #region method

    public void setModel(GameObject tModel)
    {
        // Snaps the model's yaw to the current desired angle, so it does not visibly swing from
        // its old rotation on the first update; a null argument is ignored.
        if (tModel != null) {
            m_model = tModel.transform;
            m_model.eulerAngles = new Vector3(m_model.eulerAngles.x,
                m_fAngleDesire_Y,
                m_model.eulerAngles.z);
        }
    }
    public void setCharacter(GameObject tCharacter)
    {
        if (tCharacter != null) {
            m_go_avatar = tCharacter.transform;
        }
    }
    public void setCharacterController(CharacterController controller)
    {
        m_characterController = controller;
    }
    public void setActive(bool active)
    {
        m_isActive = active;
    }
    public bool checkMoveStop()
    {
        return m_bIsStop;
    }
    public bool checkTurnStop()
    {
        return m_bReachTurn;
    }

    //---------------------------------------------------------------
    public void setDriveType(DRIVE_TYPE dType)
    {
        Drive_Type = dType;
    }
    public void setDriveType(string dType)
    {
        // Enum.Parse matches the name case-sensitively and throws for a name that is not a
        // DRIVE_TYPE member.
        setDriveType((DRIVE_TYPE)Enum.Parse(typeof(DRIVE_TYPE), dType));
    }
    public void setSlideSpeed(float fSpeed)
    {
        speedSlide = fSpeed;
    }
    public void setRunSpeed(float fSpeed)
    {
        speedMove = fSpeed;
    }
    public void setDirectionOfRun(Vector3 _direction)
    {
        // Sets the direction and the desired yaw but does not clear m_bReachTurn, so a finished
        // turn is not restarted by this call alone.
        m_vDirectionMove = _direction;
        m_fAngleDesire_Y = CMathX.GetEualrAngleFormDirection(m_vDirectionMove).y;
    }
    public void setDirectionOfSlide(Vector3 _direction)
    {
        m_vDirectionSlide = _direction;
    }

    //---------------------------------------------------------------
    public void setRun(Vector3 _direction)
    {
        // Moves one frame's step at once (direction × deltaTime × speedMove) without changing
        // Motion_State, so it must be called every frame to keep moving. The direction is not
        // normalized, so its length scales the speed.
        m_vDirectionMove = _direction;
        m_fAngleDesire_Y = CMathX.GetEualrAngleFormDirection(m_vDirectionMove).y;
        Move(m_vDirectionMove * Time.deltaTime * speedMove);
        m_bReachTurn = false;

        m_bIsSlow = false;
        m_bIsStop = false;
    }
    public void setRunPoint(Vector3 directPoint)
    {
        setRunPoint(directPoint, null, null);
    }
    public void setRunPoint(Vector3 directPoint, EVENT_ELEMENT eCall)
    {
        setRunPoint(directPoint, eCall, null);
    }
    /// <summary>
    /// Appends a waypoint. Only when the queue was empty does the approach and turn start at once;
    /// later points wait until runToDirection reaches the earlier ones.
    /// </summary>
    public void setRunPoint(Vector3 directPoint, EVENT_ELEMENT eCall, object param)
    {
        Motion_State = MOTION_STATE.RUN;
        Move_Type = MOVE_TYPE.DIRECTION_BUFFER;
        m_lstRunDirectionBuffer.Add(directPoint);
        m_bReachTurn = false;

        m_bIsStop = false;

        // A null callback keeps the one already stored, so adding waypoints without a callback
        // does not cancel the completion notice.
        if (eCall != null) {
            m_rpCallback = eCall;
            m_callbackparam = param;
        }

        if (m_lstRunDirectionBuffer.Count == 1) {
            updateSetMotionRun(directPoint);
            turnToPoint(directPoint);
        }
    }
    public void setRunPointEnd(bool needCallback = false)
    {
        // Skips the rest of the route by placing the avatar on the last queued point. Because
        // setStay clears the callback, it is dropped unfired unless needCallback is true.
        if (m_lstRunDirectionBuffer.Count > 0 && m_go_avatar != null) {
            m_go_avatar.position = m_lstRunDirectionBuffer[m_lstRunDirectionBuffer.Count - 1];
        }
        m_lstRunDirectionBuffer.Clear();

        if (needCallback) {
            if (m_rpCallback != null) {
                m_rpCallback(m_callbackparam);
                m_rpCallback = null;
            }
        }

        setStay();
    }
    #region Move Interface
    public void setDestination(Vector3 destinaPos)
    {
        setDestination(destinaPos, null);
    }
    public void setDestination(Vector3 destinaPos, EVENT_ELEMENT eCall)
    {
        // The movement direction comes only from turnToPoint here: setMoveTo leaves
        // m_vDirectionMove unchanged.
        setMoveTo(destinaPos, eCall);
        turnToPoint(destinaPos);
    }
    public void setMoveTo(Vector3 destinaPos)
    {
        setMoveTo(destinaPos, null);
    }
    public void setMoveTo(Vector3 destinaPos, EVENT_ELEMENT eCall)
    {
        // Replaces the stored callback, even with null, and resets distance tracking. Without a
        // following turnToPoint, the avatar keeps moving along the old m_vDirectionMove.
        Move_Type = MOVE_TYPE.DIRECTION;
        Motion_State = MOTION_STATE.RUN;
        m_rpCallback = eCall;
        updateSetMotionRun(destinaPos);
    }
    #endregion

    //	_directPos:			参数表示你要移动的方向或终点位置
    public void setMotionRun(Vector3 _directPos)
    {
        setMotionRun(_directPos, MOVE_TYPE.DIRECTION);
    }
    public void setMotionRun(Vector3 _directPos, MOVE_TYPE _typeRun)
    {
        // For DIRECTION_BUFFER the point is queued, and only a first point starts the approach at
        // once. For other types the target and facing are replaced immediately.
        Move_Type = _typeRun;
        Motion_State = MOTION_STATE.RUN;

        if (_typeRun == MOVE_TYPE.DIRECTION_BUFFER) {
            m_lstRunDirectionBuffer.Add(_directPos);
            if (m_lstRunDirectionBuffer.Count > 1) {
                return;
            }
        }
        updateSetMotionRun(_directPos);
        turnToPoint(_directPos);
    }
    public void turnToPoint(Vector3 _directPos)
    {
        // Sets both the travel direction and the desired yaw from the avatar's current position
        // toward the point, so runToDirection moves along this line.
        if (m_go_avatar == null) {
            DebugConsole.LogError("turnToPoint m_go_avatar is null", 2, string.Empty, string.Empty);
            return;
        }
        m_vDirectionMove = CMathX.Direction(m_go_avatar.position, _directPos);
        m_fAngleDesire_Y = CMathX.GetEualrAngleFormDirection(m_vDirectionMove).y;
        m_bReachTurn = false;
    }
    private void updateSetMotionRun(Vector3 _directPos)
    {
        // Primes overshoot detection by setting the current and previous distance to the same
        // present gap. It also restarts the slow-down timer and factor.
        if (m_go_avatar == null) {
            DebugConsole.LogError("updateSetMotionRun m_go_avatar is null", 2, string.Empty, string.Empty);
            return;
        }
        m_fBuf_currentDistance = Vector3.Distance(m_go_avatar.position, _directPos);
        m_fPreBuf_lastDistance = m_fBuf_currentDistance;
        m_vDirectionPos = _directPos;
        m_fTimeBuf_runSlow = 0.0f;
        factorRunSlow = 1.0f;

        m_bIsSlow = false;
        m_bIsStop = false;
    }
    //	_direction: 滑行方向 
    //	_speed：滑行速度 	_speed
    //	_timeSlow: 	滑行耗时  _timeSlow
    public void setMotionSlide(Vector3 _direction, float _speed, float _timeSlow, SLIDE_TYPE _typeSlide)
    {
        // _timeSlow becomes the slide duration; when it elapses, updateSlide switches to RUN with
        // the last Move_Type.
        Motion_State = MOTION_STATE.SLIDE;
        Slide_Type = _typeSlide;
        m_vDirectionSlide = _direction;
        speedSlide = _speed;
        factorSlideSlow = _timeSlow;
        m_fTimeBuf_slideSlow = 0.0f;

        // 预设状态重置
        m_bIsSlow = false;
        m_bReachTurn = false;
        m_bIsStop = false;
    }
    public void setStayOfRun()
    {
        // Zeroes the run direction so that run steps move nothing, without changing the state or
        // the flags.
        m_vDirectionMove = Vector3.zero;
    }
    public void setStayOfSlide()
    {
        m_vDirectionSlide = Vector3.zero;
    }

    //-------------------------------------------------
    public void setTrack(Transform target)
    {
        // setStay runs first to clear any queue, callback and old target before the state becomes
        // TRACK; a null target is ignored.
        if (target != null) {
            setStay();
            Motion_State = MOTION_STATE.TRACK;
            m_trackTransform = target;
            m_bIsStop = false;
        }
    }
    public void setStay()
    {
        // Ends every kind of motion and drops the queue and the callback without calling it; the
        // direction vectors and the desired yaw are kept.
        m_bIsStop = true;
        m_bIsSlow = true;

        // Track
        m_trackTransform = null;
        m_lstRunDirectionBuffer.Clear();    // Point to point 
        m_rpCallback = null;

        Motion_State = MOTION_STATE.STAY;
    }

    #region turn
    //-------------------------------------------------
    public void setTurn(Vector3 _from, Vector3 _to)
    {
        setTurn(_from, _to, 0.15f);
    }
    public void setTurn(Vector3 _from, Vector3 _to, float t)
    {
        // Equal points give no direction and are ignored. t is the smooth time: zero or less snaps
        // the model at once and leaves m_bReachTurn unchanged, while a positive t lets
        // updateCharacterTurn ease toward the new yaw.
        if (_from == _to) {
            return;
        }
        Vector3 dirTurn = CMathX.Direction(_from, _to);
        m_fAngleDesire_Y = CMathX.GetEualrAngleFormDirection(dirTurn).y;

        setDirectionOfRun(dirTurn);
        setDirectionOfSlide(dirTurn);

        if (t <= 0.0f) {
            if (m_model != null) {
                m_model.eulerAngles = new Vector3(m_model.eulerAngles.x,
                    m_fAngleDesire_Y,
                    m_model.eulerAngles.z);
            }
            return;
        }

        speedTurn = t;
        m_bReachTurn = false;
    }
    public void setTurn(Vector3 _direction)
    {
        setTurn(_direction, 0.15f);
    }
    public void setTurn(Vector3 _direction, float t)
    {
        // Same as the two-point form, but it takes the direction directly and has no check for
        // equal or zero input.
        m_fAngleDesire_Y = CMathX.GetEualrAngleFormDirection(_direction).y;

        setDirectionOfRun(_direction);
        setDirectionOfSlide(_direction);

        if (t <= 0.0f) {
            if (m_model) {
                m_model.eulerAngles = new Vector3(m_model.eulerAngles.x,
                    m_fAngleDesire_Y,
                    m_model.eulerAngles.z);
            }
            return;
        }

        speedTurn = t;
        m_bReachTurn = false;
    }
    public void setAngleDesireY(float angle)
    {
        setAngleDesireY(angle, 0.15f);
    }
    public void setAngleDesireY(float angle, float t)
    {
        // Sets the yaw in degrees directly and leaves the run and slide directions alone; t
        // follows the same snap-or-ease rule as setTurn.
        m_fAngleDesire_Y = angle;

        if (t <= 0.0f) {
            if (m_model) {
                m_model.eulerAngles = new Vector3(m_model.eulerAngles.x,
                    m_fAngleDesire_Y,
                    m_model.eulerAngles.z);
            }
            return;
        }

        speedTurn = t;
        m_bReachTurn = false;
    }
    #endregion

    //-------------------------------------------------
    public void setPosition(Vector3 pos)
    {
        if (m_go_avatar == null) {
            return;
        }
        // Teleports the avatar and stops it, cancelling any run, slide, track or route, so a
        // pending callback never fires.
        m_go_avatar.position = pos;

        setStay();
    }
    // 慎用
    public void setLockTurn(bool bBlock)
    {
        // While locked, the desired yaw still changes, but the model is not turned and
        // m_bReachTurn is not updated.
        m_lockModelTurn = bBlock;
    }
    //-------------------------------------------------

    private void updateSlide()
    {
        // Time is added before the factor is computed, so even the first frame moves. Example with
        // a 2 s slide at 1 s elapsed: LINER gives 0.5 and SQUARE 0.25 of speedSlide. LINER_OP also
        // gives 0.5 there, but it falls toward 0 by the end.
        if (m_fTimeBuf_slideSlow < factorSlideSlow) {
            m_fTimeBuf_slideSlow += Time.deltaTime;
            float xFastBuf = 1.0f;
            switch (Slide_Type) {
                case SLIDE_TYPE.UNIFORM:	// none fast/slow
                    xFastBuf = 1.0f;
                    break;
                case SLIDE_TYPE.LINER: // slow start
                    xFastBuf = m_fTimeBuf_slideSlow / factorSlideSlow;
                    break;
                case SLIDE_TYPE.SQUARE: // slow start
                    xFastBuf = m_fTimeBuf_slideSlow / factorSlideSlow;
                    xFastBuf *= xFastBuf;
                    break;
                case SLIDE_TYPE.CUBIC: // slow start
                    xFastBuf = m_fTimeBuf_slideSlow / factorSlideSlow;
                    xFastBuf = xFastBuf * xFastBuf * xFastBuf;
                    break;
                case SLIDE_TYPE.LINER_OP: // start fast
                    xFastBuf = 1.0f - m_fTimeBuf_slideSlow / factorSlideSlow;
                    break;
                case SLIDE_TYPE.SQUARE_OP: // start fast
                    xFastBuf = 1.0f - m_fTimeBuf_slideSlow / factorSlideSlow;
                    xFastBuf *= xFastBuf;
                    break;
                case SLIDE_TYPE.CUBIC_OP: // start fast
                    xFastBuf = 1.0f - m_fTimeBuf_slideSlow / factorSlideSlow;
                    xFastBuf = xFastBuf * xFastBuf * xFastBuf;
                    break;
            }
            Move(m_vDirectionSlide * Time.deltaTime * speedSlide * xFastBuf);
        }
        else {
            // After the duration, RUN continues with whatever Move_Type was last set.
            Motion_State = MOTION_STATE.RUN;
        }
    }
    private void runThrough()
    {
        // Moves along m_vDirectionMove with no target or stop condition; it ends only when another
        // call changes the state.
        Move(m_vDirectionMove * Time.deltaTime * speedMove);
        m_bIsSlow = false;
        m_bIsStop = false;
    }
    private void runToSlow()
    {
        // Keeps full speed for deltaSlowDown seconds, then lowers the factor by speedSlowDown per
        // second. With the defaults of 2 and 1, the avatar stops about 3 s after
        // updateSetMotionRun last reset the timer. Reaching zero sets STAY and the stop flag.
        if (factorRunSlow <= 0.0f) {
            Motion_State = MOTION_STATE.STAY;
            factorRunSlow = 0.0f;
            m_bIsStop = true;
            return;
        }

        if (m_fTimeBuf_runSlow < deltaSlowDown) {
            m_fTimeBuf_runSlow += Time.deltaTime;
            m_bIsSlow = false;
        }
        else {
            factorRunSlow = factorRunSlow - Time.deltaTime * speedSlowDown;
            m_bIsSlow = true;
        }
        Move(m_vDirectionMove * Time.deltaTime * factorRunSlow * speedMove);
    }
    private void runToDirection()
    {
        if (m_go_avatar == null) {
            return;
        }

        // At the target, the reached point is removed from the queue and the next one started.
        // With no point left, or a lone DIRECTION target, the state becomes STAY and the callback
        // fires once.
        if (m_fBuf_currentDistance <= m_distanceBounds) {
            if (m_lstRunDirectionBuffer.Count > 0) {
                m_lstRunDirectionBuffer.RemoveAt(0);
                if (m_lstRunDirectionBuffer.Count > 0) {
                    updateSetMotionRun(m_lstRunDirectionBuffer[0]);
                    turnToPoint(m_lstRunDirectionBuffer[0]);
                }
                else {
                    Motion_State = MOTION_STATE.STAY;
                    m_bIsSlow = true;
                    m_bIsStop = true;
                    if (m_rpCallback != null) {
                        m_rpCallback(m_callbackparam);
                        m_rpCallback = null;
                        m_callbackparam = null;
                    }
                }
            }
            else {
                Motion_State = MOTION_STATE.STAY;
                m_bIsSlow = true;
                m_bIsStop = true;
                if (m_rpCallback != null) {
                    m_rpCallback(m_callbackparam);
                    m_rpCallback = null;
                    m_callbackparam = null;
                }
            }
        }
        else {
            Move(m_vDirectionMove * Time.deltaTime * speedMove);
            m_bIsSlow = false;
        }

        // Overshoot guard: a growing distance means the avatar passed the target, so it is placed
        // on the target and the distance is zeroed, and the next frame takes the reached branch.
        // Example: 0.3, 0.2, then 0.4 snaps.
        m_fBuf_currentDistance = Vector3.Distance(m_go_avatar.position, m_vDirectionPos);
        if (m_fPreBuf_lastDistance < m_fBuf_currentDistance) {
            m_go_avatar.position = m_vDirectionPos;
            m_fBuf_currentDistance = 0;
        }
        else {
            m_fPreBuf_lastDistance = m_fBuf_currentDistance;
        }
    }
    private void updateRun()
    {
        switch (Move_Type) {
            case MOVE_TYPE.THROUGH:
                runThrough();
                break;
            case MOVE_TYPE.SLOW_DOWN:
                runToSlow();
                break;
            case MOVE_TYPE.DIRECTION:
                runToDirection();
                break;
            case MOVE_TYPE.DIRECTION_BUFFER:
                runToDirection();
                break;
        }
    }
    /**
     *	处理人物位移(走和跑)
     *  CharacterController.Move和Transform.Translate区别：
     *	CharacterController.Move如果有其它物体的碰撞体，会被拖着走，使用Controller.collisionFlags可以判断当前碰到了什么东西
     *	Transform.Translate不会造成拖着走的情况(地形除外)
     *  注意：Transform.Translate就算是往人的方向移，也不会产生碰撞效果；
     **/
    private void Move(Vector3 _vecto)
    {
        // For CHARACTER, a collision with flags exactly equal to Sides switches the run to
        // SLOW_DOWN, so a blocked avatar slows to a stop. Sides combined with Above or Below does
        // not trigger this.
        if (Drive_Type == DRIVE_TYPE.CHARACTER) {
            if (m_characterController != null) {
                m_characterController.Move(_vecto);
                if (m_characterController.collisionFlags == CollisionFlags.Sides) {
                    Move_Type = MOVE_TYPE.SLOW_DOWN;
                }
            }
            else {
                DebugConsole.Log("AvatarMotion.Move();characterController is null", 1);
            }
        }
        else if (Drive_Type == DRIVE_TYPE.TRANSFORM) {
            if (m_go_avatar != null) {
                m_go_avatar.position += _vecto;
            }
        }
    }

    public void reset()
    {
        // Ends with zero run and slide directions (setStayOfRun overrides the forward value),
        // cleared timers and callback, and STAY. The desired yaw and the held transforms are kept.
        m_vDirectionMove = Vector3.forward;
        m_vDirectionPos = Vector3.zero;

        m_fTimeBuf_runSlow = 0;
        m_fTimeBuf_slideSlow = 0;

        m_callbackparam = null;
        m_rpCallback = null;

        setStayOfRun();
        setStayOfSlide();
        setStay();
    }
    public void onUpdate()
    {
        // Does nothing while inactive. Otherwise it advances the current state, then eases the yaw
        // unless turning is locked.
        if (!m_isActive) {
            return;
        }

        switch (Motion_State) {
            case MOTION_STATE.RUN:
                {
                    updateRun();
                }
                break;
            case MOTION_STATE.SLIDE:
                {
                    updateSlide();
                }
                break;
            case MOTION_STATE.TRACK:
                {
                    updateTrack();
                }
                break;
        }

        if (m_model != null && !m_lockModelTurn) {
            updateCharacterTurn();
        }
    }
    private void updateTrack()
    {
        // Copies the target's position and full rotation every frame rather than moving toward it;
        // if either transform is missing, it falls back to STAY.
        if (m_trackTransform != null && m_go_avatar != null) {
            m_go_avatar.position = m_trackTransform.position;
            if (m_model) {
                m_model.eulerAngles = m_trackTransform.eulerAngles;
            }
            m_fAngleDesire_Y = m_trackTransform.eulerAngles.y;
        }
        else {
            setStay();
        }
    }
    private void updateCharacterTurn()
    {
        // Eases the yaw each frame until it is within 0.001 degrees, then sets m_bReachTurn, after
        // which nothing runs until a turn call clears the flag. A missing model sets the flag at
        // once.
        if (!m_bReachTurn) {
            if (m_model != null) {
                // eulerAngles.y reads back in the range 0 to 360 while the desired yaw may be
                // negative, so the gap is measured as an angle (-90 and 270 are the same yaw).
                if (Mathf.Abs(Mathf.DeltaAngle(m_model.eulerAngles.y, m_fAngleDesire_Y)) > 0.001f) {

                    float y = Mathf.SmoothDampAngle(m_model.eulerAngles.y,
                        m_fAngleDesire_Y,
                        ref m_fVelocity_Y,
                        speedTurn);

                    m_model.eulerAngles = new Vector3(m_model.eulerAngles.x , y, m_model.eulerAngles.z);
                    return;
                }
            }
            m_bReachTurn = true;
        }
    }
    //-------------------------------------------------
    public void release()
    {
        // After this, motion calls log errors or do nothing until the references are set again.
        m_model = null;
        m_go_avatar = null;
        m_characterController = null;
    }
    #endregion
}
