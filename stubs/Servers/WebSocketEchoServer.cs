// Stand-in for the game's WebSocket server: sends every message back to its sender.
// The service is at "/", so clients connect to ws://127.0.0.1:PORT/; other paths are refused.
// It answers the HTTP upgrade itself and runs the frames through System.Net.WebSockets: the
// WebSocketSharp package's own server calls Delegate.BeginInvoke when a message arrives while a
// session is being opened, which .NET does not support, and then drops the connection.
using System;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Net.WebSockets;
using System.Security.Cryptography;
using System.Text;
using System.Threading;

namespace Servers
{
    public class WebSocketEchoServer : LoopbackServer
    {
        private List<WebSocket> m_listSockets = new List<WebSocket>();

        public WebSocketEchoServer(int a_nPort) : base(a_nPort)
        {
        }

        /// <summary>Sends a close frame to every session where it can, then closes the connections.</summary>
        public override void Stop()
        {
            lock (m_locker)
            {
                foreach (WebSocket socket in m_listSockets)
                {
                    try
                    {
                        socket.CloseOutputAsync(WebSocketCloseStatus.EndpointUnavailable, null, CancellationToken.None).Wait(1000);
                    }
                    catch (Exception) { }
                }
                m_listSockets.Clear();
            }
            base.Stop();
        }

        protected override void _Serve(TcpClient a_client)
        {
            NetworkStream stream = a_client.GetStream();
            if (!_Handshake(stream))
                return;
            WebSocket socket = WebSocket.CreateFromStream(stream, true, null, TimeSpan.FromSeconds(30));
            lock (m_locker)
                m_listSockets.Add(socket);
            try
            {
                _Echo(socket);
            }
            finally
            {
                lock (m_locker)
                    m_listSockets.Remove(socket);
            }
        }

        /// <summary>Reads the upgrade request and answers 101 with the key's accept value, or 404.</summary>
        private static bool _Handshake(NetworkStream a_stream)
        {
            StringBuilder request = new StringBuilder();
            while (!request.ToString().EndsWith("\r\n\r\n", StringComparison.Ordinal))
            {
                int nByte = a_stream.ReadByte();
                if (nByte < 0)
                    return false;
                request.Append((char)nByte);
            }
            string[] lines = request.ToString().Split("\r\n");
            string[] requestLine = lines[0].Split(' ');
            string strKey = null;
            foreach (string line in lines)
            {
                if (line.StartsWith("Sec-WebSocket-Key:", StringComparison.OrdinalIgnoreCase))
                    strKey = line.Substring(line.IndexOf(':') + 1).Trim();
            }
            if (requestLine.Length < 2 || requestLine[1] != "/" || strKey == null)
            {
                byte[] refuse = Encoding.ASCII.GetBytes("HTTP/1.1 404 Not Found\r\nContent-Length: 0\r\n\r\n");
                a_stream.Write(refuse, 0, refuse.Length);
                return false;
            }
            string strAccept = Convert.ToBase64String(SHA1.HashData(Encoding.ASCII.GetBytes(strKey + "258EAFA5-E914-47DA-95CA-C5AB0DC85B11")));
            byte[] answer = Encoding.ASCII.GetBytes("HTTP/1.1 101 Switching Protocols\r\nUpgrade: websocket\r\nConnection: Upgrade\r\nSec-WebSocket-Accept: " + strAccept + "\r\n\r\n");
            a_stream.Write(answer, 0, answer.Length);
            return true;
        }

        private static void _Echo(WebSocket a_socket)
        {
            byte[] buffer = new byte[4096];
            while (true)
            {
                int nCount = 0;
                WebSocketReceiveResult result;
                do
                {
                    if (nCount == buffer.Length)
                        Array.Resize(ref buffer, buffer.Length * 2);
                    result = a_socket.ReceiveAsync(new ArraySegment<byte>(buffer, nCount, buffer.Length - nCount), CancellationToken.None).GetAwaiter().GetResult();
                    nCount += result.Count;
                }
                while (!result.EndOfMessage && result.MessageType != WebSocketMessageType.Close);
                if (result.MessageType == WebSocketMessageType.Close)
                {
                    a_socket.CloseOutputAsync(WebSocketCloseStatus.NormalClosure, null, CancellationToken.None).GetAwaiter().GetResult();
                    return;
                }
                a_socket.SendAsync(new ArraySegment<byte>(buffer, 0, nCount), result.MessageType, true, CancellationToken.None).GetAwaiter().GetResult();
            }
        }
    }
}
