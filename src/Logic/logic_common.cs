/*
 * Declares data contracts that protobuf-net turns into protocol-buffer bytes and reads back. Each
 * scalar member pairs a nullable backing field with a non-nullable property, so a value that was
 * never set reads as 0 or "" while still being known to be absent. The serializer calls each
 * ShouldSerialize method by naming convention to decide whether to write that member, and Reset
 * returns it to absent. Presence, not the value, therefore decides what goes on the wire. The
 * classes do not refer to each other, and each one stands alone as a message.
 */
using global::System;
using global::System.Collections.Generic;
using global::ProtoBuf;
using chat.proto;
namespace Logic
{

    [global::ProtoBuf.ProtoContract]
    public partial class Cmd
    {
        /// <summary>
        /// Null means the field was never assigned or was missing from the decoded bytes. Any
        /// assignment marks it present, including 0.
        /// </summary>
        private int? __pbn__cmd;
        /// <summary>
        /// TwosComplement writes the int as a plain varint: 5 takes one byte, while -1 is
        /// sign-extended to 64 bits and takes ten. IsRequired = false matches the default, so a
        /// missing field decodes without error.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"cmd", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int cmd
        {
            // An unset field reads as 0, so callers cannot tell absence from a real 0 without
            // calling ShouldSerializecmd.
            get { return __pbn__cmd ?? default(int); }
            set { __pbn__cmd = value; }
        }
        /// <summary>
        /// A false result skips member 1 entirely. After Resetcmd nothing is emitted, but after cmd
        /// = 0 the zero is written.
        /// </summary>
        public bool ShouldSerializecmd() => __pbn__cmd != null;
        public void Resetcmd() => __pbn__cmd = null;
    }

    [global::ProtoBuf.ProtoContract]
    public partial class CommonRsp
    {
        /// <summary>
        /// Uses the same presence scheme as Cmd. A CommonRsp whose code was never set encodes to
        /// zero bytes and decodes back with Code reading 0.
        /// </summary>
        private int? __pbn__Code;
        [global::ProtoBuf.ProtoMember(1, Name = @"code", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int Code
        {
            get { return __pbn__Code ?? default(int); }
            set { __pbn__Code = value; }
        }
        public bool ShouldSerializeCode() => __pbn__Code != null;
        public void ResetCode() => __pbn__Code = null;
    }

    [global::ProtoBuf.ProtoContract]
    public partial class BuffInfo
    {
        private int? __pbn__Id;
        [global::ProtoBuf.ProtoMember(1, Name = @"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int Id
        {
            get { return __pbn__Id ?? default(int); }
            set { __pbn__Id = value; }
        }
        public bool ShouldSerializeId() => __pbn__Id != null;
        public void ResetId() => __pbn__Id = null;

        /// <summary>
        /// Id is field 1 and Time is field 2. The numbers, not the property names, tie these
        /// members to the encoded bytes, so renaming a property is harmless but renumbering breaks
        /// decoding of existing data.
        /// </summary>
        private int? __pbn__Time;
        [global::ProtoBuf.ProtoMember(2, Name = @"time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int Time
        {
            get { return __pbn__Time ?? default(int); }
            set { __pbn__Time = value; }
        }
        public bool ShouldSerializeTime() => __pbn__Time != null;
        public void ResetTime() => __pbn__Time = null;
    }

    [global::ProtoBuf.ProtoContract]
    public partial class Soldier
    {
        private int? __pbn__Exp;
        [global::ProtoBuf.ProtoMember(1, Name = @"exp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int Exp
        {
            get { return __pbn__Exp ?? default(int); }
            set { __pbn__Exp = value; }
        }
        public bool ShouldSerializeExp() => __pbn__Exp != null;
        public void ResetExp() => __pbn__Exp = null;

        /// <summary>
        /// A string field is absent only while null. The getter masks null as "", so after
        /// assigning "" the property reads the same as when unset, yet ShouldSerializesoldierId
        /// returns true.
        /// </summary>
        private string __pbn__soldierId;
        [global::ProtoBuf.ProtoMember(2, Name = @"soldierId", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string soldierId
        {
            get { return __pbn__soldierId ?? ""; }
            set { __pbn__soldierId = value; }
        }
        public bool ShouldSerializesoldierId() => __pbn__soldierId != null;
        public void ResetsoldierId() => __pbn__soldierId = null;

        /// <summary>
        /// configSoldierId is a separate int from the string soldierId (field 2), and the two are
        /// not linked or checked against each other here.
        /// </summary>
        private int? __pbn__configSoldierId;
        [global::ProtoBuf.ProtoMember(3, Name = @"configSoldierId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int configSoldierId
        {
            get { return __pbn__configSoldierId ?? default(int); }
            set { __pbn__configSoldierId = value; }
        }
        public bool ShouldSerializeconfigSoldierId() => __pbn__configSoldierId != null;
        public void ResetconfigSoldierId() => __pbn__configSoldierId = null;

        private int? __pbn__soldierLv;
        [global::ProtoBuf.ProtoMember(4, Name = @"soldierLv", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int soldierLv
        {
            get { return __pbn__soldierLv ?? default(int); }
            set { __pbn__soldierLv = value; }
        }
        public bool ShouldSerializesoldierLv() => __pbn__soldierLv != null;
        public void ResetsoldierLv() => __pbn__soldierLv = null;

        /// <summary>
        /// No range check exists here. Any int, including negative values or values above 100, is
        /// stored and encoded exactly as given.
        /// </summary>
        private int? __pbn__hpPercent;
        [global::ProtoBuf.ProtoMember(5, Name = @"hpPercent", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int hpPercent
        {
            get { return __pbn__hpPercent ?? default(int); }
            set { __pbn__hpPercent = value; }
        }
        public bool ShouldSerializehpPercent() => __pbn__hpPercent != null;
        public void ResethpPercent() => __pbn__hpPercent = null;
    }

    [global::ProtoBuf.ProtoContract]
    public partial class ItemInfo
    {
        /// <summary>
        /// Count is field 1 and itemId is field 2, both varints. chat.proto.Item uses the same
        /// numbers and formats, so bytes written from one type decode into the other.
        /// </summary>
        private int? __pbn__Count;
        [global::ProtoBuf.ProtoMember(1, Name = @"count", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int Count
        {
            get { return __pbn__Count ?? default(int); }
            set { __pbn__Count = value; }
        }
        public bool ShouldSerializeCount() => __pbn__Count != null;
        public void ResetCount() => __pbn__Count = null;

        private int? __pbn__itemId;
        [global::ProtoBuf.ProtoMember(2, Name = @"itemId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int itemId
        {
            get { return __pbn__itemId ?? default(int); }
            set { __pbn__itemId = value; }
        }
        public bool ShouldSerializeitemId() => __pbn__itemId != null;
        public void ResetitemId() => __pbn__itemId = null;
    }

    [global::ProtoBuf.ProtoContract]
    public partial class SlotInfo
    {
        /// <summary>
        /// slotId and stratumIndex both read 0 when unset. A decoded slot missing either field
        /// therefore looks like slot 0 or index 0 unless ShouldSerializeslotId or
        /// ShouldSerializestratumIndex is checked.
        /// </summary>
        private int? __pbn__slotId;
        [global::ProtoBuf.ProtoMember(1, Name = @"slotId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int slotId
        {
            get { return __pbn__slotId ?? default(int); }
            set { __pbn__slotId = value; }
        }
        public bool ShouldSerializeslotId() => __pbn__slotId != null;
        public void ResetslotId() => __pbn__slotId = null;

        private int? __pbn__stratumIndex;
        [global::ProtoBuf.ProtoMember(2, Name = @"stratumIndex", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int stratumIndex
        {
            get { return __pbn__stratumIndex ?? default(int); }
            set { __pbn__stratumIndex = value; }
        }
        public bool ShouldSerializestratumIndex() => __pbn__stratumIndex != null;
        public void ResetstratumIndex() => __pbn__stratumIndex = null;
    }
}
