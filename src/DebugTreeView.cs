/**
 * 日志频道 (DebugConsole.LogWarn 的 channel)
 */
public class DebugTreeView
{
    public static class CHANNEL
    {
        public const int CHANNEL_GAME = 3;  // 与警告同一频道
    }
}
