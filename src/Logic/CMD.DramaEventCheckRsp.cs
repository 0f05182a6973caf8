using ProtoBuf;

namespace Logic
{
	/// <summary>
	/// Reply to a story event check. A missing code and a code of 0 both read as 0.
	/// </summary>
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
				int? _pbn__Code = this.__pbn__Code;
				if (_pbn__Code == null)
				{
					return 0;
				}
				return _pbn__Code.GetValueOrDefault();
			}
			set
			{
				this.__pbn__Code = new int?(value);
			}
		}

		public bool ShouldSerializeCode()
		{
			int? _pbn__Code = this.__pbn__Code;
			return _pbn__Code != null;
		}

		public void ResetCode()
		{
			this.__pbn__Code = null;
		}

		private int? __pbn__Code;
	}
}
