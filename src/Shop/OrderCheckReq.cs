/*
 * Defines protobuf-net messages for checking orders and reporting failed purchases. PurchaseInfo
 * carries a product id, transaction id and receipt; OrderCheckReq sends one PurchaseInfo with a
 * command and role id, while AddOrderCheckReq sends a list of them. OrderCheckRsp returns a result
 * code and a nested OrderStatus, which holds a product id, a status, a list of Logic ItemInfo and
 * two further integers. PurchaseFailReq sends a product id and reason code, and PurchaseFailRsp
 * holds a result code. Scalars sit in nullable fields so unset ones are skipped on write.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace Shop
{
    /// <summary>
    /// Used as a single nested message in OrderCheckReq and as repeated entries in
    /// AddOrderCheckReq, so a change to its fields or tags affects both.
    /// </summary>
    [ProtoContract()]
    public class PurchaseInfo
    {
        public PurchaseInfo() { }

        private int? __pbn__productId;
        /// <summary>
        /// productId sits in its own nullable field, so a product id of 0 that was assigned is
        /// still reported present by ShouldSerializeproductId.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"productId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int productId
        {
            get { return __pbn__productId ?? default(int); }
            set { __pbn__productId = value; }
        }
        public bool ShouldSerializeproductId() { return __pbn__productId != null; }
        public void ResetproductId() { __pbn__productId = null; }

        /// <summary>
        /// transactionId and Receipt read as an empty string when unset or when null is assigned,
        /// and only non-null values are reported present to protobuf-net.
        /// </summary>
        private string __pbn__transactionId;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"transactionId", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue("")]
        public string transactionId
        {
            get { return __pbn__transactionId ?? ""; }
            set { __pbn__transactionId = value; }
        }
        public bool ShouldSerializetransactionId() { return __pbn__transactionId != null; }
        public void ResettransactionId() { __pbn__transactionId = null; }

        private string __pbn__Receipt;
        /// <summary>
        /// Receipt is field 3 and, like every protobuf string, travels as length-delimited UTF-8
        /// bytes.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"receipt", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue("")]
        public string Receipt
        {
            get { return __pbn__Receipt ?? ""; }
            set { __pbn__Receipt = value; }
        }
        public bool ShouldSerializeReceipt() { return __pbn__Receipt != null; }
        public void ResetReceipt() { __pbn__Receipt = null; }
    }

    /// <summary>
    /// Besides cmd and roleId it carries a single nested PurchaseInfo, which is null and not sent
    /// until assigned.
    /// </summary>
    [ProtoContract()]
    public class OrderCheckReq
    {
        public OrderCheckReq() { }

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

        /// <summary>
        /// Only the reference is stored, so the PurchaseInfo object is shared with whoever assigned
        /// it and later edits to it show up when this request is serialized.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"purchaseInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public Shop.PurchaseInfo purchaseInfo { get; set; }
    }

    /// <summary>
    /// Status, firstRecharge and buyNum each read as 0 when absent, so an unset status and a status
    /// of 0 look the same through the getters.
    /// </summary>
    [ProtoContract()]
    public class OrderStatus
    {
        public OrderStatus()
        {
            // Created here so the repeated itemList field is never null; with only a private
            // setter, callers append items rather than assign a new list.
            this.itemLists = new List<Logic.ItemInfo>();
        }

        private int? __pbn__productId;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"productId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int productId
        {
            get { return __pbn__productId ?? default(int); }
            set { __pbn__productId = value; }
        }
        public bool ShouldSerializeproductId() { return __pbn__productId != null; }
        public void ResetproductId() { __pbn__productId = null; }

        private int? __pbn__Status;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"status", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int Status
        {
            get { return __pbn__Status ?? default(int); }
            set { __pbn__Status = value; }
        }
        public bool ShouldSerializeStatus() { return __pbn__Status != null; }
        public void ResetStatus() { __pbn__Status = null; }

        /// <summary>
        /// Field 3 has no IsRequired setting because repeated fields have no presence flag; an
        /// empty list and an absent field decode the same way.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, Name = @"itemList", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<Logic.ItemInfo> itemLists { get; private set; }

        private int? __pbn__firstRecharge;
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"firstRecharge", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int firstRecharge
        {
            get { return __pbn__firstRecharge ?? default(int); }
            set { __pbn__firstRecharge = value; }
        }
        public bool ShouldSerializefirstRecharge() { return __pbn__firstRecharge != null; }
        public void ResetfirstRecharge() { __pbn__firstRecharge = null; }

        private int? __pbn__buyNum;
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"buyNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int buyNum
        {
            get { return __pbn__buyNum ?? default(int); }
            set { __pbn__buyNum = value; }
        }
        public bool ShouldSerializebuyNum() { return __pbn__buyNum != null; }
        public void ResetbuyNum() { __pbn__buyNum = null; }
    }

    /// <summary>
    /// Carries a result code and an OrderStatus that is null when the sender left it out, so
    /// callers must check it before reading.
    /// </summary>
    [ProtoContract()]
    public class OrderCheckRsp
    {
        public OrderCheckRsp() { }

        private int? __pbn__Code;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"code", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int Code
        {
            get { return __pbn__Code ?? default(int); }
            set { __pbn__Code = value; }
        }
        public bool ShouldSerializeCode() { return __pbn__Code != null; }
        public void ResetCode() { __pbn__Code = null; }

        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"orderStatus", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public OrderStatus orderStatus { get; set; }
    }

    /// <summary>
    /// Sends several purchases in one request: purchaseInfoes is the repeated field 3, each entry
    /// encoded as its own nested PurchaseInfo message.
    /// </summary>
    [ProtoContract()]
    public class AddOrderCheckReq
    {
        public AddOrderCheckReq()
        {
            // The list starts empty and cannot be replaced from outside; duplicate entries are
            // kept as separate items, since a List does not deduplicate.
            this.purchaseInfoes = new List<PurchaseInfo>();
        }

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
        /// roleId sits at tag 2 after cmd at tag 1 in every request type in this file.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"roleId", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue("")]
        public string roleId
        {
            get { return __pbn__roleId ?? ""; }
            set { __pbn__roleId = value; }
        }
        public bool ShouldSerializeroleId() { return __pbn__roleId != null; }
        public void ResetroleId() { __pbn__roleId = null; }

        [global::ProtoBuf.ProtoMember(3, Name = @"purchaseInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<PurchaseInfo> purchaseInfoes { get; private set; }
    }

    [ProtoContract()]
    public class AddOrderCheckRsp
    {
        public AddOrderCheckRsp() { }

        private int? __pbn__Code;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"code", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int Code
        {
            get { return __pbn__Code ?? default(int); }
            set { __pbn__Code = value; }
        }
        public bool ShouldSerializeCode() { return __pbn__Code != null; }
        public void ResetCode() { __pbn__Code = null; }
    }

    /// <summary>
    /// Carries cmd, roleId, a productId and an integer Reason as fields 1 to 4; a Reason of 0 and
    /// an unset Reason both read as 0, so ShouldSerializeReason is needed to tell them apart.
    /// </summary>
    [ProtoContract()]
    public class PurchaseFailReq
    {
        public PurchaseFailReq() { }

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

        private int? __pbn__productId;
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"productId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int productId
        {
            get { return __pbn__productId ?? default(int); }
            set { __pbn__productId = value; }
        }
        public bool ShouldSerializeproductId() { return __pbn__productId != null; }
        public void ResetproductId() { __pbn__productId = null; }

        /// <summary>
        /// TwosComplement means a negative Reason is sent as a ten-byte varint.
        /// </summary>
        private int? __pbn__Reason;
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"reason", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int Reason
        {
            get { return __pbn__Reason ?? default(int); }
            set { __pbn__Reason = value; }
        }
        public bool ShouldSerializeReason() { return __pbn__Reason != null; }
        public void ResetReason() { __pbn__Reason = null; }
    }

    /// <summary>
    /// Holds only an optional result code; Code returns 0 both when it was sent as 0 and when it
    /// was not sent.
    /// </summary>
    [ProtoContract()]
    public class PurchaseFailRsp
    {
        public PurchaseFailRsp() { }

        private int? __pbn__Code;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"code", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int Code
        {
            get { return __pbn__Code ?? default(int); }
            set { __pbn__Code = value; }
        }
        public bool ShouldSerializeCode() { return __pbn__Code != null; }
        public void ResetCode() { __pbn__Code = null; }
    }
}
