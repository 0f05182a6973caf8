// Stand-in for the game's TCP game server. It speaks the 5-byte header protocol of cs.Socket
// (2 bytes cmd, 3 bytes payload length, little-endian, then the payload) and the lockstep messages.
// Frames are kept per battle (the request's uniqueKey), each battle numbering its own from 0.
// SendFrameDataReq pushes to its sender a FrameSynchronizationDataRsp with the battle's next frame
// carrying the command; SendLostFrameDataToClientReq is answered with the battle's frames pushed
// after the given progress; any other message is echoed back with its cmd.
using System;
using System.Collections.Generic;
using System.Net.Sockets;
using lockstep.proto;

namespace Servers
{
    public class TcpGameServer : LoopbackServer
    {
        /// <summary>Every frame pushed so far per battle's uniqueKey, in frameId order.</summary>
        private Dictionary<string, List<FrameData>> m_dictFrames = new Dictionary<string, List<FrameData>>();
        private int m_nCmdFrameReq;
        private int m_nCmdFrameRsp;
        private int m_nCmdLostReq;
        private int m_nCmdLostRsp;

        public TcpGameServer(int a_nPort) : base(a_nPort)
        {
        }

        public override void Start()
        {
            // The command table is read here, on the caller's thread.
            cs.JsonBase cmds = cs.JsonBase.Load();
            m_nCmdFrameReq = cmds.GetCmdID("SendFrameDataReq");
            m_nCmdFrameRsp = cmds.GetCmdID("FrameSynchronizationDataRsp");
            m_nCmdLostReq = cmds.GetCmdID("SendLostFrameDataToClientReq");
            m_nCmdLostRsp = cmds.GetCmdID("SendLostFrameDataToClientRsp");
            base.Start();
        }

        protected override void _Serve(TcpClient a_client)
        {
            byte[] data = new byte[4096];
            int nCount = 0;
            NetworkStream stream = a_client.GetStream();
            while (true)
            {
                if (nCount == data.Length)
                    Array.Resize(ref data, data.Length * 2);
                int nRead = stream.Read(data, nCount, data.Length - nCount);
                if (nRead <= 0)
                    break;
                nCount += nRead;
                // Whole messages are handled; a partial one (or a lone stray byte) stays for the next read.
                int nStart = 0;
                while (nCount - nStart >= 5)
                {
                    int nCmd = data[nStart] | data[nStart + 1] << 8;
                    int nLength = data[nStart + 2] | data[nStart + 3] << 8 | data[nStart + 4] << 16;
                    if (nCount - nStart - 5 < nLength)
                        break;
                    _HandleMsg(stream, nCmd, data, nStart + 5, nLength);
                    nStart += 5 + nLength;
                }
                Buffer.BlockCopy(data, nStart, data, 0, nCount - nStart);
                nCount -= nStart;
            }
        }

        private void _HandleMsg(NetworkStream a_stream, int a_nCmd, byte[] a_data, int a_nStart, int a_nLength)
        {
            if (a_nCmd == m_nCmdFrameReq)
            {
                SendFrameDataReq req = cs.CSPacket.Deserialize<SendFrameDataReq>(a_data, a_nStart, a_nLength);
                FrameSynchronizationDataRsp rsp = new FrameSynchronizationDataRsp();
                lock (m_locker)
                {
                    if (!m_dictFrames.TryGetValue(req.uniqueKey, out List<FrameData> listFrames))
                        m_dictFrames[req.uniqueKey] = listFrames = new List<FrameData>();
                    FrameData frame = new FrameData();
                    frame.frameId = listFrames.Count;
                    frame.frameSynProcess = frame.frameId;
                    if (req.frameCmdData != null)
                        frame.frameCmdDatas.Add(req.frameCmdData);
                    listFrames.Add(frame);
                    rsp.frameDatas.Add(frame);
                }
                _Send(a_stream, m_nCmdFrameRsp, cs.CSPacket.Serialize(rsp));
            }
            else if (a_nCmd == m_nCmdLostReq)
            {
                SendLostFrameDataToClientReq req = cs.CSPacket.Deserialize<SendLostFrameDataToClientReq>(a_data, a_nStart, a_nLength);
                SendLostFrameDataToClientRsp rsp = new SendLostFrameDataToClientRsp();
                rsp.Code = (int)ErrorCode.Success;
                lock (m_locker)
                {
                    m_dictFrames.TryGetValue(req.uniqueKey, out List<FrameData> listFrames);
                    for (int i = 0; listFrames != null && i < listFrames.Count; ++i)
                    {
                        if (listFrames[i].frameSynProcess > req.frameSynProcess)
                            rsp.frameDatas.Add(listFrames[i]);
                    }
                }
                bool bAny = rsp.frameDatas.Count > 0;
                rsp.startFrameSynProcess = bAny ? rsp.frameDatas[0].frameSynProcess : req.frameSynProcess;
                rsp.endFrameSynProcess = bAny ? rsp.frameDatas[rsp.frameDatas.Count - 1].frameSynProcess : req.frameSynProcess;
                _Send(a_stream, m_nCmdLostRsp, cs.CSPacket.Serialize(rsp));
            }
            else
            {
                byte[] payload = new byte[a_nLength];
                Buffer.BlockCopy(a_data, a_nStart, payload, 0, a_nLength);
                _Send(a_stream, a_nCmd, payload);
            }
        }

        private static void _Send(NetworkStream a_stream, int a_nCmd, byte[] a_payload)
        {
            int nLength = a_payload == null ? 0 : a_payload.Length;
            byte[] packet = new byte[5 + nLength];
            packet[0] = (byte)a_nCmd;
            packet[1] = (byte)(a_nCmd >> 8);
            packet[2] = (byte)nLength;
            packet[3] = (byte)(nLength >> 8);
            packet[4] = (byte)(nLength >> 16);
            if (nLength > 0)
                Buffer.BlockCopy(a_payload, 0, packet, 5, nLength);
            a_stream.Write(packet, 0, packet.Length);
        }
    }
}
