using ProtoBuf;

namespace Logic
{
	/// <summary>
	/// Bare reply to a lineup save that carries only a result code, which reads as 0 when missing.
	/// </summary>
	[ProtoContract]
	public class LineupSaveRsp
	{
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
