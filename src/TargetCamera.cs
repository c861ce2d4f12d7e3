/*
 * Orbits a camera around TargetLookAt with mouse input. Holding the left button drags yaw and
 * pitch, and the scroll wheel changes the distance within Distance_Min..Distance_Max. Each
 * LateUpdate recomputes the desired orbit point, eases this transform toward it per axis, then
 * aims at the target. Nothing moves while TargetLookAt is null.
 */
using UnityEngine;

public class TargetCamera : MonoBehaviour
{
    [Header("Target")]
    public GameObject TargetLookAt;
    [Header("Distance From Target")]
    public float Distance_FormTarget = 4.0f;
    public float Distance_Max = 10.0f;
    public float Distance_Min = 3.0f;
    public float Distance_Smooth = 0.05f;
    public float Distance_Smooth_Resume = 1f;
    public float OcclusionDistanceStep = 0.5f;
    Vector3 desiredPositon = Vector3.zero;

    private float distanceSmooth = 0.0f;
    private float preOccludedDistance = 0.0f;
    private float desiredDistance = 0.0f;
    private float velDistance = 0.0f;

    [Header("Target Rotation limit")]
    public float X_MouseSensitivity = 5f;
    public float Y_MouseSensitivity = 5f;
    public float MouseWheelSensitivity = 5f;

    public float Y_Limit_Max = 80f;
    public float Y_Limit_Min = -40f;
    private float mouse_X = 0f;
    /// <summary>
    /// Pitch in degrees. initReset in Start overrides this 40 with 10.
    /// </summary>
    private float mouse_Y = 40f;

    private float vel_X;
    private float vel_Y;
    public float Smooth_X_Axis = 0.05f;
    public float Smooth_Y_Axis = 0.1f;

    [Header("Dead")]
    public float Dead_Camera_Distance = 5f;
    public float Dead_Camera_SpinRate = 10f;
    public float Dead_Camera_Height = 60f;


    private float vel_Z;
    RaycastHit hitInfo;

    void Start()
    {
        // initReset overwrites this clamp right after, setting the distance to half of
        // Distance_Max.
        Distance_FormTarget = Mathf.Clamp(Distance_FormTarget, Distance_Min, Distance_Max);

        initReset();
    }

    void LateUpdate()
    {
        if (TargetLookAt == null)
        {
            return;
        }

        HandlePlayerInput();

        UpdateCameraPosition();
    }

    void HandlePlayerInput()
    {


        float deadZone = 0.01f;

        if (Input.GetMouseButton(0))
        {
            mouse_X += Input.GetAxis("Mouse X") * X_MouseSensitivity;
            // Subtracted, so moving the mouse up lowers the pitch and brings the camera down
            // toward the target's level.
            mouse_Y -= Input.GetAxis("Mouse Y") * Y_MouseSensitivity;
        }

        mouse_Y = Mathf.Clamp(mouse_Y, Y_Limit_Min, Y_Limit_Max);

        // Scroll values within ±0.01 are ignored. Scrolling up (positive) reduces the distance.
        if (Input.GetAxis("Mouse ScrollWheel") < -deadZone || Input.GetAxis("Mouse ScrollWheel") > deadZone)
        {
            Distance_FormTarget -= Input.GetAxis("Mouse ScrollWheel") * MouseWheelSensitivity;
            Distance_FormTarget = Mathf.Clamp(Distance_FormTarget, Distance_Min, Distance_Max);

            preOccludedDistance = desiredDistance;
            distanceSmooth = Distance_Smooth;
        }


        desiredPositon = CalculateDistance(mouse_Y, mouse_X, Distance_FormTarget);
    }

    /// <summary>
    /// Example: pitch 10, yaw 0 and distance 5 rotate (0, 0, -5) to about (0, 0.87, -4.92). The
    /// camera then sits behind the target along -z and slightly above it.
    /// </summary>
    Vector3 CalculateDistance(float rotationX, float rotationY, float distance)
    {
        Vector3 direction = new Vector3(0, 0, -distance);
        Vector3 position = TargetLookAt.transform.position + (Quaternion.Euler(rotationX, rotationY, 0) * direction);


        return position;
    }

    private void initReset()
    {
        mouse_X = 0;
        mouse_Y = 10f;
        Distance_FormTarget = Distance_Max / 2;
        desiredDistance = Distance_FormTarget;
        preOccludedDistance = Distance_FormTarget;
    }

    void UpdateCameraPosition()
    {
        // Smoothing starts from Camera.main's position, not this transform's. x and z share
        // Smooth_X_Axis, while y uses Smooth_Y_Axis.
        Vector3 cam_pos = Camera.main.transform.position;
        this.transform.position = new Vector3(Mathf.SmoothDamp(cam_pos.x, desiredPositon.x, ref vel_X, Smooth_X_Axis),
                                                Mathf.SmoothDamp(cam_pos.y, desiredPositon.y, ref vel_Y, Smooth_Y_Axis),
                                   Mathf.SmoothDamp(cam_pos.z, desiredPositon.z, ref vel_Z, Smooth_X_Axis));

        this.transform.LookAt(TargetLookAt.transform.position);
    }
}
