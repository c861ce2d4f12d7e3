using UnityEngine;

/// <summary>
/// 用來定位攝影機動畫開始位置的輔助
/// </summary>
public class GizmosCameraPoint : MonoBehaviour
{
}
