// Stand-in for the game's WebSocket server: sends every message back to its sender.
// The service is at "/", so clients connect to ws://127.0.0.1:PORT/ (or without a path); the
// library matches paths exactly, so other paths are refused.
using System.Net;
using System.Net.Sockets;
using WebSocketSharp;
using WebSocketSharp.Server;

namespace Servers
{
    public class WebSocketEchoServer
    {
        private class Echo : WebSocketBehavior
        {
            protected override void OnMessage(MessageEventArgs a_e)
            {
                if (a_e.IsBinary)
                    Send(a_e.RawData);
                else
                    Send(a_e.Data);
            }
        }

        private int m_nPort;
        private WebSocketServer m_server;

        /// <summary>Port 0 picks a free port at Start; port tells which.</summary>
        public WebSocketEchoServer(int a_nPort)
        {
            m_nPort = a_nPort;
        }

        public int port { get { return m_nPort; } }

        public void Start()
        {
            if (m_nPort == 0)
            {
                // The library refuses port 0, so a free one is found first.
                TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                m_nPort = ((IPEndPoint)probe.LocalEndpoint).Port;
                probe.Stop();
            }
            m_server = new WebSocketServer(IPAddress.Loopback, m_nPort, false);
            m_server.AddWebSocketService<Echo>("/");
            m_server.Start();
        }

        /// <summary>Closes every session, then stops listening.</summary>
        public void Stop()
        {
            if (m_server == null)
                return;
            m_server.Stop();
            m_server = null;
        }
    }
}
