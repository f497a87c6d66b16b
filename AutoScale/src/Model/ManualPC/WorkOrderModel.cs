/*
 * Holds the manual scale's current work order: the header fields, a StateModel for the scale
 * screen and the formula details. The details sit in an ObservableCollection, so adding or
 * removing a detail raises a collection change notification. FormulaDetailInLoad resets every
 * detail for the next batch.
 */
using System.Collections.ObjectModel;

namespace AutoScale.Model.ManualPC
{
    /// <summary>
    /// 手工磅当前工单: 工单表头, 原料明细与磅秤画面状态
    /// </summary>
    public class WorkOrderModel
    {
        public string WorkOrderNo { get; set; }
        public string FormulaNo { get; set; }
        public string FormulaName { get; set; }
        public string ProductNo { get; set; }
        public string ProductName { get; set; }
        /// <summary>
        /// 目标批次
        /// </summary>
        public int Batch { get; set; }
        /// <summary>
        /// 当前批次(从 1 起)
        /// </summary>
        public int CurrentBatch { get; set; }
        public short OrderState { get; set; }
        public bool IsJump { get; set; }
        public long Sort { get; set; }
        public long DenseRank { get; set; }
        /// <summary>
        /// 工单状态: 2 批次完成, 3 工单完成
        /// </summary>
        public int State { get; set; }
        public string Barcode { get; set; }
        public string ChannelNo { get; set; }
        public string MaterialNo { get; set; }
        public decimal WeighingValue { get; set; }

        public StateModel CurrentState { get; set; }

        /// <summary>
        /// 工单原料明细
        /// </summary>
        public ObservableCollection<FormulaDetail> listFormulaDetails { get; set; }

        public WorkOrderModel()
        {
            // Both are created here, so callers never meet a null state or detail list; with an
            // empty list, FormulaDetailInLoad does nothing.
            CurrentState = new StateModel();
            listFormulaDetails = new ObservableCollection<FormulaDetail>();
        }

        /// <summary>
        /// 下一批次: 各原料回到未计量, 称量值清零, 记下当前批次
        /// </summary>
        public void FormulaDetailInLoad()
        {
            // Copies CurrentBatch into each detail without advancing it, so the caller must raise
            // CurrentBatch first. For example, after batch 1, set CurrentBatch to 2 and then call
            // this; every detail then reads batch 2, not measured, weight 0.
            foreach (FormulaDetail fd in listFormulaDetails)
            {
                fd.MaterialMeteringState = MaterialMeteringStateEnum.NotMeasured;
                fd.WeighingValue = 0;
                fd.CurrentBatch = CurrentBatch;
            }
        }
    }
}
