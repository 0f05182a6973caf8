/*
 * Describes a request with a command number, role id, soldier id, item id and count as
 * protobuf-net fields 1 to 5. Every value is held in a nullable or reference field so
 * protobuf-net, through the ShouldSerialize methods, writes only what the caller assigned, while
 * the getters give 0 or an empty string for unset values.
 */
using ProtoBuf;

namespace Logic
{
    [ProtoContract()]
    public class SoldierUpgradeReq
    {
        public SoldierUpgradeReq() { }

        private int? __pbn__Cmd;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"cmd", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int Cmd
        {
            get { return __pbn__Cmd ?? default(int); }
            set { __pbn__Cmd = value; }
        }
        public bool ShouldSerializeCmd() { return __pbn__Cmd != null; }
        public void ResetCmd() { __pbn__Cmd = null; }

        private string __pbn__roleId;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"roleId", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue("")]
        public string roleId
        {
            get { return __pbn__roleId ?? ""; }
            set { __pbn__roleId = value; }
        }
        public bool ShouldSerializeroleId() { return __pbn__roleId != null; }
        public void ResetroleId() { __pbn__roleId = null; }

        private string __pbn__soldierId;
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"soldierId", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue("")]
        public string soldierId
        {
            get { return __pbn__soldierId ?? ""; }
            set { __pbn__soldierId = value; }
        }
        public bool ShouldSerializesoldierId() { return __pbn__soldierId != null; }
        public void ResetsoldierId() { __pbn__soldierId = null; }

        private int? __pbn__itemId;
        /// <summary>
        /// TwosComplement writes the int as a plain varint, so a negative item id or count costs
        /// ten bytes on the wire while small positive values take one or two.
        /// </summary>
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"itemId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int itemId
        {
            get { return __pbn__itemId ?? default(int); }
            set { __pbn__itemId = value; }
        }
        public bool ShouldSerializeitemId() { return __pbn__itemId != null; }
        public void ResetitemId() { __pbn__itemId = null; }

        /// <summary>
        /// ShouldSerializeCount reports a count explicitly set to 0 as present, since presence
        /// follows the nullable field and not the value; ResetCount is the way to drop it.
        /// </summary>
        private int? __pbn__Count;
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"count", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int Count
        {
            get { return __pbn__Count ?? default(int); }
            set { __pbn__Count = value; }
        }
        public bool ShouldSerializeCount() { return __pbn__Count != null; }
        public void ResetCount() { __pbn__Count = null; }
    }
}
