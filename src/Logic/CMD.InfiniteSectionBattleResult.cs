/*
 * Defines a battle result request message of the same shape as the plain battle result request:
 * optional scalars in nullable backing fields and three repeated lists created in the constructor.
 * Serialization writes only the scalars whose backing field is non-null, and getters return 0,
 * false or an empty string for absent ones.
 */
using ProtoBuf;
using System.Collections.Generic;
using System.ComponentModel;

namespace Logic
{
	[ProtoContract]
	public class InfiniteSectionBattleResultReq
	{
		/// <summary>
		/// Creating the lists here lets callers call Add straight away without checking for null.
		/// </summary>
		public InfiniteSectionBattleResultReq()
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

		/// <summary>
		/// Winner is field 3 and slotId field 4 here, the reverse of the other battle result
		/// request, so numbers must not be copied between the two classes.
		/// </summary>
		[ProtoMember(3, Name = "winner", DataFormat = DataFormat.Default, IsRequired = false)]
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

		[ProtoMember(4, DataFormat = DataFormat.TwosComplement, IsRequired = false)]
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
		/// Each soldier entry is written as a separate length-prefixed entry under field 5; an
		/// empty list adds nothing to the message.
		/// </summary>
		[ProtoMember(5, Name = "soldierInfo", DataFormat = DataFormat.Default)]
		public List<SoldierInfo> soldierInfoes { get; private set; }

		[ProtoMember(6, Name = "cardInfoList", DataFormat = DataFormat.Default)]
		public List<CardItemInfo> cardInfoLists { get; private set; }

		[ProtoMember(7, Name = "frameList", DataFormat = DataFormat.Default)]
		public List<PVEFrameData> frameLists { get; private set; }

		/// <summary>
		/// Reads as 0 when unset; assigning 0 explicitly still causes it to be written.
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
		/// Null in any of these means the field is absent from the message.
		/// </summary>
		private int? __pbn__Cmd;

		private string __pbn__roleId;

		private bool? __pbn__Winner;

		private int? __pbn__slotId;

		private int? __pbn__totalStep;
	}
}
