/*
 * Defines protobuf-net request and response messages for a task list, a task reward and a treasure
 * box. TaskListGetReq sends a command and role id; TaskListGetRsp returns a result code, a
 * repeated list of TaskInfo entries and a box id. TaskRewardGetReq names a task id and
 * TaskTreasureBoxGetReq a box id, each with a command and role id, while TaskRewardGetRsp holds a
 * result code and TaskTreasureBoxGetRsp a result code and box id. Scalars and strings sit in
 * nullable fields so protobuf-net writes only those that were assigned.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace Task
{
    /// <summary>
    /// Carries only cmd and roleId; unlike TaskRewardGetReq and TaskTreasureBoxGetReq, roleId here
    /// is tag 2 rather than tag 3.
    /// </summary>
    [ProtoContract()]
    public class TaskListGetReq
    {
        public TaskListGetReq() { }

        private int? __pbn__Cmd;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"cmd", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int Cmd
        {
            get { return __pbn__Cmd ?? default(int); }
            set { __pbn__Cmd = value; }
        }
        /// <summary>
        /// protobuf-net finds ShouldSerializeCmd through its name pattern, so renaming it or the
        /// Cmd property changes which fields are written.
        /// </summary>
        public bool ShouldSerializeCmd() { return __pbn__Cmd != null; }
        public void ResetCmd() { __pbn__Cmd = null; }

        private string __pbn__roleId;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"roleId", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue("")]
        public string roleId
        {
            get { return __pbn__roleId ?? ""; }
            set { __pbn__roleId = value; }
        }
        public bool ShouldSerializeroleId() { return __pbn__roleId != null; }
        public void ResetroleId() { __pbn__roleId = null; }
    }

    /// <summary>
    /// One entry of the task list: taskId, completeCount and a getReward flag as fields 1 to 3,
    /// each absent until assigned.
    /// </summary>
    [ProtoContract()]
    public class TaskInfo
    {
        public TaskInfo() { }

        /// <summary>
        /// Nothing in this type rejects two TaskInfo entries with the same taskId in one list.
        /// </summary>
        private int? __pbn__taskId;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"taskId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int taskId
        {
            get { return __pbn__taskId ?? default(int); }
            set { __pbn__taskId = value; }
        }
        public bool ShouldSerializetaskId() { return __pbn__taskId != null; }
        public void ResettaskId() { __pbn__taskId = null; }

        private int? __pbn__completeCount;
        /// <summary>
        /// completeCount uses TwosComplement encoding, so a negative value would be sent as a
        /// ten-byte varint.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"completeCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int completeCount
        {
            get { return __pbn__completeCount ?? default(int); }
            set { __pbn__completeCount = value; }
        }
        public bool ShouldSerializecompleteCount() { return __pbn__completeCount != null; }
        public void ResetcompleteCount() { __pbn__completeCount = null; }

        /// <summary>
        /// getReward uses a nullable bool, so a false set explicitly is reported present by
        /// ShouldSerializegetReward, while an unset flag also reads as false through the getter.
        /// </summary>
        private bool? __pbn__getReward;
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"getReward", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool getReward
        {
            get { return __pbn__getReward ?? default(bool); }
            set { __pbn__getReward = value; }
        }
        public bool ShouldSerializegetReward() { return __pbn__getReward != null; }
        public void ResetgetReward() { __pbn__getReward = null; }
    }

    [ProtoContract()]
    public class TaskListGetRsp
    {
        public TaskListGetRsp()
        {
            // Created here so taskLists is never null; each TaskInfo added becomes a separate
            // length-delimited field 2 entry, kept in list order.
            this.taskLists = new List<TaskInfo>();
        }

        private int? __pbn__Code;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"code", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int Code
        {
            get { return __pbn__Code ?? default(int); }
            set { __pbn__Code = value; }
        }
        public bool ShouldSerializeCode() { return __pbn__Code != null; }
        public void ResetCode() { __pbn__Code = null; }

        /// <summary>
        /// Repeated fields have no presence: an empty list and a missing field decode alike, so an
        /// empty taskLists does not tell whether the sender had no tasks or omitted the field.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, Name = @"taskList", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<TaskInfo> taskLists { get; private set; }

        /// <summary>
        /// boxId reads as 0 when absent; ShouldSerializeboxId tells an unset box id from an
        /// assigned 0.
        /// </summary>
        private int? __pbn__boxId;
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"boxId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int boxId
        {
            get { return __pbn__boxId ?? default(int); }
            set { __pbn__boxId = value; }
        }
        public bool ShouldSerializeboxId() { return __pbn__boxId != null; }
        public void ResetboxId() { __pbn__boxId = null; }
    }

    /// <summary>
    /// taskId is tag 2 and roleId tag 3; the tag, not the order the properties appear in, decides
    /// the wire layout, so moving properties is harmless but renumbering breaks peers.
    /// </summary>
    [ProtoContract()]
    public class TaskRewardGetReq
    {
        public TaskRewardGetReq() { }

        private int? __pbn__Cmd;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"cmd", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int Cmd
        {
            get { return __pbn__Cmd ?? default(int); }
            set { __pbn__Cmd = value; }
        }
        public bool ShouldSerializeCmd() { return __pbn__Cmd != null; }
        public void ResetCmd() { __pbn__Cmd = null; }

        private int? __pbn__taskId;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"taskId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int taskId
        {
            get { return __pbn__taskId ?? default(int); }
            set { __pbn__taskId = value; }
        }
        public bool ShouldSerializetaskId() { return __pbn__taskId != null; }
        public void ResettaskId() { __pbn__taskId = null; }

        private string __pbn__roleId;
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"roleId", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue("")]
        public string roleId
        {
            get { return __pbn__roleId ?? ""; }
            set { __pbn__roleId = value; }
        }
        public bool ShouldSerializeroleId() { return __pbn__roleId != null; }
        public void ResetroleId() { __pbn__roleId = null; }
    }

    /// <summary>
    /// Holds only an optional result code, which reads as 0 both when unset and when set to 0.
    /// </summary>
    [ProtoContract()]
    public class TaskRewardGetRsp
    {
        public TaskRewardGetRsp() { }

        private int? __pbn__Code;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"code", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int Code
        {
            get { return __pbn__Code ?? default(int); }
            set { __pbn__Code = value; }
        }
        public bool ShouldSerializeCode() { return __pbn__Code != null; }
        public void ResetCode() { __pbn__Code = null; }
    }

    /// <summary>
    /// Same shape as TaskRewardGetReq with boxId in place of taskId at tag 2 and roleId at tag 3.
    /// </summary>
    [ProtoContract()]
    public class TaskTreasureBoxGetReq
    {
        public TaskTreasureBoxGetReq() { }

        private int? __pbn__Cmd;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"cmd", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int Cmd
        {
            get { return __pbn__Cmd ?? default(int); }
            set { __pbn__Cmd = value; }
        }
        public bool ShouldSerializeCmd() { return __pbn__Cmd != null; }
        public void ResetCmd() { __pbn__Cmd = null; }

        private int? __pbn__boxId;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"boxId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int boxId
        {
            get { return __pbn__boxId ?? default(int); }
            set { __pbn__boxId = value; }
        }
        public bool ShouldSerializeboxId() { return __pbn__boxId != null; }
        public void ResetboxId() { __pbn__boxId = null; }

        /// <summary>
        /// A null roleId reads back as an empty string and is left off the wire.
        /// </summary>
        private string __pbn__roleId;
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"roleId", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue("")]
        public string roleId
        {
            get { return __pbn__roleId ?? ""; }
            set { __pbn__roleId = value; }
        }
        public bool ShouldSerializeroleId() { return __pbn__roleId != null; }
        public void ResetroleId() { __pbn__roleId = null; }
    }

    /// <summary>
    /// Holds the result code with the boxId as tag 2; either reads as 0 when absent, so check
    /// ShouldSerializeboxId before trusting a 0 box id.
    /// </summary>
    [ProtoContract()]
    public class TaskTreasureBoxGetRsp
    {
        public TaskTreasureBoxGetRsp() { }

        private int? __pbn__Code;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"code", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int Code
        {
            get { return __pbn__Code ?? default(int); }
            set { __pbn__Code = value; }
        }
        public bool ShouldSerializeCode() { return __pbn__Code != null; }
        public void ResetCode() { __pbn__Code = null; }

        private int? __pbn__boxId;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"boxId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int boxId
        {
            get { return __pbn__boxId ?? default(int); }
            set { __pbn__boxId = value; }
        }
        public bool ShouldSerializeboxId() { return __pbn__boxId != null; }
        public void ResetboxId() { __pbn__boxId = null; }
    }
}
