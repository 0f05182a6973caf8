/*
 * Defines a response message carrying only an optional integer code, written only when assigned
 * and read as 0 otherwise.
 */
using ProtoBuf;

namespace Logic
{
	[ProtoContract]
	public class SlotItemSelectRsp
	{
		public SlotItemSelectRsp()
		{
		}

		[ProtoMember(1, Name = "code", DataFormat = DataFormat.TwosComplement, IsRequired = false)]
		public int Code
		{
			get
			{
				return this.__pbn__Code ?? default(int);
			}
			set
			{
				this.__pbn__Code = value;
			}
		}

		public bool ShouldSerializeCode()
		{
			return this.__pbn__Code != null;
		}

		public void ResetCode()
		{
			this.__pbn__Code = null;
		}

		private int? __pbn__Code;
	}
}
