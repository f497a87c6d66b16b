namespace CustomScale.Business.CustomModel
{
    /// <summary>
    /// One alarm of the line as the all-in-one line control records it (CustomTemplateCopy.AddAlarm
    /// hands it to DataBaseBack.UpdateAlarmRecord).
    /// </summary>
    public class ListEcAlarmRecord
    {
        /// <summary>秤号</summary>
        public int ScaleNo { get; set; }

        /// <summary>报警信号的键(如 "2283")</summary>
        public string AlarmKey { get; set; }

        /// <summary>报警名称</summary>
        public string AlarmName { get; set; }

        /// <summary>机型</summary>
        public string MachineType { get; set; }

        /// <summary>线号</summary>
        public string LineNO { get; set; }
    }
}
