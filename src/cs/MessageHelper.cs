/*
 * Defines message handlers that carry a command id and wait settings and forward received data or
 * a timeout to a callback. The base class stores cmd, timeLimit, currentWaitTime and the keepWait
 * and isModal flags; nothing here advances the wait time or compares it with the limit. One
 * subclass calls Lua functions and owns them, disposing each when it is replaced or cleared. The
 * other calls plain C# delegates. Both pass cmd ahead of the data.
 */
namespace cs
{
    public abstract class MessageHandlerBase
    {
        /// <summary>
        /// -1 marks an unassigned id, and Clear restores it.
        /// </summary>
        protected int m_nCmd = -1;
        protected float m_fTimeLimit;
        protected float m_fCurrentWaitTime;

        public int cmd
        {
            get
            {
                return m_nCmd;
            }
            set
            {
                m_nCmd = value;
            }
        }

        public float timeLimit
        {
            get
            {
                return m_fTimeLimit;
            }
            set
            {
                m_fTimeLimit = value;
            }
        }

        /// <summary>
        /// 在timeLimit时间内没有收到新消息，视为超时
        /// </summary>
        public float currentWaitTime
        {
            get
            {
                return m_fCurrentWaitTime;
            }
            set
            {
                m_fCurrentWaitTime = value;
            }
        }

        /// <summary>
        /// 是否持续等待
        /// </summary>
        public bool keepWait
        {
            set;
            get;
        }

        public bool isModal
        {
            set;
            get;
        }

        /// <summary>
        /// a_nLength is passed alongside a_data, so a handler can be given a buffer longer than the
        /// message.
        /// </summary>
        public abstract void HandleMessageReceived(byte[] a_data, int a_nLength);

        public abstract void HandleMessageTimeout();

        /// <summary>
        /// Resets the base fields and releases the callbacks through _OnClear.
        /// </summary>
        public void Clear()
        {
            m_nCmd = -1;
            m_fTimeLimit = 0f;
            m_fCurrentWaitTime = 0f;
            _OnClear();
        }

        protected abstract void _OnClear();

    }

    public class MessageHandlerLua : MessageHandlerBase
    {
        private LuaInterface.LuaFunction m_onMsgReceived = null;
        private LuaInterface.LuaTable m_receivedSelfTable = null;

        private LuaInterface.LuaFunction m_onMsgTimeout = null;
        private LuaInterface.LuaTable m_timeoutSelfTable = null;

        /// <summary>
        /// Disposes the function and table it replaces before storing the new ones, so the handler
        /// owns what it holds; passing nulls releases both.
        /// </summary>
        public void SetReceivedCallback(LuaInterface.LuaFunction a_func, LuaInterface.LuaTable a_self)
        {
            if (m_onMsgReceived != null)
            {
                m_onMsgReceived.Dispose();
            }
            m_onMsgReceived = a_func;

            if (m_receivedSelfTable != null)
            {
                m_receivedSelfTable.Dispose();
            }
            m_receivedSelfTable = a_self;
        }

        public void SetTimeoutCallback(LuaInterface.LuaFunction a_func, LuaInterface.LuaTable a_self)
        {
            if (m_onMsgTimeout != null)
            {
                m_onMsgTimeout.Dispose();
            }
            m_onMsgTimeout = a_func;

            if (m_timeoutSelfTable != null)
            {
                m_timeoutSelfTable.Dispose();
            }
            m_timeoutSelfTable = a_self;
        }

        public override void HandleMessageReceived(byte[] a_data, int a_nLength)
        {
            if (m_onMsgReceived != null)
            {
                // The Lua function is called as (self, cmd, data) when a self table is set and as
                // (cmd, data) otherwise. A method-style Lua function therefore needs its table
                // passed to SetReceivedCallback.
                m_onMsgReceived.BeginPCall();
                if (m_receivedSelfTable != null)
                {
                    m_onMsgReceived.PushGeneric(m_receivedSelfTable);
                }
                m_onMsgReceived.Push(cmd);
                m_onMsgReceived.PushByteBuffer(a_data, a_nLength);
                // PCall runs the function in protected mode and EndPCall ends the call that
                // BeginPCall started, so the three must stay paired.
                m_onMsgReceived.PCall();
                m_onMsgReceived.EndPCall();
            }
        }

        public override void HandleMessageTimeout()
        {
            if (m_onMsgTimeout != null)
            {
                // Timeout callbacks get self when it is set, then cmd, with no data.
                m_onMsgTimeout.BeginPCall();
                if (m_timeoutSelfTable != null)
                {
                    m_onMsgTimeout.PushGeneric(m_timeoutSelfTable);
                }
                m_onMsgTimeout.Push(cmd);
                m_onMsgTimeout.PCall();
                m_onMsgTimeout.EndPCall();
            }
        }

        protected override void _OnClear()
        {
            // Going through the setters with nulls disposes both Lua functions and both self
            // tables.
            SetReceivedCallback(null, null);
            SetTimeoutCallback(null, null);
        }
    }

    public class MessageHandlerNormal : MessageHandlerBase
    {
        /// <summary>
        /// The received delegate gets cmd, the data and its length; the timeout delegate gets only
        /// cmd.
        /// </summary>
        private System.Action<int, byte[], int> m_onMsgReceived = null;
        private System.Action<int> m_onMsgTimeout = null;

        public System.Action<int, byte[], int> onMsgReceived
        {
            get
            {
                return m_onMsgReceived;
            }

            set
            {
                m_onMsgReceived = value;
            }
        }

        public System.Action<int> onMsgTimeout
        {
            get
            {
                return m_onMsgTimeout;
            }

            set
            {
                m_onMsgTimeout = value;
            }
        }

        public override void HandleMessageReceived(byte[] a_data, int a_nLength)
        {
            if (onMsgReceived != null)
            {
                onMsgReceived(cmd, a_data, a_nLength);
            }
        }

        public override void HandleMessageTimeout()
        {
            if (onMsgTimeout != null)
            {
                onMsgTimeout(cmd);
            }
        }

        protected override void _OnClear()
        {
            // Only drops the references; C# delegates need no disposal, unlike the Lua handler's
            // functions.
            m_onMsgReceived = null;
            m_onMsgTimeout = null;
        }
    }
}
