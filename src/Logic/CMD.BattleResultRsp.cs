/*
 * Defines a battle result response message carrying a status code, several integer totals, a
 * nested red-dot object and five repeated lists. Integer and boolean fields use nullable backing
 * fields, so protobuf-net writes only those that were assigned. Their getters return 0 or false
 * for an absent field. The lists are created in the constructor and only exposed through getters.
 * The nested redDotTip, by contrast, is a plain reference whose presence depends only on whether
 * it is null.
 */
using ProtoBuf;
using System.Collections.Generic;

namespace Logic
{
	[ProtoContract]
	public class BattleResultRsp
	{
		/// <summary>
		/// Only the five lists are created here; redDotTip stays null until it is assigned.
		/// </summary>
		public BattleResultRsp()
		{
			this.slotRewards = new List<ItemInfo>();
			this.relicsLists = new List<ItemInfo>();
			this.cardLists = new List<CardItemInfo>();
			this.sectionClearRewards = new List<ItemInfo>();
			this.soldierLists = new List<Soldier>();
		}

		/// <summary>
		/// Example: a response whose Code was never set reads as 0, yet ShouldSerializeCode returns
		/// false and nothing is written; after Code = 0 the same value is written explicitly.
		/// </summary>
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

		/// <summary>
		/// Clearing the backing field makes the getter fall back to 0 and drops the field from the
		/// next serialization.
		/// </summary>
		public void ResetCode()
		{
			this.__pbn__Code = null;
		}

		[ProtoMember(2, Name = "exp", DataFormat = DataFormat.TwosComplement, IsRequired = false)]
		public int Exp
		{
			get
			{
				return this.__pbn__Exp ?? default(int);
			}
			set
			{
				this.__pbn__Exp = value;
			}
		}

		public bool ShouldSerializeExp()
		{
			return this.__pbn__Exp != null;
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
				return this.__pbn__Gold ?? default(int);
			}
			set
			{
				this.__pbn__Gold = value;
			}
		}

		public bool ShouldSerializeGold()
		{
			return this.__pbn__Gold != null;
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
				return this.__pbn__Diamond ?? default(int);
			}
			set
			{
				this.__pbn__Diamond = value;
			}
		}

		public bool ShouldSerializeDiamond()
		{
			return this.__pbn__Diamond != null;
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
				return this.__pbn__Chapter ?? default(int);
			}
			set
			{
				this.__pbn__Chapter = value;
			}
		}

		public bool ShouldSerializeChapter()
		{
			return this.__pbn__Chapter != null;
		}

		public void ResetChapter()
		{
			this.__pbn__Chapter = null;
		}

		[ProtoMember(6, DataFormat = DataFormat.TwosComplement, IsRequired = false)]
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

		[ProtoMember(7, DataFormat = DataFormat.TwosComplement, IsRequired = false)]
		public int lastSection
		{
			get
			{
				return this.__pbn__lastSection ?? default(int);
			}
			set
			{
				this.__pbn__lastSection = value;
			}
		}

		public bool ShouldSerializelastSection()
		{
			return this.__pbn__lastSection != null;
		}

		public void ResetlastSection()
		{
			this.__pbn__lastSection = null;
		}

		/// <summary>
		/// Has no backing field or ShouldSerialize method: a null reference is simply not written,
		/// and a reader must check for null before using it.
		/// </summary>
		[ProtoMember(8, DataFormat = DataFormat.Default)]
		public RedDotTip redDotTip { get; set; }

		[ProtoMember(9, DataFormat = DataFormat.TwosComplement, IsRequired = false)]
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

		/// <summary>
		/// The private setter keeps the list instance created in the constructor; entries are added
		/// to it, never swapped for a new list.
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
		/// Field 14 comes after the lists numbered 10 to 13 because the wire layout follows field
		/// numbers, not declaration order.
		/// </summary>
		[ProtoMember(14, Name = "winner", DataFormat = DataFormat.Default, IsRequired = false)]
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

		[ProtoMember(15, Name = "soldierList", DataFormat = DataFormat.Default)]
		public List<Soldier> soldierLists { get; private set; }

		/// <summary>
		/// Backing fields below stay null until assigned, which is what each ShouldSerialize method
		/// tests.
		/// </summary>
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
