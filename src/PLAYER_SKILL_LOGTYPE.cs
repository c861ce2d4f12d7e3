/**
 * 技能日志频道 (DebugConsole.LogWarn 的 channel)
 */
public static class PLAYER_SKILL_LOGTYPE
{
    public const int SKILL_LOG_DEFAULT = 3;  // 与警告同一频道
}
