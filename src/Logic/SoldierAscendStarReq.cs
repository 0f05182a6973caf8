/*
 * Describes a request message with a command number, a role id and a soldier id, sent through
 * protobuf-net as fields 1 to 3. Each value lives in a nullable or reference field, protobuf-net
 * calls the ShouldSerialize methods so only assigned fields are written, and the Reset methods
 * return a field to absent.
 */
using ProtoBuf;

namespace Logic
{
    [ProtoContract()]
    public class SoldierAscendStarReq
    {
        public SoldierAscendStarReq() { }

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
        /// <summary>
        /// Assigning null through the setter clears presence just like ResetroleId, and the getter
        /// then returns an empty string.
        /// </summary>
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
    }
}
