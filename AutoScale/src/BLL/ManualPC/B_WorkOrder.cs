/*
 * Serves the PC manual scale and provides the table retyping used by every station class. At
 * start-up, all orders stuck in state 2 go back to 0. GetWorkOrder loads the top order in a
 * requested state as one row per formula entry in EntryID order, and Typed copies a result table
 * into columns typed after a model's properties.
 */
using System;
using System.Data;
using System.Reflection;
using AutoScale.Model.ManualPC;
using UserAuthority.dbHelper;

namespace AutoScale.BLL.ManualPC
{
    /// <summary>
    /// PC手工秤的工单(表 t_WorkOrder: OrderState 0 待生产, 2 计量中, 3 计量完成; IsJump 插单优先, 再按 Sort 排程;
    /// 已完成批次 FinishBatchNum 由 B_WeighingRecord.AddWeighingRecord 记下)
    /// </summary>
    public class B_WorkOrder
    {
        /// <summary>
        /// 工控机启动时: 上次停在计量中的工单回到待生产, 从下一未完成批次续做
        /// </summary>
        public void UpdateWorkOrderState()
        {
            DB db = new DB();
            // No machine filter applies, so state-2 orders of every machine return to 0, unlike
            // the per-machine reset of the Manual station.
            db.ExecuteNonQuery("update [t_WorkOrder] set [OrderState]=0,[UpdateTime]=@UpdateTime where [OrderState]=2", db.CreateParameter("@UpdateTime", DateTime.Now));
        }

        /// <summary>
        /// 工单状态: 2 开始计量(记开始时间), 3 计量完成(记完成时间)
        /// </summary>
        public void UpdateWorkOrderState(WorkOrderModel model)
        {
            new AutoScale.BLL.Forms.B_WorkOrder().UpdateWorkOrderState(model.WorkOrderNo, model.State);
        }

        /// <summary>
        /// 排程第一张状态为 OrderState 的工单的原料明细(一行一原料, 列名即 FormulaDetail 的属性名与类型);
        /// 当前批次 = 已完成批次 + 1
        /// </summary>
        public DataSet GetWorkOrder(string OrderState)
        {
            DB db = new DB();
            // Within the requested state, orders rank only by jump flag, Sort and WorkOrderNo.
            // int.Parse runs before the query, so text such as "two" throws a FormatException and
            // nothing is read.
            DataTable dt = db.ExecuteDataTable("select * from (select w.[WorkOrderNo],f.[FormulaCode] as [FormulaNo],f.[FormulaName],w.[TargetBatchNum] as [Batch],w.[FinishBatchNum]+1 as [CurrentBatch],"
                + "w.[OrderState],w.[IsJump],w.[Sort],dense_rank() over (order by w.[IsJump] desc,w.[Sort],w.[WorkOrderNo]) as [DenseRank],"
                + "e.[MaterialNo] as [MaterialNO],p.[PartName] as [MaterialName],e.[BucketNo] as [BucketNO],e.[MaterialWeight] as [SetValue],e.[Tolerance],e.[EntryID] "
                + "from [t_WorkOrder] w join [t_Formula] f on f.[GUID]=w.[FormulaGUID] join [t_FormulaEntry] e on e.[MFormulaGUID]=f.[GUID] left join [t_Parts] p on p.[PartNo]=e.[MaterialNo] "
                + "where w.[OrderState]=@OrderState) d where d.[DenseRank]=1 order by d.[EntryID]", db.CreateParameter("@OrderState", int.Parse(OrderState)));
            DataSet ds = new DataSet();
            ds.Tables.Add(Typed(dt, typeof(FormulaDetail)));
            return ds;
        }

        /// <summary>
        /// 各列换成模型同名属性的类型(两种数据库给出的整数/位类型不同, ConvertHelper 按类型原样赋值)
        /// </summary>
        internal static DataTable Typed(DataTable dt, Type model)
        {
            DataTable typed = new DataTable();
            foreach (DataColumn c in dt.Columns)
            {
                // Lookup is by exact, case-sensitive name, so a column such as DenseRank with no
                // matching property keeps its database type.
                PropertyInfo p = model.GetProperty(c.ColumnName);
                typed.Columns.Add(c.ColumnName, p != null ? p.PropertyType : c.DataType);
            }
            foreach (DataRow r in dt.Rows)
                typed.Rows.Add(r.ItemArray);
            return typed;
        }
    }
}
