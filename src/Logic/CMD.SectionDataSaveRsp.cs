using ProtoBuf;

namespace Logic
{
	/// <summary>
	/// Reply to a section save, carrying only a result code.
	/// </summary>
	[ProtoContract]
	public class SectionDataSaveRsp
	{
		public SectionDataSaveRsp()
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
