namespace ElmeRen.MicroScale.Business.Common.SystemManage
{
    using System.Collections.ObjectModel;
    using ElmeRen.MicroScale.Business.PropertyUI;

    /// <summary>
    /// 实时数据
    /// </summary>
    public class RealTimeValue
    {
        /// <summary>
        /// 报警记录
        /// </summary>
        public static ObservableCollection<ErrorListNotify> AlarmLists = new ObservableCollection<ErrorListNotify>();
    }
}
