/*
 * Describes a purchase request with a command number, role id, goods type and goods id as
 * protobuf-net fields 1 to 4. Each value is stored in a nullable or reference field, the matching
 * ShouldSerialize method lets protobuf-net skip fields never assigned, and the Reset method makes
 * a field absent again.
 */
using ProtoBuf;

namespace Shop
{
    [ProtoContract()]
    public class GoodsBuyReq
    {
        public GoodsBuyReq() { }

        private int? __pbn__Cmd;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"cmd", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int Cmd
        {
            get { return __pbn__Cmd ?? default(int); }
            set { __pbn__Cmd = value; }
        }
        public bool ShouldSerializeCmd() { return __pbn__Cmd != null; }
        public void ResetCmd() { __pbn__Cmd = null; }

        /// <summary>
        /// The tag numbers in these attributes fix the wire layout; changing one breaks decoding
        /// with any peer using the old numbers.
        /// </summary>
        private string __pbn__roleId;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"roleId", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue("")]
        public string roleId
        {
            get { return __pbn__roleId ?? ""; }
            set { __pbn__roleId = value; }
        }
        public bool ShouldSerializeroleId() { return __pbn__roleId != null; }
        public void ResetroleId() { __pbn__roleId = null; }

        /// <summary>
        /// goodsType and goodsId read as 0 when unset, so code reading only the getter cannot tell
        /// a missing id from id 0.
        /// </summary>
        private int? __pbn__goodsType;
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"goodsType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int goodsType
        {
            get { return __pbn__goodsType ?? default(int); }
            set { __pbn__goodsType = value; }
        }
        public bool ShouldSerializegoodsType() { return __pbn__goodsType != null; }
        public void ResetgoodsType() { __pbn__goodsType = null; }

        private int? __pbn__goodsId;
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"goodsId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int goodsId
        {
            get { return __pbn__goodsId ?? default(int); }
            set { __pbn__goodsId = value; }
        }
        public bool ShouldSerializegoodsId() { return __pbn__goodsId != null; }
        public void ResetgoodsId() { __pbn__goodsId = null; }
    }
}
