/*
 * Defines a request message with three optional integers and one optional string, each in a
 * nullable backing field. The serializer writes only the assigned fields, asking each
 * ShouldSerialize method in turn. The getters return 0 or an empty string for fields that are
 * absent.
 */
using ProtoBuf;
using System.ComponentModel;

namespace Logic
{
	[ProtoContract]
	public class SlotItemSelectReq
	{
		public SlotItemSelectReq()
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
		/// Unset reads as 0 and is skipped; an explicit 0 is still written, so a receiver relying
		/// on field presence sees a difference.
		/// </summary>
		[ProtoMember(3, DataFormat = DataFormat.TwosComplement, IsRequired = false)]
		public int primaryId
		{
			get
			{
				return this.__pbn__primaryId ?? default(int);
			}
			set
			{
				this.__pbn__primaryId = value;
			}
		}

		public bool ShouldSerializeprimaryId()
		{
			return this.__pbn__primaryId != null;
		}

		public void ResetprimaryId()
		{
			this.__pbn__primaryId = null;
		}

		/// <summary>
		/// Clearing it through ResetslotType drops the field from the next serialization and makes
		/// the getter fall back to 0.
		/// </summary>
		[ProtoMember(4, DataFormat = DataFormat.TwosComplement, IsRequired = false)]
		public int slotType
		{
			get
			{
				return this.__pbn__slotType ?? default(int);
			}
			set
			{
				this.__pbn__slotType = value;
			}
		}

		public bool ShouldSerializeslotType()
		{
			return this.__pbn__slotType != null;
		}

		public void ResetslotType()
		{
			this.__pbn__slotType = null;
		}

		/// <summary>
		/// Each backing field stays null until its property is assigned.
		/// </summary>
		private int? __pbn__Cmd;

		private string __pbn__roleId;

		private int? __pbn__primaryId;

		private int? __pbn__slotType;
	}
}
