// CNetworkMonitor 监控的一个连接
public class _socket_struct
{
    public CSocket socket;
    public string address;
    public int port;
    public int servertype;
    public EVENT_ELEMENT callback;  // 连接状态变化时回调, 参数为 ConnectState
}
