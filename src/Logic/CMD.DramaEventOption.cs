/*
 * Defines a response message with an optional code and status, an integer array and two repeated
 * lists of card and soldier entries. The lists are created in the constructor behind private
 * setters. The array has a public setter and is not created, so it starts as null.
 */
using ProtoBuf;
using System.Collections.Generic;

namespace Logic
{
	[ProtoContract]
	public class DramaEventOptionRsp
	{
		public DramaEventOptionRsp()
		{
			this.cardLists = new List<CardItemInfo>();
			this.soldierInfoes = new List<SoldierInfo>();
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

		/// <summary>
		/// Unlike the lists, this array is replaced by assignment rather than filled in place; code
		/// reading it on a message built here must allow for null until something assigns it.
		/// </summary>
		[ProtoMember(2, Name = "relicsList", DataFormat = DataFormat.TwosComplement)]
		public int[] relicsLists { get; set; }

		/// <summary>
		/// Reads as 0 when unset and is written only after an explicit assignment.
		/// </summary>
		[ProtoMember(3, DataFormat = DataFormat.TwosComplement, IsRequired = false)]
		public int slotStatus
		{
			get
			{
				return this.__pbn__slotStatus ?? default(int);
			}
			set
			{
				this.__pbn__slotStatus = value;
			}
		}

		public bool ShouldSerializeslotStatus()
		{
			return this.__pbn__slotStatus != null;
		}

		public void ResetslotStatus()
		{
			this.__pbn__slotStatus = null;
		}

		[ProtoMember(4, Name = "cardList", DataFormat = DataFormat.Default)]
		public List<CardItemInfo> cardLists { get; private set; }

		[ProtoMember(5, Name = "soldierInfo", DataFormat = DataFormat.Default)]
		public List<SoldierInfo> soldierInfoes { get; private set; }

		/// <summary>
		/// Null marks each of these fields as absent.
		/// </summary>
		private int? __pbn__Code;

		private int? __pbn__slotStatus;
	}
}
