/*
 * Connects the lockstep frame loop to the battle server. Local frame commands are copied into a
 * SendFrameDataReq and sent out, and incoming FrameSynchronizationDataRsp packets become cs.Frame
 * objects that go to the base class through _ReceiveFrames, which also tracks the highest frame
 * progress seen. _OnFrameStart registers the packet handler and socket callbacks, and _OnFrameStop
 * clears them. A disconnect or a ReenterBattle call switches m_state so that incoming frames are
 * parked in m_cacheFrameList. A lost-frame request then carries m_nFrameProgress, and
 * _OnLostFramesReceived merges the reply with the cache, delivers the result and returns m_state
 * to Update.
 */
using System.Collections.Generic;

using lockstep.proto;

using UnityEngine;

using CSPacket = cs.CSPacket;
using Logger = cs.Logger;

public class D2FrameSyncManager : cs.FrameSyncManager
{
    public string battleGUID { get; set; }
    public int battleServerType { get; set; }

    /// <summary>
    /// Highest frameProgress among frames passed to _ReceiveFrames, sent as frameSynProcess in the
    /// lost-frame request; it starts at 0 and only grows.
    /// </summary>
    private int m_nFrameProgress;

    /// <summary>
    /// 断线重连/重新进入战斗时需要暂存的帧
    /// </summary>
    private List<cs.Frame> m_cacheFrameList = new List<cs.Frame>();

    /// <summary>
    /// 重连
    /// </summary>
    public void Reconnect()
    {
        // The state is set before reconnecting, so OnFramesReceived caches every frame that
        // arrives until _OnLostFramesReceived resets it to Update.
        m_state = EState.Reconnect;
        cs.Singleton<cs.SocketManager>.Get().ReconnectSocket(battleServerType);
    }

    /// <summary>
    /// 重新进入战斗（onpause/onresume）
    /// </summary>
    public void ReenterBattle()
    {
        // No socket reconnect happens here and the lost-frame request goes out at once; the
        // ReenterBattle state also selects the time offset set in _OnLostFramesReceived.
        m_state = EState.ReenterBattle;
        _RequestLostFrames();
    }

    /// <summary>
    /// 发送帧命令
    /// </summary>
    /// <param name="a_frameCommand"></param>
    public override void SendFrameCommand(cs.FrameCommand a_frameCommand)
    {
        // 转换成proto ==> 组装proto包 ==> 发送给服务器
        cs.FrameCommandData frameCommandData = a_frameCommand.Serialization();

        int nCmdID = cs.JsonBase.Load().GetCmdID("SendFrameDataReq");

        SendFrameDataReq req = new SendFrameDataReq();
        req.uniqueKey = battleGUID;
        FrameCmdData frameData = new FrameCmdData();
        frameData.Seat = frameCommandData.seat;
        // Milliseconds since startup; _ParseServerFramesData logs the difference from its own
        // clock as the delay of skill commands.
        frameData.sendTime = (long)(Time.realtimeSinceStartup * 1000);
        frameData.Type = frameCommandData.type;
        frameData.Param1 = frameCommandData.param1;
        frameData.Param2 = frameCommandData.param2;
        frameData.Param3 = frameCommandData.param3;
        req.frameCmdData = frameData;

        cs.Singleton<cs.SocketManager>.Get().SendMsg(battleServerType, nCmdID, req);
        cs.Logger.LogEx("frameSync", "玩家{0} 发送帧命令{1} 时间：{2}", frameData.Seat, frameData.Type, Time.realtimeSinceStartup);
    }

    /// <summary>
    /// 收到服务器发送的帧数据包
    /// </summary>
    /// <param name="a_data"></param>
    /// <param name="a_nLength"></param>
    public void OnFramesReceived(int a_serverType, byte[] a_data, int a_nLength)
    {
        // While recovering, frames are not applied; they wait in m_cacheFrameList and are merged
        // with the lost-frame reply.
        if (m_state == EState.Reconnect || m_state == EState.ReenterBattle)
        {
            FrameSynchronizationDataRsp rsp = CSPacket.Deserialize<FrameSynchronizationDataRsp>(a_data, 0, a_nLength);
            _ParseServerFramesData(rsp.frameDatas, m_cacheFrameList);
        }
        else
        {
            // The pooled list goes back to the pool right after _ReceiveFrames returns.
            List<cs.Frame> frames = cs.ListPool<cs.Frame>.Get();

            FrameSynchronizationDataRsp rsp = CSPacket.Deserialize<FrameSynchronizationDataRsp>(a_data, 0, a_nLength);
            _ParseServerFramesData(rsp.frameDatas, frames);

            _ReceiveFrames(frames);
            cs.ListPool<cs.Frame>.Release(frames);
        }
    }

    #region FrameSyncManager
    protected override void _OnFrameStart()
    {
        // The message handler is keyed only by command ID, while the disconnect and reconnect
        // callbacks below are bound to battleServerType.
        cs.Singleton<cs.SocketManager>.Get().RegisterMsgHandler(cs.JsonBase.Load().GetCmdID("FrameSynchronizationDataRsp"), OnFramesReceived);

        cs.Singleton<cs.SocketManager>.Get().SetDisconnectCallback(battleServerType, _OnDisConnected);
        cs.Singleton<cs.SocketManager>.Get().SetReconnectSuccessCallback(battleServerType, _OnReconnectSuccess);
        cs.Singleton<cs.SocketManager>.Get().SetReconnectFailCallback(battleServerType, _OnReconnectFail);
    }

    protected override void _OnFrameStop()
    {
        // Undoes each registration made in _OnFrameStart, with null passed to clear the callbacks.
        cs.Singleton<cs.SocketManager>.Get().UnRegisterMsgHandler(cs.JsonBase.Load().GetCmdID("FrameSynchronizationDataRsp"));

        cs.Singleton<cs.SocketManager>.Get().SetDisconnectCallback(battleServerType, null);
        cs.Singleton<cs.SocketManager>.Get().SetReconnectSuccessCallback(battleServerType, null);
        cs.Singleton<cs.SocketManager>.Get().SetReconnectFailCallback(battleServerType, null);
    }

    /// <summary>
    /// 解析服务器发送的帧数据包
    /// </summary>
    /// <param name="a_serverFrames"></param>
    private void _ParseServerFramesData(List<FrameData> a_serverFrames, List<cs.Frame> a_resultFrames)
    {
        for (int i = 0; i < a_serverFrames.Count; ++i)
        {
            FrameData serverFrame = a_serverFrames[i];
            // Frames come from _GetFrameObj, so the command list is created only when the frame
            // has none.
            cs.Frame clientFrame = _GetFrameObj();
            clientFrame.frameIdx = serverFrame.frameId;
            clientFrame.frameProgress = serverFrame.frameSynProcess;
            if (clientFrame.commands == null)
            {
                clientFrame.commands = new List<cs.FrameCommand>();
            }
            for (int j = 0; j < serverFrame.frameCmdDatas.Count; ++j)
            {
                FrameCmdData serverFrameData = serverFrame.frameCmdDatas[j];
                cs.FrameCommandData cmdData = new cs.FrameCommandData();
                cmdData.seat = serverFrameData.Seat;
                cmdData.sendTime = serverFrameData.sendTime;
                cmdData.type = serverFrameData.Type;
                cmdData.param1 = serverFrameData.Param1;
                cmdData.param2 = serverFrameData.Param2;
                cmdData.param3 = serverFrameData.Param3;
                // The factory turns the flat type and parameter record into a concrete command
                // object.
                cs.FrameCommand frameCommand = cs.Singleton<cs.FrameCommandFactory>.Get().Create(cmdData);
                if (serverFrameData.Type == (int)ED2CommandType.UseActiveSkill)
                {
                    Logger.LogEx("frameSync", "收到玩家{3}操作帧放技能：{0} {1} 延迟：{2}", cmdData.param1, cmdData.param2, (long)(Time.realtimeSinceStartup * 1000) - cmdData.sendTime, serverFrameData.Seat);

                }
                clientFrame.commands.Add(frameCommand);
            }

            a_resultFrames.Add(clientFrame);
        }
    }

    /// <summary>
    /// Returns the largest frameProgress in the list, or -1 when it is empty, so an empty batch
    /// never raises m_nFrameProgress.
    /// </summary>
    private int _CalculateFrameProgress(List<cs.Frame> a_frames)
    {
        int nProgress = -1;

        for (int i = 0; i < a_frames.Count; ++i)
        {
            if (a_frames[i].frameProgress > nProgress)
            {
                nProgress = a_frames[i].frameProgress;
            }
        }

        return nProgress;
    }
    #endregion

    #region 
    private void _OnDisConnected(int a_nServerType)
    {
        // Recovery starts before the disconnect event is raised, so listeners already see the
        // Reconnect state.
        Reconnect();

        cs.Singleton<cs.EventSystem>.Get().SendEventImmediate((int)ED2EventID.EID_D2_Net_RequestDisconnect);
    }

    private void _OnReconnectSuccess(int a_nServerType)
    {
        _RequestLostFrames();
    }

    private void _OnReconnectFail(int a_nServerType)
    {
        cs.Singleton<cs.EventSystem>.Get().SendEventImmediate((int)ED2EventID.EID_D2_Net_ReconnectFail);
    }

    /// <summary>
    /// 请求故障帧
    /// </summary>
    private void _RequestLostFrames()
    {
        int nCmdId = cs.JsonBase.Load().GetCmdID("SendLostFrameDataToClientReq");
        SendLostFrameDataToClientReq req = new SendLostFrameDataToClientReq();
        req.uniqueKey = battleGUID;
        req.frameSynProcess = m_nFrameProgress;
        cs.Singleton<cs.SocketManager>.Get().SendMsg(battleServerType, nCmdId, req);
        cs.Logger.LogEx("common", "发送请求丢失帧数据消息");

        int nRspCmdID = cs.JsonBase.Load().GetCmdID("SendLostFrameDataToClientRsp");
        // The reply is handled by _OnLostFramesReceived, not by the regular frame handler
        // registered in _OnFrameStart.
        cs.Singleton<cs.SocketManager>.Get().WaitMsg(nRspCmdID, _OnLostFramesReceived);

    }

    private void _OnLostFramesReceived(int a_serverType, byte[] a_data, int a_length)
    {
        SendLostFrameDataToClientRsp rsp = CSPacket.Deserialize<SendLostFrameDataToClientRsp>(a_data, 0, a_length);
        // On failure the cache and state are left unchanged and the error code is forwarded with
        // the ReenterBattleFail event.
        if (rsp.Code != (int)ErrorCode.Success)
        {
            cs.Singleton<cs.EventSystem>.Get().SendEventImmediate((int)ED2EventID.EID_D2_Net_ReenterBattleFail, rsp.Code);
            return;
        }
        List<cs.Frame> lostFrames = cs.ListPool<cs.Frame>.Get();
        _ParseServerFramesData(rsp.frameDatas, lostFrames);
        for (int i = 0; i < lostFrames.Count; ++i)
        {
            Logger.LogEx("battleCheck", "丢失帧数据：{0} 进度：{1}", lostFrames[i].frameIdx, lostFrames[i].frameProgress);
        }
        // Cached frames whose progress lies inside the reply's start to end range are dropped as
        // already covered; the rest are appended after the lost frames. Example: range 10..15 with
        // cached progress 14, 15, 16 keeps only 16.
        for (int i = 0; i < m_cacheFrameList.Count; ++i)
        {
            cs.Frame frame = m_cacheFrameList[i];
            if (frame.frameProgress < rsp.startFrameSynProcess
                || frame.frameProgress > rsp.endFrameSynProcess)
            {
                lostFrames.Add(frame);
            }
        }
        m_cacheFrameList.Clear();
        _ReceiveFrames(lostFrames);
        cs.ListPool<cs.Frame>.Release(lostFrames);
        cs.Logger.LogEx("battleCheck", "获取丢失帧数据成功，当前进度：{0} 最大帧的有效帧：{1}", m_nFrameProgress, _GetMaxValidFrameCount());

        // After reentering, the time offset is m_nMaxFrameCount times the server frame step; after
        // a reconnect it is zero.
        if (m_state == EState.ReenterBattle)
        {
            m_nTimeOffset = m_nMaxFrameCount * m_nServerFrameTimeStep;
        }
        else
        {
            m_nTimeOffset = 0;
        }

        // Back to normal handling, so OnFramesReceived delivers frames directly again.
        m_state = EState.Update;
    }
    #endregion

    /// <summary>
    /// Progress is recorded on every delivery path, normal packets and lost-frame recovery alike,
    /// before the base class gets the frames.
    /// </summary>
    protected override void _ReceiveFrames(List<cs.Frame> a_frames)
    {
        int nProgress = _CalculateFrameProgress(a_frames);
        if (nProgress > m_nFrameProgress)
        {
            m_nFrameProgress = nProgress;
        }

        base._ReceiveFrames(a_frames);
    }
}
