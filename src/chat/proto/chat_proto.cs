/*
 * Declares protobuf-net message contracts, several of which nest one another. Scalars follow a
 * nullable-backing-field scheme: the property reads 0, false or "" when unset, ShouldSerialize
 * reports whether a value was assigned or decoded, and Reset clears it. Nested messages such as
 * Content and ChatRoleInfo are held as plain references, where null means absent. Repeated fields
 * are lists created along with the object, and decoding fills them in place instead of replacing
 * them. PushOfflineMessageRsp is the widest type, embedding OfflineMessage, FriendStatus and
 * OrderInfo lists, and OrderInfo in turn holds Item entries.
 */
using global::System;
using global::System.Collections.Generic;
using global::ProtoBuf;

namespace chat.proto
{

    [global::ProtoBuf.ProtoContract]
    public partial class ChatRoleInfo
    {
        /// <summary>
        /// Null marks roleId as absent, and the getter turns that into "". A role whose id was
        /// never sent therefore shows an empty id rather than throwing.
        /// </summary>
        private string __pbn__roleId;
        [global::ProtoBuf.ProtoMember(1, Name = @"roleId", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string roleId
        {
            get { return __pbn__roleId ?? ""; }
            set { __pbn__roleId = value; }
        }
        public bool ShouldSerializeroleId() => __pbn__roleId != null;
        public void ResetroleId() => __pbn__roleId = null;

        private string __pbn__roleName;
        [global::ProtoBuf.ProtoMember(2, Name = @"roleName", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string roleName
        {
            get { return __pbn__roleName ?? ""; }
            set { __pbn__roleName = value; }
        }
        public bool ShouldSerializeroleName() => __pbn__roleName != null;
        public void ResetroleName() => __pbn__roleName = null;

        /// <summary>
        /// roleLv and roleAvatar are independent ints with presence tracking. Both read 0 when a
        /// decoded ChatRoleInfo lacks them.
        /// </summary>
        private int? __pbn__roleLv;
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"roleLv", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int roleLv
        {
            get { return __pbn__roleLv ?? default(int); }
            set { __pbn__roleLv = value; }
        }
        public bool ShouldSerializeroleLv() => __pbn__roleLv != null;
        public void ResetroleLv() => __pbn__roleLv = null;

        private int? __pbn__roleAvatar;
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"roleAvatar", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int roleAvatar
        {
            get { return __pbn__roleAvatar ?? default(int); }
            set { __pbn__roleAvatar = value; }
        }
        public bool ShouldSerializeroleAvatar() => __pbn__roleAvatar != null;
        public void ResetroleAvatar() => __pbn__roleAvatar = null;

        /// <summary>
        /// Field numbers run 1 to 4 and then 6. No member here is mapped to field 5, and changing
        /// any of these numbers stops decoding of bytes written with the current ones.
        /// </summary>
        private int? __pbn__rankScore;
        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name = @"rankScore", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int rankScore
        {
            get { return __pbn__rankScore ?? default(int); }
            set { __pbn__rankScore = value; }
        }
        public bool ShouldSerializerankScore() => __pbn__rankScore != null;
        public void ResetrankScore() => __pbn__rankScore = null;
    }

    [global::ProtoBuf.ProtoContract]
    public partial class Content
    {
        /// <summary>
        /// Content is the nested message embedded by the push and offline types. It holds the text
        /// as field 1 and a 64-bit number as field 2, each with its own presence flag.
        /// </summary>
        private string __pbn__Message;
        [global::ProtoBuf.ProtoMember(1, Name = @"message", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string Message
        {
            get { return __pbn__Message ?? ""; }
            set { __pbn__Message = value; }
        }
        public bool ShouldSerializeMessage() => __pbn__Message != null;
        public void ResetMessage() => __pbn__Message = null;

        /// <summary>
        /// occurTime is a long encoded as a varint. Small values take one byte, larger magnitudes
        /// take more, up to ten bytes, and an unset value reads as 0.
        /// </summary>
        private long? __pbn__occurTime;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"occurTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public long occurTime
        {
            get { return __pbn__occurTime ?? default(long); }
            set { __pbn__occurTime = value; }
        }
        public bool ShouldSerializeoccurTime() => __pbn__occurTime != null;
        public void ResetoccurTime() => __pbn__occurTime = null;
    }

    [global::ProtoBuf.ProtoContract]
    public partial class SendChatMessageRsp
    {
        /// <summary>
        /// SendChatMessageRsp has the same single member as Logic.CommonRsp: field 1, a varint
        /// code. Bytes of either type decode into the other.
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
    public partial class PushMessageRsp
    {
        private int? __pbn__Code;
        [global::ProtoBuf.ProtoMember(1, Name = @"code", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int Code
        {
            get { return __pbn__Code ?? default(int); }
            set { __pbn__Code = value; }
        }
        public bool ShouldSerializeCode() => __pbn__Code != null;
        public void ResetCode() => __pbn__Code = null;

        /// <summary>
        /// messageType is carried as a bare int. Nothing in this type gives its values a meaning or
        /// constrains them.
        /// </summary>
        private int? __pbn__messageType;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"messageType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int messageType
        {
            get { return __pbn__messageType ?? default(int); }
            set { __pbn__messageType = value; }
        }
        public bool ShouldSerializemessageType() => __pbn__messageType != null;
        public void ResetmessageType() => __pbn__messageType = null;

        /// <summary>
        /// This reference member has no ShouldSerialize pair. protobuf-net writes it only when it
        /// is non-null, and creates a new Content when field 3 appears in the input. A null after
        /// decoding means the sender omitted it.
        /// </summary>
        private Content __Content = null;
        [global::ProtoBuf.ProtoMember(3, Name = @"content", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public Content Content
        {
            get { return __Content; }
            set { __Content = value; }
        }

        /// <summary>
        /// Unlike scalar members, an absent roleInfo comes back as null rather than as a default
        /// object. Readers must check it before touching roleInfo.roleId.
        /// </summary>
        private ChatRoleInfo _roleInfo = null;
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"roleInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public ChatRoleInfo roleInfo
        {
            get { return _roleInfo; }
            set { _roleInfo = value; }
        }
    }

    [global::ProtoBuf.ProtoContract]
    public partial class sendBottleMessageReq
    {
        /// <summary>
        /// Cmd uses field 1 with the same format as Logic.Cmd.cmd. The command number of this
        /// request is therefore found at the same tag as in that contract.
        /// </summary>
        private int? __pbn__Cmd;
        [global::ProtoBuf.ProtoMember(1, Name = @"cmd", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int Cmd
        {
            get { return __pbn__Cmd ?? default(int); }
            set { __pbn__Cmd = value; }
        }
        public bool ShouldSerializeCmd() => __pbn__Cmd != null;
        public void ResetCmd() => __pbn__Cmd = null;

        /// <summary>
        /// bottleId, Content and toRoleId are each absent when null, and each reads "" in that
        /// case. A request built without a target role therefore shows an empty toRoleId.
        /// </summary>
        private string __pbn__bottleId;
        [global::ProtoBuf.ProtoMember(2, Name = @"bottleId", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string bottleId
        {
            get { return __pbn__bottleId ?? ""; }
            set { __pbn__bottleId = value; }
        }
        public bool ShouldSerializebottleId() => __pbn__bottleId != null;
        public void ResetbottleId() => __pbn__bottleId = null;

        /// <summary>
        /// Here Content is plain text in a string. The push responses instead carry a nested
        /// Content message with its own message and occurTime fields.
        /// </summary>
        private string __pbn__Content;
        [global::ProtoBuf.ProtoMember(3, Name = @"content", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string Content
        {
            get { return __pbn__Content ?? ""; }
            set { __pbn__Content = value; }
        }
        public bool ShouldSerializeContent() => __pbn__Content != null;
        public void ResetContent() => __pbn__Content = null;

        private string __pbn__toRoleId;
        [global::ProtoBuf.ProtoMember(4, Name = @"toRoleId", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string toRoleId
        {
            get { return __pbn__toRoleId ?? ""; }
            set { __pbn__toRoleId = value; }
        }
        public bool ShouldSerializetoRoleId() => __pbn__toRoleId != null;
        public void ResettoRoleId() => __pbn__toRoleId = null;
    }

    [global::ProtoBuf.ProtoContract]
    public partial class sendBottleMessageRsp
    {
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
    public partial class PushBottleMessageRsp
    {
        /// <summary>
        /// Each push response keeps a Code in field 1 and puts its nested messages in later fields.
        /// A decoder sees the code even when every nested part is absent.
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

        /// <summary>
        /// bottleContent (field 2) and Content (field 5) are both Content messages. Each one is
        /// independently null when the sender leaves it out.
        /// </summary>
        private Content _bottleContent = null;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"bottleContent", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public Content bottleContent
        {
            get { return _bottleContent; }
            set { _bottleContent = value; }
        }

        /// <summary>
        /// bottleOwner (field 3) and roleInfo (field 4) both hold ChatRoleInfo. Only the field
        /// number decides which property a decoded role lands in.
        /// </summary>
        private ChatRoleInfo _bottleOwner = null;
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"bottleOwner", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public ChatRoleInfo bottleOwner
        {
            get { return _bottleOwner; }
            set { _bottleOwner = value; }
        }

        private ChatRoleInfo _roleInfo = null;
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"roleInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public ChatRoleInfo roleInfo
        {
            get { return _roleInfo; }
            set { _roleInfo = value; }
        }
        
        private Content _Content = null;
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"content", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public Content Content
        {
            get { return _Content; }
            set { _Content = value; }
        }
    }

    [global::ProtoBuf.ProtoContract]
    public partial class OfflineMessage
    {
        /// <summary>
        /// OfflineMessage pairs one optional role with any number of Content entries.
        /// </summary>
        private ChatRoleInfo _roleInfo = null;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"roleInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public ChatRoleInfo roleInfo
        {
            get { return _roleInfo; }
            set { _roleInfo = value; }
        }
        /// <summary>
        /// The list is readonly and built at construction, so protobuf-net appends decoded items to
        /// it rather than assigning a new list. Each occurrence of field 2 in the input adds one
        /// Content. An empty list writes nothing, so "no contents" and "field absent" decode alike.
        /// Merging into an instance that already holds items appends to them rather than replacing
        /// them.
        /// </summary>
        private readonly List<Content> _Contents = new List<Content>();
        [global::ProtoBuf.ProtoMember(2, Name = @"content", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<Content> Contents
        {
            get { return _Contents; }
        }
    }

    [global::ProtoBuf.ProtoContract]
    public partial class FriendStatus
    {
        private string __pbn__roleId;
        [global::ProtoBuf.ProtoMember(1, Name = @"roleId", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string roleId
        {
            get { return __pbn__roleId ?? ""; }
            set { __pbn__roleId = value; }
        }
        public bool ShouldSerializeroleId() => __pbn__roleId != null;
        public void ResetroleId() => __pbn__roleId = null;

        /// <summary>
        /// A bool is written as a varint of 0 or 1. An unset Status reads false, so false and
        /// never-set look the same unless ShouldSerializeStatus is checked.
        /// </summary>
        private bool? __pbn__Status;
        [global::ProtoBuf.ProtoMember(2, Name = @"status", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool Status
        {
            get { return __pbn__Status ?? default(bool); }
            set { __pbn__Status = value; }
        }
        public bool ShouldSerializeStatus() => __pbn__Status != null;
        public void ResetStatus() => __pbn__Status = null;
    }

    [global::ProtoBuf.ProtoContract]
    public partial class PushOfflineMessageRsp
    {
        /// <summary>
        /// Code sits in field 1. The four repeated fields follow in 2 to 5, and each starts empty
        /// when nothing arrives for it.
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

        /// <summary>
        /// friendMessages (field 2) and bottleMessages (field 3) share the OfflineMessage type.
        /// Only the tag decides which list a decoded entry is added to.
        /// </summary>
        private readonly List<OfflineMessage> _friendMessages = new List<OfflineMessage>();
        [global::ProtoBuf.ProtoMember(2, Name = @"friendMessage", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<OfflineMessage> friendMessages
        {
            get { return _friendMessages; }
        }

        private readonly List<OfflineMessage> _bottleMessages = new List<OfflineMessage>();
        [global::ProtoBuf.ProtoMember(3, Name = @"bottleMessage", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<OfflineMessage> bottleMessages
        {
            get { return _bottleMessages; }
        }

        /// <summary>
        /// friendStatus repeats the roleId and Status pair of FriendStatus. Duplicate role ids are
        /// kept as separate entries, because a list does no de-duplication.
        /// </summary>
        private readonly List<FriendStatus> _friendStatus = new List<FriendStatus>();
        [global::ProtoBuf.ProtoMember(4, Name = @"friendStatus", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<FriendStatus> friendStatus
        {
            get { return _friendStatus; }
        }

        /// <summary>
        /// orderLists reuses OrderInfo, the same type that PurchasingResultRsp carries as a single
        /// optional member.
        /// </summary>
        private readonly List<OrderInfo> _orderLists = new List<OrderInfo>();
        [global::ProtoBuf.ProtoMember(5, Name = @"orderList", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<OrderInfo> orderLists
        {
            get { return _orderLists; }
        }
    }

    [global::ProtoBuf.ProtoContract]
    public partial class AddFriendReq
    {
        /// <summary>
        /// AddRoleId is the only member, with "" as the value seen when nothing was set.
        /// </summary>
        private string __pbn__AddRoleId;
        [global::ProtoBuf.ProtoMember(1, Name = @"AddRoleId", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string AddRoleId
        {
            get { return __pbn__AddRoleId ?? ""; }
            set { __pbn__AddRoleId = value; }
        }
        public bool ShouldSerializeAddRoleId() => __pbn__AddRoleId != null;
        public void ResetAddRoleId() => __pbn__AddRoleId = null;
    }

    [global::ProtoBuf.ProtoContract]
    public partial class AddFriendRsp
    {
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
    public partial class ReplyAddFriendReq
    {
        /// <summary>
        /// ReplyAddFriendReq and BroadResultToApplicantRsp both carry applicationStatus in field 2
        /// as an int. The code here does not give its values any meaning.
        /// </summary>
        private string __pbn__replyRoleId;
        [global::ProtoBuf.ProtoMember(1, Name = @"replyRoleId", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string replyRoleId
        {
            get { return __pbn__replyRoleId ?? ""; }
            set { __pbn__replyRoleId = value; }
        }
        public bool ShouldSerializereplyRoleId() => __pbn__replyRoleId != null;
        public void ResetreplyRoleId() => __pbn__replyRoleId = null;

        private int? __pbn__applicationStatus;
        [global::ProtoBuf.ProtoMember(2, Name = @"applicationStatus", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int applicationStatus
        {
            get { return __pbn__applicationStatus ?? default(int); }
            set { __pbn__applicationStatus = value; }
        }
        public bool ShouldSerializeapplicationStatus() => __pbn__applicationStatus != null;
        public void ResetapplicationStatus() => __pbn__applicationStatus = null;
    }

    [global::ProtoBuf.ProtoContract]
    public partial class ReplyAddFriendRsp
    {
        private int? __pbn__Code;
        [global::ProtoBuf.ProtoMember(1, Name = @"code", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int Code
        {
            get { return __pbn__Code ?? default(int); }
            set { __pbn__Code = value; }
        }
        public bool ShouldSerializeCode() => __pbn__Code != null;
        public void ResetCode() => __pbn__Code = null;

        /// <summary>
        /// friendStatus is a bool on field 2 with its own presence flag, separate from Code in
        /// field 1.
        /// </summary>
        private bool? __pbn__friendStatus;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"friendStatus", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool friendStatus
        {
            get { return __pbn__friendStatus ?? default(bool); }
            set { __pbn__friendStatus = value; }
        }
        public bool ShouldSerializefriendStatus() => __pbn__friendStatus != null;
        public void ResetfriendStatus() => __pbn__friendStatus = null;
    }

    [global::ProtoBuf.ProtoContract]
    public partial class PushStatusToFriendRsp
    {
        private int? __pbn__Code;
        [global::ProtoBuf.ProtoMember(1, Name = @"code", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int Code
        {
            get { return __pbn__Code ?? default(int); }
            set { __pbn__Code = value; }
        }
        public bool ShouldSerializeCode() => __pbn__Code != null;
        public void ResetCode() => __pbn__Code = null;

        /// <summary>
        /// roleId and Status occupy fields 2 and 3 because Code takes field 1. FriendStatus puts
        /// the same two members in fields 1 and 2, so bytes of one type do not decode as the other.
        /// </summary>
        private string __pbn__roleId;
        [global::ProtoBuf.ProtoMember(2, Name = @"roleId", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string roleId
        {
            get { return __pbn__roleId ?? ""; }
            set { __pbn__roleId = value; }
        }
        public bool ShouldSerializeroleId() => __pbn__roleId != null;
        public void ResetroleId() => __pbn__roleId = null;

        private bool? __pbn__Status;
        [global::ProtoBuf.ProtoMember(3, Name = @"status", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool Status
        {
            get { return __pbn__Status ?? default(bool); }
            set { __pbn__Status = value; }
        }
        public bool ShouldSerializeStatus() => __pbn__Status != null;
        public void ResetStatus() => __pbn__Status = null;
    }

    [global::ProtoBuf.ProtoContract]
    public partial class BroadResultToApplicantRsp
    {
        private int? __pbn__Code;
        [global::ProtoBuf.ProtoMember(1, Name = @"code", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int Code
        {
            get { return __pbn__Code ?? default(int); }
            set { __pbn__Code = value; }
        }
        public bool ShouldSerializeCode() => __pbn__Code != null;
        public void ResetCode() => __pbn__Code = null;

        private int? __pbn__applicationStatus;
        [global::ProtoBuf.ProtoMember(2, Name = @"applicationStatus", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int applicationStatus
        {
            get { return __pbn__applicationStatus ?? default(int); }
            set { __pbn__applicationStatus = value; }
        }
        public bool ShouldSerializeapplicationStatus() => __pbn__applicationStatus != null;
        public void ResetapplicationStatus() => __pbn__applicationStatus = null;

        private ChatRoleInfo _roleInfo = null;
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"roleInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public ChatRoleInfo roleInfo
        {
            get { return _roleInfo; }
            set { _roleInfo = value; }
        }
    }

    [global::ProtoBuf.ProtoContract]
    public partial class PushClientDebugMessageRsp
    {
        /// <summary>
        /// Open is the only member. When it is unset it reads false, and the message encodes to
        /// zero bytes.
        /// </summary>
        private bool? __pbn__Open;
        [global::ProtoBuf.ProtoMember(1, Name = @"open", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool Open
        {
            get { return __pbn__Open ?? default(bool); }
            set { __pbn__Open = value; }
        }
        public bool ShouldSerializeOpen() => __pbn__Open != null;
        public void ResetOpen() => __pbn__Open = null;
    }

    [global::ProtoBuf.ProtoContract]
    public partial class Item
    {
        /// <summary>
        /// Uses the same field numbers and formats as Logic.ItemInfo, so bytes written from one
        /// type decode into the other.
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
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"itemId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int itemId
        {
            get { return __pbn__itemId ?? default(int); }
            set { __pbn__itemId = value; }
        }
        public bool ShouldSerializeitemId() => __pbn__itemId != null;
        public void ResetitemId() => __pbn__itemId = null;
    }

    [global::ProtoBuf.ProtoContract]
    public partial class OrderInfo
    {
        /// <summary>
        /// The constructor creates itemLists, so the list is never null on a new instance. Decoding
        /// appends into it, and the private setter stops outside code from swapping it out.
        /// </summary>
        public OrderInfo() => itemLists = new List<Item>();
        private int? __pbn__productId;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"productId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int productId
        {
            get { return __pbn__productId ?? default(int); }
            set { __pbn__productId = value; }
        }
        public bool ShouldSerializeproductId() => __pbn__productId != null;
        public void ResetproductId() => __pbn__productId = null;

        private int? __pbn__Status;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"status", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int Status
        {
            get { return __pbn__Status ?? default(int); }
            set { __pbn__Status = value; }
        }
        public bool ShouldSerializeStatus() => __pbn__Status != null;
        public void ResetStatus() => __pbn__Status = null;

        /// <summary>
        /// This repeated field 3 has no presence methods. An empty list writes nothing and decodes
        /// back as an empty list.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, Name = @"itemList", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<Item> itemLists { get; private set; }

        /// <summary>
        /// firstRecharge is an int, not a bool. Any value is stored as given, and 0 is written
        /// whenever it was assigned.
        /// </summary>
        private int? __pbn__firstRecharge;
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"firstRecharge", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int firstRecharge
        {
            get => __pbn__firstRecharge ?? default(int);
            set => __pbn__firstRecharge = value;
        }
        public bool ShouldSerializefirstRecharge() => __pbn__firstRecharge != null;
        public void ResetfirstRecharge() => __pbn__firstRecharge = null;

        /// <summary>
        /// buyNum is likewise an unchecked int that reads 0 when unset.
        /// </summary>
        private int? __pbn__buyNum;
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"buyNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int buyNum {
            get => __pbn__buyNum ?? default(int);
            set => __pbn__buyNum = value;
        }
        public bool ShouldSerializebuyNum() => __pbn__buyNum != null;
        public void ResetbuyNum() => __pbn__buyNum = null;
    }

    [global::ProtoBuf.ProtoContract]
    public partial class PurchasingResultRsp
    {
        /// <summary>
        /// orderInfo (field 2) is declared before Code (field 1). Protocol-buffer decoding accepts
        /// fields in any order, so the declaration order has no effect on compatibility.
        /// </summary>
        private OrderInfo _orderInfo = null;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"orderInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public OrderInfo orderInfo
        {
            get { return _orderInfo; }
            set { _orderInfo = value; }
        }

        /// <summary>
        /// Code keeps the presence scheme, so a result carrying only an orderInfo still decodes
        /// with Code reading 0.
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

}
