/*
 * Exercises the CSWebSocket singleton against a local echo server inside a TestWorld: each test
 * sends packets, ticks the world and checks what the registered listeners receive. The tests
 * expect echoes to reach listeners only during Tick, so they poll with TickUntil instead of
 * waiting on threads. Each test gets a fresh world and server from _WithServer, which disposes the
 * world before it stops the server.
 */
using System;
using System.Collections.Generic;
using System.IO;
using cs;
using LuaInterface;
using Xunit;

public class WebSocketTests
{
    public WebSocketTests() { TcpTests.AvoidPoolStarvation(); }

    private static void _WithServer(Action<TestWorld, CSWebSocket, Servers.WebSocketEchoServer> a_test)
    {
        // Port 0 is passed, and the port the server reports after Start is used for the URL; the
        // reconnect test restarts the server on that same port.
        Servers.WebSocketEchoServer server = new Servers.WebSocketEchoServer(0);
        server.Start();
        try
        {
            // The world is disposed inside the try, so the client shuts down before the server
            // stops, even when the test throws.
            using (TestWorld world = new TestWorld())
            {
                Singleton<CSWebSocket>.Get().Connect("ws://127.0.0.1:" + server.port + "/");
                a_test(world, Singleton<CSWebSocket>.Get(), server);
            }
        }
        finally
        {
            server.Stop();
        }
    }

    [Fact]
    public void Send_EchoGoesToNativeThenLuaListenerOnTick() => _WithServer((world, ws, server) =>
    {
        LuaTable g = TcpTests.LuaG();
        Shop.GoodsBuyReq got = null;
        // Both listeners share cmd 2001: the native one sets nativeDone and the Lua one reads it,
        // so wsAfterNative is true only if listeners run in the order they were added.
        ws.AddListener(2001, d => { got = CSPacket.Deserialize<Shop.GoodsBuyReq>(d, 0, d.Length); g["nativeDone"] = true; });
        ws.AddListener(2001, TcpTests.LoadLua(world, "OnWsMsg", "function OnWsMsg(ack) wsCmd = ack.Cmd; wsLen = #ack.data; wsAfterNative = nativeDone end"));
        Shop.GoodsBuyReq req = new Shop.GoodsBuyReq { Cmd = 2001, roleId = "r1", goodsId = 3 };
        ws.Send(req);
        Assert.True(world.TickUntil(() => got != null));
        Assert.Equal("r1", got.roleId);
        Assert.Equal(3, got.goodsId);
        // Lua numbers come back as double, so the cmd and the data length are compared as doubles.
        Assert.Equal(2001.0, g["wsCmd"]);
        Assert.Equal((double)CSPacket.Serialize(req).Length, g["wsLen"]);
        Assert.Equal(true, g["wsAfterNative"]);
    });

    [Fact]
    public void UnlistenedDropped_RemoveUnknownLogs_SendLuaMessageSendsNetData() => _WithServer((world, ws, server) =>
    {
        List<string> got = new List<string>();
        ws.AddListener(2003, d => got.Add("2003:" + Convert.ToBase64String(d)));
        ws.AddListener(2004, d => got.Add("2004"));
        // Cmd 2002 has no listener and is dropped, so waiting for a single entry confirms that
        // only the 2004 echo was delivered.
        ws.Send(new Logic.Cmd { cmd = 2002 });
        ws.Send(new Logic.Cmd { cmd = 2004 });
        Assert.True(world.TickUntil(() => got.Count == 1));

        ws.RemoveListener(2004);
        TextWriter oldError = Console.Error;
        StringWriter error = new StringWriter();
        Console.SetError(error);
        // This second removal of 2004 finds no listener and is expected to write its message to
        // Console.Error, which is captured here and then restored.
        ws.RemoveListener(2004);
        Console.SetError(oldError);
        Assert.Contains("不存在cmd=2004的监听", error.ToString());

        ws.Send(new Logic.Cmd { cmd = 2004 });
        CSNetData.data = CSPacket.Serialize(new Shop.GoodsBuyReq { Cmd = 2003, goodsId = 8 });
        ws.SendLuaMessage();
        Assert.True(world.TickUntil(() => got.Count == 2));
        // Another 0.3 s of ticks gives the late 2004 echo time to arrive; its listener was
        // removed, so the list must stay at two entries.
        world.TickUntil(() => false, 0.3f);
        Assert.Equal(new[] { "2004", "2003:" + Convert.ToBase64String(CSNetData.data) }, got);
    });

    [Fact]
    public void ManyMessages_ArrivingWhileTicking_AllReachTheListener() => _WithServer((world, ws, server) =>
    {
        int nGot = 0;
        ws.AddListener(2001, d => ++nGot);
        // A tick every 20 sends (at i = 0, 20, 40 …, 150 in all) dispatches while later echoes are
        // still arriving.
        for (int i = 0; i < 3000; ++i)
        {
            ws.Send(new Logic.Cmd { cmd = 2001 });
            if (i % 20 == 0)
                world.Tick();
        }
        // The result is not asserted, so the Equal below reports the actual count on failure.
        world.TickUntil(() => nGot == 3000, 10f);
        Assert.Equal(3000, nGot);
    });

    [Fact]
    public void ServerStop_DisconnectOnceOnTick_ReconnectFailsThenSucceedsWhenServerBack() => _WithServer((world, ws, server) =>
    {
        int nDisconnect = 0, nFail = 0, nSuccess = 0;
        ws.onDisconnect.AddListener(() => ++nDisconnect);
        ws.onReconnectFail.AddListener(() => ++nFail);
        ws.onReconnectSuccess.AddListener(() => ++nSuccess);
        server.Stop();
        // Real time passes with no tick, so a count of zero shows the disconnect event is raised
        // only on Tick.
        System.Threading.Thread.Sleep(300);
        Assert.Equal(0, nDisconnect);
        world.Tick();
        Assert.Equal(1, nDisconnect);

        // tries at 0.1, 0.6 and 1.1 s
        float fStart = UnityEngine.Time.time;
        ws.Reconnect();
        Assert.True(world.TickUntil(() => nFail == 1, 15f));
        Assert.InRange(UnityEngine.Time.time - fStart, 1.1f, 1.3f);

        fStart = UnityEngine.Time.time;
        ws.Reconnect();
        // Waiting 0.3 s of game time lets the 0.1 s attempt fail while the server is down, so
        // success must come from a later try.
        world.TickUntil(() => UnityEngine.Time.time - fStart > 0.3f, 15f);
        server = new Servers.WebSocketEchoServer(server.port);
        server.Start();
        try
        {
            Assert.True(world.TickUntil(() => nSuccess == 1, 15f));
            Logic.Cmd got = null;
            ws.AddListener(2001, d => got = CSPacket.Deserialize<Logic.Cmd>(d, 0, d.Length));
            ws.Send(new Logic.Cmd { cmd = 2001 });
            Assert.True(world.TickUntil(() => got != null));
            // The failed reconnect attempts are expected not to raise onDisconnect again, so each
            // counter stays at one.
            Assert.Equal(new[] { 1, 1, 1 }, new[] { nFail, nSuccess, nDisconnect });
        }
        finally
        {
            server.Stop();
        }
    });
}
