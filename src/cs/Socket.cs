/*
 * Keeps one TCP client connection whose socket callbacks run on I/O threads and hands their
 * results to the thread that calls Tick through locked dirty flags and a message queue. Connect,
 * or the reconnect timer in Tick, calls _InitSocket, which resolves the address and starts an
 * async connect. When the connect succeeds, a receive loop starts that splits the byte stream into
 * packets with a 5-byte header (2 command bytes, 3 length bytes) and queues pooled messages. Tick,
 * called each frame, runs the connect callbacks, dispatches queued messages to SocketManager, and
 * then handles the disconnect and reconnect flags and the retry timer. Send methods serialize the
 * body, prepend the same header and send asynchronously.
 */
using System.Net.Sockets;
using System.Net;
using System;
using System.Collections.Generic;
using LuaInterface;
namespace cs
{
    //tcp socket连接类，用于长连接
    public class Socket
    {
        //线程同步消息队列
        private Queue<SocketMessage> m_queueMessages = new Queue<SocketMessage>();
        /// <summary>
        /// Used only in log and error text so output from several connections can be told apart; it
        /// is never written to the wire.
        /// </summary>
        private int m_serverType;
        /// <summary>
        /// Address, port and domain flag are saved by _InitSocket once a connect has started, and
        /// the Tick reconnect timer reuses them; m_nPort stays -1 until then.
        /// </summary>
        private int m_nPort = -1;
        private string m_strAddr;
        private bool m_bDomain;
        /// <summary>
        /// Null when no connection exists; _InitSocket only builds a socket while this is null, and
        /// only _ClearSocket sets it back to null.
        /// </summary>
        private System.Net.Sockets.Socket m_socket;
        /// <summary>
        /// Event args for connect, reconnect, the latest send and the receive loop; _ClearSocket
        /// disposes whichever of them are set.
        /// </summary>
        private SocketAsyncEventArgs m_connectSAEA;
        private SocketAsyncEventArgs m_reconnectSAEA;
        private SocketAsyncEventArgs m_sendSAEA;
        private SocketAsyncEventArgs m_receiveSAEA;
        //对象消息池
        private ObjectPool<SocketMessage> m_messagePool = new ObjectPool<SocketMessage>(null, null, null);
        /// <summary>
        /// Scratch arrays for the outgoing header; _PackMsgForSend replaces the first two with
        /// BitConverter results on each call.
        /// </summary>
        private byte[] m_cmdByte = new byte[4];
        private byte[] m_lengthByte = new byte[4];
        /// <summary>
        /// Outgoing header: two command bytes followed by three length bytes.
        /// </summary>
        private byte[] m_headByte = new byte[5];
        private DynamicBuffer m_sendBytes = new DynamicBuffer();
        /// <summary>
        /// Incoming command and length bytes are copied into four-byte arrays whose unused top
        /// bytes are zeroed, so BitConverter.ToInt32 can turn two or three wire bytes into an int.
        /// </summary>
        private byte[] m_receiveCmd = new byte[4];
        private byte[] m_receiveLengthByte = new byte[4];
        /// <summary>
        /// Zero-length payload used only by the isConnected probe.
        /// </summary>
        private static byte[] ms_emptyBytes = new byte[0];

        /// <summary>
        /// Holds the unparsed tail of one receive, starting at a packet boundary, until the next
        /// receive completes.
        /// </summary>
        private DynamicBuffer m_cacheBytes = new DynamicBuffer();
        /// <summary>
        /// Joins cached bytes and newly received bytes into one contiguous buffer before parsing.
        /// </summary>
        private DynamicBuffer m_tempBytes = new DynamicBuffer();

        /// <summary>
        /// One lock per piece of shared state: I/O callbacks write the queue and the dirty flags on
        /// pool threads, and Tick reads and clears them on its own thread.
        /// </summary>
        private object m_lockerForMsgQueue = new object();
        private object m_lockerForConnectSuccess = new object();
        private object m_lockerForConnectFail = new object();
        private object m_lockerForDisconnect = new object();
        private object m_lockerForReconnectSuccess = new object();
        private object m_lockerForReconnectFail = new object();
        /* 连接成功 */
        private bool m_bConnectSuccessDirty = false;
        /* 连接失败 */
        private bool m_bConnectFailDirty = false;
        /* 断线 */
        private bool m_bDisconnectedDirty = false;
        /* 重连时间间隔 */
        private float m_fReconnectTime = 0;
        /* 重连次数 */
        private int m_nReconnectCount = 0;
        /* 重连成功 */
        private bool m_bReconnectSuccessDirty = false;
        /* 重连失败 */
        private bool m_bReconnectFailDirty = false;

        /// <summary>
        /// These callbacks are invoked only from Tick, so they run on whatever thread calls Tick.
        /// </summary>
        private System.Action m_onConnectSuccess = null;
        private System.Action m_onConnectFail = null;
        private System.Action m_onDisconnect = null;
        private System.Action m_onReconnectSuccess = null;
        private System.Action m_onReconnectFail = null;

        /// <summary>
        /// True from Connect until Close; Tick does nothing while it is false, and a failed DNS
        /// lookup in _InitSocket also clears it.
        /// </summary>
        private bool m_bValid = false;

        public bool bModal { get; set; }

        public int serverType { get { return m_serverType; } set { m_serverType = value; } }

        public System.Action onConnectSuccess { get { return m_onConnectSuccess; } set { m_onConnectSuccess = value; } }
        public System.Action onConnectFail { get { return m_onConnectFail; } set { m_onConnectFail = value; } }
        /* 重连成功回调 */
        public System.Action onReconnectSuccess { get { return m_onReconnectSuccess; } set { m_onReconnectSuccess = value; } }
        /* 重连失败回调 */
        public System.Action onReconnectFail { get { return m_onReconnectFail; } set { m_onReconnectFail = value; } }
        /* socket断线 */
        public System.Action onDisconnect { get { return m_onDisconnect; } set { m_onDisconnect = value; } }
        /* 网络是否连接 */
        public bool isConnected
        {
            get
            {
                // Probes the connection with a zero-length send without blocking, so nothing is
                // written. Only a send that does not throw, or a SocketException whose code is
                // Success or WouldBlock, counts as connected.
                if (m_socket == null)
                    return false;
                // The original blocking mode is restored in finally, whichever path returns.
                bool blockingState = m_socket.Blocking;
                try
                {
                    m_socket.Blocking = false;
                    m_socket.Send(ms_emptyBytes);
                }
                catch (ArgumentNullException)
                {
                    return false;
                }
                catch (ArgumentOutOfRangeException)
                {
                    return false;
                }
                catch (ObjectDisposedException)
                {
                    return false;
                }
                catch (SocketException e)
                {
                    // A non-blocking send that would block still means the connection is up and
                    // only its send buffer is full.
                    if (e.SocketErrorCode == SocketError.Success || e.SocketErrorCode == SocketError.WouldBlock)
                        return true;
                    return false;
                }
                finally
                {
                    m_socket.Blocking = blockingState;
                }
                return true;
            }
        }//~isConnected

        /* start connect */
        public void Connect(string a_addr, bool a_bDomainName, int a_port, bool a_bReconnect = false)
        {
            // Marked valid before the attempt so Tick delivers its result; if a socket already
            // exists, _InitSocket ignores the call.
            m_bValid = true;
            _InitSocket(a_addr, a_bDomainName, a_port, a_bReconnect);
        }//~Connect
        /* 重连到上次地址 */
        public void Reconnect()
        {
            if (!m_bValid)
                return;
            // Closing first leaves m_socket null, which _InitSocket needs when the timer fires.
            _ClearSocket();
            // Trace: the count starts at 3, and the first attempt in Tick after 0.01 s leaves 2.
            // Each failure while the count is above 0 waits 2 s and retries, leaving 1 and then 0.
            // The third failure finds 0 and reports total failure.
            m_nReconnectCount = 3;
            m_fReconnectTime = 0.01f;
            /* 打开等待框 */
            Singleton<EventSystem>.Get().SendEventImmediate("WaitServerGuiOpen", null);
            Logger.LogEx("net", "命令重连3次");
        }
        /* 关闭连接 */
        public void Close()
        {
            // Clearing the flag first makes Tick skip all pending flags and queued messages until
            // the next Connect.
            m_bValid = false;
            _ClearSocket();
        }//~Close
        /* 每帧检查 */
        public void Tick(float a_fElapsed)
        {
            // Flags are handled in a fixed order: connect success, connect fail, queued messages,
            // disconnect, reconnect success, reconnect fail, then the retry timer. Each callback
            // runs while its lock is held, so an I/O thread setting that flag waits until the
            // callback returns.
            if (!m_bValid)
                return;
            lock (m_lockerForConnectSuccess)
            {
                if (m_bConnectSuccessDirty)
                {
                    Logger.LogEx("net", "socket{0}:连接成功", m_serverType);
                    if (onConnectSuccess != null)
                    {
                        Logger.LogEx("net", "socket{0}:执行连接成功回调", m_serverType);
                        onConnectSuccess();
                    }
                    m_bConnectSuccessDirty = false;
                }
            }
            lock (m_lockerForConnectFail)
            {
                if (m_bConnectFailDirty)
                {
                    Logger.LogEx("net", "socket{0}:连接失败", m_serverType);
                    if (m_onConnectFail != null)
                    {
                        Logger.LogEx("net", "socket{0}:执行连接失败回调", m_serverType);
                        m_onConnectFail();
                    }
                    m_bConnectFailDirty = false;
                }
            }
            // The queue lock is held while every queued message is dispatched, so the receive
            // thread blocks on enqueue until dispatch ends.
            lock (m_lockerForMsgQueue)
            {
                while (m_queueMessages.Count > 0)
                {
                    var socketMsg = m_queueMessages.Dequeue();
                    //socket消息分发
                    Singleton<SocketManager>.Get().HandleMsg(socketMsg);
                    // Messages return to the pool right after dispatch, so a handler must not keep
                    // the SocketMessage or its data.
                    m_messagePool.Release(socketMsg);
                }
            }
            lock (m_lockerForDisconnect)
            {
                // If a connect-fail callback or message handler earlier in this Tick called Close,
                // the pending disconnect is dropped instead of reported.
                if (!m_bValid)
                    m_bDisconnectedDirty = false;
                if (m_bDisconnectedDirty)
                {
                    Logger.LogEx("net", "socket{0}:断线", m_serverType);
                    if (m_onDisconnect != null)
                    {
                        Logger.LogEx("net", "socket{0}:执行断线回调", m_serverType);
                        m_onDisconnect();
                    }
                    m_bDisconnectedDirty = false;
                }
            }
            lock (m_lockerForReconnectSuccess)
            {
                if (m_bReconnectSuccessDirty)
                {
                    Logger.LogEx("net", "Socket{0}:重连成功", m_serverType);
                    // Zeroing the count and the timer stops any further attempts.
                    m_nReconnectCount = 0;
                    m_fReconnectTime = 0;
                    /* 关闭等待框 */
                    Singleton<EventSystem>.Get().SendEventImmediate("WaitServerGuiClose", null);
                    if (m_onReconnectSuccess != null)
                    {
                        Logger.LogEx("net", "socket{0}:执行重连成功回调", m_serverType);
                        m_onReconnectSuccess();
                    }
                    m_bReconnectSuccessDirty = false;
                }
            }
            lock (m_lockerForReconnectFail)
            {
                if (m_bReconnectFailDirty)
                {
                    Logger.LogEx("net", "socket{0}:重连失败", m_serverType);
                    // Failure is reported only when no attempts remain; otherwise the socket is
                    // closed so the next _InitSocket can build a new one.
                    if (m_nReconnectCount <= 0)
                    {
                        Logger.LogEx("net", "socket{0}:重连全部失败", m_serverType);
                        /* 关闭等待框 */
                        Singleton<EventSystem>.Get().SendEventImmediate("WaitServerGuiClose", null);
                        if (m_onReconnectFail != null)
                        {
                            Logger.LogEx("net", "socket{0}:执行重连失败回调", m_serverType);
                            m_onReconnectFail();
                        }
                    }
                    else
                    {
                        _ClearSocket();
                        /* 2s后继续重连 */
                        m_fReconnectTime = 2f;
                    }
                    m_bReconnectFailDirty = false;
                }
            }
            /* 重连时间 */
            if (m_fReconnectTime > 0)
            {
                // The timer is armed only by Reconnect or by a failed reconnect; for example, 2 s
                // with 0.5 s frames fires on the fourth Tick, and the count is decremented before
                // the attempt.
                m_fReconnectTime -= a_fElapsed;
                if (m_fReconnectTime <= 0)
                {
                    m_nReconnectCount--;
                    Logger.LogEx("net", "socket{0}:执行重连", m_serverType);
                    // Passing true routes the result to the reconnect flags instead of the connect
                    // ones.
                    _InitSocket(m_strAddr, m_bDomain, m_nPort, true);
                }
            }
        }//~Tick

        /// <summary>
        /// Both SendMsg overloads and SendLuaMessage follow the same steps: serialize, prepend the
        /// 5-byte header, then send asynchronously.
        /// </summary>
        [NoToLua]
        public void SendMsg<T>(int a_nCmd, T msg)
        {
            if (m_socket != null)
            {
                var data = CSPacket.Serialize(msg);
                var realMsg = _PackMsgForSend(a_nCmd, data);
                // A new event args for each send, because the previous send may still be running.
                m_sendSAEA = new SocketAsyncEventArgs();
                m_sendSAEA.Completed += new EventHandler<SocketAsyncEventArgs>(_OnSendComplete);
                m_sendSAEA.SetBuffer(realMsg.data, 0, realMsg.dataCount);
                // SendAsync returns false when it finished at once and will not raise Completed,
                // hence the direct call.
                if (!m_socket.SendAsync(m_sendSAEA))
                    _OnSendComplete(m_socket, m_sendSAEA);
            }
            else
            {
                Logger.Error("发送消息{0}失败，websocket无连接", a_nCmd);
            }
        }//send_msg

        [NoToLua]
        public void SendMsg(int a_nCmd, object msg)
        {
            if (m_socket != null)
            {
                var data = CSPacket.Serialize(msg);
                DynamicBuffer realMsg = _PackMsgForSend(a_nCmd, data);
                // A new event args for each send, because the previous send may still be running.
                m_sendSAEA = new SocketAsyncEventArgs();
                m_sendSAEA.Completed += new EventHandler<SocketAsyncEventArgs>(_OnSendComplete);
                m_sendSAEA.SetBuffer(realMsg.data, 0, realMsg.dataCount);
                if (!m_socket.SendAsync(m_sendSAEA))
                    _OnSendComplete(m_socket, m_sendSAEA);
            }
            else
            {
                Logger.Error("发送消息{0}失败，websocket无连接", a_nCmd);
            }
        }//send_msg

        /* 发送lua的socket消息 */
        public void SendLuaMessage(int a_nCmd)
        {
            if (m_socket != null)
            {
                // The body is whatever CSNetData.data holds at the time of the call; no
                // serialization happens here.
                var realMsg = _PackMsgForSend(a_nCmd, CSNetData.data);
                // A new event args for each send, because the previous send may still be running.
                m_sendSAEA = new SocketAsyncEventArgs();
                m_sendSAEA.Completed += new EventHandler<SocketAsyncEventArgs>(_OnSendComplete);
                m_sendSAEA.SetBuffer(realMsg.data, 0, realMsg.dataCount);
                if (!m_socket.SendAsync(m_sendSAEA))
                    _OnSendComplete(m_socket, m_sendSAEA);
            }
            else
            {
                Logger.Error("发送lua消息{0}失败，socket{1}并没有连接", a_nCmd, m_serverType);
            }
        }//lua_msg

        private DynamicBuffer _PackMsgForSend(int a_nCmd, byte[] a_data)
        {
            // Example on a little-endian machine: command 1001 with a 300-byte body gives header
            // E9 03 2C 01 00. Only the low two command bytes and the low three length bytes are
            // kept, so the header carries commands up to 65535 and bodies up to 16,777,215 bytes.
            m_cmdByte = BitConverter.GetBytes(a_nCmd);
            m_lengthByte = BitConverter.GetBytes(a_data.Length);
            m_headByte[0] = m_cmdByte[0];
            m_headByte[1] = m_cmdByte[1];
            m_headByte[2] = m_lengthByte[0];
            m_headByte[3] = m_lengthByte[1];
            m_headByte[4] = m_lengthByte[2];
            m_sendBytes = new DynamicBuffer();
            m_sendBytes.AddData(m_headByte, 0, 5);
            m_sendBytes.AddData(a_data, 0, a_data.Length);
            // Each call makes a new buffer, so a packet that is still being sent is not overwritten.
            return m_sendBytes;
        }

        private void _OnConnectComplete(object sender, SocketAsyncEventArgs e)
        {
            // Failure only raises the flag, and Tick calls onConnectFail later on its own thread.
            // m_socket stays set, so Close or Reconnect must clear it before another Connect can
            // build a socket.
            if (e.SocketError != SocketError.Success)
            {
                Logger.Error("socket连接失败:{0} 类型:{1}", e.SocketError.ToString(), m_serverType);
                lock (m_lockerForConnectFail)
                    m_bConnectFailDirty = true;
                return;
            }
            var socket = sender as System.Net.Sockets.Socket;
            Logger.LogEx("net", "{0}:socket连接服务器:{1}成功", m_serverType, socket.RemoteEndPoint.ToString());
            // Messages are queued only after this flag is set, and Tick checks the flag before the
            // queue, so onConnectSuccess runs before the first message is dispatched.
            lock (m_lockerForConnectSuccess)
                m_bConnectSuccessDirty = true;
            //异步接收
            if (!socket.ReceiveAsync(m_receiveSAEA))
                _OnReceiveComplete(socket, m_receiveSAEA);
        }

        /// <summary>
        /// Works like _OnConnectComplete, but reports to the reconnect flags, whose handling in
        /// Tick retries or gives up.
        /// </summary>
        private void _OnReconnectComplete(object sender, SocketAsyncEventArgs e)
        {
            if (e.SocketError != SocketError.Success)
            {
                lock (m_lockerForReconnectFail)
                    m_bReconnectFailDirty = true;
                return;
            }
            lock (m_lockerForReconnectSuccess)
                m_bReconnectSuccessDirty = true;
            //异步接收
            var socket = sender as System.Net.Sockets.Socket;
            if (!socket.ReceiveAsync(m_receiveSAEA))
                _OnReceiveComplete(socket, m_receiveSAEA);
        }

        private void _OnSendComplete(object sender, SocketAsyncEventArgs e)
        {
            if (e.SocketError != SocketError.Success)
            {
                Logger.Error("OnSendComplete socket发送失败:{0} 类型:{1}", e.SocketError.ToString(), m_serverType);
                return;
            }
            // Logs the whole sent packet, header included, as Base64.
            byte[] charBytes = e.Buffer;
            string str = Convert.ToBase64String(charBytes, e.Offset, e.Count);
            Logger.LogEx("net", "socket成功发送:{0}", str);
        }

        private void _OnReceiveComplete(object sender, SocketAsyncEventArgs e)
        {
            // OperationAborted is reported when the socket is closed locally, as _ClearSocket
            // does; returning without the disconnect flag keeps Close and Reconnect from firing
            // onDisconnect.
            if (e.SocketError == SocketError.OperationAborted)
            {
                Logger.LogEx("net", "有错误{0}", e.SocketError);
                return;
            }
            var socket = sender as System.Net.Sockets.Socket;
            // Success with zero bytes means the peer closed the connection, so that case falls to
            // the disconnect branch along with every other error.
            if (e.SocketError == SocketError.Success && e.BytesTransferred > 0)
            {
                //网络层封包解析(对于长度拆包、粘包掐头去尾完整协议头，传输到逻辑层处理)
                int startIndex = 0;
                int bufferLen = 0;
                byte[] buffer = null;
                // Leftover bytes from the previous receive come first; for example, 3 cached bytes
                // plus 20 received give a 23-byte buffer parsed from index 0.
                if (m_cacheBytes.dataCount > 0)
                {
                    m_tempBytes.Clear();
                    m_tempBytes.AddData(m_cacheBytes.data, 0, m_cacheBytes.dataCount);
                    m_tempBytes.AddData(e.Buffer, e.Offset, e.BytesTransferred);
                    buffer = m_tempBytes.data;
                    startIndex = 0;
                    bufferLen = m_tempBytes.dataCount;
                }
                else
                {
                    buffer = e.Buffer;
                    startIndex = e.Offset;
                    bufferLen = e.BytesTransferred;
                }
                // Trace with 12 bytes holding one 9-byte packet (body length 4) plus 3 bytes of
                // the next: first pass, 0+4<12 and 0+4+4<12, so a message is queued and startIndex
                // becomes 9; second pass, 9+4<12 fails, so 3 bytes are cached.
                while (startIndex < bufferLen)
                {
                    //两个字节的命令，三个字节的消息长度
                    if (startIndex + 4 < bufferLen)
                    {
                        m_receiveCmd[0] = buffer[startIndex];
                        m_receiveCmd[1] = buffer[startIndex + 1];
                        m_receiveCmd[2] = 0;
                        m_receiveCmd[3] = 0;

                        m_receiveLengthByte[0] = buffer[startIndex + 2];
                        m_receiveLengthByte[1] = buffer[startIndex + 3];
                        m_receiveLengthByte[2] = buffer[startIndex + 4];
                        m_receiveLengthByte[3] = 0;

                        int nMsgLength = BitConverter.ToInt32(m_receiveLengthByte, 0);
                        // True when the body ends inside the buffer, because the packet spans
                        // startIndex to startIndex+4+nMsgLength inclusive; a zero-length body
                        // passes as soon as the header is complete.
                        if (startIndex + 4 + nMsgLength < bufferLen)
                        {
                            // The lock is taken per message, so Tick can dispatch between packets
                            // of one receive.
                            lock (m_lockerForMsgQueue)
                            {
                                var msg = m_messagePool.Get();
                                msg.cmd = BitConverter.ToInt32(m_receiveCmd, 0);
                                msg.data.Clear();
                                msg.data.AddData(buffer, startIndex + 5, nMsgLength);
                                m_queueMessages.Enqueue(msg);
                            }
                            // Advances past the 5 header bytes and the body.
                            startIndex = startIndex + 4 + nMsgLength + 1;
                        }
                        else
                            break;//继续等下一波数据
                    }
                    else
                        break;//继续等下一波数据
                }
                // When buffer is m_tempBytes.data, copying the tail into m_cacheBytes still works,
                // because the cache is a separate DynamicBuffer.
                if (startIndex < bufferLen)
                {
                    m_cacheBytes.Clear();
                    m_cacheBytes.AddData(buffer, startIndex, bufferLen - startIndex);
                }
                else
                {
                    m_cacheBytes.Clear();
                }

                // The same args post the next receive, so the loop runs until an error, a
                // zero-byte read or an abort.
                if (!socket.ReceiveAsync(e))
                    _OnReceiveComplete(socket, e);
                return;
            }
            else
            {
                Logger.LogEx("net", "有错误：{0} 认为断线", e.SocketError);
                // The disconnect flag makes Tick call onDisconnect; no reconnect is started here.
                lock (m_lockerForDisconnect)
                    m_bDisconnectedDirty = true;
            }
        }

        /// <summary>
        /// Does nothing while a socket already exists, so Close or _ClearSocket must run before
        /// connecting again. An exception is logged and raises the connect or reconnect fail flag.
        /// </summary>
        private void _InitSocket(string a_addr, bool a_bDomainName, int a_port, bool a_bReconnect = false)
        {
            try
            {
                // A domain name resolves to its first DNS result, whose family picks the socket's
                // family; a literal address is parsed and the socket is made for InterNetwork.
                if (m_socket == null)
                {
                    AddressFamily addressFamily = AddressFamily.InterNetwork;
                    IPAddress realAddress = null;
                    if (a_bDomainName)
                    {
                        IPAddress[] hostAddresses = Dns.GetHostAddresses(a_addr);
                        if (hostAddresses == null || hostAddresses.Length <= 0)
                        {
                            // Clearing m_bValid stops Tick, and no fail flag is raised, so no
                            // callback reports this case.
                            m_bValid = false;
                            Logger.Error("连接socket失败，无法解析地址{0}", a_addr);
                            return;
                        }
                        realAddress = hostAddresses[0];
                        addressFamily = realAddress.AddressFamily;
                    }
                    else
                    {
                        realAddress = IPAddress.Parse(a_addr);
                        addressFamily = AddressFamily.InterNetwork;
                    }
                    m_socket = new System.Net.Sockets.Socket(addressFamily, SocketType.Stream, ProtocolType.Tcp);
                    m_socket.SetSocketOption(System.Net.Sockets.SocketOptionLevel.Socket, System.Net.Sockets.SocketOptionName.Broadcast, true);
                    IPEndPoint endPoint = new IPEndPoint(realAddress, a_port);

                    // Each read returns at most 1024 bytes, so larger packets arrive over several
                    // receives and are joined through m_cacheBytes.
                    byte[] receiveBuffer = new byte[1024];//客户端接收数据缓冲区1kb
                    m_receiveSAEA = new SocketAsyncEventArgs();
                    m_receiveSAEA.RemoteEndPoint = endPoint;
                    m_receiveSAEA.SetBuffer(receiveBuffer, 0, receiveBuffer.Length);
                    m_receiveSAEA.Completed += new EventHandler<SocketAsyncEventArgs>(_OnReceiveComplete);

                    if (a_bReconnect)
                    {
                        m_reconnectSAEA = new SocketAsyncEventArgs();
                        m_reconnectSAEA.RemoteEndPoint = endPoint;
                        m_reconnectSAEA.Completed += new EventHandler<SocketAsyncEventArgs>(_OnReconnectComplete);
                        Logger.LogEx("net", "socket重新连接, 服务器类型{0}", m_serverType);
                        if (!m_socket.ConnectAsync(m_reconnectSAEA))
                            _OnReconnectComplete(m_socket, m_reconnectSAEA);
                    }
                    else
                    {
                        m_connectSAEA = new SocketAsyncEventArgs();
                        m_connectSAEA.RemoteEndPoint = endPoint;
                        m_connectSAEA.Completed += new EventHandler<SocketAsyncEventArgs>(_OnConnectComplete);
                        if (!m_socket.ConnectAsync(m_connectSAEA))
                            _OnConnectComplete(m_socket, m_connectSAEA);
                    }
                    // Saved only after the connect has started, so a reconnect reuses the last
                    // address that got this far.
                    m_strAddr = a_addr;
                    m_nPort = a_port;
                    m_bDomain = a_bDomainName;
                }
            }
            catch (System.Exception e)
            {
                // Exceptions from DNS, parsing or socket creation raise the same flag as an
                // asynchronous failure.
                if (a_bReconnect)
                {
                    Logger.Error("socket重新连接异常" + e.Message);
                    lock (m_lockerForReconnectFail)
                        m_bReconnectFailDirty = true;
                }
                else
                {
                    Logger.Error("socket连接异常" + e.Message);
                    lock (m_lockerForConnectFail)
                        m_bConnectFailDirty = true;
                }
            }
        }//~_InitSocket

        private void _ClearSocket()
        {
            if (m_socket != null)
            {
                // Shutdown is attempted only on a connected socket, because it throws on one that
                // is not connected.
                if (isConnected)
                    m_socket.Shutdown(SocketShutdown.Both);
                // Closing aborts any pending receive, which completes with OperationAborted and so
                // is not reported as a disconnect.
                m_socket.Close();
                m_socket = null;
            }
            // The args are disposed after the socket is closed; m_sendSAEA holds only the latest
            // send's args.
            if (m_connectSAEA != null)
            {
                m_connectSAEA.Dispose();
                m_connectSAEA = null;
            }
            if (m_reconnectSAEA != null)
            {
                m_reconnectSAEA.Dispose();
                m_reconnectSAEA = null;
            }
            if (m_sendSAEA != null)
            {
                m_sendSAEA.Dispose();
                m_sendSAEA = null;
            }
            if (m_receiveSAEA != null)
            {
                m_receiveSAEA.Dispose();
                m_receiveSAEA = null;
            }
        }//~ClearSocket
    }
}
