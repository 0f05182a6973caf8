namespace Logic
{
    // Messages that the others carry but whose members nothing reads.
    [global::ProtoBuf.ProtoContract]
    public partial class SoldierInfo { }

    [global::ProtoBuf.ProtoContract]
    public partial class CardItemInfo { }

    [global::ProtoBuf.ProtoContract]
    public partial class PVEFrameData { }

    [global::ProtoBuf.ProtoContract]
    public partial class RedDotTip { }

    [global::ProtoBuf.ProtoContract]
    public partial class Events { }

    [global::ProtoBuf.ProtoContract]
    public partial class SlotLinkData { }

    [global::ProtoBuf.ProtoContract]
    public partial class InfiniteData { }

    [global::ProtoBuf.ProtoContract]
    public partial class LineupInfo { }
}
