/*
 * Plain records for logging. OperationLog stores one operator action with the screen, action type
 * and field as word codes, plus the old and new values as text. AlarmModel stores one alarm with
 * its code, message word code and group, and the work order and batch it occurred in.
 */
using System;

namespace AutoScale.Model
{
    /// <summary>
    /// 操作日志(画面, 操作类型与栏位用字码, 如 "W0098")
    /// </summary>
    public class OperationLog
    {
        public string Operator { get; set; }
        public string OperatingForm { get; set; }
        public string OperatingType { get; set; }
        public string OperatingObject { get; set; }
        public DateTime OperatingTime { get; set; }
        public string Field { get; set; }
        /// <summary>
        /// 操作前数值
        /// </summary>
        public string OldValve { get; set; }
        public string NewValue { get; set; }
    }

    /// <summary>
    /// 报警记录
    /// </summary>
    public class AlarmModel
    {
        public string AlarmCode { get; set; }
        /// <summary>
        /// 报警文字的字码
        /// </summary>
        public string AlarmMsg { get; set; }
        public string AlarmNote { get; set; }
        public string AlarmGroup { get; set; }
        public string WorkOrderNo { get; set; }
        public int Batch { get; set; }
    }
}
