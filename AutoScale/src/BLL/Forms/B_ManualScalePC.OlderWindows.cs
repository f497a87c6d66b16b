/*
 * Lists unfinished work orders with their formula code and name, in the same production order as
 * the scale station schedule.
 */
using System.Data;
using UserAuthority.dbHelper;

namespace AutoScale.BLL.Forms
{
    /// <summary>
    /// PC 手工秤窗口(ManualScalePC01)的工单排程
    /// </summary>
    public partial class B_ManualScalePC
    {
        /// <summary>
        /// 未完成的工单, 按 PC 手工秤的生产顺序(计量中的优先, 再按插单与排程): 工单号、配方编号与名称、批次数、状态
        /// </summary>
        public DataTable GetWOSchedule()
        {
            DB db = new DB();
            // The left join keeps an order whose FormulaGUID matches no formula, with null code
            // and name.
            return db.ExecuteDataTable("select w.[WorkOrderNo],f.[FormulaCode] as [FormulaNo],f.[FormulaName],w.[TargetBatchNum] as [Batch],w.[OrderState] "
                + "from [t_WorkOrder] w left join [t_Formula] f on f.[GUID]=w.[FormulaGUID] where w.[OrderState]<3 order by w.[OrderState] desc,w.[IsJump] desc,w.[Sort],w.[WorkOrderNo]");
        }
    }
}
