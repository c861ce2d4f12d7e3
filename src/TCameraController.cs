/*
 * Drives a camera rig whose pose is copied every LateUpdate onto the main camera, plus posOffset
 * and eulerOffet. In TARGETLOOKAT mode the rig orbits targetLookAt on a sphere set by angle_raw
 * (pitch), angle_rot (yaw) and distance. Touch input changes these freely (NORMAL), or snaps yaw
 * to evenly split segments (CLAMP_ROT). In FREE mode the rig eases toward a pose given by
 * setToTramsform or the setView helpers, then fires an optional callback. _isReach marks finished
 * easing, and distance easing from setDistance runs alongside either mode.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// 相机控制器
/// </summary>
public class TCameraController : MonoBehaviour
{
    /// <summary>
    /// Only assigned by getInstance, which builds a new CameraController GameObject on first use
    /// and passes it to CRoot.AddChild.
    /// </summary>
    static private TCameraController g_instance;

    public enum MotionType
    {
        FREE = 0,
        TARGETLOOKAT=1,
    }

    public enum ControlType
    {
        NORMAL = 0,
        CLAMP_ROT=1,
    }

    private Camera m_mainCam;
    /// <summary>
    /// Orbit radius. getCamPosition clamps it into mindistance..maxdistance on every call.
    /// </summary>
    public float distance = 9.0f;
    public float mindistance = 2.0f;
    public float maxdistance = 10.0f;
    /// <summary>
    /// Pitch in degrees. With this -45, angle_rot 180 and distance 9, the camera sits above and
    /// behind the target along -z.
    /// </summary>
    public float angle_raw = -45.0f;
    public float angle_rot = 180.0f;
    /// <summary>
    /// With lockRaw set, pitch follows distance instead of vertical drags. lockRot makes horizontal
    /// drags ignored.
    /// </summary>
    public bool lockRaw = true;
    public bool lockRot = true;
    public float limtMaxRot = 0f;

    public float limtMaxRaw = 45.0f;
    public float limtMinRaw = -45.0f;
    public float limtMinRot =-180.0f;

    /// <summary>
    /// focusRot clamps yaw into limtMinRot..limtMaxRot while dragging. focusDistance stops
    /// InputMotion.MoveDelta_touch from changing distance.
    /// </summary>
    public bool focusRot = false;
    public bool focusDistance = false;

    /// <summary>
    /// Multiplier on touch deltas for both yaw and pitch.
    /// </summary>
    public float mSpeed = 5f;
    /// <summary>
    /// SmoothDamp time for position and rotation easing. Zero or less makes setToTramsform and
    /// setTargetLookAt jump instead of ease.
    /// </summary>
    public float smooth = 0.0f;
    /// <summary>
    /// SmoothDamp time for distance easing. The smooth branch of setDistance replaces it.
    /// </summary>
    private float _smooth_dis = 0.2f;
    public GameObject targetLookAt = null;
    public Vector3 posOffset = Vector3.zero;
    public Vector3 eulerOffet = Vector3.zero;

    public MotionType motionType = MotionType.TARGETLOOKAT;
    public ControlType controlType = ControlType.NORMAL;
    private bool lockInput = false;

    /// <summary>
    /// Targets for easing. updateSmoothReach approaches _pre_position and _pre_eular, and the
    /// distance easing in LateUpdate approaches _pre_distance.
    /// </summary>
    Vector3 _pre_eular = Vector3.zero;
    Vector3 _pre_position = Vector3.zero;
    float _pre_distance = 2;

    /// <summary>
    /// SmoothDamp velocity state. setToTramsform zeroes _vel_vector and _vel_eular so a new move
    /// starts from rest. _vel_move is used only by getCamPosition.
    /// </summary>
    private Vector3 _vel_vector = Vector3.zero;
    private Vector3 _vel_eular = Vector3.zero;
    private Vector3 _vel_move = Vector3.zero;
    float _vel_distance;

    
    /// <summary>
    /// False while a smooth distance change from setDistance is in progress.
    /// </summary>
    bool _isReach_dis = true;
    /// <summary>
    /// False while the rig is still easing toward _pre_position and _pre_eular. In TARGETLOOKAT
    /// mode, true means the rig follows the target directly.
    /// </summary>
    bool _isReach = true;

    /// <summary>
    /// Invoked with null once a setToTramsform move completes, then cleared.
    /// </summary>
    EVENT_ELEMENT callback;
    public bool IsReach
    {
        get
        {
            return _isReach;
        }
    }

        /// <summary>
        /// Parameter are [EVENT_DATA,Index]
        /// </summary>
    public String Event_Clamp_Rot_Changed="EVENT_CLAMP_ROT_CHANGED";
    /// <summary>
    /// Yaw segments built by set_DurAngle_Control. The list stays empty until that method is
    /// called.
    /// </summary>
    private List<Clamp_Rot> m_lst_Clamp_Rot = new List<Clamp_Rot>();
    private int m_durAngleRot = 3;
    private int m_per_durAngle = 30;

    /// <summary>
    /// Segment yaw was last snapped to. It is compared by center to detect a crossing into another
    /// segment.
    /// </summary>
    private Clamp_Rot m_current_clamp_rot;
    /// <summary>
    /// Set Clamp_Rot_Control
    /// </summary>
    /// <param name="dur"></param>
    public void set_DurAngle_Control(int dur)
    {
        m_lst_Clamp_Rot.Clear();
        float total=Mathf.Abs(limtMaxRot-limtMinRot);
        // Each segment spans 2*per, and its center is the midpoint. Example: limtMinRot -180,
        // limtMaxRot 0 and dur 3 give total 180 and per 30. The segments are [-180,-120],
        // [-120,-60] and [-60,0], with centers -150, -90 and -30. dur 0 leaves the list empty.
        float per = total/(2*dur);

        float tminRot=limtMinRot;
        for (int i = 0; i < dur; i++)
        {
           Clamp_Rot cr = new Clamp_Rot();
           cr.min=tminRot;
           cr.center=tminRot+per;
           cr.max=tminRot+per*2;
           cr.index=i;
           tminRot=cr.max;
           m_lst_Clamp_Rot.Add(cr);
        }

        // Switching to CLAMP_ROT also unlocks yaw and enables the yaw clamp, so handleInput routes
        // drags to update_clamp_rot_control.
        focusRot =true;
        lockRot = false;
        controlType=ControlType.CLAMP_ROT;
    }

    public void set_ControlType(String cType)
    {
        set_ControlType((ControlType)Enum.Parse(typeof(ControlType), cType));
    }
    public void set_ControlType(ControlType cType)
    {
        controlType=cType;
    }
    /// <summary>
    /// 0~ setting dur
    /// </summary>
    /// <param name="idx"></param>
    public void set_DurRot(int idx)
    {
        // The sign of idx is dropped, so -1 selects the same segment as 1. Indexes past the list
        // leave angle_rot unchanged.
        if (Mathf.Abs(idx) < m_lst_Clamp_Rot.Count)
        {
            angle_rot= m_lst_Clamp_Rot[Mathf.Abs(idx)].center;
            angle_rot = Mathf.Clamp(angle_rot, limtMinRot, limtMaxRot);
        }
    }

    private Clamp_Rot get_current_clamp_rot()
    {
        // Scans in list order and returns the first segment whose checIfInRange accepts angle_rot.
        // If none does, it returns Clamp_Rot.NULL.
        for (int i = 0; i < m_lst_Clamp_Rot.Count; i++)
        {
            if (m_lst_Clamp_Rot[i].checIfInRange(angle_rot))
            {
                return m_lst_Clamp_Rot[i];
            }
        }

        return Clamp_Rot.NULL;
    }

    protected void update_clamp_rot_control()
    {
        if (InputMotion.TouchInput(false))
        {
            // Yaw moves freely inside a segment. Only crossing into another segment triggers a
            // snap.
            angle_rot +=InputMotion.TouchDeltaLeftRight()*mSpeed;
            angle_rot = Mathf.Clamp(angle_rot, limtMinRot, limtMaxRot);

            Clamp_Rot csr = get_current_clamp_rot();
            // Example with the segments above: dragging from -121 to -119 leaves segment 0. Yaw
            // then snaps to -90, and Event_Clamp_Rot_Changed is posted with index 1 through
            // CMessageTranslator.
            if (csr.center != m_current_clamp_rot.center)
            {
                angle_rot = csr.center;
                m_current_clamp_rot = csr;
                CMessageTranslator.getInstance().passToMain(Event_Clamp_Rot_Changed, m_current_clamp_rot.index);
            }
        }
    }

    public bool isMotionStatic
    {
        get
        {
            return _isReach;
        }
    }

    static public TCameraController getInstance()
    {

        if (g_instance == null)
        {
            GameObject goGroup = new GameObject("CameraController");
            CRoot.AddChild(goGroup);
            g_instance = goGroup.AddComponent<TCameraController>();
        }

        return g_instance;
    }
    void Awake()
    {
        // Cached; LateUpdate takes the new main camera once a scene load has destroyed this one.
        m_mainCam = Camera.main;
    }

	/// <summary>
	/// Seeds the easing targets with the rig's current pose, then applies ReSet.
	/// </summary>
	void Start () {
        _pre_position = this.gameObject.transform.position;
        _pre_eular = this.gameObject.transform.eulerAngles;

        ReSet();
	}

    public void ReSet()
    {
        // Only in TARGETLOOKAT mode, this sets pitch to angle_raw with zero yaw and roll. Position
        // is left to LateUpdate.
        if (motionType == MotionType.TARGETLOOKAT)
        {
            this.transform.eulerAngles=new Vector3(angle_raw,0,0);
        }
    }
	
    public void setLockInput(bool bl)
    {
        lockInput = bl;
    }
    public void setFOV(float Value)
    {
        m_mainCam.fieldOfView = Value;
    }

    public void setViewBetween(Vector3 _posa, Vector3 _posb, Vector3 _forward, float _distance, float height)
    {
        setViewBetween(_posa, _posb, _forward, _distance, height,0.2f);
    }
    /// <summary>
    /// Frames two points side on. The camera is placed _distance along the horizontal perpendicular
    /// to the a–b line, at world height height, looking at their midpoint. setToTramsform then
    /// eases it there without a callback.
    /// </summary>
    public void setViewBetween(Vector3 _posa, Vector3 _posb, Vector3 _forward, float _distance, float height,float smoothSpeed)
    {
        motionType = MotionType.FREE;

        Vector3 _center = (_posa + _posb) / 2;

        Vector3 _direction = CMathX.Direction(_posa, _posb);
        // Flips the pair's direction when it points along _forward (positive dot product). This
        // decides which side of the pair the camera ends up on.
        if (Vector3.Dot(_direction, _forward) > 0)
        {
            _direction = CMathX.Direction(_posb, _posa);
        }
        //Set Smooth
        smooth = smoothSpeed;

        // Crossing with world up gives (-z, 0, x): a horizontal perpendicular whose length equals
        // the horizontal length of _direction.
        _direction = Vector3.Cross(_direction, Vector3.up);

        //Set Transformer
        Vector3 _pos = _distance * _direction + _center;
        // y is replaced, not offset, so height is a world coordinate independent of the points'
        // own heights.
        _pos.y = height;

        Vector3 _eular = Quaternion.LookRotation(CMathX.Direction(_pos, _center)).eulerAngles;

        setToTramsform(_pos, _eular, smoothSpeed, null);
    }

    public void setViewNear(Vector3 _posa, Vector3 _posb, float _distance, float height)
    {
        setViewNear(_posa, _posb, _distance, height, 0.2f);
    }
    public void setViewNear(Vector3 _posa, Vector3 _posb, float _distance, float height, float smoothSpeed)
    {
        motionType = MotionType.FREE;

        Vector3 _center = (_posa + _posb) / 2;

        //Set Smooth
        smooth = smoothSpeed;

        // The offset direction comes from the midpoint and the current rig position, with y forced
        // to 1 before normalizing.
        Vector3 _direction = CMathX.Direction(_center, this.gameObject.transform.position);
        _direction.y = 1f;
        // If that direction has unit horizontal length, normalizing with y = 1 leaves about 0.71
        // of it. The camera then lands about 0.71 * _distance from the midpoint horizontally,
        // before y is replaced by height.
        _direction.Normalize();

        //Set Transformer
        Vector3 _pos = _distance * _direction + _center;
        _pos.y = height;

        Vector3 _eular = Quaternion.LookRotation(CMathX.Direction(_pos, _center)).eulerAngles;

        setToTramsform(_pos, _eular, smoothSpeed, null);
    }

    public void setTargetLookAround(GameObject gTarget)
    {
        setTargetLookAround(gTarget, 0f);
    }

    /// <summary>
    /// Same as setTargetLookAt, but it frees yaw and pitch for dragging and removes the yaw clamp.
    /// </summary>
    public void setTargetLookAround(GameObject gTarget, float smoothSpeed)
    {
        setTargetLookAt(gTarget, smoothSpeed);
        lockRot = false;
        lockRaw = false;
        focusRot = false;
    }

    /// <summary>
    /// Uses whatever smooth is currently set. The two-argument overload sets smooth first.
    /// </summary>
    public void setTargetLookAt(GameObject _target)
    {
        // A null target leaves the current mode and target unchanged.
        if (_target == null)
        {
            return;
        }

        targetLookAt = _target;
        motionType = MotionType.TARGETLOOKAT;

        // The starting pose is one SmoothDamp step from the current rig position toward the orbit
        // point. Its rotation is aimed at the target through CMathX.EularAngle.
        _pre_position = getCamPosition();
        _pre_eular = CMathX.EularAngle(_pre_position, _target.transform.position);

        // With no smoothing, the rig jumps there and follows at once. Otherwise LateUpdate eases
        // it toward this pose through updateSmoothReach, and following starts only after that.
        if (smooth <= 0)
        {
            this.gameObject.transform.eulerAngles = _pre_eular;
            this.gameObject.transform.position = _pre_position;
            _isReach = true;
        }
        else
        {
            _isReach = false;
        }
    }
    public void setTargetLookAt(GameObject _target,float smoothSpeed)
    {
        smooth = smoothSpeed;
        setTargetLookAt(_target);
    }
    public void setPosition(Vector3 pos)
    {
        this.transform.position = pos;
    }
    public void setEuler(Vector3 eul)
    {
        this.transform.eulerAngles = eul;
    }

	public void setToTramsform(Vector3 _position,Vector3 _eular ,float smoothSpeed)
    {
        setToTramsform(_position, _eular, smoothSpeed, null);
    }

    public void setToTramsform(Vector3 _position,Vector3 _eular ,float smoothSpeed,EVENT_ELEMENT cBack)
    {
        // Leaving look-at mode means LateUpdate only eases toward this pose.
        this.motionType = MotionType.FREE;

        _pre_eular = _eular;
        _pre_position = _position;
        smooth = smoothSpeed;
        this.callback=cBack;

        if (smoothSpeed <= 0)
        {
            this.transform.position = _position;
            this.transform.eulerAngles = _eular;
            _isReach = true;
            // An instant move invokes the callback, with null as its argument, before returning.
            if (callback != null)
            {
                callback(null);
                callback = null;
            }
        }
        else
        {
            // Velocities are reset so a move started mid-ease does not inherit the previous move's
            // speed.
            _vel_vector = Vector3.zero;
            _vel_eular = Vector3.zero;
            _isReach = false;
        }
	}

    public void setFree()
    {
        // Holds the rig in place. With no target and _isReach set, LateUpdate's FREE branch
        // changes nothing.
        this.motionType=MotionType.FREE;
        this.targetLookAt=null;
        _isReach = true;
    }

    public void setSmooth(float fsmooth)
    {
        smooth = fsmooth;
    }

    public void setDistance(float fdistance)
    {
        setDistance(fdistance,0);
    }
    public void setDistance(float fdistance,float fsmooth)
    {
        // Immediate change. distance is stored unclamped here and clamped later by getCamPosition,
        // and pitch is tied to it. Example: 5 / maxdistance 10 * limtMinRaw -45 gives angle_raw
        // -22.5.
        if (fsmooth <= 0)
        {
            distance = fdistance;
            float _uvar = distance / maxdistance;
            angle_raw = _uvar * limtMinRaw;
            angle_raw = Mathf.Clamp(angle_raw, limtMinRaw, limtMaxRaw);
            _isReach_dis = true;
        }
        else
        {
            // Smooth change. The target is clamped now, and LateUpdate eases distance toward it,
            // recomputing pitch the same way each frame.
            _pre_distance = Mathf.Clamp(fdistance, mindistance, maxdistance);
            _vel_distance = 0f;
            _smooth_dis = fsmooth;
            _isReach_dis = false;
        }
    }

    /// <summary>
    /// Needs targetLookAt set. The orbit point is the forward axis rotated by pitch angle_raw and
    /// yaw angle_rot, scaled by distance and added to the target position. With -45, 180 and 9, the
    /// offset is about (0, 6.36, -6.36).
    /// </summary>
    Vector3 getCamPosition()
    {
        //Radius
        distance = Mathf.Clamp(distance, mindistance, maxdistance);

        //Calculate Position
        Vector3 th_dt = Quaternion.Euler(new Vector3(angle_raw, angle_rot, 0))*Vector3.forward;
        th_dt.Normalize();

        Vector3 vr = (th_dt * distance) + targetLookAt.transform.position;

        // Each axis moves only one SmoothDamp step from the rig's current position, so the result
        // trails the orbit point by about smooth seconds.
        Vector3 _camPos = Vector3.zero;
        _camPos.x = Mathf.SmoothDamp(this.transform.position.x, vr.x, ref _vel_move.x, smooth);
        _camPos.y = Mathf.SmoothDamp(this.transform.position.y, vr.y, ref _vel_move.y, smooth);
        _camPos.z = Mathf.SmoothDamp(this.transform.position.z, vr.z, ref _vel_move.z, smooth);

        return _camPos;
    }

    private void update_normal_input_control()
    {
        //Input
        if (InputMotion.TouchInput(false))
        {
            if (!lockRot)
            {
                angle_rot += InputMotion.TouchDeltaLeftRight() * mSpeed;
            }

            if (!focusDistance)
            {
                // Zoom: a positive MoveDelta_touch moves closer, scaled by 0.2.
                distance -= InputMotion.MoveDelta_touch * 0.2f;
                distance = Mathf.Clamp(distance, mindistance, maxdistance);
            }

            //Raw
            if (!lockRaw)
            {
                angle_raw += InputMotion.TouchDeltaUpDown() * mSpeed;
            }
            else
            {
                //Distance To Ratio * LimtLow
                float _uvar = distance / maxdistance;
                // With pitch locked, pitch follows zoom. Distance 4 of max 10 with limtMinRaw -45
                // gives -18, so closer means flatter.
                angle_raw = _uvar * limtMinRaw;
                angle_raw = Mathf.Clamp(angle_raw, limtMinRaw, limtMaxRaw);
            }

            angle_raw = Mathf.Clamp(angle_raw, limtMinRaw, limtMaxRaw);

            // Yaw is clamped only when focusRot is on and yaw is unlocked. Otherwise drags can
            // push it past the limits.
            if (focusRot && !lockRot)
            {
                angle_rot = Mathf.Clamp(angle_rot, limtMinRot, limtMaxRot);
            }
        }
    }

    private void handleInput()
    {
        switch (this.controlType)
        {
            case ControlType.NORMAL:
                update_normal_input_control();
                break;
            case ControlType.CLAMP_ROT:
                update_clamp_rot_control();
                break;
        }
    }
    /// <summary>
    /// Runs a full LateUpdate pass on demand. SmoothDamp uses Time.deltaTime, so calling this in a
    /// frame that also gets Unity's LateUpdate advances easing twice.
    /// </summary>
    public void refresh()
    {
        LateUpdate();
    }

    void LateUpdate()
    {
        // When CTimeScale's scaleValue is zero or less, the whole update is skipped, including
        // input and the copy to the main camera.
        if (CTimeScale.getInstance().scaleValue <= 0)
        {
            return;
        }


        if (!lockInput)
        {
            handleInput();
        }

        // Distance easing finishes by snapping once within 0.01 of the target. While it runs,
        // pitch is derived from distance each frame, even with lockRaw off.
        if (!_isReach_dis)
        {
            distance = Mathf.SmoothDamp(distance, _pre_distance, ref _vel_distance, _smooth_dis);
            if (Mathf.Abs(distance - _pre_distance) < 0.01f)
            {
                distance = _pre_distance;
                _isReach_dis = true;
            }
            angle_raw = Mathf.Clamp(distance / maxdistance * limtMinRaw, limtMinRaw, limtMaxRaw);
        }

        if (motionType == MotionType.TARGETLOOKAT)
        {
            // A destroyed or cleared target drops the rig to FREE and skips the rest of this
            // frame, including the main camera copy.
            if (targetLookAt == null)
            {
                motionType = MotionType.FREE;
                return;
            }
            if (_isReach)
            {
                this.transform.position = getCamPosition();
                this.transform.LookAt(targetLookAt.transform.position);
            }
            else
            {
                updateSmoothReach();
            }
        }
        else if (motionType == MotionType.FREE)
        {
            updateSmoothReach();
        }

        // Offsets are added after all motion, so they shift only the main camera and not the rig's
        // own pose.
        if (m_mainCam == null) m_mainCam = Camera.main;
        m_mainCam.transform.position = this.transform.position + posOffset;
        m_mainCam.transform.eulerAngles = this.transform.eulerAngles + eulerOffet;
    }

    void updateSmoothReach()
    {
        // Does nothing once _isReach is set. Otherwise each call moves every position and Euler
        // axis one SmoothDamp step toward the target. Rotation uses SmoothDampAngle, so it goes
        // the short way across the 0/360 wrap.
        if (!_isReach)
        {
            // Arrival needs CMathX.DistanceSquare under 0.01 and CMathX.GapValueBetweenEuler under
            // 0.1. On arrival the pose snaps exactly and the callback fires once.
            if (CMathX.DistanceSquare(this.gameObject.transform.position, _pre_position) < 0.01f && CMathX.GapValueBetweenEuler(this.transform.eulerAngles, _pre_eular) < 0.1f)
            {
                this.transform.eulerAngles = _pre_eular;
                this.transform.position = _pre_position;
                _isReach = true;
                if (this.callback != null)
                {
                    this.callback(null);
                    this.callback = null;
                }
            }
            else
            {
                //Position
                this.transform.position = new Vector3(Mathf.SmoothDamp(this.transform.position.x, _pre_position.x, ref _vel_vector.x, smooth),
                    Mathf.SmoothDamp(this.transform.position.y, _pre_position.y, ref _vel_vector.y, smooth),
                    Mathf.SmoothDamp(this.transform.position.z, _pre_position.z, ref _vel_vector.z, smooth));
                //Rotation
                this.transform.eulerAngles = new Vector3(Mathf.SmoothDampAngle(this.transform.eulerAngles.x, _pre_eular.x, ref _vel_eular.x, smooth),
                    Mathf.SmoothDampAngle(this.transform.eulerAngles.y, _pre_eular.y, ref _vel_eular.y, smooth),
                    Mathf.SmoothDampAngle(this.transform.eulerAngles.z, _pre_eular.z, ref _vel_eular.z, smooth));
            }
        }
    }

}
