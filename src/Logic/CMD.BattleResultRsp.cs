using ProtoBuf;
using System.Collections.Generic;

namespace Logic
{
	/// <summary>
	/// Server reply to a battle result. Scalar fields read as 0 or false when absent, and the list
	/// fields read as empty.
	/// </summary>
	[ProtoContract]
	public class BattleResultRsp
	{
		public BattleResultRsp()
		{
			this.slotRewards = new List<ItemInfo>();
			this.relicsLists = new List<ItemInfo>();
			this.cardLists = new List<CardItemInfo>();
			this.sectionClearRewards = new List<ItemInfo>();
			// soldierLists holds Soldier, not the SoldierInfo type used in requests, so the two
			// must not be mixed.
			this.soldierLists = new List<Soldier>();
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

		/// <summary>
		/// The numeric rewards use TwosComplement, which is a plain varint: a negative value takes
		/// ten bytes on the wire.
		/// </summary>
		[ProtoMember(2, Name = "exp", DataFormat = DataFormat.TwosComplement, IsRequired = false)]
		public int Exp
		{
			get
			{
				int? _pbn__Exp = this.__pbn__Exp;
				if (_pbn__Exp == null)
				{
					return 0;
				}
				return _pbn__Exp.GetValueOrDefault();
			}
			set
			{
				this.__pbn__Exp = new int?(value);
			}
		}

		public bool ShouldSerializeExp()
		{
			int? _pbn__Exp = this.__pbn__Exp;
			return _pbn__Exp != null;
		}

		public void ResetExp()
		{
			this.__pbn__Exp = null;
		}

		[ProtoMember(3, Name = "gold", DataFormat = DataFormat.TwosComplement, IsRequired = false)]
		public int Gold
		{
			get
			{
				int? _pbn__Gold = this.__pbn__Gold;
				if (_pbn__Gold == null)
				{
					return 0;
				}
				return _pbn__Gold.GetValueOrDefault();
			}
			set
			{
				this.__pbn__Gold = new int?(value);
			}
		}

		public bool ShouldSerializeGold()
		{
			int? _pbn__Gold = this.__pbn__Gold;
			return _pbn__Gold != null;
		}

		public void ResetGold()
		{
			this.__pbn__Gold = null;
		}

		[ProtoMember(4, Name = "diamond", DataFormat = DataFormat.TwosComplement, IsRequired = false)]
		public int Diamond
		{
			get
			{
				int? _pbn__Diamond = this.__pbn__Diamond;
				if (_pbn__Diamond == null)
				{
					return 0;
				}
				return _pbn__Diamond.GetValueOrDefault();
			}
			set
			{
				this.__pbn__Diamond = new int?(value);
			}
		}

		public bool ShouldSerializeDiamond()
		{
			int? _pbn__Diamond = this.__pbn__Diamond;
			return _pbn__Diamond != null;
		}

		public void ResetDiamond()
		{
			this.__pbn__Diamond = null;
		}

		[ProtoMember(5, Name = "chapter", DataFormat = DataFormat.TwosComplement, IsRequired = false)]
		public int Chapter
		{
			get
			{
				int? _pbn__Chapter = this.__pbn__Chapter;
				if (_pbn__Chapter == null)
				{
					return 0;
				}
				return _pbn__Chapter.GetValueOrDefault();
			}
			set
			{
				this.__pbn__Chapter = new int?(value);
			}
		}

		public bool ShouldSerializeChapter()
		{
			int? _pbn__Chapter = this.__pbn__Chapter;
			return _pbn__Chapter != null;
		}

		public void ResetChapter()
		{
			this.__pbn__Chapter = null;
		}

		/// <summary>
		/// Tags 6, 7 and 9 have no Name attribute, so their member names serve as field names.
		/// </summary>
		[ProtoMember(6, DataFormat = DataFormat.TwosComplement, IsRequired = false)]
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

		[ProtoMember(7, DataFormat = DataFormat.TwosComplement, IsRequired = false)]
		public int lastSection
		{
			get
			{
				int? _pbn__lastSection = this.__pbn__lastSection;
				if (_pbn__lastSection == null)
				{
					return 0;
				}
				return _pbn__lastSection.GetValueOrDefault();
			}
			set
			{
				this.__pbn__lastSection = new int?(value);
			}
		}

		public bool ShouldSerializelastSection()
		{
			int? _pbn__lastSection = this.__pbn__lastSection;
			return _pbn__lastSection != null;
		}

		public void ResetlastSection()
		{
			this.__pbn__lastSection = null;
		}

		/// <summary>
		/// Unlike the lists, redDotTip is not created in the constructor and stays null when the
		/// server omits it.
		/// </summary>
		[ProtoMember(8, DataFormat = DataFormat.Default)]
		public RedDotTip redDotTip { get; set; }

		[ProtoMember(9, DataFormat = DataFormat.TwosComplement, IsRequired = false)]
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

		/// <summary>
		/// Tags 10, 11 and 13 all hold ItemInfo. Only the tag number keeps them apart, so their
		/// tags must not be swapped.
		/// </summary>
		[ProtoMember(10, Name = "slotReward", DataFormat = DataFormat.Default)]
		public List<ItemInfo> slotRewards { get; private set; }

		[ProtoMember(11, Name = "relicsList", DataFormat = DataFormat.Default)]
		public List<ItemInfo> relicsLists { get; private set; }

		[ProtoMember(12, Name = "cardList", DataFormat = DataFormat.Default)]
		public List<CardItemInfo> cardLists { get; private set; }

		[ProtoMember(13, Name = "sectionClearReward", DataFormat = DataFormat.Default)]
		public List<ItemInfo> sectionClearRewards { get; private set; }

		/// <summary>
		/// Winner sits at tag 14 here but at tag 4 in BattleResultReq, so the same name does not
		/// mean the same tag.
		/// </summary>
		[ProtoMember(14, Name = "winner", DataFormat = DataFormat.Default, IsRequired = false)]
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

		/// <summary>
		/// soldierLists is the only list at tag 15. Any new field must use an unused tag number.
		/// </summary>
		[ProtoMember(15, Name = "soldierList", DataFormat = DataFormat.Default)]
		public List<Soldier> soldierLists { get; private set; }

		private int? __pbn__Code;

		private int? __pbn__Exp;

		private int? __pbn__Gold;

		private int? __pbn__Diamond;

		private int? __pbn__Chapter;

		private int? __pbn__getType;

		private int? __pbn__lastSection;

		private int? __pbn__selectSection;

		private bool? __pbn__Winner;
	}
}
