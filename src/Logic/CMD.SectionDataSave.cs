/*
 * Defines a request message with five optional integer or string fields, an integer array and a
 * repeated list of lineup entries. The scalars use nullable backing fields, so only assigned ones
 * are written, and their getters return 0 or an empty string when unset. The list is created in
 * the constructor and only exposed through a getter. The array has a public setter and starts as
 * null.
 */
using ProtoBuf;
using System.Collections.Generic;
using System.ComponentModel;

namespace Logic
{
	[ProtoContract]
	public class SectionDataSaveReq
	{
		public SectionDataSaveReq()
		{
			// Only the list is created here; itemIdLists is left null until assigned.
			this.lineupInfoLists = new List<LineupInfo>();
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
		/// Example: if only Chapter is assigned, Section still reads as 0 but
		/// ShouldSerializeSection returns false, so field 3 is left out of the message.
		/// </summary>
		[ProtoMember(3, Name = "section", DataFormat = DataFormat.TwosComplement, IsRequired = false)]
		public int Section
		{
			get
			{
				return this.__pbn__Section ?? default(int);
			}
			set
			{
				this.__pbn__Section = value;
			}
		}

		public bool ShouldSerializeSection()
		{
			return this.__pbn__Section != null;
		}

		public void ResetSection()
		{
			this.__pbn__Section = null;
		}

		[ProtoMember(4, Name = "chapter", DataFormat = DataFormat.TwosComplement, IsRequired = false)]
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

		/// <summary>
		/// Assigned as a whole array rather than filled in place; code that reads it should handle
		/// null on a message that never had it set.
		/// </summary>
		[ProtoMember(5, Name = "itemIdList", DataFormat = DataFormat.TwosComplement)]
		public int[] itemIdLists { get; set; }

		[ProtoMember(6, Name = "lineupInfoList", DataFormat = DataFormat.Default)]
		public List<LineupInfo> lineupInfoLists { get; private set; }

		/// <summary>
		/// Field 7 follows the array and the list, so the wire layout follows field numbers rather
		/// than where the property sits in the class.
		/// </summary>
		[ProtoMember(7, DataFormat = DataFormat.TwosComplement, IsRequired = false)]
		public int sectionType
		{
			get
			{
				return this.__pbn__sectionType ?? default(int);
			}
			set
			{
				this.__pbn__sectionType = value;
			}
		}

		public bool ShouldSerializesectionType()
		{
			return this.__pbn__sectionType != null;
		}

		public void ResetsectionType()
		{
			this.__pbn__sectionType = null;
		}

		/// <summary>
		/// Null in any of these marks the field as absent.
		/// </summary>
		private int? __pbn__Cmd;

		private string __pbn__roleId;

		private int? __pbn__Section;

		private int? __pbn__Chapter;

		private int? __pbn__sectionType;
	}
}
