/*
 * Runs a WebSocket client that sends protobuf messages as base64 text and routes incoming ones to
 * per-command listeners. Received frames are decoded on the socket's callback thread, their
 * command id is read, and the result is queued; Tick later drains that queue on its caller's
 * thread and calls the matching listener. Closes become a flag that Tick reports through
 * onDisconnect. Reconnect only prepares a new client, and Tick makes up to three timed Connect
 * attempts. Close detaches the handlers, so a deliberate close raises no disconnect event.
 */
using System;
using System.Collections.Generic;
using System.Text;

using WebSocketSharp;
using UnityEngine.Events;

namespace cs
{
    /// <summary>
    /// Holds one entry per command id; a single entry can carry both a C# action and a Lua
    /// callback, and Tick calls whichever are set.
    /// </summary>
    public class WebSocketListener
    {
        public int cmd;
        public Action<byte[]> action;
        private LuaInterface.LuaFunction m_resCallBack;

        public LuaInterface.LuaFunction OnRespondCallBack
        {
            get
            {
                return m_resCallBack;
            }
            set
            {
                // Replacing the callback disposes the previous Lua function, so the listener owns
                // the function it holds and assigning null releases it.
                if (m_resCallBack != null)
                {
                    m_resCallBack.Dispose();
                    m_resCallBack = null;
                }

                m_resCallBack = value;
            }
        }

    }

    public class CSWebSocket : Singleton<CSWebSocket>, IUpdate
    {
        private List<WebSocketListener> m_listListener = new List<WebSocketListener>();
        private Queue<CSNetAck> m_ackqueue = new Queue<CSNetAck>();

        WebSocket m_client;
        /// <summary>
        /// Only the first _OnClose after a connection loss marks the callback dirty; only a
        /// successful reconnect in Tick clears this flag again.
        /// </summary>
        private bool m_bDisconnected = false;   // 断线标识
        private bool m_bDisconnectedCallbackDirty = false;    // 延迟到update进行断线回调
        private float m_fReconnectTime = 0;
        private int m_nReconnectCount = 0;

        private UnityEvent m_onReconnectSuccess = new UnityEvent();
        private UnityEvent m_onReconnectFail = new UnityEvent();
        private UnityEvent m_onDisconnect = new UnityEvent();
        private string m_strAddr;

        public UnityEvent onReconnectSuccess
        {
            get
            {
                return m_onReconnectSuccess;
            }
        }

        public UnityEvent onReconnectFail
        {
            get
            {
                return m_onReconnectFail;
            }
        }

        public UnityEvent onDisconnect
        {
            get
            {
                return m_onDisconnect;
            }
        }


        /// <summary>
        /// Creates a fresh client for the address and connects at once; m_strAddr is kept so
        /// Reconnect can reuse it. Exceptions from construction or connecting are logged, not
        /// thrown.
        /// </summary>
        public void Connect(string a_addr)
        {
            try {
                m_strAddr = a_addr;
                m_client = new WebSocket(m_strAddr);
                m_client.OnOpen += _OnOpen;
                m_client.OnMessage += _OnMessage;
                m_client.OnClose += _OnClose;
                m_client.OnError += _OnError;

                m_client.Connect();
            }
            catch(System.Exception e) {
                Logger.Error("WebSocket连接异常：" + e.Message);
            }
        }

        public void Reconnect()
        {
            // Closing first detaches the old client's handlers, so its close cannot raise
            // onDisconnect a second time.
            Close();
            if (string.IsNullOrEmpty(m_strAddr))
            {
                return;
            }

            // The client is not connected here; Tick does that. Example: with 0.016 s frames the
            // first attempt comes on the seventh Tick, after 0.1 s has elapsed. Later attempts
            // follow every 0.5 s until three have been made or one succeeds.
            m_nReconnectCount = 3;
            m_fReconnectTime = 0.1f;
            m_client = new WebSocket(m_strAddr);
            m_client.OnOpen += _OnOpen;
            m_client.OnMessage += _OnMessage;
            m_client.OnClose += _OnClose;
            m_client.OnError += _OnError;

            Logger.LogEx("net", "执行重连");
        }

        public void Close()
        {
            try {
                if (m_client != null) {
                    m_client.OnOpen -= _OnOpen;
                    m_client.OnMessage -= _OnMessage;
                    m_client.OnClose -= _OnClose;
                    m_client.OnError -= _OnError;

                    // m_client is nulled after Close, so Send fails until Connect or Reconnect runs
                    // again.
                    m_client.Close();
                    m_client = null;
                }
            }
            catch(System.Exception exc) {
                Logger.Error("WebSocket断开连接异常：" + exc.Message);
            }
        }

        #region 发送协议消息
        /// <summary>
        /// 发送消息，把消息用protobuf序列化成byte数组，以base64字符串发送
        /// </summary>
        /// <param name="msg"></param>
        [LuaInterface.NoToLuaAttribute]
        public void Send<T>(T msg)
        {

            // Before Connect or after Close m_client is null, and the send fails as when disconnected.
            if (m_client != null && m_client.IsConnected)
            {
                byte[] bytes = CSPacket.Serialize(msg);
                string str64 = System.Convert.ToBase64String(bytes);
                m_client.Send(str64);
            }
            else
            {
                Logger.Error("发送消息失败，websocket无连接");
                return;
            }
        }


        /// <summary>
        /// 发送消息，把消息用protobuf序列化成byte数组，以base64字符串发送
        /// </summary>
        /// <param name="msg"></param>
        [LuaInterface.NoToLuaAttribute]
        public void Send(object msg)
        {

            if (m_client != null && m_client.IsConnected)
            {
                byte[] bytes = CSPacket.Serialize(msg);
                string str64 = System.Convert.ToBase64String(bytes);
                m_client.Send(str64);
            }
            else
            {
                Logger.Error("发送消息失败，websocket无连接");
                return;
            }
        }

        public void SendLuaMessage()
        {

            if (m_client != null && m_client.IsConnected)
            {
                string str64 = System.Convert.ToBase64String(CSNetData.data);
                m_client.Send(str64);
            }
            else
            {
                Logger.Error("websocket 发送lua消息失败，网络并没有连接");
                return;
            }
        }
        #endregion

        [LuaInterface.NoToLuaAttribute]
        public void AddListener(int cmd, Action<byte[]> action)
        {
            // Lookup is a linear search by cmd, which keeps at most one entry per id. An existing
            // entry has its C# action replaced, and any Lua callback on it stays.
            int index = m_listListener.FindIndex((WebSocketListener value) => { return value.cmd == cmd; });
            if (index >= 0)
            {
                m_listListener[index].cmd = cmd;
                m_listListener[index].action = action;
            }
            else
            {
                WebSocketListener l = new WebSocketListener();
                l.cmd = cmd;
                l.action = action;
                m_listListener.Add(l);
            }
        }

        // 添加Lua协议监听
        public void AddListener(int cmd, LuaInterface.LuaFunction action)
        {
            // Uses the same lookup as the C# overload, but here only the Lua callback is replaced,
            // and the setter disposes the one it displaces.
            int index = m_listListener.FindIndex((WebSocketListener value) => { return value.cmd == cmd; });
            if (index >= 0)
            {
                m_listListener[index].cmd = cmd;
                m_listListener[index].OnRespondCallBack = action;
            }
            else
            {
                WebSocketListener l = new WebSocketListener();
                l.cmd = cmd;
                l.OnRespondCallBack = action;
                m_listListener.Add(l);
            }
        }

        public void RemoveListener(int cmd)
        {
            int index = m_listListener.FindIndex((WebSocketListener value) => { return value.cmd == cmd; });
            if (index >= 0)
            {
                // The entry is blanked before removal: cmd -1 fails the cmd > 0 check in Tick, and
                // nulling OnRespondCallBack disposes the Lua function.
                m_listListener[index].cmd = -1;
                m_listListener[index].action = null;
                m_listListener[index].OnRespondCallBack = null;
                m_listListener.RemoveAt(index);
            }
            else
            {
                Logger.Error("不存在cmd={0}的监听", cmd);
            }
        }

        [LuaInterface.NoToLuaAttribute]
        public void Tick(float a_fElapsed)
        {
            // Drains every ack queued by _OnMessage; an ack whose cmd has no listener is dropped.
            while(m_ackqueue.Count > 0)
            {
                CSNetAck ack;
                lock (m_ackqueue)
                    ack = m_ackqueue.Dequeue();
                int index = m_listListener.FindIndex((WebSocketListener value) => { return value.cmd == ack.Cmd; });
                if (index >= 0)
                {
                    WebSocketListener l = m_listListener[index];
                    // Both callbacks run when both are set: the C# action gets the raw message
                    // bytes and the Lua callback gets the whole ack object. Listeners with cmd 0
                    // or below are skipped.
                    if (l.action != null && l.cmd > 0)
                    {
                       l.action(ack.data);
                    }
                    if (l.OnRespondCallBack != null && l.cmd > 0)
                    {
                        // 调用lua回调
                        l.OnRespondCallBack.Call(ack);
                    }
                }
            }

            // 执行断线回调
            if (m_bDisconnectedCallbackDirty)
            {
                // The callback is deferred from _OnClose so subscribers run inside Tick; clearing
                // the dirty flag makes it fire once per loss.
                m_onDisconnect.Invoke();
                Logger.LogEx("net", "执行断线回调");
                m_bDisconnectedCallbackDirty = false;
            }

            // 重连
            if (m_client != null && m_nReconnectCount > 0)
            {
                // Runs only while attempts remain and a client exists; Close nulls m_client, so
                // calling Close during retries stops them.
                m_fReconnectTime -= a_fElapsed;
                if (m_fReconnectTime < 0)
                {
                    m_fReconnectTime = 0.5f;
                    m_nReconnectCount -= 1;
                    // Each attempt calls Connect on the same client object and checks IsConnected
                    // right after, in the same Tick.
                    m_client.Connect();
                    if (m_client.IsConnected)
                    {
                        Logger.LogEx("net", "重连成功");
                        m_nReconnectCount = 0;
                        m_fReconnectTime = 0;

                        // Clearing both flags rearms _OnClose, so a later loss raises onDisconnect
                        // again, and drops any pending disconnect callback.
                        m_bDisconnected = false;
                        m_bDisconnectedCallbackDirty = false;

                        m_onReconnectSuccess.Invoke();
                    }
                    else if (m_nReconnectCount <= 0)
                    {
                        // Reached only when the third attempt fails. The client stays non-null but
                        // the count is 0, so Tick makes no more attempts until Reconnect is called
                        // again.
                        Logger.LogEx("net", "重连失败");
                        m_onReconnectFail.Invoke();
                    }
                }
            }
        }

        #region 实现Singleton方法

        protected override void _Initialize()
        {
            m_client = null;
        }

        protected override void _Clear()
        {
            Close();
        }

        #endregion

        #region websocket回调
        private void _OnOpen(object sender, EventArgs e)
        {
            Logger.LogEx("net", "websocket打开");
        }

        private void _OnClose(object sender, CloseEventArgs e)
        {
            Logger.LogEx("net", "websocket关闭");

            // Close events after the first are ignored until a successful reconnect clears
            // m_bDisconnected.
            if (m_bDisconnected == false)
            {
                m_bDisconnectedCallbackDirty = true;    // 下一帧调用断线回调
                m_bDisconnected = true;
            }
        }

        private void _OnError(object sender, ErrorEventArgs e)
        {
            Logger.Error("websocket错误:" + e.Message);
        }

        // 收到消息
        private void _OnMessage(object sender, MessageEventArgs e)
        {

            if (m_client.IsConnected)
            {
                // The frame holds base64 text, so its raw bytes are turned back into a string with
                // the platform default encoding before decoding.
                string str64 = System.Text.Encoding.Default.GetString(e.RawData);
                byte[] bytes = System.Convert.FromBase64String(str64);
                // 获取协议id
                Logic.Cmd cmd=CSPacket.Deserialize<Logic.Cmd>(bytes, 0, bytes.Length);
                // The whole message was parsed as Logic.Cmd only to read its id; listeners receive
                // the full decoded buffer, not a slice of it.
                CSNetAck ack = new CSNetAck(cmd.cmd);
        
                Logger.LogEx("net", "收到消息：{0}", cmd.cmd);
                // 将消息结果填充ack
                ack.data = bytes;
                // Enqueued from the socket thread and dequeued in Tick, both under the queue's lock.
                lock (m_ackqueue)
                    m_ackqueue.Enqueue(ack);
            }
        }

        #endregion
    }
}
