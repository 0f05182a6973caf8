#if USE_CSTRING
using CString = System.String;
#endif

#if USE_CSTRING

using System;
using System.Net.Sockets;
using UnityEngine;

namespace cs
{
	public class SocketMessage
	{
		/// <summary>
		/// 协议号
		/// </summary>
		public int cmd;

		/// <summary>
		/// 数据
		/// </summary>
		public DynamicBuffer data = new DynamicBuffer();
        
    }
}
#endif
