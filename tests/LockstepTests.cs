/*
 * Tests D2FrameSyncManager's lockstep frames over TCP. _StartBattle connects, enters the Battle
 * state and starts frame sync. It logs each played frame as "frameIdx/frameProgress", followed by
 * every command's seat, type and params. Most tests use _WithScriptedServer, where the test
 * accepts the client's connection itself and writes packets in the client's framing. That framing
 * is a 5-byte header (command and body length, each two little-endian bytes, then a zero byte)
 * followed by the CSPacket body. Frames are pushed as 1002 and lost-frame answers as 1004, and the
 * client's lost-frame request is read as 1003.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using cs;
using lockstep.proto;
using Xunit;

public class LockstepTests
{
    /// <summary>
    /// The server type is used both for the connection and for the manager.
    /// </summary>
    private const int SERVER = 5;
    /// <summary>
    /// Filled by onFramePlay; xUnit creates a new instance per test, so each test starts with an
    /// empty list.
    /// </summary>
    private List<string> m_listPlayed = new List<string>();

    public LockstepTests() { TcpTests.AvoidPoolStarvation(); }

    private D2FrameSyncManager _StartBattle(TestWorld a_world, int a_nPort)
    {
        TcpTests.Connect(a_world, SERVER, a_nPort);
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
            m_listPlayed.Add(str);
        };
        Assert.True(Singleton<GameStateManager>.Get().SetCurrentState("Battle"));
        fsm.StartFrame();
        return fsm;
    }

    /// <summary>The test plays the server: it reads the client's requests and writes answers.</summary>
    private void _WithScriptedServer(Action<TestWorld, D2FrameSyncManager, Func<TcpClient>> a_test)
    {
        TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        try
        {
            using (TestWorld world = new TestWorld())
            {
                // Accept starts before the client connects, so the connection is waiting when the
                // test asks for it.
                var accept = listener.AcceptTcpClientAsync();
                D2FrameSyncManager fsm = _StartBattle(world, ((IPEndPoint)listener.LocalEndpoint).Port);
                a_test(world, fsm, () =>
                {
                    // Ticks until a connection is accepted, then re-arms the accept so a reconnect
                    // can be taken by calling again.
                    Assert.True(world.TickUntil(() => accept.IsCompleted, 10f));
                    TcpClient client = accept.Result;
                    accept = listener.AcceptTcpClientAsync();
                    return client;
                });
            }
        }
        finally
        {
            listener.Stop();
        }
    }

    private static FrameData[] _Frames(int[] a_idxProgress)
    {
        // Pairs come flat: {0, 10, 1, 11} becomes frame 0 with progress 10 and frame 1 with
        // progress 11.
        return Enumerable.Range(0, a_idxProgress.Length / 2).Select(i => new FrameData { frameId = a_idxProgress[2 * i], frameSynProcess = a_idxProgress[2 * i + 1] }).ToArray();
    }

    private static void _Send(TcpClient a_client, int a_nCmd, object a_msg)
    {
        byte[] data = CSPacket.Serialize(a_msg);
        a_client.GetStream().Write(new byte[] { (byte)a_nCmd, (byte)(a_nCmd >> 8), (byte)data.Length, (byte)(data.Length >> 8), 0 });
        a_client.GetStream().Write(data);
    }

    private static void _PushFrames(TcpClient a_client, params int[] a_idxProgress)
    {
        FrameSynchronizationDataRsp rsp = new FrameSynchronizationDataRsp();
        rsp.frameDatas.AddRange(_Frames(a_idxProgress));
        _Send(a_client, 1002, rsp);
    }

    private static void _SendLost(TcpClient a_client, int a_nCode, int a_nStart, int a_nEnd, params int[] a_idxProgress)
    {
        SendLostFrameDataToClientRsp rsp = new SendLostFrameDataToClientRsp { Code = a_nCode, startFrameSynProcess = a_nStart, endFrameSynProcess = a_nEnd };
        rsp.frameDatas.AddRange(_Frames(a_idxProgress));
        _Send(a_client, 1004, rsp);
    }

    private static SendLostFrameDataToClientReq _ReadLostReq(TestWorld a_world, TcpClient a_client)
    {
        Assert.True(a_world.TickUntil(() => a_client.Available > 0, 10f));
        byte[] head = new byte[5];
        a_client.GetStream().ReadExactly(head, 0, 5);
        // The request must be command 1003; the body length is read from header bytes 2 and 3.
        Assert.Equal(1003, head[0] | head[1] << 8);
        byte[] data = new byte[head[2] | head[3] << 8];
        a_client.GetStream().ReadExactly(data, 0, data.Length);
        return CSPacket.Deserialize<SendLostFrameDataToClientReq>(data, 0, data.Length);
    }

    [Fact]
    public void SendFrameCommand_ComesBackAsFramePlayedOnTickAndUpdatesScene() => TcpTests.WithTcpServer((world, server) =>
    {
        D2FrameSyncManager fsm = _StartBattle(world, server.port);
        D2Scene scene = new D2Scene();
        scene.Init("Main/Battle/Scene/BattleScene.prefab", new Vector3Int(0, 0, 0), new Vector3Int(0, 0, -10));
        scene.parallax.Speed = 1;
        float fX = scene.parallax.transform.localPosition.x;

        // All five command fields come back unchanged in the first played frame, "0/0:1,2,3,4,5".
        FrameCommandData data = new FrameCommandData { seat = 1, type = 2, param1 = 3, param2 = 4, param3 = 5 };
        fsm.SendFrameCommand(Singleton<FrameCommandFactory>.Get().Create(data));
        Assert.True(world.TickUntil(() => m_listPlayed.Count == 1));
        Assert.Equal("0/0:1,2,3,4,5", m_listPlayed[0]);
        // One 66 ms frame at speed 1 moves the parallax by 0.066.
        Assert.Equal(fX + 0.066f, scene.parallax.transform.localPosition.x, 4);
        scene.Destroy();

        // the frame pushed around a Reconnect is recovered and played once
        fsm.SendFrameCommand(Singleton<FrameCommandFactory>.Get().Create(data));
        // Sleeping 200 ms before Reconnect gives the command time to reach the server; the further
        // 0.3 s of ticks shows the frame is not played twice.
        System.Threading.Thread.Sleep(200);
        fsm.Reconnect();
        Assert.True(world.TickUntil(() => m_listPlayed.Count == 2, 10f));
        world.TickUntil(() => false, 0.3f);
        Assert.Equal(new[] { "0/0:1,2,3,4,5", "1/1:1,2,3,4,5" }, m_listPlayed);
    });

    [Fact]
    public void ReenterBattle_CachesFrames_MergesLostFrames_CatchesUp_FailureKeepsCache() => _WithScriptedServer((world, fsm, accept) =>
    {
        List<object> codes = new List<object>();
        Singleton<EventSystem>.Get().AddListener((int)ED2EventID.EID_D2_Net_ReenterBattleFail, e => codes.Add(e.args[0]));
        using (TcpClient client = accept())
        {
            // Three frames with progress 10 to 12 are played before re-entry.
            _PushFrames(client, 0, 10, 1, 11, 2, 12);
            Assert.True(world.TickUntil(() => m_listPlayed.Count == 3));

            fsm.ReenterBattle();
            SendLostFrameDataToClientReq req = _ReadLostReq(world, client);
            Assert.Equal("battle-1", req.uniqueKey);
            // The request carries the battle key and the highest progress played so far, 12.
            Assert.Equal(12, req.frameSynProcess);
            _PushFrames(client, 5, 15, 3, 13);
            world.TickUntil(() => false, 0.3f);
            // During re-entry, pushed frames 5 and 3 are cached rather than played.
            Assert.Equal(3, m_listPlayed.Count);
            // cached 3 lies in 13..14 and is dropped, cached 5 is kept; the offset of
            // 6 frames x 66 ms plays all three in one tick
            _SendLost(client, 0, 13, 14, 3, 13, 4, 14);
            Assert.True(world.TickUntil(() => m_listPlayed.Count > 3));
            Assert.Equal(new[] { "3/13", "4/14", "5/15" }, m_listPlayed.GetRange(3, m_listPlayed.Count - 3));

            // a stale frame does not lower the progress; a failed answer keeps the cache
            _PushFrames(client, 1, 11);
            world.TickUntil(() => false, 0.3f);
            fsm.ReenterBattle();
            Assert.Equal(15, _ReadLostReq(world, client).frameSynProcess);
            _PushFrames(client, 6, 16);
            // A non-zero code fails the re-entry: the failure event carries 7, frame 6 stays
            // cached and the count stays at 6.
            _SendLost(client, 7, 0, 0);
            Assert.True(world.TickUntil(() => codes.Count > 0));
            // the successful recovery above raised no failure event
            Assert.Equal(new object[] { 7 }, codes);
            Assert.Equal(6, m_listPlayed.Count);

            fsm.ReenterBattle();
            Assert.Equal(15, _ReadLostReq(world, client).frameSynProcess);
            // An empty successful answer for 15..15 releases the cached frame 6, played as "6/16".
            _SendLost(client, 0, 15, 15);
            Assert.True(world.TickUntil(() => m_listPlayed.Count == 7));
            Assert.Equal("6/16", m_listPlayed[6]);
        }
    });

    [Fact]
    public void Disconnect_ReconnectsAndAsksForLostFrames_NoTimeOffset() => _WithScriptedServer((world, fsm, accept) =>
    {
        int nDisconnect = 0;
        Singleton<EventSystem>.Get().AddListener((int)ED2EventID.EID_D2_Net_RequestDisconnect, e => ++nDisconnect);
        using (TcpClient client = accept())
        {
            // Leaving this using block closes the server side, which the client sees as a
            // disconnect.
            _PushFrames(client, 0, 0);
            Assert.True(world.TickUntil(() => m_listPlayed.Count == 1));
        }
        // Gives the client time to notice the close before the next accept.
        System.Threading.Thread.Sleep(200);
        using (TcpClient client = accept())
        {
            // The disconnect raised one RequestDisconnect event, and the reconnected client asks
            // from progress 0.
            Assert.Equal(1, nDisconnect);
            Assert.Equal(0, _ReadLostReq(world, client).frameSynProcess);
            // with the re-entry offset all 20 would play at once
            _SendLost(client, 0, 1, 20, Enumerable.Range(2, 40).Select(i => i / 2).ToArray());
            Assert.True(world.TickUntil(() => m_listPlayed.Count > 1));
            Assert.True(m_listPlayed.Count < 5);
            // After a reconnect the frames play a few per tick: fewer than 5 at first, all 20
            // later, for 21 in total.
            Assert.True(world.TickUntil(() => m_listPlayed.Count == 21));
        }
    });
}
