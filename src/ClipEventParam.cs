/**
 * 动画事件 "ANIMA_EVENT" 的参数
 */
public struct ClipEventParam
{
    public string eventType;    // 事件 ID
    public string param;        // 参数串, ';' 分隔
    public object entity;       // 所属的 CAvatar
}
