using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using cs;
using lockstep.proto;
using Xunit;

public class LockstepTests
{
    private const int SERVER = 5;
    private const int FRAME_RSP = 1002, LOST_REQ = 1003, LOST_RSP = 1004;

    public LockstepTests()
    {
        TcpTests.AvoidPoolStarvation();
    }

    private static D2FrameSyncManager _StartBattle(TestWorld a_world, int a_nPort, List<string> a_played)
    {
        bool bConnected = false;
        SocketManager sm = Singleton<SocketManager>.Get();
        sm.SetConnectCallback(SERVER, (t, b) => bConnected = b);
        sm.ConnectSocket(SERVER, "127.0.0.1", false, a_nPort);
        Assert.True(a_world.TickUntil(() => bConnected, 5f));
        D2FrameSyncManager fsm = Singleton<D2BattleMain>.Get().frameSyncManager;
        fsm.battleGUID = "battle-1";
        fsm.battleServerType = SERVER;
        fsm.onFramePlay += f =>
        {
            string str = f.frameIdx + "/" + f.frameProgress;
            foreach (FrameCommand c in f.commands)
            {
                FrameCommandData d = c.Serialization();
                str += ":" + d.seat + "," + d.type + "," + d.param1 + "," + d.param2 + "," + d.param3;
            }
            a_played.Add(str);
        };
        Assert.True(Singleton<GameStateManager>.Get().SetCurrentState("Battle"));
        fsm.StartFrame();
        return fsm;
    }

    private static FrameData _Frame(int a_nIdx, int a_nProgress)
    {
        return new FrameData { frameId = a_nIdx, frameSynProcess = a_nProgress };
    }

    private static void _Send(NetworkStream a_stream, int a_nCmd, object a_msg)
    {
        byte[] data = CSPacket.Serialize(a_msg);
        byte[] packet = new byte[5 + data.Length];
        packet[0] = (byte)a_nCmd;
        packet[1] = (byte)(a_nCmd >> 8);
        packet[2] = (byte)data.Length;
        packet[3] = (byte)(data.Length >> 8);
        data.CopyTo(packet, 5);
        a_stream.Write(packet, 0, packet.Length);
    }

    private static SendLostFrameDataToClientReq _ReadLostReq(NetworkStream a_stream)
    {
        a_stream.ReadTimeout = 5000;
        byte[] head = new byte[5];
        a_stream.ReadExactly(head, 0, 5);
        Assert.Equal(LOST_REQ, head[0] | head[1] << 8);
        byte[] data = new byte[head[2] | head[3] << 8];
        a_stream.ReadExactly(data, 0, data.Length);
        return CSPacket.Deserialize<SendLostFrameDataToClientReq>(data, 0, data.Length);
    }

    private static void _PushFrames(NetworkStream a_stream, params FrameData[] a_frames)
    {
        FrameSynchronizationDataRsp rsp = new FrameSynchronizationDataRsp();
        rsp.frameDatas.AddRange(a_frames);
        _Send(a_stream, FRAME_RSP, rsp);
    }

    private static void _SendLost(NetworkStream a_stream, int a_nCode, int a_nStart, int a_nEnd, params FrameData[] a_frames)
    {
        SendLostFrameDataToClientRsp rsp = new SendLostFrameDataToClientRsp { Code = a_nCode, startFrameSynProcess = a_nStart, endFrameSynProcess = a_nEnd };
        rsp.frameDatas.AddRange(a_frames);
        _Send(a_stream, LOST_RSP, rsp);
    }

    [Fact]
    public void SendFrameCommand_ComesBackAsFramePlayedOnTickAndUpdatesScene()
    {
        Servers.TcpGameServer server = new Servers.TcpGameServer(0);
        server.Start();
        try
        {
            using (TestWorld world = new TestWorld())
            {
                List<string> played = new List<string>();
                D2FrameSyncManager fsm = _StartBattle(world, server.port, played);
                D2Scene scene = new D2Scene();
                scene.Init("Main/Battle/Scene/BattleScene.prefab", new Vector3Int(0, 0, 0), new Vector3Int(0, 0, -10));
                scene.parallax.Speed = 1;
                float fX = scene.parallax.transform.localPosition.x;

                FrameCommandData data = new FrameCommandData { seat = 1, type = 2, param1 = 3, param2 = 4, param3 = 5 };
                fsm.SendFrameCommand(Singleton<FrameCommandFactory>.Get().Create(data));
                Assert.True(world.TickUntil(() => played.Count == 1, 5f));
                Assert.Equal("0/0:1,2,3,4,5", played[0]);
                Assert.Equal(fX + 0.066f, scene.parallax.transform.localPosition.x, 4);
                scene.Destroy();

                // After Reconnect the frame pushed meanwhile is recovered and played once.
                fsm.SendFrameCommand(Singleton<FrameCommandFactory>.Get().Create(data));
                System.Threading.Thread.Sleep(200);
                fsm.Reconnect();
                Assert.True(world.TickUntil(() => played.Count == 2, 10f));
                world.TickUntil(() => false, 0.3f);
                Assert.Equal(new[] { "0/0:1,2,3,4,5", "1/1:1,2,3,4,5" }, played);
            }
        }
        finally
        {
            server.Stop();
        }
    }

    [Fact]
    public void ReenterBattle_CachesFrames_MergesLostFrames_CatchesUp_FailureKeepsCache()
    {
        TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        try
        {
            using (TestWorld world = new TestWorld())
            {
                List<string> played = new List<string>();
                List<object> fails = new List<object>();
                Singleton<EventSystem>.Get().AddListener((int)ED2EventID.EID_D2_Net_ReenterBattleFail, e => fails.Add(e.args[0]));
                System.Threading.Tasks.Task<TcpClient> accept = listener.AcceptTcpClientAsync();
                D2FrameSyncManager fsm = _StartBattle(world, ((IPEndPoint)listener.LocalEndpoint).Port, played);
                using (TcpClient client = accept.Result)
                {
                    NetworkStream stream = client.GetStream();
                    _PushFrames(stream, _Frame(0, 10), _Frame(1, 11), _Frame(2, 12));
                    Assert.True(world.TickUntil(() => played.Count == 3, 5f));

                    fsm.ReenterBattle();
                    SendLostFrameDataToClientReq req = _ReadLostReq(stream);
                    Assert.Equal("battle-1", req.uniqueKey);
                    Assert.Equal(12, req.frameSynProcess);
                    // arrive before the answer: cached, not played
                    _PushFrames(stream, _Frame(5, 15), _Frame(3, 13));
                    world.TickUntil(() => false, 0.3f);
                    Assert.Equal(3, played.Count);
                    // frame 3 of the cache is inside 13..14 and dropped, frame 5 is kept; the
                    // offset of 6 frames x 66 ms plays all three at once
                    _SendLost(stream, 0, 13, 14, _Frame(3, 13), _Frame(4, 14));
                    Assert.True(world.TickUntil(() => played.Count > 3, 5f));
                    Assert.Equal(new[] { "3/13", "4/14", "5/15" }, played.GetRange(3, played.Count - 3));

                    // a stale frame does not lower the progress; a failed answer keeps the cache
                    _PushFrames(stream, _Frame(1, 11));
                    world.TickUntil(() => false, 0.3f);
                    fsm.ReenterBattle();
                    Assert.Equal(15, _ReadLostReq(stream).frameSynProcess);
                    _PushFrames(stream, _Frame(6, 16));
                    _SendLost(stream, 7, 0, 0);
                    Assert.True(world.TickUntil(() => fails.Count == 2, 5f));
                    Assert.Equal(new object[] { 0, 7 }, fails);
                    Assert.Equal(6, played.Count);

                    fsm.ReenterBattle();
                    Assert.Equal(15, _ReadLostReq(stream).frameSynProcess);
                    _SendLost(stream, 0, 15, 15);
                    Assert.True(world.TickUntil(() => played.Count == 7, 5f));
                    Assert.Equal("6/16", played[6]);
                }
            }
        }
        finally
        {
            listener.Stop();
        }
    }

    [Fact]
    public void Disconnect_ReconnectsAndAsksForLostFrames_NoTimeOffset()
    {
        TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        try
        {
            using (TestWorld world = new TestWorld())
            {
                List<string> played = new List<string>();
                int nDisconnect = 0;
                Singleton<EventSystem>.Get().AddListener((int)ED2EventID.EID_D2_Net_RequestDisconnect, e => ++nDisconnect);
                System.Threading.Tasks.Task<TcpClient> accept = listener.AcceptTcpClientAsync();
                D2FrameSyncManager fsm = _StartBattle(world, ((IPEndPoint)listener.LocalEndpoint).Port, played);
                using (TcpClient client = accept.Result)
                {
                    _PushFrames(client.GetStream(), _Frame(0, 0));
                    Assert.True(world.TickUntil(() => played.Count == 1, 5f));
                }
                System.Threading.Thread.Sleep(200);
                accept = listener.AcceptTcpClientAsync();
                Assert.True(world.TickUntil(() => nDisconnect == 1 && accept.IsCompleted, 10f));
                using (TcpClient client = accept.Result)
                {
                    NetworkStream stream = client.GetStream();
                    Assert.True(world.TickUntil(() => client.Available > 0, 10f));
                    Assert.Equal(0, _ReadLostReq(stream).frameSynProcess);
                    // with the re-entry offset all 20 would play at once
                    FrameData[] lost = new FrameData[20];
                    for (int i = 0; i < lost.Length; ++i)
                        lost[i] = _Frame(i + 1, i + 1);
                    _SendLost(stream, 0, 1, 20, lost);
                    Assert.True(world.TickUntil(() => played.Count > 1, 5f));
                    Assert.True(played.Count < 5);
                    Assert.True(world.TickUntil(() => played.Count == 21, 5f));
                }
            }
        }
        finally
        {
            listener.Stop();
        }
    }
}
