using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using cs;
using LuaInterface;
using Xunit;

public class TcpTests
{
    private const int SERVER = 1;

    public TcpTests()
    {
        AvoidPoolStarvation();
    }

    /// <summary>
    /// Socket completions run on the thread pool, and the test thread blocks one of its threads
    /// while ticking; on a 2-core machine a completion could then wait ~0.5 s for a new thread
    /// while game time runs on.
    /// </summary>
    internal static void AvoidPoolStarvation()
    {
        System.Threading.ThreadPool.SetMinThreads(8, 8);
    }

    internal static LuaFunction LoadLua(TestWorld a_world, string a_strName, string a_strCode)
    {
        Directory.CreateDirectory(a_world.dataPath);
        string strPath = Path.Combine(a_world.dataPath, a_strName + ".lua");
        File.WriteAllText(strPath, a_strCode);
        LuaState lua = Singleton<LuaManager>.Get().luaState;
        lua.DoFile(strPath);
        return lua.GetFunction(a_strName);
    }

    internal static object LuaGlobal(string a_strName)
    {
        return Singleton<LuaManager>.Get().luaState.GetTable("_G")[a_strName];
    }

    private static void _Connect(TestWorld a_world, int a_nPort)
    {
        bool? bConnected = null;
        SocketManager sm = Singleton<SocketManager>.Get();
        sm.SetConnectCallback(SERVER, (t, b) => bConnected = b);
        sm.ConnectSocket(SERVER, "127.0.0.1", false, a_nPort);
        Assert.True(a_world.TickUntil(() => bConnected != null, 5f));
        Assert.True(bConnected);
    }

    [Fact]
    public void SendMsg_EchoReachesCSharpAndLuaHandlers()
    {
        Servers.TcpGameServer server = new Servers.TcpGameServer(0);
        server.Start();
        try
        {
            using (TestWorld world = new TestWorld())
            {
                _Connect(world, server.port);
                SocketManager sm = Singleton<SocketManager>.Get();
                Shop.GoodsBuyReq got = null;
                sm.RegisterMsgHandler(2001, (c, d, n) => got = CSPacket.Deserialize<Shop.GoodsBuyReq>(d, 0, n));
                sm.SendMsg(SERVER, 2001, new Shop.GoodsBuyReq { Cmd = 2001, roleId = "r1", goodsId = 7 });
                Assert.True(world.TickUntil(() => got != null, 5f));
                Assert.Equal("r1", got.roleId);
                Assert.Equal(7, got.goodsId);

                LuaFunction onMsg = LoadLua(world, "OnTcpMsg", "function OnTcpMsg(cmd, buf) tcpCmd = cmd; tcpLen = #buf end");
                sm.RegisterMsgHandler(2002, onMsg);
                CSNetData.data = new byte[] { 1, 2, 3 };
                sm.SendLuaMessage(SERVER, 2002);
                Assert.True(world.TickUntil(() => LuaGlobal("tcpCmd") != null, 5f));
                Assert.Equal(2002.0, LuaGlobal("tcpCmd"));
                Assert.Equal(3.0, LuaGlobal("tcpLen"));
            }
        }
        finally
        {
            server.Stop();
        }
    }

    [Fact]
    public void WaitMsg_FiresOnceThenRemoved_TimeoutFiresWhenNothingComes()
    {
        Servers.TcpGameServer server = new Servers.TcpGameServer(0);
        server.Start();
        try
        {
            using (TestWorld world = new TestWorld())
            {
                _Connect(world, server.port);
                SocketManager sm = Singleton<SocketManager>.Get();
                int nReceived = 0, nTimeout = 0;
                sm.WaitMsg(3001, (c, d, n) => ++nReceived, 5f, c => ++nTimeout);
                sm.SendMsg(SERVER, 3001, new Logic.Cmd { cmd = 1 });
                sm.SendMsg(SERVER, 3001, new Logic.Cmd { cmd = 2 });
                world.TickUntil(() => false, 1f);
                Assert.Equal(1, nReceived);
                Assert.Equal(0, nTimeout);

                int nTimeoutCmd = 0;
                sm.WaitMsg(3002, (c, d, n) => ++nReceived, 0.5f, c => nTimeoutCmd = c);
                Assert.True(world.TickUntil(() => nTimeoutCmd != 0, 5f));
                Assert.Equal(3002, nTimeoutCmd);
                sm.SendMsg(SERVER, 3002, new Logic.Cmd { cmd = 3 });
                world.TickUntil(() => false, 0.5f);
                Assert.Equal(1, nReceived);
            }
        }
        finally
        {
            server.Stop();
        }
    }

    [Fact]
    public void Receive_SplitAndMergedMessagesArriveWhole()
    {
        TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        try
        {
            using (TestWorld world = new TestWorld())
            {
                SocketManager sm = Singleton<SocketManager>.Get();
                var got = new System.Collections.Generic.List<string>();
                Action<int, byte[], int> onMsg = (c, d, n) => got.Add(c + ":" + BitConverter.ToString(d, 0, n));
                sm.RegisterMsgHandler(0x0102, onMsg);
                sm.RegisterMsgHandler(0x0203, onMsg);
                sm.ConnectSocket(SERVER, "127.0.0.1", false, ((IPEndPoint)listener.LocalEndpoint).Port);
                using (TcpClient client = listener.AcceptTcpClient())
                {
                    NetworkStream stream = client.GetStream();
                    byte[] big = new byte[1500];
                    for (int i = 0; i < big.Length; ++i)
                        big[i] = (byte)i;
                    // 1500 bytes: more than one 1 KB read; written in two parts with a pause.
                    stream.Write(new byte[] { 0x02, 0x01, 0xDC, 0x05, 0x00 }, 0, 5);
                    stream.Write(big, 0, 700);
                    stream.Flush();
                    world.TickUntil(() => false, 0.3f);
                    stream.Write(big, 700, 800);
                    Assert.True(world.TickUntil(() => got.Count == 1, 5f));
                    Assert.Equal("258:" + BitConverter.ToString(big), got[0]);

                    // two messages in one write, the second's header cut after 3 bytes
                    stream.Write(new byte[] { 0x03, 0x02, 0x02, 0x00, 0x00, 0xAA, 0xBB, 0x02, 0x01, 0x01 }, 0, 10);
                    world.TickUntil(() => got.Count == 2, 5f);
                    stream.Write(new byte[] { 0x00, 0x00, 0xCC }, 0, 3);
                    Assert.True(world.TickUntil(() => got.Count == 3, 5f));
                    Assert.Equal("515:AA-BB", got[1]);
                    Assert.Equal("258:CC", got[2]);
                }
            }
        }
        finally
        {
            listener.Stop();
        }
    }

    [Fact]
    public void ServerStop_Disconnects_ReconnectTriesThreeTimesThenSucceedsWhenServerBack()
    {
        Servers.TcpGameServer server = new Servers.TcpGameServer(0);
        server.Start();
        int nPort = server.port;
        try
        {
            using (TestWorld world = new TestWorld())
            {
                _Connect(world, nPort);
                SocketManager sm = Singleton<SocketManager>.Get();
                int nDisconnect = 0, nFail = 0, nSuccess = 0;
                sm.SetDisconnectCallback(SERVER, t => ++nDisconnect);
                sm.SetReconnectFailCallback(SERVER, t => ++nFail);
                sm.SetReconnectSuccessCallback(SERVER, t => ++nSuccess);
                server.Stop();
                Assert.True(world.TickUntil(() => nDisconnect == 1, 5f));

                float fStart = UnityEngine.Time.time;
                sm.ReconnectSocket(SERVER);
                Assert.True(world.TickUntil(() => nFail == 1, 15f));
                float fTook = UnityEngine.Time.time - fStart;
                Assert.InRange(fTook, 3.9f, 5f);

                sm.ReconnectSocket(SERVER);
                world.TickUntil(() => UnityEngine.Time.time - fStart > fTook + 1f, 15f);
                server = new Servers.TcpGameServer(nPort);
                server.Start();
                Assert.True(world.TickUntil(() => nSuccess == 1, 15f));
                Assert.Equal(1, nFail);

                Logic.Cmd got = null;
                sm.RegisterMsgHandler(2001, (c, d, n) => got = CSPacket.Deserialize<Logic.Cmd>(d, 0, n));
                sm.SendMsg(SERVER, 2001, new Logic.Cmd { cmd = 9 });
                Assert.True(world.TickUntil(() => got != null, 5f));
                Assert.Equal(9, got.cmd);
                Assert.Equal(1, nDisconnect);
            }
        }
        finally
        {
            server.Stop();
        }
    }

    [Fact]
    public void ConnectSocket_EmptyAddressOrZeroPort_LogsErrorAndConnectsNothing()
    {
        TextWriter oldError = Console.Error;
        StringWriter error = new StringWriter();
        Console.SetError(error);
        try
        {
            using (TestWorld world = new TestWorld())
            {
                SocketManager sm = Singleton<SocketManager>.Get();
                sm.ConnectSocket(SERVER, "", false, 1234);
                sm.ConnectSocket(SERVER + 1, "127.0.0.1", false, 0);
                sm.SendMsg(SERVER, 1, new Logic.Cmd());
                sm.SendMsg(SERVER + 1, 1, new Logic.Cmd());
            }
        }
        finally
        {
            Console.SetError(oldError);
        }
        string[] lines = error.ToString().Split('\n', StringSplitOptions.RemoveEmptyEntries);
        Assert.Equal(2, Array.FindAll(lines, l => l.Contains("socket的地址或端口无效")).Length);
        Assert.Equal(2, Array.FindAll(lines, l => l.Contains("不存在")).Length);
    }
}
