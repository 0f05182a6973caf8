/*
 * Defines a protobuf-net request message with two integer fields and one string field, each held
 * in a nullable backing field so that "never set" and "set to the default" stay distinct. The
 * serializer calls each ShouldSerialize method to decide whether to write that field. The getters
 * turn an absent field into 0 or an empty string.
 */
using ProtoBuf;
using System.ComponentModel;

namespace Logic
{
	[ProtoContract]
	public class AssignRelicsUpdateReq
	{
		public AssignRelicsUpdateReq()
		{
		}

		/// <summary>
		/// Field number 1, not the property name, identifies this value on the wire, so renumbering
		/// breaks compatibility with existing peers; TwosComplement writes a plain varint, where a
		/// negative int takes ten bytes.
		/// </summary>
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

		[ProtoMember(3, DataFormat = DataFormat.TwosComplement, IsRequired = false)]
		public int relicsId
		{
			get
			{
				return this.__pbn__relicsId ?? default(int);
			}
			set
			{
				this.__pbn__relicsId = value;
			}
		}

		public bool ShouldSerializerelicsId()
		{
			return this.__pbn__relicsId != null;
		}

		public void ResetrelicsId()
		{
			this.__pbn__relicsId = null;
		}

		/// <summary>
		/// Null means the field is absent; any assigned value, including 0, is written.
		/// </summary>
		private int? __pbn__Cmd;

		private string __pbn__roleId;

		private int? __pbn__relicsId;
	}
}
