/*
 * Describes a response message with an optional result code and relics id as protobuf-net wire
 * fields 1 and 2, each kept in a nullable field so an unset value is omitted.
 */
using ProtoBuf;

namespace Logic
{
    [ProtoContract()]
    public class AssignRelicsUpdateRsp
    {
        public AssignRelicsUpdateRsp() { }

        private int? __pbn__Code;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"code", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int Code
        {
            get { return __pbn__Code ?? default(int); }
            set { __pbn__Code = value; }
        }
        /// <summary>
        /// Code reads as 0 when unset, so only this check tells an absent code from an explicit 0.
        /// </summary>
        public bool ShouldSerializeCode() { return __pbn__Code != null; }
        public void ResetCode() { __pbn__Code = null; }

        private int? __pbn__relicsId;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"relicsId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int relicsId
        {
            get { return __pbn__relicsId ?? default(int); }
            set { __pbn__relicsId = value; }
        }
        public bool ShouldSerializerelicsId() { return __pbn__relicsId != null; }
        public void ResetrelicsId() { __pbn__relicsId = null; }
    }
}
