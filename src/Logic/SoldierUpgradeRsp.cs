/*
 * Describes a response with an optional result code plus an optional nested Logic Soldier and
 * Logic ItemInfo message, as protobuf-net fields 1 to 3.
 */
using ProtoBuf;

namespace Logic
{
    [ProtoContract()]
    public class SoldierUpgradeRsp
    {
        public SoldierUpgradeRsp() { }

        private int? __pbn__Code;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"code", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int Code
        {
            get { return __pbn__Code ?? default(int); }
            set { __pbn__Code = value; }
        }
        public bool ShouldSerializeCode() { return __pbn__Code != null; }
        public void ResetCode() { __pbn__Code = null; }

        /// <summary>
        /// Nested messages are plain properties: null means absent and is not written, so readers
        /// must null-check them.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"soldier", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public Logic.Soldier Soldier { get; set; }

        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"itemInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public Logic.ItemInfo itemInfo { get; set; }
    }
}
