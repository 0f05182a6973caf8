/*
 * Defines the protobuf-net wire messages for lockstep frame sync: a request carrying one command
 * (seat, send time, type, three int params) under a unique key, a response listing frames that
 * each hold an id, a sync progress value and their commands, and a request/response pair that asks
 * for frames by progress and gets back a code, the frames and a start and end progress. Every
 * scalar sits in a nullable backing field, so unset reads as the type's default while its
 * ShouldSerialize method, which protobuf-net calls by name, keeps it off the wire; a value set to
 * 0 or "" is still written.
 */
using global::System.Collections.Generic;
using global::ProtoBuf;

namespace lockstep.proto
{
    /// <summary>
    /// Success is the only named value; Code on SendLostFrameDataToClientRsp is a plain int, so
    /// compare it against (int)ErrorCode.Success.
    /// </summary>
    [ProtoContract]
    public enum ErrorCode
    {
        Success = 0,
    }

    [ProtoContract]
    public partial class SendFrameDataReq
    {
        private string __pbn__uniqueKey;
        /// <summary>
        /// Tag numbers, not property names, identify fields on the wire; renumbering any
        /// ProtoMember breaks exchange with peers using the old numbers.
        /// </summary>
        [ProtoMember(1, Name = @"uniqueKey", DataFormat = DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string uniqueKey
        {
            // A null backing field means unset; callers get "" instead of null, and assigning null
            // makes it unset again.
            get { return __pbn__uniqueKey ?? ""; }
            set { __pbn__uniqueKey = value; }
        }
        public bool ShouldSerializeuniqueKey() => __pbn__uniqueKey != null;

        /// <summary>
        /// Has no default, so this is null until assigned or until a received message carries tag
        /// 2.
        /// </summary>
        [ProtoMember(2, Name = @"frameCmdData")]
        public FrameCmdData frameCmdData { get; set; }
    }

    [ProtoContract]
    public partial class FrameCmdData
    {
        private int? __pbn__Seat;
        /// <summary>
        /// TwosComplement is a plain varint: small non-negative seats take one byte, a negative one
        /// takes ten.
        /// </summary>
        [ProtoMember(1, Name = @"seat", DataFormat = DataFormat.TwosComplement)]
        public int Seat
        {
            // Unset reads as 0, the same as seat 0; only ShouldSerializeSeat tells them apart.
            get { return __pbn__Seat ?? default(int); }
            set { __pbn__Seat = value; }
        }
        public bool ShouldSerializeSeat() => __pbn__Seat != null;

        /// <summary>Sender's clock in ms, carried back so the command's delay can be logged.</summary>
        private long? __pbn__sendTime;
        [ProtoMember(2, Name = @"sendTime", DataFormat = DataFormat.TwosComplement)]
        public long sendTime
        {
            get { return __pbn__sendTime ?? default(long); }
            set { __pbn__sendTime = value; }
        }
        public bool ShouldSerializesendTime() => __pbn__sendTime != null;

        private int? __pbn__Type;
        [ProtoMember(3, Name = @"type", DataFormat = DataFormat.TwosComplement)]
        public int Type
        {
            get { return __pbn__Type ?? default(int); }
            set { __pbn__Type = value; }
        }
        public bool ShouldSerializeType() => __pbn__Type != null;

        private int? __pbn__Param1;
        [ProtoMember(4, Name = @"param1", DataFormat = DataFormat.TwosComplement)]
        public int Param1
        {
            get { return __pbn__Param1 ?? default(int); }
            set { __pbn__Param1 = value; }
        }
        public bool ShouldSerializeParam1() => __pbn__Param1 != null;

        private int? __pbn__Param2;
        [ProtoMember(5, Name = @"param2", DataFormat = DataFormat.TwosComplement)]
        public int Param2
        {
            get { return __pbn__Param2 ?? default(int); }
            set { __pbn__Param2 = value; }
        }
        public bool ShouldSerializeParam2() => __pbn__Param2 != null;

        private int? __pbn__Param3;
        [ProtoMember(6, Name = @"param3", DataFormat = DataFormat.TwosComplement)]
        public int Param3
        {
            get { return __pbn__Param3 ?? default(int); }
            set { __pbn__Param3 = value; }
        }
        public bool ShouldSerializeParam3() => __pbn__Param3 != null;
    }

    [ProtoContract]
    public partial class FrameSynchronizationDataRsp
    {
        /// <summary>
        /// Getter-only and created up front, so it is never null; deserializing adds the received
        /// frames to it, and an empty list writes nothing.
        /// </summary>
        [ProtoMember(1, Name = @"frameDatas")]
        public List<FrameData> frameDatas { get; } = new List<FrameData>();
    }

    [ProtoContract]
    public partial class FrameData
    {
        private int? __pbn__frameId;
        [ProtoMember(1, Name = @"frameId", DataFormat = DataFormat.TwosComplement)]
        public int frameId
        {
            // frameId and frameSynProcess are separate fields, so a frame's id need not equal its
            // progress value.
            get { return __pbn__frameId ?? default(int); }
            set { __pbn__frameId = value; }
        }
        public bool ShouldSerializeframeId() => __pbn__frameId != null;

        private int? __pbn__frameSynProcess;
        [ProtoMember(2, Name = @"frameSynProcess", DataFormat = DataFormat.TwosComplement)]
        public int frameSynProcess
        {
            get { return __pbn__frameSynProcess ?? default(int); }
            set { __pbn__frameSynProcess = value; }
        }
        public bool ShouldSerializeframeSynProcess() => __pbn__frameSynProcess != null;

        /// <summary>
        /// Repeated tag 3: commands come back in the order they were added.
        /// </summary>
        [ProtoMember(3, Name = @"frameCmdDatas")]
        public List<FrameCmdData> frameCmdDatas { get; } = new List<FrameCmdData>();
    }

    [ProtoContract]
    public partial class SendLostFrameDataToClientReq
    {
        private string __pbn__uniqueKey;
        [ProtoMember(1, Name = @"uniqueKey", DataFormat = DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string uniqueKey
        {
            get { return __pbn__uniqueKey ?? ""; }
            set { __pbn__uniqueKey = value; }
        }
        public bool ShouldSerializeuniqueKey() => __pbn__uniqueKey != null;

        /// <summary>Highest progress the client has applied; the server answers with the frames after it.</summary>
        private int? __pbn__frameSynProcess;
        [ProtoMember(2, Name = @"frameSynProcess", DataFormat = DataFormat.TwosComplement)]
        public int frameSynProcess
        {
            get { return __pbn__frameSynProcess ?? default(int); }
            set { __pbn__frameSynProcess = value; }
        }
        public bool ShouldSerializeframeSynProcess() => __pbn__frameSynProcess != null;
    }

    [ProtoContract]
    public partial class SendLostFrameDataToClientRsp
    {
        private int? __pbn__Code;
        [ProtoMember(1, Name = @"code", DataFormat = DataFormat.TwosComplement)]
        public int Code
        {
            // Unset reads as 0, which equals ErrorCode.Success, so a response missing this field
            // looks successful.
            get { return __pbn__Code ?? default(int); }
            set { __pbn__Code = value; }
        }
        public bool ShouldSerializeCode() => __pbn__Code != null;

        [ProtoMember(2, Name = @"frameDatas")]
        public List<FrameData> frameDatas { get; } = new List<FrameData>();

        private int? __pbn__startFrameSynProcess;
        [ProtoMember(3, Name = @"startFrameSynProcess", DataFormat = DataFormat.TwosComplement)]
        public int startFrameSynProcess
        {
            // Like every scalar here, an unset start reads as 0, so a zero start and a missing one
            // look alike.
            get { return __pbn__startFrameSynProcess ?? default(int); }
            set { __pbn__startFrameSynProcess = value; }
        }
        public bool ShouldSerializestartFrameSynProcess() => __pbn__startFrameSynProcess != null;

        private int? __pbn__endFrameSynProcess;
        [ProtoMember(4, Name = @"endFrameSynProcess", DataFormat = DataFormat.TwosComplement)]
        public int endFrameSynProcess
        {
            get { return __pbn__endFrameSynProcess ?? default(int); }
            set { __pbn__endFrameSynProcess = value; }
        }
        public bool ShouldSerializeendFrameSynProcess() => __pbn__endFrameSynProcess != null;
    }
}
