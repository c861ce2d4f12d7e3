/*
 * Extends `Socket` with a connection state (0 unused, 1 connecting, 2 connected, -1 closed or
 * failed), an error message and code, a read buffer, a write buffer, and the package being parsed
 * from the read buffer. A connect sets state 1, and `isConnected` or `isTimeOut` later moves the
 * socket to 2 or -1 by polling and by comparing elapsed time with the connect timeout. A separate
 * millisecond timer decides when a heartbeat is due.
 */
using System;
using System.Net;
using System.Net.Sockets;

public class CSocket : Socket
{
    string connect_ip = string.Empty;
    int connect_port;
    CDataPackage dataPack;
    CBytesBuffer buf;
    CBytesBuffer sendbuf;
    int _state = 0;
    DateTime _lastexectime;
    int _connecttimeout;

    string _errmsg;
    SOCKET_ERRORCODE _errcode;

    int heartbeat_lastexectime = 0;

    public CSocket(AddressFamily addressFamily, SocketType socketType, ProtocolType protocolType)
        : base(addressFamily, socketType, protocolType)
    {
        buf = new CBytesBuffer();
        sendbuf = new CBytesBuffer();
        dataPack = new CDataPackage();
        _state = 0;
        _errcode = SOCKET_ERRORCODE.OK;
    }

    public CDataPackage dataPackage { get { return dataPack; } }
    public CBytesBuffer buffer { get { return buf; } }
    public CBytesBuffer writebuffer { get { return sendbuf; } }

    public int state { get { return _state; } }
    public string ErrMessage { get { return _errmsg; } }
    public SOCKET_ERRORCODE errcode { get { return _errcode; } }
    public string IP { get { return connect_ip; } }
    public int Port { get { return connect_port; } }

    /// <summary>
    /// Only a connecting socket can time out; once the limit passes it is marked -1 with
    /// CONNECT_TIMEOUT but not closed here.
    /// </summary>
    public bool isTimeOut()
    {
        if (_state != 1) return false;
        if ((DateTime.Now - _lastexectime).TotalMilliseconds > _connecttimeout)
        {
            _state = -1;
            _errmsg = "Connect TimeOut";
            _errcode = SOCKET_ERRORCODE.CONNECT_TIMEOUT;
            return true;
        }
        return false;
    }

    public void resetHeartbeat()
    {
        heartbeat_lastexectime = Environment.TickCount;
    }

    /// <summary>
    /// The timer starts at zero, so the first check returns true once `Environment.TickCount`
    /// itself is at least `rate`. `Math.Abs` keeps the difference positive when the tick count
    /// wraps.
    /// </summary>
    public bool checkHeartbeat(int rate)
    {
        if (Math.Abs(Environment.TickCount - heartbeat_lastexectime) >= rate)
        {
            heartbeat_lastexectime = Environment.TickCount;
            return true;
        }
        return false;
    }

    /// <summary>
    /// Each poll waits at most 1 microsecond. A pending error closes the socket, writability marks
    /// it connected, and otherwise the connect timeout is checked.
    /// </summary>
    public int isConnected()
    {
        if (_state != 1) return _state;
        //通过官方定义发现，当调用Connect时，除非异常，激发的只能是SelectWrite
        if (Poll(1, SelectMode.SelectError))
        {
            CloseAll();
            _errmsg = "Connect Failed";
            _errcode = SOCKET_ERRORCODE.CONNECT_FAILED;
        }
        else if (Poll(1, SelectMode.SelectWrite))
        {
            _state = 2;
        }
        else if (_state == 1)
        {
            if ((DateTime.Now - _lastexectime).TotalMilliseconds > _connecttimeout)
            {
                CloseAll();
                _errmsg = "Connect TimeOut";
                _errcode = SOCKET_ERRORCODE.CONNECT_TIMEOUT;
            }
        }
        return _state;
    }

    /// <summary>
    /// A literal address is parsed directly; anything else goes through DNS, and the first returned
    /// address is used. Any failure yields null and fills `error`.
    /// </summary>
    public static IPAddress getIPAddress(string strIP, out string error)
    {
        try
        {
            IPAddress ret = null;
            IPAddress.TryParse(strIP, out ret);
            if (ret == null)
            {
                IPAddress[] address = Dns.GetHostAddresses(strIP);
                ret = address[0];
            }
            error = string.Empty;
            return ret;
        }
        catch (Exception e)
        {
            error = "getIPAddress error :" + e.Message;
            DebugConsole.LogError(error);
            return null;
        }
    }

    public static AddressFamily getAddressFamily(string strIP)
    {
        string error = string.Empty;
        IPAddress address = getIPAddress(strIP, out error);
        if (error != string.Empty || address == null)
        {
            DebugConsole.LogError("getAddressFamily error :" + error);
            return AddressFamily.InterNetwork;
        }
        return address.AddressFamily;
    }

    /// <summary>
    /// Works only on a fresh socket in state 0. Seconds become milliseconds, so `ConnectOnBlock`'s
    /// 1000000 gives a 1,000,000,000 ms timeout, which fits in an int.
    /// </summary>
    private bool ConnectTo(string strIP, int nPort, int TimeOutSecs, bool isBlock)
    {
        if (_state != 0)
        {
            _errmsg = "the socket has used";
            _errcode = SOCKET_ERRORCODE.CONNECT_FAILED;
            return false;
        }

        _connecttimeout = TimeOutSecs * 1000;
        _lastexectime = DateTime.Now;

        // An empty address returns false without setting an error message.
        if (strIP == null || strIP == string.Empty) return false;

        connect_ip = strIP;
        connect_port = nPort;

        string error = string.Empty;
        IPAddress connect_address = getIPAddress(strIP, out error);
        if (connect_address == null)
        {
            _errmsg = error;
            _errcode = SOCKET_ERRORCODE.CONNECT_FAILED;
            return false;
        }


        Blocking = isBlock;

        try
        {
            Connect(new IPEndPoint(connect_address, nPort));
        }
        catch (SocketException e)
        {
            // Winsock codes 10035 (would block) and 10036 (in progress) mean a non-blocking
            // connect has started, so they count as connecting, not as failure.
            if (e.ErrorCode == 10035 || e.ErrorCode == 10036)
            {
                _state = 1;
                return true;
            }
            else
            {
                _state = -1;
                _errmsg = e.Message + "Error Code : " + e.ErrorCode;
                _errcode = SOCKET_ERRORCODE.CONNECT_FAILED;
                return false;
            }
        }
        // Even a completed blocking connect is left in state 1; `isConnected` promotes it to 2 on
        // its next check.
        _state = 1;
        return true;
    }

    public bool ConnectOnBlock(string strIP, int nPort)
    {
        return ConnectTo(strIP, nPort, 1000000, true);
    }

    public bool ConnectOnNonBlock(string strIP, int nPort, int TimeOutSecs)
    {
        return ConnectTo(strIP, nPort, TimeOutSecs, false);
    }

    /// <summary>
    /// An error code already recorded is kept; only a socket with no earlier error gets
    /// CONNECT_RESET.
    /// </summary>
    public void CloseAll()
    {
        Close();
        _state = -1;
        _errmsg = "Connection Closed";
        if (_errcode == SOCKET_ERRORCODE.OK)
            _errcode = SOCKET_ERRORCODE.CONNECT_RESET;
    }
}
