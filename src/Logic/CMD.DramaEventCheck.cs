/*
 * Defines a protobuf-net request message with two optional integers and a string. Nullable backing
 * fields let the serializer tell unset fields from explicit defaults.
 */
using ProtoBuf;
using System.ComponentModel;

namespace Logic
{
	[ProtoContract]
	public class DramaEventCheckReq
	{
		public DramaEventCheckReq()
		{
		}

		[ProtoMember(1, Name = "cmd", DataFormat = DataFormat.TwosComplement, IsRequired = false)]
		public int Cmd
		{
			get
			{
				return this.__pbn__Cmd ?? default(int);
			}
			set
			{
				this.__pbn__Cmd = value;
			}
		}

		public bool ShouldSerializeCmd()
		{
			return this.__pbn__Cmd != null;
		}

		public void ResetCmd()
		{
			this.__pbn__Cmd = null;
		}

		[ProtoMember(2, IsRequired = false, Name = "roleId", DataFormat = DataFormat.Default)]
		[DefaultValue("")]
		public string roleId
		{
			get
			{
				return this.__pbn__roleId ?? string.Empty;
			}
			set
			{
				this.__pbn__roleId = value;
			}
		}

		public bool ShouldSerializeroleId()
		{
			return this.__pbn__roleId != null;
		}

		public void ResetroleId()
		{
			this.__pbn__roleId = null;
		}

		/// <summary>
		/// Unset reads as 0 but is skipped on the wire; an explicit 0 is written, so a receiver
		/// relying on field presence can tell the two apart.
		/// </summary>
		[ProtoMember(3, DataFormat = DataFormat.TwosComplement, IsRequired = false)]
		public int slotId
		{
			get
			{
				return this.__pbn__slotId ?? default(int);
			}
			set
			{
				this.__pbn__slotId = value;
			}
		}

		public bool ShouldSerializeslotId()
		{
			return this.__pbn__slotId != null;
		}

		public void ResetslotId()
		{
			this.__pbn__slotId = null;
		}

		/// <summary>
		/// A null value means the field is absent.
		/// </summary>
		private int? __pbn__Cmd;

		private string __pbn__roleId;

		private int? __pbn__slotId;
	}
}
