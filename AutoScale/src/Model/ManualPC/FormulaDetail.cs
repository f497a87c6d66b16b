/*
 * Carries query rows for the manual weighing screens. FormulaDetail is one material line of a work
 * order, with its set value, tolerance, limits and weighed value. MaterialMeteringStateEnum gives
 * that line's metering state, and ScheduleDetail is one work order as the schedule list shows it.
 */
namespace AutoScale.Model.ManualPC
{
    /// <summary>
    /// 工单原料明细(一行一原料; 属性名即查询结果列名)
    /// </summary>
    public class FormulaDetail
    {
        public string WorkOrderNo { get; set; }
        public string FormulaNo { get; set; }
        public string FormulaName { get; set; }
        public int Batch { get; set; }
        public int CurrentBatch { get; set; }
        /// <summary>
        /// 本工单开始称量时的批次
        /// </summary>
        public int StartBatch { get; set; }
        public short OrderState { get; set; }
        public bool IsJump { get; set; }
        public long Sort { get; set; }
        public long DenseRank { get; set; }
        public string MaterialNO { get; set; }
        public string MaterialName { get; set; }
        public string BucketNO { get; set; }
        public decimal SetValue { get; set; }
        /// <summary>
        /// 允差(绝对值)
        /// </summary>
        public decimal Tolerance { get; set; }
        public decimal OverproofUp { get; set; }
        public decimal OverproofDown { get; set; }
        public decimal WeighingValue { get; set; }
        public MaterialMeteringStateEnum MaterialMeteringState { get; set; }
    }

    /// <summary>
    /// 原料计量状态
    /// </summary>
    public enum MaterialMeteringStateEnum
    {
        Waiting,
        NotMeasured,
        Current,
        Measuring,
        Metering,
        Weighing,
        CurrentWeighing,
        Measured,
        Weighted,
        WeighingCompleted,
        Complete
    }

    /// <summary>
    /// 排程画面的一笔工单
    /// </summary>
    public class ScheduleDetail
    {
        public string WorkOrderNo { get; set; }
        public string FormulaNo { get; set; }
        public string FormulaName { get; set; }
        /// <summary>
        /// Batch is text here, unlike the int Batch of FormulaDetail.
        /// </summary>
        public string Batch { get; set; }
        /// <summary>
        /// Held as a plain int; cast to MaterialMeteringStateEnum it follows declaration order, so
        /// 0 is Waiting and 10 is Complete.
        /// </summary>
        public int MaterialMeteringState { get; set; }
    }
}
