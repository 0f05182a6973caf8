// Stand-in for the game's servers: the listening part both server stand-ins share. It accepts
// connections on 127.0.0.1 only and serves each on its own thread until the client or Stop closes it.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace Servers
{
    public abstract class LoopbackServer
    {
        protected object m_locker = new object();
        private int m_nPort;
        private TcpListener m_listener;
        private List<TcpClient> m_listClients = new List<TcpClient>();

        /// <summary>Port 0 picks a free port at Start; port tells which.</summary>
        protected LoopbackServer(int a_nPort)
        {
            m_nPort = a_nPort;
        }

        public int port { get { return m_nPort; } }

        public virtual void Start()
        {
            m_listener = new TcpListener(IPAddress.Loopback, m_nPort);
            m_listener.Start();
            m_nPort = ((IPEndPoint)m_listener.LocalEndpoint).Port;
            Thread accept = new Thread(_AcceptLoop);
            accept.IsBackground = true;
            accept.Start(m_listener);
        }

        /// <summary>Stops listening and closes every client connection.</summary>
        public virtual void Stop()
        {
            lock (m_locker)
            {
                if (m_listener != null)
                    m_listener.Stop();
                m_listener = null;
                for (int i = 0; i < m_listClients.Count; ++i)
                    m_listClients[i].Close();
                m_listClients.Clear();
            }
        }

        /// <summary>Serves one client until it closes; exceptions end the session.</summary>
        protected abstract void _Serve(TcpClient a_client);

        private void _AcceptLoop(object a_listener)
        {
            TcpListener listener = (TcpListener)a_listener;
            try
            {
                while (true)
                {
                    TcpClient client = listener.AcceptTcpClient();
                    lock (m_locker)
                    {
                        if (m_listener != listener)
                        {
                            client.Close();
                            return;
                        }
                        m_listClients.Add(client);
                    }
                    Thread session = new Thread(_Session);
                    session.IsBackground = true;
                    session.Start(client);
                }
            }
            catch (SocketException) { }
            catch (ObjectDisposedException) { }
            catch (InvalidOperationException) { }
        }

        private void _Session(object a_client)
        {
            TcpClient client = (TcpClient)a_client;
            try
            {
                _Serve(client);
            }
            catch (Exception) { }
            lock (m_locker)
                m_listClients.Remove(client);
            client.Close();
        }
    }
}
