/*
 * Defines a response message that carries only an optional integer code, written only when
 * assigned and read as 0 when absent.
 */
using ProtoBuf;

namespace Logic
{
	[ProtoContract]
	public class DramaEventCheckRsp
	{
		public DramaEventCheckRsp()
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
