/*
 * Supplies the manual weighing station with its next order and forwards state changes.
 * GetWorkOrder returns the machine's top unfinished order as one row per formula entry, typed to
 * WorkOrderFormula, with CurrentBatch set one past the last finished batch. UpdateWorkOrderState
 * hands the state number to the Forms work-order class.
 */
using System;
using System.Data;
using AutoScale.Business.StationUI.Manual;
using UserAuthority.dbHelper;

namespace AutoScale.BLL.Manual
{
    /// <summary>
    /// 手动称重站的工单(表 t_WorkOrder 按 MachineID 分站; OrderState 0 待生产, 2 计量中, 3 计量完成;
    /// 已完成批次 FinishBatchNum 由 B_WeighingRecord.AddWeighingRecord 记下)
    /// </summary>
    public partial class B_WorkOrder
    {
        /// <summary>
        /// 本站第一张未完成工单(计量中的优先, 再按插单与排程)的配方明细, 一行一通道(料桶号 MS.01...),
        /// 列名即 WorkOrderFormula 的属性名与类型; 当前批次 = 已完成批次 + 1
        /// </summary>
        public DataSet GetWorkOrder(string MachineID)
        {
            DB db = new DB();
            // Rank 1 favours state 2, then 1, then 0, then jump orders, Sort and WorkOrderNo, so
            // an order left in state 2 outranks a jump order still waiting in state 0. The inner
            // join skips an order whose formula has no entries. Example: FinishBatchNum 4 yields
            // CurrentBatch 5.
            DataTable dt = db.ExecuteDataTable("select * from (select w.[WorkOrderNo],w.[ProductNo],w.[TargetBatchNum] as [Batch],w.[OrderState],w.[FinishBatchNum]+1 as [CurrentBatch],"
                + "dense_rank() over (order by w.[OrderState] desc,w.[IsJump] desc,w.[Sort],w.[WorkOrderNo]) as [DenseRank],"
                + "e.[BucketNo] as [ChannelNo],e.[MaterialNo],p.[PartName] as [MaterialName],e.[MaterialWeight] as [SetValue],e.[Tolerance] "
                + "from [t_WorkOrder] w join [t_FormulaEntry] e on e.[MFormulaGUID]=w.[FormulaGUID] left join [t_Parts] p on p.[PartNo]=e.[MaterialNo] "
                + "where w.[MachineID]=@MachineID and w.[OrderState]<3) d where d.[DenseRank]=1 order by d.[ChannelNo]", db.CreateParameter("@MachineID", MachineID));
            DataSet ds = new DataSet();
            // If this machine has no unfinished order, the table has its columns and no rows.
            ds.Tables.Add(AutoScale.BLL.ManualPC.B_WorkOrder.Typed(dt, typeof(WorkOrderFormula)));
            return ds;
        }

        /// <summary>
        /// 工单状态(E_OrderState): 计量中记开始时间, 计量完成记完成时间
        /// </summary>
        public void UpdateWorkOrderState(string WorkOrderNo, int State)
        {
            // The state number is passed on unchanged.
            new AutoScale.BLL.Forms.B_WorkOrder().UpdateWorkOrderState(WorkOrderNo, State);
        }
    }
}
