/*
 * Describes a response with an optional result code, an optional gold amount and a repeated list
 * of Logic ItemInfo entries as protobuf-net fields 1 to 3. Scalars use nullable fields so unset
 * ones are skipped on write.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace Logic
{
    [ProtoContract()]
    public class SoldierAscendStarRsp
    {
        public SoldierAscendStarRsp()
        {
            // The list is created here and has only a private setter, so callers add to it instead
            // of replacing it and never meet a null list; an empty list writes nothing.
            this.itemInfoes = new List<ItemInfo>();
        }

        private int? __pbn__Code;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"code", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int Code
        {
            get { return __pbn__Code ?? default(int); }
            set { __pbn__Code = value; }
        }
        public bool ShouldSerializeCode() { return __pbn__Code != null; }
        public void ResetCode() { __pbn__Code = null; }

        private int? __pbn__Gold;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"gold", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int Gold
        {
            get { return __pbn__Gold ?? default(int); }
            set { __pbn__Gold = value; }
        }
        public bool ShouldSerializeGold() { return __pbn__Gold != null; }
        public void ResetGold() { __pbn__Gold = null; }

        [global::ProtoBuf.ProtoMember(3, Name = @"itemInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<ItemInfo> itemInfoes { get; private set; }
    }
}
