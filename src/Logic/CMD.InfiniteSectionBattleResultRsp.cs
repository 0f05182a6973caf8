/*
 * Defines a battle result response message with optional integer and boolean fields, five repeated
 * lists and one nested object. Scalars sit in nullable backing fields, so protobuf-net writes only
 * those that were assigned, and their getters return 0 or false when a field is unset. The lists
 * are created in the constructor behind private setters. infiniteData is a plain reference that
 * stays null until assigned.
 */
using ProtoBuf;
using System.Collections.Generic;

namespace Logic
{
	[ProtoContract]
	public class InfiniteSectionBattleResultRsp
	{
		/// <summary>
		/// Only the lists are created here; infiniteData is left null.
		/// </summary>
		public InfiniteSectionBattleResultRsp()
		{
			this.slotRewards = new List<ItemInfo>();
			this.relicsLists = new List<ItemInfo>();
			this.cardLists = new List<CardItemInfo>();
			this.Events = new List<Events>();
			this.slotLinkLists = new List<SlotLinkData>();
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

		[ProtoMember(2, DataFormat = DataFormat.TwosComplement, IsRequired = false)]
		public int getType
		{
			get
			{
				return this.__pbn__getType ?? default(int);
			}
			set
			{
				this.__pbn__getType = value;
			}
		}

		public bool ShouldSerializegetType()
		{
			return this.__pbn__getType != null;
		}

		public void ResetgetType()
		{
			this.__pbn__getType = null;
		}

		/// <summary>
		/// Unset reads as 0, the same value an explicit 0 gives, so only
		/// ShouldSerializestratumIndex distinguishes the two cases.
		/// </summary>
		[ProtoMember(3, DataFormat = DataFormat.TwosComplement, IsRequired = false)]
		public int stratumIndex
		{
			get
			{
				return this.__pbn__stratumIndex ?? default(int);
			}
			set
			{
				this.__pbn__stratumIndex = value;
			}
		}

		public bool ShouldSerializestratumIndex()
		{
			return this.__pbn__stratumIndex != null;
		}

		public void ResetstratumIndex()
		{
			this.__pbn__stratumIndex = null;
		}

		[ProtoMember(4, DataFormat = DataFormat.TwosComplement, IsRequired = false)]
		public int selectSection
		{
			get
			{
				return this.__pbn__selectSection ?? default(int);
			}
			set
			{
				this.__pbn__selectSection = value;
			}
		}

		public bool ShouldSerializeselectSection()
		{
			return this.__pbn__selectSection != null;
		}

		public void ResetselectSection()
		{
			this.__pbn__selectSection = null;
		}

		[ProtoMember(5, Name = "slotReward", DataFormat = DataFormat.Default)]
		public List<ItemInfo> slotRewards { get; private set; }

		[ProtoMember(6, Name = "relicsList", DataFormat = DataFormat.Default)]
		public List<ItemInfo> relicsLists { get; private set; }

		[ProtoMember(7, Name = "cardList", DataFormat = DataFormat.Default)]
		public List<CardItemInfo> cardLists { get; private set; }

		[ProtoMember(8, Name = "winner", DataFormat = DataFormat.Default, IsRequired = false)]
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
		/// The property has the same name as its element type; inside this class, new
		/// List&lt;Events&gt;() in the constructor still refers to the type, not the property.
		/// </summary>
		[ProtoMember(9, Name = "events", DataFormat = DataFormat.Default)]
		public List<Events> Events { get; private set; }

		[ProtoMember(10, Name = "slotLinkList", DataFormat = DataFormat.Default)]
		public List<SlotLinkData> slotLinkLists { get; private set; }

		/// <summary>
		/// Has no presence tracking beyond null: an unassigned reference is omitted from the
		/// message, and readers must check for null before use.
		/// </summary>
		[ProtoMember(11, DataFormat = DataFormat.Default)]
		public InfiniteData infiniteData { get; set; }

		/// <summary>
		/// Each null backing field here makes its ShouldSerialize method return false.
		/// </summary>
		private int? __pbn__Code;

		private int? __pbn__getType;

		private int? __pbn__stratumIndex;

		private int? __pbn__selectSection;

		private bool? __pbn__Winner;
	}
}
