/*
 * Runs one background thread that owns a set of TCP connections and the network-side Lua state,
 * and moves data between the two. Callers queue Lua events, add or close connections and queue
 * outgoing messages; each 100 ms tick the thread first runs the queued Lua events, then closes
 * sockets marked in the previous tick. It then classifies every connection by state, selects the
 * ready ones, receives and unpacks framed packages into `Execute_protocol`, flushes write buffers
 * and sends heartbeats. The connection list, the Lua call queue and the pending-command list are
 * shared with caller threads and guarded by locks on the lists themselves. `start` must run before
 * any other member, since it creates those lists and the Lua state.
 */
using UnityEngine;
using System;
using System.Text.RegularExpressions;
using System.Threading;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.Net.Sockets;

public class CNetworkMonitor
{
    /// <summary>
    /// Every frame header begins with this 32-bit value; `next` discards all buffered input when
    /// the first four bytes of a header do not match it.
    /// </summary>
    const uint MAGIC_NUM = 0xC0074346;
    const string Execute_init = "Execute_init";
    const string Execute_eventDispatch = "Execute_eventDispatch";
    const string Execute_protocol = "Execute_protocol";

    static CNetworkMonitor g_instance = null;


    /// <summary>
    /// Milliseconds without an outgoing send before a connected socket gets an empty heartbeat
    /// frame, compared against `Environment.TickCount` in `CSocket.checkHeartbeat`.
    /// </summary>
    public static int heartbeat_rate = 20000;
    public static int heartbeat_protocol = 0x7000_0001;

    /// <summary>
    /// Counts network-thread ticks of about 100 ms each; `start` resets it to zero.
    /// </summary>
    public static long timeclick = 0;

    Thread m_Thread = null;
    /// <summary>
    /// Pending `LuaCall` events from caller threads. The network thread swaps this list for an
    /// empty one under its lock, so the reference changes while the program runs.
    /// </summary>
    ArrayList m_lstLuaCall = null;
    ArrayList m_lstSockets = null;
    /// <summary>
    /// These four lists are reused on every tick. `delsocks` alone carries over to the next tick,
    /// where its sockets are closed before the lists are rebuilt.
    /// </summary>
    ArrayList readsocks = new ArrayList();
    ArrayList writesocks = new ArrayList();
    ArrayList errsocks = new ArrayList();
    ArrayList delsocks = new ArrayList();

    ArrayList emptyArray = new ArrayList();

    /// <summary>
    /// Receive chunk; one `Receive` call reads at most 1024 bytes per socket per tick.
    /// </summary>
    byte[] tmp_buffer = new byte[1024];
    /// <summary>
    /// Messages addressed to a host and port that had no connected socket when sent; they are
    /// flushed while a connected socket is being scanned.
    /// </summary>
    public List<SendCommandBuffer> m_lstSendCommandBuffer = null;
    bool m_bRunflag = false;
    CLuaBase LuaNet = null;
    string m_strLuascript = null;
    string m_LuaScriptName = string.Empty;
    bool m_isInitLua = false;
    EVENT_VOID initLua_callback = null;

    CNetworkMonitor()
    {
    }

    /// <summary>
    /// Lazily creates the single instance on the first call; `release` sets it back to null, so a
    /// later call builds a fresh one.
    /// </summary>
    public static CNetworkMonitor getInstance()
    {
        if (g_instance == null)
        {
            g_instance = new CNetworkMonitor();
            g_instance.m_Thread = null;
            g_instance.m_bRunflag = false;
        }
        return g_instance;
    }

    void initLuaScript(string strScript)
    {
        // The flag is set after the try block, so a script that throws while loading is not
        // retried.
        if (m_isInitLua) return;
        try
        {


            // The callback from `start` runs once, on the network thread, before any Lua
            // registration; clearing it stops a second call.
            if (initLua_callback != null)
            {
                initLua_callback();
                initLua_callback = null;
            }
            // Native functions and libraries are registered before `buildLua`, so the script can
            // use them while it loads and in `Execute_init`.
            LuaNet.RegisterGlobalFunction(LuaInterface.LuaStatic.send_net_msg, "send_net_msg");
            CLuaGlobalBufferFilter.Register(LuaNet.getLuaState().L);
            CLuaTimer.Register_Property(LuaNet.getLuaState().L);
            CLuaVoiceFile.Register(LuaNet.getLuaState().L);
            CLuaNetwork.Register(LuaNet.getLuaState().L);

            DebugConsole.Mark_Duration("Load Net Lua Start---------->>>>>>>");
            LuaNet.buildLua(File.ReadAllText(strScript));
            DebugConsole.Mark_Duration("Load Net Lua End---------->>>>>>>");
            CHttpHelper.SendInformationPoint(17);
            LuaNet.callFunction(Execute_init, string.Empty);
            CHttpHelper.SendInformationPoint(17.1f);
            // Registers the two entry points that `execute` and the Lua call queue later invoke by
            // name.
            LuaNet.addFunction(Execute_protocol);
            LuaNet.addFunction(Execute_eventDispatch);
        }
        catch (Exception e)
        {
            CHttpHelper.SendInformationPoint(17.2f, "0", e.Message);
            string msg = e.Message + "\n" + e.StackTrace;
            DebugConsole.LogError(msg);
        }
        m_isInitLua = true;
    }

    /// <summary>
    /// Creates the Lua state, the shared lists and the background thread, then starts it; the Lua
    /// script is loaded on that thread, not here.
    /// </summary>
    public void start(string LuaFileName, EVENT_VOID callback)
    {
        LuaNet = new CLuaBase();
        LuaNet.Start();
        m_LuaScriptName = LuaFileName;

        m_lstLuaCall = new ArrayList();
        m_lstSockets = new ArrayList();
        m_lstSendCommandBuffer = new List<SendCommandBuffer>();
        m_Thread = new Thread(_thread_run_receivedata);
        m_Thread.IsBackground = true;   // as in Unity, the player's end ends the thread
        m_bRunflag = true;
        // Assigned before `m_Thread.Start`, because `initLuaScript` on the new thread reads it.
        initLua_callback = callback;
        timeclick = 0;
        m_Thread.Start();
    }
    /// <summary>
    /// Only clears the run flag; the thread leaves its loop after the current tick and then closes
    /// every connection.
    /// </summary>
    public void stop()
    {
        m_bRunflag = false;
    }

    /// <summary>
    /// Parses one complete package from `buff` into `dPackage` and returns true, or returns false
    /// when more bytes are needed. Reads go through `_buf`, and `buff` itself is popped only once a
    /// whole package is parsed, by the byte count kept in `popsize`.
    /// </summary>
    bool next(CBytesBuffer buff, CDataPackage dPackage)
    {
        CBytesBuffer _buf = new CBytesBuffer(buff);
        dPackage.buffer.clear();

        bool finished = false;
        int popsize = 0;
        // A message larger than one frame arrives as several frames whose payloads are appended to
        // the same `dPackage.buffer`.
        while (!finished)
        {
            // The fixed header is 20 bytes: magic 4, version 1, serial 4, servant 4, checksum 4,
            // flag 2, size 1.
            if (_buf.getSize() < 20) return false;
            dPackage.magic = CBufferFilter.readuint32(_buf);
            if (dPackage.magic != MAGIC_NUM)
            {
                // On a bad magic value every buffered byte is dropped, not just the header, so
                // parsing restarts on the next data received.
                buff.popBytes(buff.Length);
                DebugConsole.Log("discard package", 1);
                return false;
            }

            dPackage.version = CBufferFilter.readuint8(_buf);
            dPackage.serialno = CBufferFilter.readuint32(_buf);
            dPackage.servantname = CBufferFilter.readuint32(_buf);
            dPackage.checksum = CBufferFilter.readuint32(_buf);
            dPackage.flag = CBufferFilter.readuint16(_buf);
            dPackage.size = CBufferFilter.readuint8(_buf);
            popsize += 20;
            // A size byte of 255 means the real length follows as a 16-bit value; for example a
            // 300-byte payload uses 20 + 2 header bytes, so `popsize` becomes 322.
            if (dPackage.size == 0xff)
            {
                if (_buf.Length < 2) return false;
                dPackage.size = CBufferFilter.readuint16(_buf);
                popsize += 2;
            }
            if (_buf.getSize() < dPackage.size) return false;
            dPackage.buffer.write(_buf.Buffer, (int)dPackage.size);
            _buf.popBytes((int)dPackage.size);
            popsize += (int)dPackage.size;

            // The loop stops on a frame with flag 0 or a payload under 65534 bytes. A 70000-byte
            // message sent by `sendTo` arrives as 65534 bytes with flag 1, then 4466 bytes with
            // flag 0.
            if (dPackage.flag == 0 || dPackage.size < 65534)
                finished = true;
        }

        buff.popBytes(popsize);
        return true;
    }

    /// <summary>
    /// Hands the payload to the Lua `Execute_protocol` function. The buffer is pushed on a global
    /// stack for the duration of the call and popped right after.
    /// </summary>
    void execute(CDataPackage dPackage)
    {
        if (dPackage == null) return;
        CLuaGlobalBufferFilter.push(dPackage.buffer);
        // The top bit of the servant field is masked off, so the value passed to Lua is at most
        // 0x7FFFFFFF.
        LuaNet.callFunction(Execute_protocol, dPackage.servantname & 0x7FFFFFFF, CLuaGlobalBufferFilter.getTopValue(), true);
        CLuaGlobalBufferFilter.pop();
    }

    /// <summary>
    /// Polls each non-null socket on its own and leaves in `sockets` only those ready for
    /// `selectMode`, matching what `Socket.Select` does to its lists.
    /// </summary>
    void SocketsPoll(ArrayList sockets, SelectMode selectMode, int timeout)
    {
        if (sockets != null)
        {
            ArrayList list = new ArrayList();
            int count = sockets.Count;

            for (int i = 0; i < count; i++)
            {
                if (sockets[i] == null)
                    continue;
                if (((Socket)sockets[i]).Poll(timeout, selectMode) == true)
                    list.Add(sockets[i]);
            }

            sockets.Clear();
            sockets.AddRange(list);
        }
    }

    void Select(ArrayList readsockets, ArrayList writesockets, ArrayList errorsocket, int timeout)
    {
        SocketsPoll(readsockets, SelectMode.SelectRead, timeout);
        SocketsPoll(writesockets, SelectMode.SelectWrite, timeout);
        SocketsPoll(errorsocket, SelectMode.SelectError, timeout);
    }

    ArrayList tmpcalllist = null;
    CSocket currentsock = null;
    /// <summary>
    /// Network thread body. The outer loop restarts the inner loop after a caught exception, so one
    /// failing tick does not end the thread. The inner loop runs until `stop` or `release` clears
    /// the run flag.
    /// </summary>
    void _thread_run_receivedata()
    {
        if (m_LuaScriptName != string.Empty)
        {
            initLuaScript(m_LuaScriptName);
        }
        while (m_bRunflag)
        {
            try
            {
                while (m_bRunflag)
                {
                    Thread.Sleep(100);
                    timeclick++;
                    DebugConsole.setThreadTick(timeclick);

                    //执行LUA调用
                    if (m_lstLuaCall.Count > 0)
                    {
                        // The queue is swapped for a new list under the lock and run outside it,
                        // so `callLuaFunc` is not blocked while Lua executes.
                        lock (m_lstLuaCall)
                        {
                            if (m_lstLuaCall.Count > 0)
                            {
                                tmpcalllist = m_lstLuaCall;
                                m_lstLuaCall = new ArrayList();
                            }
                        }
                        for (int i = 0; tmpcalllist != null && i < tmpcalllist.Count; i++)
                        {
                            LuaCall callevent = (LuaCall)tmpcalllist[i];
                            LuaNet.callFunction(Execute_eventDispatch, callevent.strEventID, callevent.oParams, true);
                        }
                        if (tmpcalllist != null)
                        {
                            tmpcalllist.Clear();
                            tmpcalllist = null;
                        }
                    }

                    //执行socket断开连接 或报错
                    for (int i = 0; i < delsocks.Count; i++)
                    {
                        // These sockets were marked during the previous tick's scan. Closing them
                        // removes them from `m_lstSockets` and reports their error message to
                        // their callback.
                        CSocket socket = (CSocket)delsocks[i];
                        CloseSocket(socket, socket.ErrMessage);
                    }
                    //执行网络消息队列
                    lock (m_lstSockets)
                    {
                        // No connections means nothing to select on this tick; the sleep at the
                        // top of the loop still paces it.
                        if (m_lstSockets.Count == 0)
                        {
                            continue;
                        }
                        readsocks.Clear();
                        writesocks.Clear();
                        errsocks.Clear();
                        delsocks.Clear();
                        // States come from `CSocket`: 2 connected, 1 connecting, -1 closed or
                        // failed. Sockets in state 0 join none of the lists.
                        for (int i = 0; i < m_lstSockets.Count; i++)
                        {
                            _socket_struct info = (_socket_struct)m_lstSockets[i];
                            switch (info.socket.state)
                            {
                                // Connected sockets are always read and are written only when they
                                // have buffered output.
                                case 2: //已完成连接
                                    readsocks.Add(info.socket);
                                    if (info.socket.writebuffer.getSize() > 0)
                                        writesocks.Add(info.socket);
                                    lock (m_lstSendCommandBuffer)
                                    {
                                        //连接上后立即发出缓存的指令
                                        for (int j = 0; j < m_lstSendCommandBuffer.Count; j++)
                                        {
                                            // `getSocketByAddr` matches only connected sockets;
                                            // `j--` makes up for `RemoveAt` shifting the later
                                            // entries down by one.
                                            CSocket socket = getSocketByAddr(m_lstSendCommandBuffer[j].ip, m_lstSendCommandBuffer[j].port);
                                            if (socket != null)
                                            {
                                                sendTo(socket, m_lstSendCommandBuffer[j].protocol, m_lstSendCommandBuffer[j].buffer);
                                                m_lstSendCommandBuffer.RemoveAt(j);
                                                j--;
                                            }
                                        }
                                    }
                                    break;
                                // A connecting socket is put in the write and error lists, because
                                // a finished connect shows as writable and a failed one shows as
                                // an error.
                                case 1: //连接中
                                    if (info.socket.isTimeOut())
                                    {
                                        delsocks.Add(info.socket);
                                    }
                                    else
                                    {
                                        writesocks.Add(info.socket);
                                        errsocks.Add(info.socket);
                                    }
                                    break;
                                case -1://已关闭或连接失败
                                    delsocks.Add(info.socket);
                                    break;
                            }
                        }

                    }
                    // `errsocks` is not checked here; it only ever holds sockets that are also in
                    // `writesocks`.
                    if (readsocks.Count == 0 && writesocks.Count == 0)
                    {
                        continue;
                    }
                    // A zero timeout returns at once. `Select` removes from each list the sockets
                    // that are not ready, so the loops below see only ready ones.
                    Socket.Select(readsocks, writesocks, errsocks, 0);

                    //处理错误的socket
                    for (int i = 0; i < errsocks.Count; i++)
                    {
                        // `isConnected` records the failure state and error message before
                        // `CloseSocket` passes that message to the callback.
                        CSocket socket = (CSocket)errsocks[i];
                        DebugConsole.LogError("getErrorSocket: " + socket.IP + " | " + socket.Port);
                        socket.isConnected();
                        CloseSocket(socket, socket.ErrMessage);
                    }
                    
                    //处理等待读取的socket
                    for (int i = 0; i < readsocks.Count; i++)
                    {
                        CSocket socket = (CSocket)readsocks[i];
                        // Skips a socket closed earlier in this tick, for example by the error
                        // loop above.
                        if (socket.state != 2) continue;

                        // Kept so the `SocketException` handler below can close the socket that
                        // was in use when the exception was thrown.
                        currentsock = socket;
                        int recv = socket.Receive(tmp_buffer);
                        if (recv > 0)
                        {
                            socket.buffer.write(tmp_buffer, recv);
                            // One receive may hold several packages, or only part of one; the loop
                            // dispatches every complete package and leaves the remainder buffered.
                            while (next(socket.buffer, socket.dataPackage))
                            {
                                execute(socket.dataPackage);
                            }
                        }
                        else
                        {
                            // A zero-byte receive on a readable socket is taken as the peer
                            // closing the connection.
                            CloseSocket(socket, "close connection");
                        }
                    }

                    //处理等待发送的socket
                    for (int i = 0; i < writesocks.Count; i++)
                    {
                        CSocket socket = (CSocket)writesocks[i];
                        currentsock = socket;
                        if (socket.state == 1)
                        {
                            // A connecting socket that turns writable is promoted to state 2 here,
                            // and the success callback fires once, on the network thread.
                            if (socket.isConnected() != 2) continue;
                            //执行各种连接完回调
                            _socket_struct socketStruct = getStructBySocket(socket);
                            if (socketStruct != null && socketStruct.callback != null)
                            {
                                socketStruct.callback(new ConnectState("success", socketStruct.address.ToString(),
                                    socketStruct.port, SOCKET_ERRORCODE.OK));
                            }
                        }

                        if (socket.state != 2) continue;
                        if (socket.writebuffer.getSize() > 0)
                        {
                            // Locked because `sendTo` appends to the same write buffer from caller
                            // threads.
                            lock (socket)
                            {
                                
                                // A send can be partial; only the bytes actually sent are popped,
                                // and the rest go out on a later tick.
                                int send = socket.Send(socket.writebuffer.Buffer, 0, socket.writebuffer.getSize(), SocketFlags.None);
                                if (send > 0)//发送正常，把发送过的数据清除掉
                                {
                                    socket.writebuffer.popBytes(send);
                                }
                                // Any write pass postpones the next heartbeat by a full
                                // `heartbeat_rate`.
                                socket.resetHeartbeat();
                            }
                        }
                    }
                    
                    //发送当前心跳包
                    lock (m_lstSockets)
                    {
                        for (int i = 0; i < m_lstSockets.Count; i++)
                        {
                            CSocket socket = ((_socket_struct)m_lstSockets[i]).socket;
                            // `checkHeartbeat` restarts its own timer when it returns true, so the
                            // next heartbeat is at least `heartbeat_rate` ms away.
                            if (socket.checkHeartbeat(heartbeat_rate) && socket.state == 2)
                            {
                                currentsock = socket;
                                // Locked like the send above; only the bytes sent are popped, so
                                // queued messages stay buffered.
                                lock (socket)
                                {
                                    sendTo(socket, heartbeat_protocol, new byte[0]);
                                    int send = socket.Send(socket.writebuffer.Buffer, 0, socket.writebuffer.getSize(),
                                        SocketFlags.None);
                                    if (send > 0)
                                        socket.writebuffer.popBytes(send);
                                }
                            }
                        }

                    }
                    currentsock = null;
                }
                // Reached only after the run flag is cleared; all connections are closed without
                // callbacks.
                clearSocketConnect();
            }
            catch (SocketException e)
            {
                DebugConsole.LogError("SocketException : " + e.SocketErrorCode + " : " + e.Message);
                DebugConsole.LogError(e.StackTrace);
                // Only the socket that was being read, written or heartbeaten is closed; other
                // connections stay open.
                if (currentsock != null)
                {
                    CloseSocket(currentsock, e.Message);
                }
            }
            catch (Exception e)
            {
                DebugConsole.LogError("NetThread Exception:" + e.Message);
                DebugConsole.LogError(e.StackTrace);
            }
        }
        m_bRunflag = false;
    }

    public void clearLuaCall()
    {
        lock (m_lstLuaCall)
        {
            m_lstLuaCall.Clear();
        }
    }
    /// <summary>
    /// Removes the socket from the list under the lock, then closes it and calls its callback
    /// outside the lock. `sock` is reset to null on every mismatch, so a socket not in the list
    /// gets no callback.
    /// </summary>
    void CloseSocket(CSocket socket, string Message)
    {
        _socket_struct sock = null;
        lock (m_lstSockets)
        {
            for (int i = 0; i < m_lstSockets.Count; i++)
            {
                sock = (_socket_struct)m_lstSockets[i];
                if (sock.socket == socket)
                {
                    m_lstSockets.RemoveAt(i);
                    break;
                }
                sock = null;
            }
        }
        if (sock != null)
        {
            sock.socket.CloseAll();
            if (sock.callback != null)
            {
                sock.callback(new ConnectState(Message, sock.address, sock.port, sock.socket.errcode));
            }
        }
    }
    _socket_struct getStructBySocket(CSocket socket)
    {
        lock (m_lstSockets)
        {
            for (int i = 0; i < m_lstSockets.Count; i++)
            {
                _socket_struct info = (_socket_struct)m_lstSockets[i];
                if (info.socket == socket)
                    return info;
            }
        }
        return null;
    }
    /// <summary>
    /// Only a connected socket matches, so callers fall back to buffering while a connection is
    /// still pending.
    /// </summary>
    CSocket getSocketByAddr(string strIP, int nPort)
    {
        lock (m_lstSockets)
        {
            for (int i = 0; i < m_lstSockets.Count; i++)
            {
                _socket_struct info = (_socket_struct)m_lstSockets[i];
                if (info.port == nPort && info.address == strIP && info.socket.state == 2)
                {
                    return info.socket;
                }
            }
        }
        return null;
    }

    /// <summary>
    /// Splits `bData` into frames of at most 65534 payload bytes, each with a 20-byte header, or 22
    /// bytes when the payload is 255 or more. The frames are appended to the socket's write buffer
    /// for the network thread to send. An empty array still yields one 20-byte frame with flag 0,
    /// which is how heartbeats are built.
    /// </summary>
    public void sendTo(CSocket serversock, int Protocol, byte[] bData)
    {
        if (serversock == null) return;
        // A null payload appends nothing.
        if (bData != null)
        {
            CBytesBuffer sendbuffer = new CBytesBuffer();

            sendbuffer.write(bData, bData.Length);
            CBytesBuffer databuffer = new CBytesBuffer();
            bool finished = false;
            int leftsize = bData.Length;
            while (!finished)
            {
                databuffer.clear();
                int size = leftsize;
                if (size <= 65534)
                    finished = true;
                else
                    size = 65534;

                int headsize = 0;
                if (size >= 0xFF)
                {
                    CBufferFilter.writeuint32(databuffer, MAGIC_NUM);
                    CBufferFilter.writeuint8(databuffer, 0);
                    CBufferFilter.writeuint32(databuffer, 0);
                    CBufferFilter.writeuint32(databuffer, (uint)Protocol);
                    CBufferFilter.writeuint32(databuffer, 0);
                    // Flag 1 tells `next` that more frames of this message follow; the last frame
                    // carries 0.
                    if (finished)
                        CBufferFilter.writeuint16(databuffer, 0);
                    else
                        CBufferFilter.writeuint16(databuffer, 1);
                    // Marker byte 255 followed by the real 16-bit length, matching the
                    // extended-size branch in `next`.
                    CBufferFilter.writeuint8(databuffer, 255);
                    CBufferFilter.writeuint16(databuffer, (ushort)size);

                    headsize = 22;
                }
                else
                {
                    CBufferFilter.writeuint32(databuffer, MAGIC_NUM);
                    CBufferFilter.writeuint8(databuffer, 0);
                    CBufferFilter.writeuint32(databuffer, 0);
                    CBufferFilter.writeuint32(databuffer, (uint)Protocol);
                    CBufferFilter.writeuint32(databuffer, 0);
                    if (finished)
                        CBufferFilter.writeuint16(databuffer, 0);
                    else
                        CBufferFilter.writeuint16(databuffer, 1);
                    CBufferFilter.writesize(databuffer, size);

                    headsize = 20;
                }
                byte[] ndata;
                sendbuffer.read(out ndata, size);
                databuffer.write(ndata, size);

                // Each frame is appended under the socket lock, so frames from different threads
                // are not interleaved byte by byte. Frames of one large message can still be
                // interleaved with another thread's frames.
                lock (serversock)
                {
                    serversock.writebuffer.write(databuffer.Buffer, databuffer.getSize());
                }
                headsize += size;
                leftsize -= size;
            }
        }
    }
    /// <summary>
    /// 发送数据包 到指定心路地址
    /// </summary>
    /// <param name="strIP">服务器IP地址</param>
    /// <param name="nPort">服务器端口</param>
    /// <param name="Protocol">协议号</param>
    /// <param name="bData">数据内容</param>
    public void sendTo(String strIP, int nPort, int Protocol, byte[] bData)
    {
        // With no connected socket for this address, the message is kept in
        // `m_lstSendCommandBuffer` until the network thread finds that connection in state 2.
        var serversock = getSocketByAddr(strIP, nPort);
        if (serversock == null)
        {
            SendCommandBuffer socketStruct;
            socketStruct.ip = strIP;
            socketStruct.port = nPort;
            socketStruct.protocol = Protocol;
            socketStruct.buffer = bData;
            lock (m_lstSendCommandBuffer)
            {
                m_lstSendCommandBuffer.Add(socketStruct);
            }
            Debug.Log("Send Buffer : " + strIP + " | " + nPort + " | " + Protocol);
        }
        else
        {
            sendTo(serversock, Protocol, bData);
        }
    }

    public void clear_sendCommandBuffer()
    {
        if (m_lstSendCommandBuffer != null)
        { m_lstSendCommandBuffer.Clear(); }
    }

    public void callLuaFunc(string strEventID, object oParams)
    {
        // Events sent before `start` or after `stop` are dropped with a warning, not queued.
        if (!m_bRunflag) { DebugConsole.LogWarn("Thread not run", 3); return; }
        lock (m_lstLuaCall)
        {
            LuaCall callevent;
            callevent = new LuaCall();
            callevent.strEventID = strEventID;
            callevent.oParams = oParams;
            m_lstLuaCall.Add(callevent);
        }
    }

    public void closeSocketConnect(string strIP, int nPort)
    {
        closeSocketConnect(strIP, nPort, false);
    }

    /// <summary>
    /// Closes the first matching socket but leaves it in the list; the network thread then sees
    /// state -1, removes it and calls its callback with the close message.
    /// </summary>
    public void closeSocketConnect(string strIP, int nPort, bool needCallback)
    {
        lock (m_lstSockets)
        {
            for (int i = 0; i < m_lstSockets.Count; i++)
            {
                _socket_struct info = (_socket_struct)m_lstSockets[i];
                if (info.port == nPort && info.address == strIP)
                {
                    info.socket.CloseAll();

                    if (needCallback && info.callback != null)
                    {
                        info.callback(new ConnectState("fail", strIP, nPort, SOCKET_ERRORCODE.CONNECT_FAILED));
                    }

                    break;
                }
            }
        }
    }
    /// <summary>
    /// 添加一个网络连接 连接状态的变化都会走这个回调
    /// </summary>
    public bool addSocketConnect(string strIP, int nPort, EVENT_ELEMENT callback)
    {
        return addSocketConnect(strIP, nPort, callback, 5);
    }

    /// <summary>
    /// Connects in blocking mode on the calling thread, then adds the connection to the list. The
    /// network thread later confirms it and fires the success callback.
    /// </summary>
    public bool addSocketConnect(string strIP, int nPort, EVENT_ELEMENT callback, int timeout)
    {
        string connectip = strIP;

        string nPortStr = "" + nPort;
        AddressFamily addressFamily = AddressFamily.InterNetwork;
        // `getIPAddress` always appends "&&ipv4". For a host such as "example.org", splitting
        // gives ["example.org", "ipv4"], so the IPv4 family and the original host are kept.
        ParseIPType(strIP, nPortStr, out connectip, out addressFamily);


        CSocket socket = new CSocket(addressFamily, SocketType.Stream, ProtocolType.Tcp);

        DebugConsole.Log("connectIP: " + connectip);
        _socket_struct socketStruct = new _socket_struct();
        socketStruct.socket = socket;
        socketStruct.address = strIP;
        socketStruct.port = nPort;
        socketStruct.servertype = 1;
        socketStruct.callback = callback;
        try
        {
            bool IsConnect = socket.ConnectOnBlock(connectip, nPort);
            // On a false result the socket is still added and the thread closes it; the failure is
            // reported here only, so the struct's callback is cleared.
            if (!IsConnect)
            {
                DebugConsole.LogError("socket error:" + socket.ErrMessage);
                if (callback != null)
                {
                    callback(new ConnectState("fail", strIP, nPort, SOCKET_ERRORCODE.CONNECT_FAILED));
                    socketStruct.callback = null;
                }
            }
        }
        catch (Exception e)
        {
            DebugConsole.LogError("Connect Exception:" + e.Message);
            DebugConsole.LogError("socket error:" + socket.ErrMessage);
            if (callback != null)
            {
                callback(new ConnectState("fail", strIP, nPort, SOCKET_ERRORCODE.CONNECT_FAILED));
                callback = null;
            }
            // On an exception the socket is not added to the list, so the network thread never
            // sees it.
            return false;
        }
        DebugConsole.Log("connect to " + connectip + ":" + nPort + " waiting");
        lock (m_lstSockets)
        {
            m_lstSockets.Add(socketStruct);
        }
        return true;
    }

    /// <summary>
    /// Builds a "host&amp;&amp;type" string in the form that `ParseIPType` splits on "&amp;&amp;".
    /// </summary>
    private static string getIPAddress(string mHost, string mPort)
    {
        string ip = string.Empty;

        ip = mHost + "&&ipv4";
        DebugConsole.Log("getIpAdress network ip -> " + ip);
        return ip;
    }

    /// <summary>
    /// 解析IPv6
    /// </summary>
    private void ParseIPType(string serverIp, string serverPorts, out string newServerIp, out AddressFamily mIPType)
    {
        mIPType = AddressFamily.InterNetwork;
        newServerIp = serverIp;
        try
        {
            //解析IP，得出IP的类型可以是ipv4或者ipv6  
            string ipStrs = getIPAddress(serverIp, serverPorts);//Socket 选择
            if (!string.IsNullOrEmpty(ipStrs))
            {
                // Only a second piece equal to "ipv6" switches the address family and replaces the
                // host with the first piece.
                string[] ipStrsVec = System.Text.RegularExpressions.Regex.Split(ipStrs, "&&");
                if (ipStrsVec != null && ipStrsVec.Length >= 2)
                {
                    var ipTypeStr = ipStrsVec[1];
                    if (ipTypeStr == "ipv6")
                    {
                        newServerIp = ipStrsVec[0];
                        //判定为ipv6网络  
                        mIPType = AddressFamily.InterNetworkV6;
                    }
                }
            }
        }
        catch (Exception e)
        {
            DebugConsole.LogError("ParseIPType error:" + e);
        }
    }

    /// <summary>
    /// Closes every connection and empties the list; with `needCallback` each callback gets a
    /// CONNECT_RESET failure.
    /// </summary>
    public void clearSocketConnect(bool needCallback = false)
    {
        lock (m_lstSockets)
        {
            for (int i = 0; i < m_lstSockets.Count; i++)
            {
                _socket_struct _info = (_socket_struct)m_lstSockets[i];
                _info.socket.CloseAll();

                if (needCallback && _info.callback != null)
                {
                    _info.callback(new ConnectState("fail", _info.address, _info.port, SOCKET_ERRORCODE.CONNECT_RESET));
                }
            }
            m_lstSockets.Clear();
        }
    }

    /// <summary>
    /// Stops the thread and waits for it, then closes every connection and the Lua state. The
    /// singleton is reset so `getInstance` can build a new one.
    /// </summary>
    public void release()
    {
        lock (m_lstLuaCall)
        {
            m_lstLuaCall.Clear();
        }
        m_bRunflag = false;
        // The thread is forced to stop only if it is suspended; otherwise it exits on its next
        // check of the run flag, and the Lua state is closed once it has.
        if (m_Thread.ThreadState == System.Threading.ThreadState.Suspended)
        {
            m_Thread.Resume();
            m_Thread.Abort();
        }

        // `Join` blocks until the thread's loop has ended, up to one more tick of about 100 ms.
        m_Thread.Join();
        clearSocketConnect();

        if (LuaNet != null)
        {
            LuaNet.release();
            LuaNet = null;
        }

        g_instance = null;
    }
}
