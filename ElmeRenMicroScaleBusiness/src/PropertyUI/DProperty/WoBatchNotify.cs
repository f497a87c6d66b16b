/*
 * Live batch figures for one scale position: the work order, batch number, set values, accumulated
 * actual value, the scale's real-time weight and two alarm flags. Each setter passes through
 * Change with the property's own name.
 */
namespace ElmeRen.MicroScale.Business.PropertyUI.DProperty
{
    /// <summary>
    /// 一个秤位的批次实时映射
    /// </summary>
    public class WoBatchNotify : DNotify
    {
        /// <summary>
        /// Starts as an empty string, not null, so it can be shown before any work order is
        /// assigned.
        /// </summary>
        private string _WorkOrderNo = "";
        public string WorkOrderNo { get { return _WorkOrderNo; } set { Change(ref _WorkOrderNo, value, "WorkOrderNo"); } }

        private int _Batch;
        public int Batch { get { return _Batch; } set { Change(ref _Batch, value, "Batch"); } }

        /// <summary>
        /// The set, total and actual values are stored as given; nothing here sums or compares
        /// them.
        /// </summary>
        private decimal _SetValue;
        public decimal SetValue { get { return _SetValue; } set { Change(ref _SetValue, value, "SetValue"); } }

        private decimal _SetTotalValue;
        public decimal SetTotalValue { get { return _SetTotalValue; } set { Change(ref _SetTotalValue, value, "SetTotalValue"); } }

        private decimal _ActualTotalValue;
        public decimal ActualTotalValue { get { return _ActualTotalValue; } set { Change(ref _ActualTotalValue, value, "ActualTotalValue"); } }

        private decimal _ScaleRealValue;
        /// <summary>
        /// 秤实时重量
        /// </summary>
        public decimal ScaleRealValue { get { return _ScaleRealValue; } set { Change(ref _ScaleRealValue, value, "ScaleRealValue"); } }

        private bool _BatchAlarm;
        public bool BatchAlarm { get { return _BatchAlarm; } set { Change(ref _BatchAlarm, value, "BatchAlarm"); } }

        private bool _ScaleAlarm;
        public bool ScaleAlarm { get { return _ScaleAlarm; } set { Change(ref _ScaleAlarm, value, "ScaleAlarm"); } }
    }
}
