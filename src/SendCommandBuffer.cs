// 连接尚未建立时缓存的待发送指令 (CNetworkMonitor)
public struct SendCommandBuffer
{
    public string ip;
    public int port;
    public int protocol;
    /// <summary>
    /// Copies of the struct share this array, so changing its bytes affects every copy.
    /// </summary>
    public byte[] buffer;
}
