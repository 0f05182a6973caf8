/*
 * Defines a battle result request message with optional scalar fields and three repeated lists.
 * Each scalar keeps a nullable backing field. Its getter reports a default when the field is
 * unset, its ShouldSerialize method tells protobuf-net whether to write it, and its Reset method
 * returns it to the unset state. The lists are created in the constructor and have private
 * setters, so callers fill them with Add rather than replacing them.
 */
using ProtoBuf;
using System.Collections.Generic;
using System.ComponentModel;

namespace Logic
{
	[ProtoContract]
	public class BattleResultReq
	{
		/// <summary>
		/// Creating the lists here means a message built through this constructor never exposes a
		/// null list, even when it carries no entries.
		/// </summary>
		public BattleResultReq()
		{
			this.soldierInfoes = new List<SoldierInfo>();
			this.cardInfoLists = new List<CardItemInfo>();
			this.frameLists = new List<PVEFrameData>();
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
		/// Unset reads as false and is not written; assigning false explicitly makes
		/// ShouldSerializeWinner return true, so false is then sent on the wire.
		/// </summary>
		[ProtoMember(4, Name = "winner", DataFormat = DataFormat.Default, IsRequired = false)]
		public bool Winner
		{
			get
			{
				return this.__pbn__Winner ?? default(bool);
			}
			set
			{
				this.__pbn__Winner = value;
			}
		}

		public bool ShouldSerializeWinner()
		{
			return this.__pbn__Winner != null;
		}

		public void ResetWinner()
		{
			this.__pbn__Winner = null;
		}

		/// <summary>
		/// Each element of a repeated message field is written as its own length-prefixed entry
		/// under the same field number, 5 here; an empty list writes nothing.
		/// </summary>
		[ProtoMember(5, Name = "soldierInfo", DataFormat = DataFormat.Default)]
		public List<SoldierInfo> soldierInfoes { get; private set; }

		[ProtoMember(6, Name = "cardInfoList", DataFormat = DataFormat.Default)]
		public List<CardItemInfo> cardInfoLists { get; private set; }

		[ProtoMember(7, Name = "frameList", DataFormat = DataFormat.Default)]
		public List<PVEFrameData> frameLists { get; private set; }

		/// <summary>
		/// Number 8 follows the three lists, so field numbers, not the position of the property in
		/// the class, set the wire layout.
		/// </summary>
		[ProtoMember(8, DataFormat = DataFormat.TwosComplement, IsRequired = false)]
		public int totalStep
		{
			get
			{
				return this.__pbn__totalStep ?? default(int);
			}
			set
			{
				this.__pbn__totalStep = value;
			}
		}

		public bool ShouldSerializetotalStep()
		{
			return this.__pbn__totalStep != null;
		}

		public void ResettotalStep()
		{
			this.__pbn__totalStep = null;
		}

		/// <summary>
		/// Each null here marks its field as absent; the matching ShouldSerialize method tests
		/// exactly this.
		/// </summary>
		private int? __pbn__Cmd;

		private string __pbn__roleId;

		private int? __pbn__slotId;

		private bool? __pbn__Winner;

		private int? __pbn__totalStep;
	}
}
