/*
 * Exercises SocketManager over real loopback TCP. It covers connecting, sending through C# and
 * Lua, one-shot waits with timeouts, and framing of split, merged and large messages. It also
 * covers reconnecting after the server goes away and rejecting bad addresses. Most tests run
 * inside WithTcpServer, which starts a Servers.TcpGameServer on a free port around a fresh
 * TestWorld. The framing test uses a bare TcpListener to write and read raw bytes. Game time only
 * moves through TestWorld ticks, so every wait is a TickUntil with a limit.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using cs;
using LuaInterface;
using Xunit;

public class TcpTests
{
    /// <summary>
    /// Socket type id used for the connections here; the bad-address test also uses SERVER + 1.
    /// </summary>
    private const int SERVER = 1;

    // Socket completions run on the thread pool, which the ticking test thread holds one thread of;
    // on 2 cores a completion could wait ~0.5 s for a new thread while game time runs on.
    public TcpTests() { AvoidPoolStarvation(); }
    /// <summary>
    /// Raises the minimum of both worker and I/O completion threads to 8, so the pool creates them
    /// without its usual delay.
    /// </summary>
    internal static void AvoidPoolStarvation() { System.Threading.ThreadPool.SetMinThreads(8, 8); }

    /// <summary>
    /// Runs the code from a file named after a_strName and returns the global function of that
    /// name, so the code must define it.
    /// </summary>
    internal static LuaFunction LoadLua(TestWorld a_world, string a_strName, string a_strCode)
    {
        Directory.CreateDirectory(a_world.dataPath);
        string strPath = Path.Combine(a_world.dataPath, a_strName + ".lua");
        File.WriteAllText(strPath, a_strCode);
        Singleton<LuaManager>.Get().luaState.DoFile(strPath);
        return Singleton<LuaManager>.Get().luaState.GetFunction(a_strName);
    }

    internal static LuaTable LuaG() { return Singleton<LuaManager>.Get().luaState.GetTable("_G"); }

    internal static void Connect(TestWorld a_world, int a_nType, int a_nPort)
    {
        bool? bConnected = null;
        // The callback is set before connecting so the result cannot be missed; null means no
        // result yet.
        Singleton<SocketManager>.Get().SetConnectCallback(a_nType, (t, b) => bConnected = b);
        Singleton<SocketManager>.Get().ConnectSocket(a_nType, "127.0.0.1", false, a_nPort);
        Assert.True(a_world.TickUntil(() => bConnected != null));
        Assert.True(bConnected);
    }

    internal static void WithTcpServer(Action<TestWorld, Servers.TcpGameServer> a_test)
    {
        // Port 0 lets the system pick a free port, which is read back later through server.port.
        Servers.TcpGameServer server = new Servers.TcpGameServer(0);
        server.Start();
        try
        {
            using (TestWorld world = new TestWorld())
                a_test(world, server);
        }
        finally
        {
            // The server is stopped even when the test or the TestWorld disposal throws.
            server.Stop();
        }
    }

    [Fact]
    public void SendMsg_EchoReachesCSharpAndLuaHandlers() => WithTcpServer((world, server) =>
    {
        Connect(world, SERVER, server.port);
        SocketManager sm = Singleton<SocketManager>.Get();
        Shop.GoodsBuyReq got = null;
        // The test server sends each message back, so this handler receives the request just sent.
        sm.RegisterMsgHandler(2001, (c, d, n) => got = CSPacket.Deserialize<Shop.GoodsBuyReq>(d, 0, n));
        sm.SendMsg(SERVER, 2001, new Shop.GoodsBuyReq { Cmd = 2001, roleId = "r1", goodsId = 7 });
        Assert.True(world.TickUntil(() => got != null));
        Assert.Equal("r1", got.roleId);
        Assert.Equal(7, got.goodsId);

        sm.RegisterMsgHandler(2002, LoadLua(world, "OnTcpMsg", "function OnTcpMsg(cmd, buf) tcpCmd = cmd; tcpLen = #buf end\n"
            + "waitSelf = setmetatable({}, { __gc = function() waitSelfFreed = true end })\n"
            + "function FreeWaitSelf() waitSelf = nil; collectgarbage(); collectgarbage() end"));
        // SendLuaMessage takes its payload from CSNetData.data, here three bytes, so #buf is 3.
        CSNetData.data = new byte[] { 1, 2, 3 };
        sm.SendLuaMessage(SERVER, 2002);
        Assert.True(world.TickUntil(() => LuaG()["tcpCmd"] != null));
        Assert.Equal(2002.0, LuaG()["tcpCmd"]);
        Assert.Equal(3.0, LuaG()["tcpLen"]);

        // a pooled Lua handler taken again lets go of the timeout callback and self of its last use
        LuaState lua = Singleton<LuaManager>.Get().luaState;
        // Waits once for 2003 with a 5 s timeout, the Lua FreeWaitSelf as timeout callback and the
        // table waitSelf as self.
        sm.WaitMsg(2003, lua.GetFunction("OnTcpMsg"), null, 5f, lua.GetFunction("FreeWaitSelf"), lua.GetTable("waitSelf"));
        sm.SendLuaMessage(SERVER, 2003);
        Assert.True(world.TickUntil(() => (double)LuaG()["tcpCmd"] == 2003.0));
        // Registering a handler again takes the pooled handler used for 2003, which must drop that
        // wait's callback and self.
        sm.RegisterMsgHandler(2004, lua.GetFunction("OnTcpMsg"));
        lua.GetFunction("FreeWaitSelf").Call();
        // __gc runs only once no reference to the table remains, C# ones included, so the flag
        // shows the pooled handler let go.
        Assert.Equal(true, LuaG()["waitSelfFreed"]);
    });

    [Fact]
    public void ConnectSocket_AgainOnConnectedSocket_KeepsTheStreamInStep() => WithTcpServer((world, server) =>
    {
        Connect(world, SERVER, server.port);
        SocketManager sm = Singleton<SocketManager>.Get();
        // A second connect on an open socket; the send after it must still arrive as one whole
        // message.
        sm.ConnectSocket(SERVER, "127.0.0.1", false, server.port);
        Shop.GoodsBuyReq got = null;
        sm.RegisterMsgHandler(2001, (c, d, n) => got = CSPacket.Deserialize<Shop.GoodsBuyReq>(d, 0, n));
        sm.SendMsg(SERVER, 2001, new Shop.GoodsBuyReq { Cmd = 2001, roleId = "r2", goodsId = 8 });
        Assert.True(world.TickUntil(() => got != null, 3f));
        Assert.Equal("r2", got.roleId);
    });

    [Fact]
    public void WaitMsg_FiresOnceThenRemoved_TimeoutFiresWhenNothingComes() => WithTcpServer((world, server) =>
    {
        Connect(world, SERVER, server.port);
        SocketManager sm = Singleton<SocketManager>.Get();
        int nReceived = 0, nTimeout = 0;
        // The handler is registered for a single 3001, and the 5 s timeout must not fire once it
        // has.
        sm.WaitMsg(3001, (c, d, n) => ++nReceived, 5f, c => ++nTimeout);
        sm.SendMsg(SERVER, 3001, new Logic.Cmd { cmd = 1 });
        sm.SendMsg(SERVER, 3001, new Logic.Cmd { cmd = 2 });
        // Waits a full second of game time with no stop condition, so both echoes have had time to
        // arrive; only the first is handled.
        world.TickUntil(() => false, 1f);
        Assert.Equal(1, nReceived);
        Assert.Equal(0, nTimeout);

        // This wait gets no reply and times out after 0.5 s; the timeout callback receives the
        // command id.
        sm.WaitMsg(3002, (c, d, n) => ++nReceived, 0.5f, c => nTimeout = c);
        Assert.True(world.TickUntil(() => nTimeout != 0));
        Assert.Equal(3002, nTimeout);
        sm.SendMsg(SERVER, 3002, new Logic.Cmd { cmd = 3 });
        world.TickUntil(() => false, 0.5f);
        // The reply sent after the timeout is not handled, since the wait was removed.
        Assert.Equal(1, nReceived);
    });

    [Fact]
    public void Receive_SplitAndMergedMessagesArriveWhole_LargeSendsBackToBackLeaveWhole()
    {
        TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        try
        {
            using (TestWorld world = new TestWorld())
            {
                List<string> got = new List<string>();
                // Records each message as its command and hex payload, e.g. "515:AA-BB".
                Action<int, byte[], int> onMsg = (c, d, n) => got.Add(c + ":" + BitConverter.ToString(d, 0, n));
                Singleton<SocketManager>.Get().RegisterMsgHandler(0x0102, onMsg);
                Singleton<SocketManager>.Get().RegisterMsgHandler(0x0203, onMsg);
                // Connect is issued before AcceptTcpClient, which blocks until the connection
                // arrives.
                Singleton<SocketManager>.Get().ConnectSocket(SERVER, "127.0.0.1", false, ((IPEndPoint)listener.LocalEndpoint).Port);
                using (TcpClient client = listener.AcceptTcpClient())
                {
                    NetworkStream stream = client.GetStream();
                    // two messages in one write, the second cut inside its header, then a payload cut
                    stream.Write(new byte[] { 0x03, 0x02, 0x02, 0x00, 0x00, 0xAA, 0xBB, 0x02, 0x01, 0x03 }, 0, 10);
                    Assert.True(world.TickUntil(() => got.Count == 1));
                    stream.Write(new byte[] { 0x00, 0x00, 0xCC }, 0, 3);
                    // Pauses so the partial payload CC is received on its own before DD EE
                    // completes it.
                    world.TickUntil(() => false, 0.3f);
                    stream.Write(new byte[] { 0xDD, 0xEE }, 0, 2);
                    Assert.True(world.TickUntil(() => got.Count == 2));
                    Assert.Equal(new[] { "515:AA-BB", "258:CC-DD-EE" }, got);

                    // the second send starts while the peer has not yet read the first
                    for (byte b = 1; b <= 2; ++b)
                    {
                        // 4 << 20 = 4194304 bytes, each holding the value b.
                        CSNetData.data = Enumerable.Repeat(b, 4 << 20).ToArray();
                        Singleton<SocketManager>.Get().SendLuaMessage(SERVER, 0x0300 + b);
                    }
                    for (byte b = 1; b <= 2; ++b)
                    {
                        byte[] head = new byte[5], data = new byte[4 << 20];
                        stream.ReadExactly(head, 0, 5);
                        stream.ReadExactly(data, 0, data.Length);
                        // Command 0x0300 + b gives the bytes b, 3; the length 4194304 = 0x400000
                        // gives 00 00 40.
                        Assert.Equal(new byte[] { b, 3, 0, 0, 0x40 }, head);
                        Assert.True(data.All(x => x == b));
                    }
                }
            }
        }
        finally
        {
            listener.Stop();
        }
    }

    [Fact]
    public void ServerStop_Disconnects_ReconnectTriesThreeTimesThenSucceedsWhenServerBack() => WithTcpServer((world, server) =>
    {
        Connect(world, SERVER, server.port);
        SocketManager sm = Singleton<SocketManager>.Get();
        int nDisconnect = 0, nFail = 0, nSuccess = 0;
        sm.SetDisconnectCallback(SERVER, t => ++nDisconnect);
        sm.SetReconnectFailCallback(SERVER, t => ++nFail);
        sm.SetReconnectSuccessCallback(SERVER, t => ++nSuccess);
        server.Stop();
        Assert.True(world.TickUntil(() => nDisconnect == 1));

        // tries at 0, 2 and 4 s
        float fStart = UnityEngine.Time.time;
        sm.ReconnectSocket(SERVER);
        sm.Tick(0.01f);
        // The fail callback comes once, after the third try.
        Assert.True(world.TickUntil(() => nFail == 1, 15f));
        // Measured in game time from the first try; the window brackets the last try at 4 s.
        Assert.InRange(UnityEngine.Time.time - fStart, 3.9f, 5f);

        fStart = UnityEngine.Time.time;
        sm.ReconnectSocket(SERVER);
        world.TickUntil(() => UnityEngine.Time.time - fStart > 1f, 15f);
        // A new server on the same port comes up about 1 s into the second round of tries.
        Servers.TcpGameServer again = new Servers.TcpGameServer(server.port);
        again.Start();
        try
        {
            Assert.True(world.TickUntil(() => nSuccess == 1, 15f));
            world.TickUntil(() => false, 0.5f);
            // The extra half second shows nothing more fires: one fail, one success and still one
            // disconnect.
            Assert.Equal(new[] { 1, 1, 1 }, new[] { nFail, nSuccess, nDisconnect });
        }
        finally
        {
            again.Stop();
        }
    });

    [Fact]
    public void ConnectSocket_UnparsableAddress_ReportsConnectFailure()
    {
        using (TestWorld world = new TestWorld())
        {
            bool? bConnected = null;
            Singleton<SocketManager>.Get().SetConnectCallback(SERVER, (t, b) => bConnected = b);
            Singleton<SocketManager>.Get().ConnectSocket(SERVER, "not-an-address", false, 1234);
            // An address that cannot be parsed is reported through the connect callback as false,
            // not thrown.
            Assert.True(world.TickUntil(() => bConnected != null, 2f));
            Assert.False(bConnected);
        }
    }

    [Fact]
    public void ConnectSocket_EmptyAddressOrZeroPort_LogsErrorAndConnectsNothing()
    {
        TextWriter oldError = Console.Error;
        StringWriter error = new StringWriter();
        using (TestWorld world = new TestWorld())
        {
            Console.SetError(error);
            // The empty address and the zero port are rejected, one call for each socket type.
            Singleton<SocketManager>.Get().ConnectSocket(SERVER, "", false, 1234);
            Singleton<SocketManager>.Get().ConnectSocket(SERVER + 1, "127.0.0.1", false, 0);
            // Sending on both unconnected types logs a second kind of error, one per send.
            Singleton<SocketManager>.Get().SendMsg(SERVER, 1, new Logic.Cmd());
            Singleton<SocketManager>.Get().SendMsg(SERVER + 1, 1, new Logic.Cmd());
            // Standard error is set back before the TestWorld is disposed, so later output is not
            // captured.
            Console.SetError(oldError);
        }
        string[] lines = error.ToString().Split('\n');
        // Each expected text must appear on exactly two lines, one for each call that produces it.
        Assert.Equal(2, lines.Count(l => l.Contains("socket的地址或端口无效")));
        Assert.Equal(2, lines.Count(l => l.Contains("服务器类型")));
    }
}
