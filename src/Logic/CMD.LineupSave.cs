/*
 * Defines a request message with an optional integer, an optional string and a repeated list of
 * lineup entries. The list is created in the constructor and filled in place, while the scalars
 * are written only when assigned.
 */
using ProtoBuf;
using System.Collections.Generic;
using System.ComponentModel;

namespace Logic
{
	[ProtoContract]
	public class LineupSaveReq
	{
		public LineupSaveReq()
		{
			// Ensures a constructed message always has a list, even an empty one, which writes
			// nothing on the wire.
			this.LineupInfoLists = new List<LineupInfo>();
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

		/// <summary>
		/// Reads as an empty string when unset, but is written only after an explicit assignment.
		/// </summary>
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

		[ProtoMember(3, Name = "LineupInfoList", DataFormat = DataFormat.Default)]
		public List<LineupInfo> LineupInfoLists { get; private set; }

		private int? __pbn__Cmd;

		private string __pbn__roleId;
	}
}
