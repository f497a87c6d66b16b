/*
 * Chooses the next recipe for the micro-scale stations and passes on state changes. GetWorkOrder
 * lets SQL rank every order in state 1 or 0 and keeps only the top one. It returns that order's
 * channel lines sorted by channel number, adds a "NO.nn" channel text, and retypes the columns to
 * the station's FormulaModel through ManualPC's Typed. The enum overload of UpdateWorkOrderState
 * passes the enum's number to the int overload.
 */
using System;
using System.Data;
using AutoScale.Model;
using UserAuthority.dbHelper;

namespace AutoScale.BLL.Forms
{
    /// <summary>
    /// 微量秤工站(MicroScale, SMicroScale, MicroScale_2412)取单与改状态
    /// </summary>
    public partial class B_WorkOrder
    {
        /// <summary>
        /// 下一张要计量的工单(未完工的先续做, 其次新工单; 插单在先, 再按 Sort 与建立时间)的各溜槽配方行(kg),
        /// 列即工站的 FormulaModel: WorkOrderNo, FormulaNo, FormulaName, ProductNo, Batch, CurrentBatch(已完成批数),
        /// OrderState, IsJump, Sort, DenseRank, ChannelNo("NO.01"), ChannelNo_Sort, MaterialNo, MaterialName, SetValue,
        /// Speed2, Speed3, Inch, Drop, Overproof(容差)
        /// </summary>
        public DataSet GetWorkOrder()
        {
            // dense_rank orders by state (1 before 0), then jump flag, Sort, CreateTime and
            // finally WorkOrderNo, so rank 1 is a single order with all of its parameter rows. The
            // inner join drops an order that has no parameter rows, and the left joins leave
            // MaterialName or FormulaName empty when the part or formula is absent.
            DataTable dt = new DB().ExecuteDataTable("select * from (select w.[WorkOrderNo],w.[FormulaCode] as [FormulaNo],f.[FormulaName],w.[ProductNo],w.[TargetBatchNum] as [Batch],"
                + "w.[FinishBatchNum] as [CurrentBatch],w.[OrderState],w.[IsJump],w.[Sort],dense_rank() over (order by w.[OrderState] desc,w.[IsJump] desc,w.[Sort],w.[CreateTime],w.[WorkOrderNo]) as [DenseRank],"
                + "p.[ChannelNo] as [ChannelNo_Sort],p.[MaterialNo],m.[PartName] as [MaterialName],p.[MaterialWeight] as [SetValue],p.[Speed2],p.[Speed3],p.[Inching] as [Inch],p.[DropDiff] as [Drop],p.[Tolerance] as [Overproof] "
                + "from [t_WorkOrder] w inner join [t_WorkOrderParameter] p on p.[WorkOrderNo]=w.[WorkOrderNo] left join [t_Parts] m on m.[PartNo]=p.[MaterialNo] "
                + "left join [t_Formula] f on f.[FormulaCode]=w.[FormulaCode] where w.[OrderState]=1 or w.[OrderState]=0) d where d.[DenseRank]=1 order by d.[ChannelNo_Sort]");
            // The column is added after the query, so ChannelNo is the last column, and the loop
            // below must fill every row before the table is retyped.
            dt.Columns.Add("ChannelNo", typeof(string));
            foreach (DataRow dr in dt.Rows)
            {
                // Example: ChannelNo_Sort 3 gives "NO.03" and 12 gives "NO.12"; a value of 100 or
                // more keeps all its digits, as "NO.100".
                dr["ChannelNo"] = "NO." + Convert.ToInt32(dr["ChannelNo_Sort"]).ToString("00");
            }
            DataSet ds = new DataSet();
            // With no waiting order the DataSet still holds one table, with all its columns and no
            // rows.
            ds.Tables.Add(AutoScale.BLL.ManualPC.B_WorkOrder.Typed(dt, typeof(AutoScale.Business.StationUI.FormulaModel)));
            return ds;
        }

        public bool UpdateWorkOrderState(string WorkOrderNo, WorkOrderStateModel.State State)
        {
            // The value stored is the enum member's underlying number.
            return UpdateWorkOrderState(WorkOrderNo, (int)State);
        }
    }
}
