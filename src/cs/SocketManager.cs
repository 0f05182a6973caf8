#if USE_CSTRING
using CString = System.String;
#endif

#if USE_CSTRING
using System;
using System.Collections.Generic;
using UnityEngine;
using LuaInterface;
using UnityEngine.Events;




namespace cs{ 
	public class SocketManager : Singleton<SocketManager>, IUpdate
	{
		Dictionary<int, Socket> m_dictSocket;

		//储存已经开始消息监听的消息处理
		//因为普通消息处理使用UnityAction对象初始化，如果使用gc alloc会频繁创建临时对象
		//所以这里预先生成好特定数量的MessageHandlerNormal对象，使用对象池技术
		ObjectPool<MessageHandlerNormal> m_poolMsgHandlerNormal;
		
		//储存已经开始消息监听的消息处理
		//因为lua消息处理使用LuaFunction对象初始化，会调用addref导致频繁gc alloc
		//所以这里预先生成好特定数量的MessageHandlerLua对象，使用对象池技术
		ObjectPool<MessageHandlerLua> m_poolMsgHandlerLua;

		//消息处理
		Dictionary<int, MessageHandlerBase> m_dictMsgHandlers = new Dictionary<int, MessageHandlerBase>();

		#region 公共接口

		public SocketManager()
		{
		}

		public void ConnectSocket(int a_serverType, string a_addr, bool a_bDomainName, int a_port, bool a_bModal = false)
		{
			if (a_addr.Length > 0 && a_port > 0)
			{
				Socket socket = _GetSocket(a_serverType);
				if (socket.isConnected)
				{
					return;
				}
				socket.Connect(a_addr, a_bDomainName, a_port, false);
				socket.bModal = a_bModal;
				if(socket.bModal)
				{
					Singleton<EventSystem>.Get().SendEventImmediate("WaitServerGuiOpen", null);
				}
			}
			else
			{
				Logger.Error("socket的地址或端口无效");
			}
		}

		public void ReconnectSocket(int a_serverType)
		{
			Socket socket = null;
			m_dictSocket.TryGetValue(a_serverType, out socket);
			if (socket != null)
				socket.Reconnect();
		}


		public void RemoveSocket(int a_serverType)
		{
			Socket socket = null;
			if (m_dictSocket.TryGetValue(a_serverType, out socket) == true)
			{
				socket.Close();
				m_dictSocket.Remove(a_serverType);
			}
		}

		/// <summary>
		/// 发送proto协议
		/// </summary>
		/// <typeparam name="T"></typeparam>
		/// <param name="a_serverType"></param>
		/// <param name="a_nCmd"></param>
		/// <param name="msg"></param>
		[NoToLua]
		public void SendMsg<T>(int a_serverType, int a_nCmd, T msg)
		{
			Socket socket = null;
			if (m_dictSocket.TryGetValue(a_serverType, out socket) == true)
			{
				socket.SendMsg<T>(a_nCmd, msg);
			}
			else
			{
				Logger.Error("1socket 发送lua消息{0}失败，服务器类型{1}不存在", a_nCmd, a_serverType);
			}
		}

		/// <summary>
		/// 发送proto协议
		/// </summary>
		/// <param name="a_serverType"></param>
		/// <param name="a_nCmd"></param>
		/// <param name="msg"></param>
		[NoToLua]
		public void SendMsg(int a_serverType, int a_nCmd, object msg)
		{
			Socket socket = null;
			if (m_dictSocket.TryGetValue(a_serverType, out socket) == true)
			{
				socket.SendMsg(a_nCmd, msg);
			}
			else
			{
				Logger.Error("2socket 发送lua消息{0}失败，服务器类型{1}不存在", a_nCmd, a_serverType);
			}
		}

		/// <summary>
		/// 发送lua消息
		/// </summary>
		/// <param name="a_serverType"></param>
		/// <param name="a_nCmd"></param>
		public void SendLuaMessage(int a_serverType, int a_nCmd)
		{
			Socket socket = null;
			if (m_dictSocket.TryGetValue(a_serverType, out socket) == true)
			{
				socket.SendLuaMessage(a_nCmd);
			}
			else
			{
				Logger.Error("SendLuaMessagesocket 发送lua消息{0}失败，服务器类型{1}不存在", a_nCmd, a_serverType);
			}
		}

		/// <summary>
		///等待某个消息
		/// </summary>
		/// <param name="a_nCmd"></param>
		/// <param name="a_onReceived"></param>
		[NoToLua]
		public void WaitMsg(int a_nCmd, Action<int, byte[], int> a_onReceived, float a_fTimeOut = 0.0f, Action<int> a_onTimeOut = null)
		{
			if (m_dictMsgHandlers.ContainsKey(a_nCmd))
			{
				Logger.Error("等待消息错误，消息{0}已经存在消息处理", a_nCmd);
				return;
			}

			MessageHandlerNormal handler = m_poolMsgHandlerNormal.Get();
			handler.cmd = a_nCmd;
			handler.onMsgReceived = a_onReceived;
			handler.timeLimit = a_fTimeOut;
			handler.onMsgTimeout = a_onTimeOut;
			handler.keepWait = false;
			handler.isModal = true;
			_AddMsgHandler(handler);
		}

		/// <summary>
		///等待某个消息
		/// </summary>
		/// <param name="a_nCmd"></param>
		/// <param name="a_onReceived"></param>
		public void WaitMsg(int a_nCmd, LuaFunction a_onReceived, LuaTable a_receivedSelf = null, float a_fTimeOut = 0.0f, LuaFunction a_onTimeOut = null, LuaTable a_timeoutSelf = null)
		{
			if (m_dictMsgHandlers.ContainsKey(a_nCmd))
			{
				Logger.Error("等待消息错误，消息{0}已经存在消息处理", a_nCmd);
				return;
			}

			MessageHandlerLua handler = m_poolMsgHandlerLua.Get();
			handler.cmd = a_nCmd;
			handler.SetReceivedCallback(a_onReceived, a_receivedSelf);
			handler.timeLimit = a_fTimeOut;
			handler.SetTimeoutCallback(a_onTimeOut, a_timeoutSelf);
			handler.keepWait = false;
			handler.isModal = true;
			_AddMsgHandler(handler);
		}

		/// <summary>
		/// 取消等待某个消息
		/// </summary>
		/// <param name="a_nCmd"></param>
		public void CancelWaitMsg(int a_nCmd)
		{
			_RemoveMsgHandler(a_nCmd);
		}

		/// <summary>
		/// 处理消息
		/// </summary>
		/// <param name="a_msg"></param>
		public void HandleMsg(SocketMessage a_msg)
		{
			MessageHandlerBase handler = null;
			m_dictMsgHandlers.TryGetValue(a_msg.cmd, out handler);
			if (handler != null)
			{
				handler.HandleMessageReceived(a_msg.data.data, a_msg.data.dataCount);
				if (handler.keepWait == false)
				{
					_RemoveMsgHandler(a_msg.cmd);
				}
			}
		}

        /// <summary>
        /// 注册消息处理函数
        /// </summary>
        /// <param name="a_nCmd"></param>
        /// <param name="a_onReceived"></param>
        [NoToLua]
        public void RegisterMsgHandler(int a_nCmd, Action<int, byte[], int> a_onReceived)
		{
			//如果原先已经存在消息注册，先卸载
			_RemoveMsgHandler(a_nCmd);

			MessageHandlerNormal handler = m_poolMsgHandlerNormal.Get();
			handler.cmd = a_nCmd;
			handler.onMsgReceived = a_onReceived;
			handler.keepWait = true;
			handler.isModal = false;
			_AddMsgHandler(handler);
		}

		public void RegisterMsgHandler(int a_nCmd, LuaFunction a_onReceived, LuaTable a_self = null)
		{
			//如果原先已经存在消息注册，先卸载
			_RemoveMsgHandler(a_nCmd);

			MessageHandlerLua handler = m_poolMsgHandlerLua.Get();
			handler.cmd = a_nCmd;
			handler.SetReceivedCallback(a_onReceived, a_self);
			handler.keepWait = true;
			handler.isModal = false;
			_AddMsgHandler(handler);
		}

		/// <summary>
		///反注册消息处理函数 
		/// </summary>
		/// <param name="a_nCmd"></param>
		public void UnRegisterMsgHandler(int a_nCmd)
		{
			_RemoveMsgHandler(a_nCmd);
		}


		#endregion


		/// <summary>
		/// 设置连接成功之后的回调，用于被lua覆盖
		/// </summary>
		/// <param name="a_action"></param>
		[NoToLua]
		public void SetConnectCallback(int a_serverType, Action<int, bool> a_action)
		{
			var socket = _GetSocket(a_serverType);
			if (socket != null)
			{
				if (a_action != null)
				{
					socket.onConnectSuccess = () => 
					{
						if (socket.bModal)
						{
							Singleton<EventSystem>.Get().SendEventImmediate("WaitServerGuiClose", null);
						}
						a_action(a_serverType, true);
					};
					socket.onConnectFail = () => 
					{
						if (socket.bModal)
						{
							Singleton<EventSystem>.Get().SendEventImmediate("WaitServerGuiClose", null);
						}
						a_action(a_serverType, false);
					};
				}
				else
				{
					socket.onConnectSuccess = () =>
					{
						if (socket.bModal)
						{
							Singleton<EventSystem>.Get().SendEventImmediate("WaitServerGuiClose", null);
						}
					};
					socket.onConnectFail = () =>
					{
						if (socket.bModal)
						{
							Singleton<EventSystem>.Get().SendEventImmediate("WaitServerGuiClose", null);
						}
					};
				}
			}
		}



		/// <summary>
		/// 设置断开连接之后的回调，用于被lua覆盖
		/// </summary>
		/// <param name="a_action"></param>
		[NoToLua]
		public void SetDisconnectCallback(int a_serverType, Action<int> a_action)
		{
			var socket = _GetSocket(a_serverType);
			if (socket != null)
			{
				if (a_action != null)
					socket.onDisconnect = () => { a_action(a_serverType); };
				else
					socket.onDisconnect = null;
			}


		}


		/// <summary>
		/// 设置重连成功的回调
		/// </summary>
		/// <param name="a_action"></param>
		[NoToLua]
		public void SetReconnectSuccessCallback(int a_serverType, Action<int> a_action)
		{
			var socket = _GetSocket(a_serverType);
			if (socket != null)
			{
				if (a_action != null)
					socket.onReconnectSuccess = () => { a_action(a_serverType); };
				else
					socket.onReconnectSuccess = null;
			}
		}


		/// <summary>
		/// 设置重连失败的回调
		/// </summary>
		/// <param name="a_action"></param>
		[NoToLua]
		public void SetReconnectFailCallback(int a_serverType, Action<int> a_action)
		{
			var socket = _GetSocket(a_serverType);
			if (socket != null)
			{
				if (a_action != null)
					socket.onReconnectFail = () => { a_action(a_serverType); };
				else
					socket.onReconnectFail = null;
			}
		}

		public void SetConnectCallbackLua(int a_serverType, LuaFunction a_action)
		{
			var socket = _GetSocket(a_serverType);
			if (socket != null)
			{
				if (a_action != null)
				{
					socket.onConnectSuccess = () => 
					{
						if (socket.bModal)
						{
							Singleton<EventSystem>.Get().SendEventImmediate("WaitServerGuiClose", null);
						}
						a_action.Call<int, bool>(a_serverType, true);
					};
					socket.onConnectFail = () =>
					{
						if (socket.bModal)
						{
							Singleton<EventSystem>.Get().SendEventImmediate("WaitServerGuiClose", null);
						}
						a_action.Call<int, bool>(a_serverType, false);
					};
				}
				else
				{
					socket.onConnectSuccess = () =>
					{
						if (socket.bModal)
						{
							Singleton<EventSystem>.Get().SendEventImmediate("WaitServerGuiClose", null);
						}
					};
					socket.onConnectFail = () =>
					{
						if (socket.bModal)
						{
							Singleton<EventSystem>.Get().SendEventImmediate("WaitServerGuiClose", null);
						}
					};
				}
			}
		}


		public void SetDisconnectCallbackLua(int a_serverType, LuaFunction a_action)
		{
			var socket = _GetSocket(a_serverType);
			if (socket != null)
			{
				if (a_action != null)
					socket.onDisconnect = () => { a_action.Call<int>(a_serverType); };
				else
					socket.onDisconnect = null;
			}
		}

		public void SetReconnectSuccessCallbackLua(int a_serverType, LuaFunction a_action)
		{
			var socket = _GetSocket(a_serverType);
			if (socket != null)
			{
				if (a_action != null)
					socket.onReconnectSuccess = () => { a_action.Call<int>(a_serverType); };
				else
					socket.onReconnectSuccess = null;
			}
		}

		public void SetReconnectFailCallbackLua(int a_serverType, LuaFunction a_action)
		{
			var socket = _GetSocket(a_serverType);
			if (socket != null)
			{
				if (a_action != null)
					socket.onReconnectFail = () => { a_action.Call<int>(a_serverType); };
				else
					socket.onReconnectFail = null;
			}
		}

		#region 接口

		public void Tick(float a_fElapsed)
		{
			//循环里面有GetSocket可能修改dictSocket,增加引用对象
			List<Socket> listSocket = ListPool<Socket>.Get();
			listSocket.AddRange(m_dictSocket.Values);
			for (int i = 0; i < listSocket.Count; ++i)
			{
				listSocket[i].Tick(a_fElapsed);
			}
			ListPool<Socket>.Release(listSocket);

			//处理消息监听超时
			List<MessageHandlerBase> listHandler = ListPool<MessageHandlerBase>.Get();
			listHandler.AddRange(m_dictMsgHandlers.Values);
			for (int i = 0; i < listHandler.Count; ++i)
			{
				var handler = listHandler[i];
				if (handler.timeLimit > 0.0f)
				{
					handler.currentWaitTime += a_fElapsed;
					if (handler.currentWaitTime >= handler.timeLimit)
					{
						handler.HandleMessageTimeout();
						if (!handler.keepWait)
						{
							_RemoveMsgHandler(handler.cmd);
						}
					}
				}
			}
			ListPool<MessageHandlerBase>.Release(listHandler);
		}

		#endregion


		#region 实现

		protected void _AddMsgHandler(MessageHandlerBase a_handler)
		{
			m_dictMsgHandlers[a_handler.cmd] = a_handler;
			if (a_handler.isModal)
			{
				Singleton<EventSystem>.Get().SendEventImmediate("WaitServerGuiOpen", null);
			}
		}

		protected void _RemoveMsgHandler(int a_nCmd)
		{
			MessageHandlerBase handler = null;
			m_dictMsgHandlers.TryGetValue(a_nCmd, out handler);
			if (handler != null)
			{
				var ml = handler as MessageHandlerLua;
				if (ml != null)
				{
					m_poolMsgHandlerLua.Release(ml);
				}
				var mn = handler as MessageHandlerNormal;
				if (mn != null)
				{
					m_poolMsgHandlerNormal.Release(mn);
				}

				if (handler.isModal)
				{
					Singleton<EventSystem>.Get().SendEventImmediate("WaitServerGuiClose", null);
					handler.isModal = false;
				}

				m_dictMsgHandlers.Remove(a_nCmd);                
			}
		}



		#endregion

		#region Singleton
		protected override void _Initialize()
		{
			m_dictSocket = new Dictionary<int, Socket>();
			m_poolMsgHandlerNormal = new ObjectPool<MessageHandlerNormal>(null, delegate(MessageHandlerNormal var) { var.Clear(); }, null);
			m_poolMsgHandlerLua = new ObjectPool<MessageHandlerLua>(null, delegate(MessageHandlerLua var) { var.Clear(); }, null);
		}


		protected override void _Clear()
		{
			var iter = m_dictSocket.GetEnumerator();
			while(iter.MoveNext())
			{
				iter.Current.Value.Close();
				Logger.LogEx("net", "关闭socket{0}", iter.Current.Key);
			}
			m_dictSocket.Clear();
			m_dictSocket = null;

			m_poolMsgHandlerNormal.Clear();
			m_poolMsgHandlerLua.Clear();
		}


		#endregion

		#region 工具

		private Socket _GetSocket(int a_serverType)
		{
			Socket socket = null;
			m_dictSocket.TryGetValue(a_serverType, out socket);
			if(socket == null)
			{
				socket = new Socket();
				socket.serverType = a_serverType;
				m_dictSocket[a_serverType] = socket;
			}
			return socket;
		}



		#endregion
	}
}
#endif
