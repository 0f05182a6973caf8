using ProtoBuf;
using System.Collections.Generic;

namespace Logic
{
	/// <summary>
	/// Reply to an infinite section battle. The lists start empty, while infiniteData stays null
	/// when it is absent.
	/// </summary>
	[ProtoContract]
	public class InfiniteSectionBattleResultRsp
	{
		public InfiniteSectionBattleResultRsp()
		{
			this.slotRewards = new List<ItemInfo>();
			this.relicsLists = new List<ItemInfo>();
			this.cardLists = new List<CardItemInfo>();
			// The property and its element type share the name Events. Inside this class, a bare
			// Events resolves to the property where a value is expected.
			this.Events = new List<Events>();
			this.slotLinkLists = new List<SlotLinkData>();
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

		[ProtoMember(2, DataFormat = DataFormat.TwosComplement, IsRequired = false)]
		public int getType
		{
			get
			{
				int? _pbn__getType = this.__pbn__getType;
				if (_pbn__getType == null)
				{
					return 0;
				}
				return _pbn__getType.GetValueOrDefault();
			}
			set
			{
				this.__pbn__getType = new int?(value);
			}
		}

		public bool ShouldSerializegetType()
		{
			int? _pbn__getType = this.__pbn__getType;
			return _pbn__getType != null;
		}

		public void ResetgetType()
		{
			this.__pbn__getType = null;
		}

		/// <summary>
		/// stratumIndex reads as 0 when absent, so a value of 0 sent on purpose looks the same
		/// unless ShouldSerializestratumIndex is checked.
		/// </summary>
		[ProtoMember(3, DataFormat = DataFormat.TwosComplement, IsRequired = false)]
		public int stratumIndex
		{
			get
			{
				int? _pbn__stratumIndex = this.__pbn__stratumIndex;
				if (_pbn__stratumIndex == null)
				{
					return 0;
				}
				return _pbn__stratumIndex.GetValueOrDefault();
			}
			set
			{
				this.__pbn__stratumIndex = new int?(value);
			}
		}

		public bool ShouldSerializestratumIndex()
		{
			int? _pbn__stratumIndex = this.__pbn__stratumIndex;
			return _pbn__stratumIndex != null;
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
				int? _pbn__selectSection = this.__pbn__selectSection;
				if (_pbn__selectSection == null)
				{
					return 0;
				}
				return _pbn__selectSection.GetValueOrDefault();
			}
			set
			{
				this.__pbn__selectSection = new int?(value);
			}
		}

		public bool ShouldSerializeselectSection()
		{
			int? _pbn__selectSection = this.__pbn__selectSection;
			return _pbn__selectSection != null;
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
				bool? _pbn__Winner = this.__pbn__Winner;
				return _pbn__Winner != null && _pbn__Winner.GetValueOrDefault();
			}
			set
			{
				this.__pbn__Winner = new bool?(value);
			}
		}

		public bool ShouldSerializeWinner()
		{
			bool? _pbn__Winner = this.__pbn__Winner;
			return _pbn__Winner != null;
		}

		public void ResetWinner()
		{
			this.__pbn__Winner = null;
		}

		[ProtoMember(9, Name = "events", DataFormat = DataFormat.Default)]
		public List<Events> Events { get; private set; }

		[ProtoMember(10, Name = "slotLinkList", DataFormat = DataFormat.Default)]
		public List<SlotLinkData> slotLinkLists { get; private set; }

		/// <summary>
		/// Unlike the lists, infiniteData is not created in the constructor, so readers must check
		/// it for null.
		/// </summary>
		[ProtoMember(11, DataFormat = DataFormat.Default)]
		public InfiniteData infiniteData { get; set; }

		private int? __pbn__Code;

		private int? __pbn__getType;

		private int? __pbn__stratumIndex;

		private int? __pbn__selectSection;

		private bool? __pbn__Winner;
	}
}
