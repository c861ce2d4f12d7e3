/// <summary>
/// Socket error codes and the record given to connect callbacks; the constructor only copies its
/// four arguments into public fields.
/// </summary>
public enum SOCKET_ERRORCODE
{
    OK,
    CONNECT_FAILED,
    CONNECT_RESET,
    CONNECT_TIMEOUT,
}

// 连接回调的参数: message 为 "success", "fail" 或关闭原因
public class ConnectState
{
    public string message;
    public string address;
    public int port;
    public SOCKET_ERRORCODE code;

    public ConnectState(string message, string address, int port, SOCKET_ERRORCODE code)
    {
        this.message = message;
        this.address = address;
        this.port = port;
        this.code = code;
    }
}
