/*
 * Reads finished work orders and the two export views of their weighing records. Weight columns in
 * the list are scaled by B_BatchReport.Unit inside the query. The detailed export reuses
 * B_WeighingRecord, and the main-scale export totals each material over the whole order.
 */
using System;
using System.Data;
using UserAuthority.dbHelper;

namespace AutoScale.BLL.Forms
{
    /// <summary>
    /// 工单: 完工工单的查询与导出(frm_FinishWorkOrder)
    /// </summary>
    public partial class B_WorkOrder
    {
        /// <summary>
        /// 区间内完工(OrderState 3)的工单: id, WorkOrderNo, ProductNo, TargetBatchNum, FinishBatchNum, OrderWeight, RejectsWeight(g, 见 B_BatchReport.Unit)
        /// </summary>
        public DataTable GetFinishedWorkOrder(DateTime From, DateTime To)
        {
            DB db = new DB();
            // Only state 3 counts. BETWEEN includes both From and To, and orders without a
            // FinishTime never match.
            return db.ExecuteDataTable("select [id],[WorkOrderNo],[ProductNo],[TargetBatchNum],[FinishBatchNum],[OrderWeight]*@Unit as [OrderWeight],[RejectsWeight]*@Unit as [RejectsWeight] from [t_WorkOrder] "
                + "where [OrderState]=3 and [FinishTime] between @From and @To order by [FinishTime]", db.CreateParameter("@Unit", B_BatchReport.Unit), db.CreateParameter("@From", From), db.CreateParameter("@To", To));
        }

        /// <summary>
        /// 完工明细导出: 工单各批各桶的称量记录(kg)
        /// </summary>
        public DataTable GetWorkOrderForExport(string WorkOrderNo)
        {
            // Returns the rows in kg, unscaled, ordered by batch, then IsOutside, then
            // ChannelNo_Sort.
            return new B_WeighingRecord().GetWorkOrderWeighingRecord(new AutoScale.Model.WorkOrderCompletionBarcodeModel() { WorkOrderNo = WorkOrderNo }).Tables[0];
        }

        /// <summary>
        /// 给主秤的完工汇总: 工单各原料的用量合计(kg)
        /// </summary>
        public DataTable GetWorkOrderForExportToMainScale(string WorkOrderNo)
        {
            DB db = new DB();
            // One row per material. BatchNum counts the distinct batches that used it, which can
            // be fewer than the order's batches.
            return db.ExecuteDataTable("select [WorkOrderNo],[MaterialNo],sum([WeighingValue]) as [WeighingValue],count(distinct [Batch]) as [BatchNum] from [t_WeighingRecord] "
                + "where [WorkOrderNo]=@WorkOrderNo group by [WorkOrderNo],[MaterialNo] order by [MaterialNo]", db.CreateParameter("@WorkOrderNo", WorkOrderNo));
        }
    }
}
