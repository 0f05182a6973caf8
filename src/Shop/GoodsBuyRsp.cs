/*
 * Describes a response holding only an optional result code as protobuf-net field 1; an unset code
 * reads as 0 and is not written.
 */
using ProtoBuf;

namespace Shop
{
    [ProtoContract()]
    public class GoodsBuyRsp
    {
        public GoodsBuyRsp() { }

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
